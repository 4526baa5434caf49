/*
 * Drives the commander skill in a fight scene: it shows aiming visuals, starts the skill and
 * applies road-skill hits. The expected order is to set CurSkillData and create the marker and
 * floor effect with InitPreDropEffect and InitCommanderSkillFloorEffect. Next, position the marker
 * or arrow while aiming, call ReadyForSkill with the chosen target, then call StartSkill. Circle
 * skills spawn or reuse a cached effect at the target; Road skills activate the floor effect, and
 * TraceRoad is then called with positions along the way. mSkillTargetPosition and
 * mSkillRoadTargets carry state from ReadyForSkill into StartSkill and TraceRoad.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;

public class CommanderSkillManager : MonoSceneSingleton<CommanderSkillManager>
{
    #region 技能需要的辅助

    // 区域技能的预释放区域
    private GameObject mSkillPreDropEffect;
    private Material mSkillPreDropEffectMaterial;

    //单体技能的预释放区域
    private GameObject mSkillArrow;
    private CommanderSkillArrow mCommanderSkillArrow;

    //道中技能的地面特效
    GameObject mCommanderSkillFloorEffect;
    CommanderSkillFloorEffectController mCommanderSkillFloorEffectController;
    #endregion


    #region 技能数据
    //技能数据
    private CommanderSkillData mData;

    #region 道中旅伴技能
    //道中记录受影响的目标
    private List<GameObject> mSkillRoadTargets = new List<GameObject>();
    private Vector3 mSkillTargetPosition = Vector3.zero;
    #endregion
    #endregion

    # region 皇帝技能

    public CommanderSkillData CurSkillData { get { return mData; } set { mData = value; } }

    // Use this for initialization
    void Start()
    {
        // Created once per scene and left inactive until SetCommanderSkillArrowInfo shows it.
        mSkillArrow = Instantiate(Util.LoadResource<GameObject>("Prefab/Skills/CommanderSkillArrow"), Vector3.zero, Quaternion.identity) as GameObject;
        mSkillArrow.SetActive(false);
        mCommanderSkillArrow = mSkillArrow.GetComponent<CommanderSkillArrow>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitCommanderSkillFloorEffect()
    {
        mCommanderSkillFloorEffect = (GameObject)Instantiate(Common.Base.ResourceLoader.LoadResource <GameObject>("Prefab/Skills/CommanderSkillFloorEffect", null));
        mCommanderSkillFloorEffectController = mCommanderSkillFloorEffect.GetComponent<CommanderSkillFloorEffectController>();
        // Reads FloorEffect from mData, so CurSkillData must be set with a valid level before this
        // call.
        mCommanderSkillFloorEffectController.InitEffects(mData.FloorEffect);
        mCommanderSkillFloorEffect.SetActive(false);
    }

    public void SetSkillPreDropEffectColor(Color col)
    {
        // Does nothing until InitPreDropEffect has created the marker.
        if (null == mSkillPreDropEffect)
        {
            return;
        }

        // Skips SetColor when the material already has this colour.
        if (col == mSkillPreDropEffectMaterial.GetColor("_Color"))
        {
            return;
        }

        mSkillPreDropEffectMaterial.SetColor("_Color", col);
    }

    public void SetCommanderSkillArrowInfo(Vector3 pos, float length, Vector3 direction)
    {
        if(mData == null)
        {
            return;
        }
        mSkillArrow.transform.position = pos;
        mSkillArrow.SetActive(true);
        // The arrow component sits on mSkillArrow itself, so this overrides the y just set,
        // keeping x and z and fixing the height at 6.
        mCommanderSkillArrow.transform.position = new Vector3(pos.x, 6.0f, pos.z);
        mCommanderSkillArrow.SetArrowLength(length);
        mCommanderSkillArrow.SetArrowRotate(direction);
    }

    public void InitPreDropEffect()
    {
        mSkillPreDropEffect = Instantiate(Util.LoadResource<GameObject>("Prefab/2D/CaptainSkillPreDropEffect"), Vector3.zero, Quaternion.identity) as GameObject;
        
        mSkillPreDropEffect.SetActive(false);
        mSkillPreDropEffectMaterial = mSkillPreDropEffect.GetComponent<Renderer>().material;
    }

    public void SetSkillPreDropEffectPos(Vector3 pos)
    {
        if(mData == null)
        {
            return;
        }
        // Scale is the diameter divided by 10 in integer arithmetic: radius 25 gives 50 / 10 = 5,
        // and radius 24 gives 48 / 10 = 4.
        mSkillPreDropEffect.transform.localScale = new Vector3(mData.GetRadius() * 2 / 10, mData.GetRadius() * 2 / 10, mData.GetRadius() * 2 / 10);
        mSkillPreDropEffect.transform.position = pos;
        if (!mSkillPreDropEffect.activeSelf)
        {
            mSkillPreDropEffect.SetActive(true);
        }
    }

    public void HideSkillArrow()
    {
        if(mSkillArrow != null)
        {
            mSkillArrow.SetActive(false);
        }
    }

    public void HidePreDropEffect()
    {
        // Requires InitPreDropEffect to have run, since mSkillPreDropEffect is used here without a
        // null check.
        if(mSkillPreDropEffect.activeSelf)
        {
            mSkillPreDropEffect.SetActive(false);
        }
    }

    //做好准备正式开始技能
    public void ReadyForSkill(Vector3 target, float distance)
    {
        mSkillTargetPosition = target;
        mSkillRoadTargets.Clear();
        // Distance is a float, so the division is floating point: distance 12 with RushTime 400
        // gives 12 / 400 * 1000 = 30. StartSkill passes the result to the floor effect.
        mData.MoveSpeedWhenSkill = distance / mData.RushTime * 1000;
    }

    public Vector3 GetTargetPosition()
    {
        return mSkillTargetPosition;
    }

    public void StartSkill(Vector3 commanderPos)
    {
        if (mData != null)
        {
            if (mData.AreaType == CommanderAreaType.Circle)
            {
                string skillPath = "Prefab/Skills/" + mData.Effect;
                // Circle effects are pooled by prefab path: a cached instance is moved and
                // reactivated, otherwise a new one is created and registered for later reuse.
                GameObject obj = MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetCanCircleUseResource(skillPath);
                if (null == obj)
                {
                    obj = Instantiate(Util.LoadResource<GameObject>(skillPath), mSkillTargetPosition, Quaternion.identity) as GameObject;
                    MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddCanCircleUseResource(skillPath, obj);
                }
                else
                {
                    obj.transform.position = mSkillTargetPosition;
                    obj.SetActive(true);
                }
                obj.GetComponent<CommanderSkillController>().StartSkill(mData);

            }
            else if (mData.AreaType == CommanderAreaType.Road)
            {
                mCommanderSkillFloorEffect.transform.position = commanderPos;

                // Uses the target stored by ReadyForSkill and the speed it computed, so
                // ReadyForSkill must run first.
                mCommanderSkillFloorEffectController.Init(mSkillTargetPosition, mData.MoveSpeedWhenSkill);
                mCommanderSkillFloorEffect.SetActive(true);
            }

            // Set for every area type, so a skill of any other type is still disabled and
            // announced without spawning anything.
            mData.Enable = false;

            //技能开始
            Messenger.Broadcast("NOTIFY_CANMDER_SKILL_START");
        }
    }

    public void TraceRoad(Vector3 pos)
    {
        if (mData == null || mData.AreaType != CommanderAreaType.Road)
        {
            return;
        }
        ArmySide targetSide = ArmySide.None;
        // Maps the skill's relative side to an army side. In the DEFENSE, ACTIVITY_KING_DEFENSE
        // and INTRUSION_KING_DEFENSE modes, Enemy maps to Attack and Mine to Defend; in all other
        // modes it is the reverse. Any other TargetSide leaves None.
        if (mData.TargetSide == SkillTargetSide.Enemy)
        {
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                targetSide = ArmySide.Attack;
            }
            else
            {
                targetSide = ArmySide.Defend;
            }
        }
        else if (mData.TargetSide == SkillTargetSide.Mine)
        {
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                targetSide = ArmySide.Defend;
            }
            else
            {
                targetSide = ArmySide.Attack;
            }
        }
        SkillTarget skillTarget = MonoSceneSingleton<FightManager>.GetInstance().GetAttackTarget(targetSide, mData.TargetType, pos,mData.GetRadius(), true);

        for (int i = 0; i < skillTarget.targets.Count; i++)
        {
            if (skillTarget.targets[i] == null)
            {
                continue;
            }

            Attackable attackableTarget = skillTarget.targets[i].GetComponent<Attackable>();
            if (null == attackableTarget) //是否是建筑或士兵
            {
                continue;
            }

            // Targets already hit during this use are skipped, so passing over them again applies
            // nothing.
            if (mSkillRoadTargets.Contains(skillTarget.targets[i]))
            {
                continue;
            }

            ImpactControllerManager impactControllerManager = skillTarget.targets[i].GetComponent<ImpactControllerManager>();
            if (impactControllerManager != null)
            {
                for (int j = 0; j < mData.GetImpacts().Length; j++)
                {
                    // A column with one entry or fewer ends the scan, so later columns are not
                    // applied; an id of 0 or less at the current level means no impact.
                    if (mData.GetImpacts()[j].Length > 1)
                    {
                        if (mData.GetImpacts()[j][mData.Level - 1] > 0)
                        {
                            ImpactData impactData = new ImpactData();
                            impactData.InitById(mData.GetImpacts()[j][mData.Level - 1], mData.Level);
                            impactControllerManager.AddImpact(impactData, false);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // Recorded before the damage call and even when the target has no
            // ImpactControllerManager, so it is not processed again this use.
            mSkillRoadTargets.Add(skillTarget.targets[i]);

            attackableTarget.Attack(mData.Damage, null);
        }
    }

    public bool CurrentSkillEnable()
    {
        // False when no skill is set or StartSkill has already disabled it.
        if (mData == null || !mData.Enable)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 被困状态，清除区域技能（在该状态指挥官技能光效不会消失）
    /// </summary>
    public void ClearCommanderSkillTypeByKingDefense()
    {
        if(mSkillPreDropEffect != null)
        {
            mSkillPreDropEffect.SetActive(false);
        }

        if(mSkillArrow != null)
        {
            mSkillArrow.SetActive(false);
        }
        if (mCommanderSkillFloorEffect != null)
        {
            mCommanderSkillFloorEffect.SetActive(false);
        }

        // Hides the aiming and floor visuals and returns the fight to READY; mData and its Enable
        // flag are left unchanged.
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.READY);
        
    }
    #endregion
}
