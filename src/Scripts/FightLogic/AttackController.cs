/*
 * Drives one fighting unit's attacks: it picks targets for the unit's army, times attack
 * animations against the current target, and delivers each hit either directly or through pooled
 * bullets. RefreshEnemy chooses a target and hands it to the army. SetTarget stores the unit's own
 * target, and Update checks range and facing every frame, then starts the attack animation on an
 * interval. AnimaAttackHit delivers the hit and, for heroes, counts hits toward talents that fire
 * through TriggerTalent and ImpatcApply. Init must run before any target is set or any frame
 * updates, because range, interval, bullet and audio data all come from the AttackData it stores.
 * Death messages clear the target and queue the unit for a new enemy search.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Base;
using System;

public class AttackController : MonoBehaviour
{
    /// <summary>
    /// Spawn point for bullets. Both pooled and freshly instantiated bullets are placed here before
    /// they fly.
    /// </summary>
    public Transform Launcher;

    /// <summary>
    /// The current target. SetTarget and OnDeath keep it in step with the two cached components
    /// below, so Update can read range data without calling GetComponent every frame.
    /// </summary>
    private GameObject m_Target;
    private Attackable mTargetAttackableComponent;
    private WorldObject mTargetWorldObjectComponent;

    /// <summary>
    /// Extra attack interval in milliseconds, added after the factor is applied. It is in
    /// milliseconds because Update compares it against AttackTime * 1000.
    /// </summary>
    private int AttackIntervalAddition;
    /// <summary>
    /// Multiplier on the base interval. It starts at 1 so that an unmodified unit uses the base
    /// interval exactly; AddAttackIntervalFactor(0.2f) makes it 1.2.
    /// </summary>
    private float AttackIntervalFactor = 1.0f;
    /// <summary>
    /// Seconds accumulated in the current attack cycle. A value of zero means the next in-range
    /// frame starts a new attack animation.
    /// </summary>
    private float AttackTime;
    private DamageData mDamage;
    /// <summary>
    /// Flat bonus added to the attack range. Update, SetTarget and GetRealAttackRange all include
    /// it.
    /// </summary>
    private int AttackRangeAddition;
    private AttackData mAttackData;

    private GameObject mBullet;
    /// <summary>
    /// Set by Pause and cleared by Resume. While set, Update neither advances the attack timer nor
    /// starts new attacks.
    /// </summary>
    private bool mPausing;

    private FightObject mFightObjectComponent;

    /// <summary>
    /// Per-talent hit counters for heroes, filled by AddAttackCountTalentData and consumed by
    /// CheckAttackCountTalentTrigger.
    /// </summary>
    private AttackCountTallentInfo mAttackCountTalentData = new AttackCountTallentInfo();

    #region 一些优化需要到的中间缓存区，避免频繁GC
    private AttackTarget mAttackTarget = new AttackTarget();
    private List<Army> mTargetArmyForOptimize = new List<Army>();
    #endregion

    /// <summary>
    /// Reusable bullets for remote attackers. Init fills it with three, AnimaAttackHit takes from
    /// it, and RetrieveBullet puts bullets back. Bullets that are in flight are not in the queue.
    /// </summary>
    private Queue<ThrowBulletAI> mBulletForCircleUse = new Queue<ThrowBulletAI>(3);

    private void Awake()
    {
        // Every other method reaches the army, animation and movement controllers through this
        // component, so it is fetched before anything else runs.
        mFightObjectComponent = gameObject.GetComponent<FightObject>();
        // Deaths are broadcast for every unit. OnDeath filters them down to the current target.
        Messenger.AddListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnDeath);
        Messenger.AddListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnDeath);
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnDestroy()
    {
        // The removals mirror the registrations in Awake, so the messenger stops calling a
        // destroyed component.
        Messenger.RemoveListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnDeath);
        Messenger.RemoveListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnDeath);
        // Only bullets still waiting in the queue are destroyed here. Bullets that were dequeued
        // and are in flight are not reached by this loop.
        foreach (var bullet in mBulletForCircleUse)
        {
            if (bullet != null)
            {
                Destroy(bullet.gameObject);
            }
        }
        mBulletForCircleUse.Clear();
    }

    /// <summary>
    /// Same cleanup as in OnDestroy, but the component stays alive: pooled bullets are destroyed
    /// and the queue is emptied. After this, remote attacks instantiate new bullets until some are
    /// returned through RetrieveBullet.
    /// </summary>
    public void ClearBulletForCircleByKingDefense()
    {
        foreach(var bullet in mBulletForCircleUse)
        {
            if (bullet != null)
            {
                GameObject.Destroy(bullet.gameObject);
            }
        }
        mBulletForCircleUse.Clear();
    }

    /// <summary>
    /// Replaces any earlier talent set with three parallel lists that share an index: talent i has
    /// its hit counter at AttackCounts[i] and its last firing time at LastTriggerTime[i]. The list
    /// passed in is held by reference, not copied, so talents later removed by
    /// CheckAttackCountTalentTrigger also disappear from the caller's list.
    /// </summary>
    public void AddAttackCountTalentData(List<TalentData> datas)
    {
        mAttackCountTalentData.TalentDatas = datas;
        mAttackCountTalentData.AttackCounts = new List<int>();
        mAttackCountTalentData.LastTriggerTime = new List<float>();
        for(int i =0;i<datas.Count;++i)
        {
            mAttackCountTalentData.AttackCounts.Add(0);
            // Starting at time 0 means the first trigger of a talent passes its cooldown once
            // Time.time has reached TriggerInterval / 1000 seconds.
            mAttackCountTalentData.LastTriggerTime.Add(0);
        }
    }



    /// <summary>
    /// Reacts only when the unit that died is this unit's own target. A building death always
    /// releases the army's target lock. A pawn death releases it only when the dead pawn's whole
    /// army is no longer alive. The target is then cleared unless the pitfall manager reports true.
    /// </summary>
    void OnDeath(GameObject obj)
    {
        if (m_Target != null && obj == m_Target)
        {
            WorldObjectType woType = m_Target.GetComponent<WorldObject>().WOType;
            Army parentArmy = mFightObjectComponent.GetArmy();
            if (woType == WorldObjectType.Building && parentArmy.IsTargetLockState())
            {
                parentArmy.SetTargetLockState(false);
            }

            // 单位和建筑死亡时均有可能需要解除目标锁定
            if (woType == WorldObjectType.Pawn && parentArmy.IsTargetLockState())
            {
                // 附上法师的死亡之墙不需要解除目标锁定
                if (!m_Target.GetComponent<FightObject>().GetArmy().IsAlive())
                {
                    parentArmy.SetTargetLockState(false);
                }
            }
            // Stays false for pawn deaths, so a pawn target is always cleared. For buildings, the
            // pitfall manager's answer decides.
            bool shave = false;

            if (woType == WorldObjectType.Building)
            {
                // 将蛊的嘲讽效果转移给我
                shave = MonoSceneSingleton<FightPitfallManager>.GetInstance().
                    CheckIfTauntWhenBuildingDestroy(this.gameObject, parentArmy.GetSide(), this.gameObject.GetComponent<FightObject>().GetPawnType(), obj);
            }
            // Clearing the target forces a path refresh and registers this unit's search
            // controller with FightManager, so a new enemy gets picked. When shave is true, all
            // three target fields are left as they are.
            if (!shave)
            {
                m_Target = null;
                mTargetAttackableComponent = null;
                mTargetWorldObjectComponent = null;
                mFightObjectComponent.GetMoveControllerComponent().bForceRefreshPath = true;
                
                MonoSceneSingleton<FightManager>.GetInstance().AddPawnSearchEnemyInfo(gameObject.GetInstanceID(), mFightObjectComponent.GetSearchEnemyControllerComponent());
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        //添加一个中间状态，以等待本次预暂停结束
        if (MonoSceneSingleton<FightManager>.GetInstance().IsGameOver() 
            || MonoSceneSingleton<FightManager>.GetInstance().IsPreGameOver())
        {
            return;
        }
        if (mPausing)
        {
            return;
        }
        // Attacks are suspended while the unit is under this pitfall effect. The timer does not
        // advance during that time.
        if (Common.Base.MonoSceneSingleton<FightPitfallManager>.GetInstance().IsUnderPitfallEffect(16, gameObject))
        {
            return;
        }
        if (m_Target == null)
        {
            return;
        }

        AnimationController animationController = mFightObjectComponent.GetAnimationControllerComponent();

        if (animationController.state == AnimationState.death)
            return;

        // Effective reach is the target's attackable range plus the unit's own range and bonus.
        // Example: 2 + 3 + 1 = 6, so the unit attacks once the squared distance is at most 36.
        // Comparing squared values avoids a square root.
        float range = mTargetAttackableComponent.GetAttackableRange();
        range += mAttackData.arange + AttackRangeAddition;
        if ((m_Target.transform.position - gameObject.transform.position).sqrMagnitude <= range * range)
        {
            // A unit that arrives while moving stops and restarts its attack cycle from zero, so
            // its first swing starts immediately.
            if (animationController.state == AnimationState.move)
            {
                AttackTime = 0;
                mFightObjectComponent.GetMoveControllerComponent().Stop();
            }

            // 需要转向
            if (MoveController.CheckPawnRotate(gameObject, m_Target.transform.position))
                return;

            // The interval in milliseconds is max(ainterval * factor + addition,
            // MinAttackInterval). Example: a base of 1000, a factor of 0.8 and an addition of 100
            // give 900; with a minimum of 1000 the cycle lasts 1000 ms. When the timer reaches
            // that value it resets to zero, and the next frame starts a new attack.
            if (AttackTime * 1000 >= System.Math.Max(mAttackData.ainterval * AttackIntervalFactor + AttackIntervalAddition, mAttackData.MinAttackInterval))
            {
                AttackTime = 0;
            }
            else
            {
                // The audio and the attack animation start only on the first frame of a cycle. The
                // frames after it just accumulate time.
                if (AttackTime <= 0)
                {
                    if (MonoSingleton<AudioPlayer>.GetInstance() != null)
                    {
                        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>
                            .GetInstance().GetAudioClipCache(mAttackData.attackAudio));
                    }
                    animationController.SetState(AnimationState.attack);
                }
                AttackTime += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Chooses a target for the whole army, not for this unit alone. The result is written to the
    /// army through SetTargetArmyID or SetTargetBuilding. Nothing happens while this unit is
    /// attacking or dead, while its army is missing or target-locked, or while the army has a
    /// position lock and this unit is no longer idle.
    /// </summary>
    public void RefreshEnemy(float minSearchRange)
    {
        AnimationController animationController = mFightObjectComponent.GetAnimationControllerComponent();

        if (animationController == null)
            return;

        if (animationController.state == AnimationState.attack
            || animationController.state == AnimationState.death)
        {
            return;
        }
        //attack need search

        if (mFightObjectComponent == null)
        {
            return;
        }

        if (mFightObjectComponent.GetArmy() == null || mFightObjectComponent.GetArmy().IsTargetLockState())
        {
            return;
        }

        // 如果该军队锁定了阵型目标，且该军队已开始行动，则不需要再重新选择目标
        if (mFightObjectComponent.GetArmy().GetTargetPositionLock() != Vector3.zero &&
            animationController.state != AnimationState.idle)
        {
            return;
        }

        // Any army member that is already attacking fixes the army's target, so the whole army
        // focuses on what that member is hitting.
        GameObject attackingTarget = FindCurArmyAttackingTarget();
        if (attackingTarget == null)
        {
            mAttackTarget.ClearAttackTarget();
            // Priority search runs first when the attack data lists priorities. If it finds
            // neither an army nor a building, the search falls back to the nearest target that is
            // beyond minSearchRange.
            if (mAttackData.AttackPriors.Count > 0)
            {
                GetPriorTarget(mAttackData.AttackPriors, mAttackData.bCanAttackAir, mAttackTarget);
                if (mAttackTarget.TargetArmyID < 0 && mAttackTarget.TargetBuilding == null)
                {
                    //otherwise we get nearest
                    GetNearestTarget(minSearchRange, mAttackData.bCanAttackAir, mAttackTarget);
                }
            }
            else
            {
                GetNearestTarget(minSearchRange, mAttackData.bCanAttackAir, mAttackTarget);
            }
            // A valid army ID takes precedence. Both search methods set the ID to -1 whenever they
            // choose a building, so at most one of the two branches applies.
            if (mAttackTarget.TargetArmyID > -1)
            {
                mFightObjectComponent.GetArmy().SetTargetArmyID(mAttackTarget.TargetArmyID);
            }
            else if (mAttackTarget.TargetBuilding != null)
            {
                mFightObjectComponent.GetArmy().SetTargetBuilding(mAttackTarget.TargetBuilding);
            }
        }
        else
        {
            WorldObject targetWorldComponent = attackingTarget.GetComponent<WorldObject>();
            if (targetWorldComponent.WOType == WorldObjectType.Building)
            {
                mFightObjectComponent.GetArmy().SetTargetBuilding(attackingTarget);
            }
            else if (targetWorldComponent.WOType == WorldObjectType.Pawn)
            {
				mFightObjectComponent.GetArmy().SetTargetArmyID(attackingTarget.GetComponent<FightObject>().GetArmy().GetArmyData().id);
            }
        }
    }

    /// <summary>
    /// Searches within the army's priority range, measured from the army's position. One minDis
    /// runs through the army, building and special passes in order, so a later candidate wins only
    /// if it is strictly closer than everything accepted before it. Example with a range of 10: an
    /// army at distance 8 is taken first, a base at 5 then replaces it and the army ID becomes -1,
    /// and a totem at 6 is ignored.
    /// </summary>
    private void GetPriorTarget(List<int> priorTypeList, bool bCanAttackAir, AttackTarget attackTarget)
    {
        int targetArmyID = -1;
        float minDis = float.MaxValue;
        Dictionary<int, WorldObject> targetBuilds = null;
        Dictionary<int, GameObject> specialBuilds = null;
        Army attackerArmy = gameObject.GetComponent<FightObject>().GetArmy();
        Vector3 pos = attackerArmy.GetArmyPosition();
        int attackRange = attackerArmy.GetArmyAttackPriorRange();
        Dictionary<int, Army> targetArmys = null;

        // Attackers consider defending armies, normal buildings, and the pitfall and totem set.
        // Defenders consider only attacking armies.
        if (attackerArmy.GetSide() == ArmySide.Attack)
        {
            targetArmys = MonoSceneSingleton<FightManager>.GetInstance().GetDefendArmys();
            targetBuilds = MonoSceneSingleton<BuildingManager>.GetInstance().GetNormalBuildings();
            specialBuilds = MonoSceneSingleton<BuildingManager>.GetInstance().GetPitfallAndTotem();
        }
        else if (attackerArmy.GetSide() == ArmySide.Defend)
        {
            targetArmys = MonoSceneSingleton<FightManager>.GetInstance().GetAttackArmys();
        }

        // 军队优先
        if (priorTypeList.Contains((int)AttackTargetDataConfig.PriorType.BaseOrHouseWithArmy))
        {
            // Armies enter the search only when BaseOrHouseWithArmy is among the priority types.
            // Otherwise targetArmyID stays -1.
            foreach (var item in targetArmys)
            {
                if (item.Value == null || !item.Value.IsAlive())
                    continue;
                Vector3 distVec = item.Value.GetArmyPosition() - pos;
                float mag = distVec.magnitude;
                if (mag < minDis && mag < attackRange)
                {
                    // A unit that cannot attack air skips any army that has no land pawn, so it
                    // never locks onto an all-air army.
                    if (!bCanAttackAir)
                    {
                        //地面单位过滤天上的单位
                        if (!bCanAttackAir && item.Value.HasLandPawn() == false)
                        {
                            continue;
                        }
                    }

                    minDis = mag;
                    targetArmyID = item.Key;
                }
            }
        }

        // The army result is recorded before the building passes. On the defend side it is final.
        attackTarget.ClearAttackTarget();
        attackTarget.TargetArmyID = targetArmyID;

        if (attackerArmy.GetSide() == ArmySide.Attack)
        {
            GameObject targetBuildObj = null;
            Building targetBuildComp = null;
            Attackable targetBuildAttackable = null;
            if (priorTypeList.Contains((int)AttackTargetDataConfig.PriorType.Base) || priorTypeList.Contains((int)AttackTargetDataConfig.PriorType.Barrack))
            {
                foreach (var dic in targetBuilds)
                {
                    if (dic.Value == null)
                        continue;
                    // The Base priority accepts Base and NormalBuilding types.
                    if (priorTypeList.Contains((int)AttackTargetDataConfig.PriorType.Base))
                    {
                        if (dic.Value.GetBuildingComponent().GetBuildingData().type == MapBuildingType.Base
                       || dic.Value.GetBuildingComponent().GetBuildingData().type == MapBuildingType.NormalBuilding)
                        {
                            Vector3 distVec = dic.Value.gameObject.transform.position - pos;
                            float mag = distVec.magnitude;
                            if (mag < minDis && mag < attackRange)
                            {
                                targetBuildObj = dic.Value.gameObject;
                                minDis = mag;
                            }
                        }
                    }

                    // The Barrack priority accepts Base, Tower and Barrack types. With both
                    // priorities listed, a Base can be measured twice, which does not change the
                    // result because the comparison is strict.
                    if (priorTypeList.Contains((int)AttackTargetDataConfig.PriorType.Barrack))
                    {
                        if (dic.Value.GetBuildingComponent().GetBuildingData().type != MapBuildingType.Base
                       && dic.Value.GetBuildingComponent().GetBuildingData().type != MapBuildingType.Tower
                       && dic.Value.GetBuildingComponent().GetBuildingData().type != MapBuildingType.Barrack)
                        {
                            continue;
                        }
                        Vector3 distVec = dic.Value.gameObject.transform.position - pos;
                        float mag = distVec.magnitude;
                        if (mag < minDis && mag < attackRange)
                        {
                            targetBuildObj = dic.Value.gameObject;
                            minDis = mag;
                        }
                    }
                }
            }

            if (priorTypeList.Contains((int)AttackTargetDataConfig.PriorType.Special))
            {
                foreach (var dic in specialBuilds)
                {
                    if (dic.Value == null || !dic.Value.activeSelf)
                        continue;
                    float mag = (dic.Value.transform.position - pos).magnitude;
                    if (mag < minDis && mag < attackRange)
                    {
                        targetBuildComp = dic.Value.GetComponent<Building>();
                        // Flags count only while they have an Attackable with HP above zero. Other
                        // special buildings count whenever they are active.
                        if (targetBuildComp.GetBuildingData().type != MapBuildingType.Flag)
                        {
                            targetBuildObj = dic.Value;
                            minDis = mag;
                        }
                        else
                        {
                            targetBuildAttackable = dic.Value.GetComponent<Attackable>();
                            if (targetBuildAttackable == null)
                            {
                                continue;
                            }
                            if (targetBuildAttackable.GetHp() > 0)
                            {
                                targetBuildObj = dic.Value;
                                minDis = mag;
                            }
                        }
                    }
                }
            }
            // A chosen building overrides any army found earlier, because it was only accepted
            // when it was closer than that army.
            if (targetBuildObj != null)
            {
                attackTarget.TargetArmyID = -1;
                attackTarget.TargetBuilding = targetBuildObj;
                return;
            }
        }
        else if (attackerArmy.GetSide() == ArmySide.Defend)
        {
            return;
        }
    }

    /// <summary>
    /// Like GetPriorTarget, but it considers every normal building and special building, with no
    /// type filter and no upper distance. minRange is an exclusive lower bound: with minRange 2, a
    /// candidate at distance 1.5 or exactly 2 is skipped. Defenders search armies only.
    /// </summary>
    public void GetNearestTarget(float minRange, bool bCanAttackAir, AttackTarget attackTarget)
    {
        Army attackerArmy = gameObject.GetComponent<FightObject>().GetArmy();
        Vector3 pos = attackerArmy.GetArmyPosition();
        Dictionary<int, WorldObject> targetBuilds = null;
        Dictionary<int, GameObject> specialBuilds = null;
        Dictionary<int, Army> targetArmys = null;
        if (attackerArmy.GetSide() == ArmySide.Attack)
        {
            targetArmys = MonoSceneSingleton<FightManager>.GetInstance().GetDefendArmys();
            targetBuilds = MonoSceneSingleton<BuildingManager>.GetInstance().GetNormalBuildings();
            specialBuilds = MonoSceneSingleton<BuildingManager>.GetInstance().GetPitfallAndTotem();
        }
        else if (attackerArmy.GetSide() == ArmySide.Defend)
        {
            targetArmys = MonoSceneSingleton<FightManager>.GetInstance().GetAttackArmys();
        }
        int targetArmyID = -1;

        float minDis = float.MaxValue;
        foreach (KeyValuePair<int, Army> item in targetArmys)
        {
            if (item.Value == null || !item.Value.IsAlive())
                continue;
            Vector3 distVec = item.Value.GetArmyPosition() - pos;
            float mag = distVec.magnitude;
            // Candidates at minRange or closer are skipped. Anything farther counts, however
            // distant.
            if (mag < minDis && mag > minRange)
            {
                if (!bCanAttackAir)
                {
                    //地面单位过滤天上的单位
                    if (!bCanAttackAir && item.Value.HasLandPawn() == false)
                    {
                        continue;
                    }
                }
                minDis = mag;
                targetArmyID = item.Key;
            }
        }

        attackTarget.ClearAttackTarget();
        attackTarget.TargetArmyID = targetArmyID;

        if (attackerArmy.GetSide() == ArmySide.Attack)
        {
            GameObject targetBuildObj = null;
            Building targetBuildComp = null;
            Attackable targetBuildAttackable = null;
            foreach (var dic in targetBuilds)
            {
                if (dic.Value == null)
                    continue;
                Vector3 distVec = dic.Value.gameObject.transform.position - pos;
                float mag = distVec.magnitude;
                // The building pass inherits minDis from the army pass, so a building wins only if
                // it is closer than the chosen army.
                if (mag < minDis && mag > minRange)
                {
                    targetBuildObj = dic.Value.gameObject;
                    minDis = mag;
                }
            }

            foreach (var dic in specialBuilds)
            {
                if (dic.Value == null || !dic.Value.activeSelf)
                    continue;
                float mag = (dic.Value.transform.position - pos).magnitude;
                // Flags again require an Attackable with HP above zero. The army ID is cleared
                // below whenever any building wins.
                if (mag < minDis && mag > minRange)
                {
                    targetBuildComp = dic.Value.GetComponent<Building>();
                    if(targetBuildComp.GetBuildingData().type != MapBuildingType.Flag)
                    {
                        targetBuildObj = dic.Value;
                        minDis = mag;
                    }
                    else
                    {
                        targetBuildAttackable = dic.Value.GetComponent<Attackable>();
                        if (targetBuildAttackable == null)
                        {
                            continue;
                        }
                        if (targetBuildAttackable.GetHp() > 0)
                        {
                            targetBuildObj = dic.Value;
                            minDis = mag;
                        }
                    }
                }
            }
            if (targetBuildObj != null)
            {
                attackTarget.TargetArmyID = -1;
                attackTarget.TargetBuilding = targetBuildObj;
                return;
            }
        }
        else if (attackerArmy.GetSide() == ArmySide.Defend)
        {
            return;
        }
    }

    /// <summary>
    /// Checks the hero first, then the soldiers in list order, and returns the target of the first
    /// one found in the attack state. That target can be null. The result is null when the army is
    /// missing or no member is attacking.
    /// </summary>
    public GameObject FindCurArmyAttackingTarget()
    {
        Army parentArmy = mFightObjectComponent.GetArmy();
        if (parentArmy == null)
        {
            return null;
        }
        GameObject heroObj = parentArmy.GetHero();
        FightObject fightObjectTmp;
        if (heroObj != null)
        {
            fightObjectTmp = heroObj.GetComponent<FightObject>();
            if (fightObjectTmp.GetAnimationControllerComponent().state == AnimationState.attack)
            {
                return fightObjectTmp.GetAttackControllerComponent().GetTarget();
            }
        }
        List<GameObject> soldiers = parentArmy.GetSoldiers();
        for (int i = 0; i < soldiers.Count; ++i)
        {
            if (soldiers[i] == null)
            {
                continue;
            }
            fightObjectTmp = soldiers[i].GetComponent<FightObject>();
            if (fightObjectTmp.GetAnimationControllerComponent().state == AnimationState.attack)
            {
                return fightObjectTmp.GetAttackControllerComponent().GetTarget();
            }
        }

        return null;
    }

    /// <summary>
    /// Must run before SetTarget or Update, because both read mAttackData. Remote attackers load
    /// their bullet prefab and pre-build three inactive bullets. Each bullet is initialised with
    /// the bullet info, the damage, this controller, and the army's commander flag.
    /// </summary>
    public void Init(AttackData data, DamageData damageData)
    {
        mAttackData = data;
        mDamage = damageData;

        if (mAttackData.bIsRemote)
        {
            mBullet = ResourceLoader.LoadResource<GameObject>(string.Format("Prefab/Bullets/{0}", mAttackData.bulletInfo.bulletModel), "fight_object");
            for (int i = 0; i < 3; ++i)
            {
                GameObject bulletObj = GameObject.Instantiate(mBullet);
                bulletObj.SetActive(false);
                ThrowBulletAI bulletAI = bulletObj.GetComponent<ThrowBulletAI>();
                bulletAI.Init(mAttackData.bulletInfo, mDamage, this, mFightObjectComponent.GetArmy().GetArmyData().isCommander);
                mBulletForCircleUse.Enqueue(bulletAI);
            }
        }

        // Audio clips are cached only in fight scenes. Update and the bullet's hit sound later
        // fetch them from this cache by name.
        if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {
            MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache(mAttackData.attackAudio);
            MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddAudioClipCache(mAttackData.bulletInfo.hitAudio);
        }

    }

    /// <summary>
    /// The attack timer resets only when the target actually changes, so assigning the same target
    /// again does not restart a cycle that is in progress. If the new target is out of reach under
    /// the same formula Update uses, the unit is sent moving with MoveTo(Vector3.zero).
    /// </summary>
    public void SetTarget(GameObject obj)
    {
        bool bTargetChanged = obj != m_Target;
        m_Target = obj;
        if (obj != null)
        {
            mTargetAttackableComponent = obj.GetComponent<Attackable>();
            mTargetWorldObjectComponent = obj.GetComponent<WorldObject>();
            if (bTargetChanged)
            {
                AttackTime = 0;
            }

            float range = mTargetAttackableComponent.GetAttackableRange();
            range += mAttackData.arange + AttackRangeAddition;
            if ((obj.transform.position - gameObject.transform.position).sqrMagnitude > range * range)
            {
                mFightObjectComponent.GetMoveControllerComponent().MoveTo(Vector3.zero);
            }
        }
        else
        {
            mTargetAttackableComponent = null;
            mTargetWorldObjectComponent = null;
        }
    }

    public GameObject GetTarget()
    {
        return m_Target;
    }

    public WorldObject GetTargetWorldObjectComponent()
    {
        return mTargetWorldObjectComponent;
    }

    public bool HasTarget()
    {
        return m_Target != null;
    }

    /// <summary>
    /// The range, interval and factor bonuses below all accumulate. Passing a negative value takes
    /// back an earlier bonus.
    /// </summary>
    public void AddAttackRange(int range)
    {
        AttackRangeAddition += range;
    }

    public void AddAttackInterval(int addInterval)
    {
        AttackIntervalAddition += addInterval;
    }

    public void AddAttackIntervalFactor(float addIntervalFactor)
    {
        AttackIntervalFactor += addIntervalFactor;
    }

    /// <summary>
    /// Delivers the hit for the attack that is currently playing. Heroes count the hit toward their
    /// talents first, and the hit is dropped if talent processing cleared the target.
    /// </summary>
    void AnimaAttackHit()
    {
        if (m_Target == null)
        {
            return;
        }

        if (mFightObjectComponent.GetPawnType() == PawnType.HERO)
        {
            CheckAttackCountTalentTrigger();
            if(m_Target == null)
            {
                //若天赋结算过程中将对手移除，则本次攻击动画就不再扣血
                return;
            }
        }

        if (mAttackData.bIsRemote)    //远程攻击
        {
            ThrowBulletAI bulletAI = null;
            // A pooled bullet is moved to the launcher and shown. When the pool is empty, a new
            // bullet is instantiated at the launcher. A bullet later passed to RetrieveBullet
            // joins the queue, so the pool can grow beyond three.
            if (mBulletForCircleUse.Count > 0)
            {
                bulletAI = mBulletForCircleUse.Dequeue();
                bulletAI.gameObject.transform.position = Launcher.position;
                bulletAI.gameObject.SetActive(true);
            }
            else
            {
                GameObject bulletTmp = (GameObject)(GameObject.Instantiate(mBullet, Launcher.position,
                        Quaternion.identity));
                bulletAI = bulletTmp.GetComponent<ThrowBulletAI>();
            }
            bulletAI.SetTarget(m_Target);
        }
        else   //近战攻击
        {
            // The shared damage object is tagged as pawn damage before the target applies it
            // directly. Melee attacks pass no bullet.
            mDamage.DamageDetailType = DamageDetailType.PAWN;
            m_Target.GetComponent<Attackable>().Attack(mDamage, null);
        }
    }


    /// <summary>
    /// Unlike the checks in Update and SetTarget, this leaves out the target's own attackable
    /// range.
    /// </summary>
    public int GetRealAttackRange()
    {
        return mAttackData.arange + AttackRangeAddition;
    }

    public void Pause()
    {
        mPausing = true;
    }

    public void Resume()
    {
        mPausing = false;
    }

    public AttackData GetAttackData()
    {
        return mAttackData;
    }

    /// <summary>
    /// Walks the lists backwards so that RemoveAt(i) only shifts entries that were already visited.
    /// Each hit raises every counter by one. A talent fires when count - 1 equals the trigger
    /// parameter for its level. Example: with a parameter of 3, the counts go 1, 2, 3, 4, and at 4
    /// the talent fires and its counter resets to 0.
    /// </summary>
    private void CheckAttackCountTalentTrigger()
    {
        if (mAttackCountTalentData.AttackCounts == null)
        {
            return;
        }
        for (int i = mAttackCountTalentData.AttackCounts.Count - 1; i >= 0; --i)
        {
            ++mAttackCountTalentData.AttackCounts[i];
            if (mAttackCountTalentData.AttackCounts[i] - 1 ==
                mAttackCountTalentData.TalentDatas[i].TriggerParameter[mAttackCountTalentData.TalentDatas[i].TalentLevel - 1])
            {
                mAttackCountTalentData.AttackCounts[i] = 0;
                // The counter resets even when the cooldown blocks the trigger, so a blocked
                // talent has to collect a full set of hits again. An interval of -1 makes the
                // threshold negative, so the check never blocks.
                if (Time.time - mAttackCountTalentData.LastTriggerTime[i] < mAttackCountTalentData.TalentDatas[i].TriggerInterval / 1000.0f)
                {
                    continue;
                }
                TriggerTalent(mFightObjectComponent.GetArmy(), mAttackCountTalentData.TalentDatas[i]);
                mAttackCountTalentData.LastTriggerTime[i] = Time.time;
                // A talent with an interval of -1 is removed from all three parallel lists after
                // it fires once.
                if (mAttackCountTalentData.TalentDatas[i].TriggerInterval == -1)
                {
                    mAttackCountTalentData.TalentDatas.RemoveAt(i);
                    mAttackCountTalentData.AttackCounts.RemoveAt(i);
                    mAttackCountTalentData.LastTriggerTime.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Computes the position for the skill: either the hero's position, or the position of the
    /// hero's current target. Then it applies the listed impacts and launches a skill, a summon, an
    /// effect and a sound, as the talent defines. Impacts are applied before the position check
    /// below, so they still land when that check ends the method early.
    /// </summary>
    public static void TriggerTalent(Army heroOwnerArmy, TalentData talent)
    {
        Vector3 skillPos = Vector3.zero;
        if (talent.TriggerSkillPosType == TalentTriggerSkillPosType.HERO_POSITION)
        {
            skillPos = heroOwnerArmy.GetHero() == null ? Vector3.zero : heroOwnerArmy.GetHero().transform.position;
        }
        else if (heroOwnerArmy.GetHero() != null && heroOwnerArmy.GetHero().GetComponent<AttackController>().GetTarget() != null)
        {
            skillPos = heroOwnerArmy.GetHero().GetComponent<AttackController>().GetTarget().transform.position;
        }
        // Each TargetSelectType[i] is paired with ImpactDatas[i]. A first entry of zero or less
        // skips all impacts.
        if (talent.TargetSelectType[0] > 0)
        {
            for (int i = 0; i < talent.TargetSelectType.Length; ++i)
            {
                ImpatcApply(heroOwnerArmy, (TalentSelectType)(talent.TargetSelectType[i]), talent.ImpactDatas[i]);
            }
        }
        // When a position was required but resolved to zero, for example because the hero or its
        // target is missing, the skill, summon, effect and sound are all skipped.
        if (talent.TriggerSkillPosType != TalentTriggerSkillPosType.NONE && skillPos == Vector3.zero)
        {
            return;
        }

        if (talent.TriggerSkillID > 0)
        {
            // The skill ID is offset by level: a TriggerSkillID of 5000 at talent level 3 gives
            // 5002.
            SkillTreasureData data = SkillManager.MakeSkillData(0, SkillKind.NormalSkill,
                talent.TriggerSkillID + talent.TalentLevel - 1, 0);
            data.Enable = true;
            (data as SkillNormalData).IsInitiativeSkill = false;
            (data as SkillNormalData).SkillSourceArmySide = heroOwnerArmy.GetArmyData().mSide;
            Singleton<SkillManager>.GetInstance().AddSkillNormal(skillPos, data as SkillNormalData);
        }
        if (talent.TriggerSummonID > 0)
        {
            // Each summon takes the next queued army ID and removes it from the queue. Once the
            // queue is empty, -1 is passed.
            Singleton<SkillManager>.GetInstance().AddSkillSummon(skillPos, talent.SummonData,
                heroOwnerArmy.GetArmyData().mSide, talent.SumonArmyIDs.Count <= 0 ? -1 : talent.SumonArmyIDs.Dequeue());
        }
        if (talent.TriggerEffectName != "-1")   //-1则无播放
        {  
            string triggerEffectPathName = "Prefab/Effects/" + talent.TriggerEffectName;
            // A cached reusable instance is preferred. A new effect is instantiated only when the
            // cache returns none.
            GameObject effect = MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetCanCircleUseResource(triggerEffectPathName);
            if(effect == null)
            {
                effect = (GameObject)(GameObject.Instantiate(Util.LoadResource<GameObject>(triggerEffectPathName)));
            }

            if (effect.activeSelf == false)
            {
                effect.SetActive(true);
            }
            effect.transform.position = heroOwnerArmy.GetHero() != null ? heroOwnerArmy.GetHero().transform.position : Vector3.zero;
            effect.transform.rotation = Quaternion.identity;
            effect.transform.localScale = Vector3.one;
            // The effect is registered for return to the reusable cache, with a Duration of 10
            // counted from the current Time.time.
            ResourceRetrievePending pending = new ResourceRetrievePending();

            pending.BeginPendingTime = Time.time;
            pending.Duration = 10;
            pending.Name = triggerEffectPathName;
            pending.ResourceGameObject = effect;
            pending.ResourceType = CacheResourceType.CIRCLE_USE;

            MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddPendingRetrieveResource(pending);
        }
        if(talent.TriggerSoundName != "-1")
        {
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetAudioClipCache(talent.TriggerSoundName));
        }
    }

    /// <summary>
    /// 天赋的静态效果添加
    /// </summary>
	public static void ImpatcApply(Army heroOwnerArmy, TalentSelectType type, ImpactData data)
    {
        // Types without a case apply nothing. In the side-wide cases, the army whose key matches
        // the tagArmyID returned by GetArmysIncludeCaptainByArmySide is skipped, as are null
        // entries. The enemy side is found by flipping Attack to Defend; any other side maps to
        // Attack.
        switch (type)
        {
            case TalentSelectType.HERO:
                {
                    MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(heroOwnerArmy.GetHero(), data);
                }
                break;
            case TalentSelectType.SOLDIER_BELONE_THIS_HERO:
                {
                    for (int i = 0; i < heroOwnerArmy.GetSoldiers().Count; ++i)
                    {
                        MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(heroOwnerArmy.GetSoldiers()[i], data);
                    }
                }
                break;
            case TalentSelectType.ARMY:
                {
                    MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(heroOwnerArmy.GetHero(), data);
                    for (int i = 0; i < heroOwnerArmy.GetSoldiers().Count; ++i)
                    {
                        MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(heroOwnerArmy.GetSoldiers()[i], data);
                    }
                }
                break;
            case TalentSelectType.ALL_HERO_MY_SIDE:
                {
                    int tagArmyID = -1;
                    Dictionary<int, Army> sideArmys = MonoSceneSingleton<FightManager>.GetInstance().GetArmysIncludeCaptainByArmySide(heroOwnerArmy.GetSide(), ref tagArmyID);
                    foreach (var army in sideArmys)
                    {
                        if (tagArmyID == army.Key || army.Value == null)
                            continue;
                        MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(army.Value.GetHero(), data);
                    }
                }
                break;
            case TalentSelectType.ALL_SOLDIER_MY_SIDE:
                {
                    int tagArmyID = -1;
                    Dictionary<int, Army> sideArmys = MonoSceneSingleton<FightManager>.GetInstance().GetArmysIncludeCaptainByArmySide(heroOwnerArmy.GetSide(), ref tagArmyID);
                    foreach (var army in sideArmys)
                    {
                        if (tagArmyID == army.Key || army.Value == null)
                            continue;
                        for (int i = 0; i < army.Value.GetSoldiers().Count; ++i)
                        {
                            MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(army.Value.GetSoldiers()[i], data);
                        }
                    }
                }
                break;
            case TalentSelectType.ALL_ARMY_MY_SIDE:
                {
                    int tagArmyID = -1;
                    Dictionary<int, Army> sideArmys = MonoSceneSingleton<FightManager>.GetInstance().GetArmysIncludeCaptainByArmySide(heroOwnerArmy.GetSide(), ref tagArmyID);
                    foreach (var army in sideArmys)
                    {
                        if (tagArmyID == army.Key || army.Value == null)
                            continue;
                        MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(army.Value.GetHero(), data);
                        for (int i = 0; i < army.Value.GetSoldiers().Count; ++i)
                        {
                            MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(army.Value.GetSoldiers()[i], data);
                        }
                    }
                }
                break;
            case TalentSelectType.ATTACK_TARGET:
                {
                    if (heroOwnerArmy.GetHero() == null)
                        break;
                    // The hero's current target can be null here. It is passed through unchanged.
                    MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(heroOwnerArmy.GetHero().GetComponent<AttackController>().GetTarget(), data);
                }
                break;
            case TalentSelectType.ALL_HERO_ENEMY_SIDE:
                {
                    int tagArmyID = -1;
                    Dictionary<int, Army> sideArmys = MonoSceneSingleton<FightManager>.GetInstance().GetArmysIncludeCaptainByArmySide(heroOwnerArmy.GetSide() == ArmySide.Attack ? ArmySide.Defend : ArmySide.Attack, ref tagArmyID);
                    foreach (var army in sideArmys)
                    {
                        if (tagArmyID == army.Key || army.Value == null)
                            continue;
                        MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(army.Value.GetHero(), data);
                    }
                }
                break;
            case TalentSelectType.ALL_SOLDIER_ENEMY_SIDE:
                {
                    int tagArmyID = -1;
                    Dictionary<int, Army> sideArmys = MonoSceneSingleton<FightManager>.GetInstance().GetArmysIncludeCaptainByArmySide(heroOwnerArmy.GetSide() == ArmySide.Attack ? ArmySide.Defend : ArmySide.Attack, ref tagArmyID);
                    foreach (var army in sideArmys)
                    {
                        if (tagArmyID == army.Key || army.Value == null)
                            continue;
                        for (int i = 0; i < army.Value.GetSoldiers().Count; ++i)
                        {
                            MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(army.Value.GetSoldiers()[i], data);
                        }
                    }
                }
                break;
            case TalentSelectType.ALL_ARMY_ENEMY_SIDE:
                {
                    int tagArmyID = -1;
                    Dictionary<int, Army> sideArmys = MonoSceneSingleton<FightManager>.GetInstance().GetArmysIncludeCaptainByArmySide(heroOwnerArmy.GetSide() == ArmySide.Attack ? ArmySide.Defend : ArmySide.Attack, ref tagArmyID);
                    foreach (var army in sideArmys)
                    {
                        if (tagArmyID == army.Key || army.Value == null)
                            continue;
                        MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(army.Value.GetHero(), data);
                        for (int i = 0; i < army.Value.GetSoldiers().Count; ++i)
                        {
                            MonoSceneSingleton<FightManager>.GetInstance().ImpactApply(army.Value.GetSoldiers()[i], data);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Bullets return here when they are done. Init adds this controller to each bullet, so bullets
    /// know where to come back.
    /// </summary>
    public void RetrieveBullet(ThrowBulletAI bullet)
    {
        mBulletForCircleUse.Enqueue(bullet);
    }
}
