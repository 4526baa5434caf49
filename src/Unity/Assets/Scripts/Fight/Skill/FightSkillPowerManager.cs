/*
 * Tracks the fight's skill energy and per-skill use counts, keeps the UIFight energy text in sync
 * and broadcasts SKILL_POWER_VALUE_CHANGE on each energy change. Both values are stored multiplied
 * by 128 with random noise added that stays below the next step. They are read back by flooring
 * and shifting right by 7. InitSkillPower must run first to bind the UI and set the starting
 * energy.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using UnityEngine;


/// <summary>
/// 技能能量
/// </summary>
public class FightSkillPowerManager : MonoSceneSingleton<FightSkillPowerManager>
{
    #region Members
    private int mCurrentSkillPower
    {
        get
        {
            return (Mathf.FloorToInt(mCurrentSkillPower_Hide)) >> 7;
        }
        set
        {
            // Example: value 5 gives 5 << 7 = 640, plus 0 to 119 and a fraction under 0.9, such as
            // 700.4; the getter floors to 700, and 700 >> 7 returns 5. The noise stays under 128,
            // so it never reaches the next step.
            mCurrentSkillPower_Hide = (value << 7) + UnityEngine.Random.Range(0, 120) + UnityEngine.Random.Range(0f, 0.9f);
        }
    }

    private float mCurrentSkillPower_Hide = 0f;
    private UIFight mUIFight;

    Dictionary<int, float> mSkillUseCount = new Dictionary<int, float>();


    List<int> mDestroyedBuildingOnlyID = new List<int>();
    #endregion

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitSkillPower(UIFight uiFight)
    {
        mUIFight = uiFight;
        int iTowerId = PlayerData.GetInstance().GetBachelorTowerID();
        if (iTowerId == 0)
        {
            // A tower id of 0 falls back to this fixed id.
            iTowerId = 60501;
        }

        int[] energyDropCount = TableDataManager.GetInstance().buildingsTable.GetIntArray(iTowerId, "heroslots");
        // The second heroslots entry is added as starting energy; with fewer than two entries the
        // energy is left as it is.
        if (energyDropCount.Length >= 2)
        {
            mCurrentSkillPower += energyDropCount[1];
        }

        GuideGroupEnum guideGroupEnum = UserGuideManager.GetInstance().GetGuideStepInfo().Group;
        if (guideGroupEnum == GuideGroupEnum.FirstFight)
        {
            // During the first-fight guide the energy is replaced by the guide's value.
            mCurrentSkillPower = MonoSingleton<GuideCanvasController>.GetInstance().EnergyValue;
        }
    }

    public int GetCurSkillPower()
    {
        return mCurrentSkillPower;
    }

    public void AddCurSkillPower(int addValue, ESkillPowerAddType addType = ESkillPowerAddType.NONE, Building destroyedBuilding = null)
    {
        int old = mCurrentSkillPower;
        mCurrentSkillPower = (mCurrentSkillPower + addValue);

        if (mUIFight != null)
        {
            mUIFight.SkillPowerPoint.text = mCurrentSkillPower.ToString();
        }

        // Broadcasts the value from before the change, whereas SetCurSkillPower sends the new
        // value.
        Messenger.Broadcast<int>("SKILL_POWER_VALUE_CHANGE", old);
        if (addType == ESkillPowerAddType.BUILDING_DESTROY)
        {
            // Building-destroy gains play the text animation every time, but the icon animation
            // only the first time each building id is seen.
            mUIFight.SkillPowerPointTextDoMove();

            //摧毁能量塔
            if (!mDestroyedBuildingOnlyID.Contains(destroyedBuilding.id))
            {
                mDestroyedBuildingOnlyID.Add(destroyedBuilding.id);
                mUIFight.SkillPowerIconDoMove();
            }
        }
    }

    /// <summary>
    /// 设置能量
    /// </summary>
    public void SetCurSkillPower(int addValue)
    {
        mCurrentSkillPower = addValue;
        if (mUIFight != null)
        {
            mUIFight.SkillPowerPoint.text = mCurrentSkillPower.ToString();
        }

        Messenger.Broadcast<int>("SKILL_POWER_VALUE_CHANGE", mCurrentSkillPower);
    }

    public void SubCurSkillPower(int subValue)
    {
        int old = mCurrentSkillPower;
        // Clamps at zero: energy 3 minus 5 gives 0.
        mCurrentSkillPower = (mCurrentSkillPower < subValue) ? 0 : mCurrentSkillPower - subValue;
        if (mUIFight != null)
        {
            mUIFight.SkillPowerPoint.text = mCurrentSkillPower.ToString();
        }

        Messenger.Broadcast<int>("SKILL_POWER_VALUE_CHANGE", old);
    }

    /// <summary>
    /// 技能能量
    /// </summary>
    /// <param name="skillID"></param>
    /// <param name="powerPoint"></param>
    public void SetUISkillPower(int skillID, int powerPoint)
    {
        if (mUIFight == null)
        {
            return;
        }

        // Skill ids at or past the button count are ignored.
        if (skillID >= mUIFight.SkillButtons.Length)
        {
            return;
        }

        mUIFight.SkillButtons[skillID].GetComponent<FightSkillPanel>().SetNeedPowerPointTextValue(powerPoint);

    }


    public void AddSkillUseCount(int skillID)
    {
        // Only skills registered through AddUseSkillCountInfo are counted; others are ignored.
        if (!mSkillUseCount.ContainsKey(skillID))
        {
            return;
        }
        //不清零完全能量塔使用次数
        int usecount = (Mathf.FloorToInt(mSkillUseCount[skillID]) >> 7);
        usecount++;
        // Uses the same scaling as the energy value: count 2 becomes 256 plus noise under 120, and
        // GetSkillUseCount decodes it back to 2.
        mSkillUseCount[skillID] = (usecount << 7) + UnityEngine.Random.Range(0, 120) + UnityEngine.Random.Range(0f, 0.9f);
    }

    public int GetSkillUseCount(int skillID)
    {
        if (!mSkillUseCount.ContainsKey(skillID))
        {
            return 0;
        }

        return (Mathf.FloorToInt(mSkillUseCount[skillID])) >> 7;
    }

    public void AddUseSkillCountInfo(int skillID)
    {
        if (mSkillUseCount.ContainsKey(skillID))
        {
            return;
        }
        // Registers the skill with 0, which decodes to a count of 0; an existing entry keeps its
        // count.
        mSkillUseCount.Add(skillID, 0);
    }

    public void ClearAllUseSkillCount()
    {
        mSkillUseCount.Clear();
    }
}
