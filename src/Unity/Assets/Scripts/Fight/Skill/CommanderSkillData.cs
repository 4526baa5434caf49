/*
 * Holds one commander skill's settings, read from the captainSkills table for a given id and
 * level. InitById fills per-level arrays from table columns, and most accessors pick the entry at
 * index Level - 1, so Level must be at least 1 and within each array's length.
 * CommanderSkillManager reads the targeting, radius, effect, impact and damage values from it. The
 * manager also writes MoveSpeedWhenSkill before a road skill runs and clears Enable once a skill
 * starts.
 */
using UnityEngine;
using System;
using Common.Base;

public class CommanderSkillData : SkillBaseData
{
    public int SkillId;
    public int Level;

    /// <summary>
    /// Selects how the manager runs the skill: Circle spawns an effect at the target point, and
    /// Road moves a floor effect and hits targets along the path.
    /// </summary>
    public CommanderAreaType AreaType;

    public SkillTargetSide TargetSide;

    public SkillTargetType TargetType;
    public int Duration;


    private int[] mCD;
    private string mIcon;
    private string mName;
    private int[] mRadius;

    /// <summary>
    /// Ten impact columns (impact1 to impact10), each an array indexed by level; TraceRoad stops at
    /// the first column with at most one entry.
    /// </summary>
    private int[][] mImpacts;
    private string[] mEffects;
    private int[] mEffectDelays;

    public string PreEffect;
    public string ShakeId;

    private string[] mSounds;
    private int[] mSoundDelays;
    private string[] mIcons;

    private int[] mDamages;
    private DamageType mDamageTypeValue;
    private int[] mDamageDelays;

    /// <summary>
    /// Stays -1 until InitById finds the table or Id is set.
    /// </summary>
    private int mId = -1;

    public int RushTime;

    /// <summary>
    /// Not read from the table; CommanderSkillManager.ReadyForSkill computes it from the rush
    /// distance and RushTime.
    /// </summary>
    public float MoveSpeedWhenSkill;
    public int SkillEffectDuration;

    private string[] mRemarks;

    private int[] mEffectDurations;


    private int[] mStartCDs;
    private string[] mFloorEffects;

    /// <summary>
    /// Starts true; StartSkill sets it false, and CurrentSkillEnable then reports the skill as
    /// unusable until something sets it back.
    /// </summary>
    private bool mEnable = true;

    #region 指定技能

    /// <summary>
    /// 通过ID指定技能
    /// </summary>
    /// <param name="selectedId">Selected identifier.</param>
    /// <param name="dataId">Data identifier.</param>
    public void InitById(int selectedId, int dataId, int level)
    {
        TableInfo table = TableDataManager.GetInstance().captainSkills;
        // If the table is missing, nothing is assigned, so Id stays -1 and the per-level arrays
        // stay null.
        if (table != null)
        {
            mId = selectedId;
            this.SkillId = dataId;
            this.Level = level;
            mName = table.GetString(this.SkillId, "skillname");
            AreaType = (CommanderAreaType)table.GetInt(this.SkillId, "skilltype");
            mRadius =  table.GetIntArray(this.SkillId, "releaserange");
            TargetSide = (SkillTargetSide)table.GetInt(this.SkillId, "selective");
            TargetType = (SkillTargetType)table.GetInt(this.SkillId, "selectivetype");
            Duration = table.GetInt(this.SkillId, "duration");
            mCD = table.GetIntArray(this.SkillId, "cd");

            mImpacts = new int[10][];
            for (int i = 0; i < 10; i++)
            {
                // Column names are 1-based, so i = 0 reads impact1 and i = 9 reads impact10.
                mImpacts[i] = table.GetIntArray(this.SkillId, string.Format("impact{0}", i + 1));
            }
            mEffects = table.GetStringArray(this.SkillId, "effects");
            mSounds = table.GetStringArray(this.SkillId, "sound");
            mIcons = table.GetStringArray(this.SkillId, "icon");
            mDamageTypeValue = (DamageType)table.GetInt(this.SkillId, "damagetype");
            mDamages = table.GetIntArray(this.SkillId, "damage");
            mDamageDelays = table.GetIntArray(this.SkillId, "damagedelay");
            mSoundDelays = table.GetIntArray(this.SkillId, "sounddelay");
            PreEffect = table.GetString(this.SkillId, "haloeffect");
            mEffectDelays = table.GetIntArray(this.SkillId, "skilleffectdelay");
            ShakeId = table.GetString(this.SkillId, "shakeid");
            mRemarks = table.GetStringArray(this.SkillId, "remarks");
            mEffectDurations = table.GetIntArray(this.SkillId, "groundeffecttime");
            mStartCDs = table.GetIntArray(this.SkillId, "startcd");
            mFloorEffects = table.GetStringArray(this.SkillId, "groundeffects");
            RushTime = table.GetInt(this.SkillId, "rushtime");
        }
    }

    #endregion

    public int GetRadius()
    {
        // Level 2 reads mRadius[1]; the manager scales the pre-drop marker by this radius * 2 / 10
        // and uses the radius as the road hit range.
        return  mRadius[Level - 1];
    }

    public int[][] GetImpacts()
    {
        return mImpacts;
    }
    public bool Enable 
    {
        get 
        {
            return mEnable;
        }
        set 
        {
            mEnable = value;
        }
    }

    public int Id
    {
        get
        {
            return mId;
        }
        set
        {
            mId = value;
        }
    }

    /// <summary>
    /// 冷却
    /// </summary>
    public int CD
    {
        get
        {
            return mCD[Level-1];
        }
        set
        {
            // Writes into the cooldown array loaded from the table, changing the cooldown for the
            // current level only.
            mCD[Level - 1] = value;
        }
    }

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon
    {
        get
        {
            return mIcons[Level - 1];
        }
        set
        {
            mIcon = value;
        }
    }

    /// <summary>
    /// 名称
    /// </summary>
    public string Name
    {
        get
        {
            return mName;
        }
        set
        {
            mName = value;
        }
    }

    /// <summary>
    /// 特效
    /// </summary>
    public string Effect
    {
        get
        {
            return mEffects[Level - 1];
        }
    }

    /// <summary>
    /// 音效
    /// </summary>
    public string Sound
    {
        get
        {
            return mSounds[Level - 1];
        }
    }

    /// <summary>
    /// 音效延时，单位毫秒
    /// </summary>
    public int SoundDelay
    {
        get
        {
            return mSoundDelays[Level - 1];
        }
    }

    /// <summary>
    /// 特效延时，单位毫秒
    /// </summary>
    public int EffectDelay
    {
        get
        {
            return mEffectDelays[Level - 1];
        }
    }

    /// <summary>
    /// 伤害
    /// </summary>
    public DamageData Damage
    {
        get
        {
            // Builds a new DamageData on each read, with the current level's base damage, the
            // table's damage type and OTHER_SKILL as its detail type, so callers can change it
            // without touching this object.
            DamageData damageData = new DamageData();
            damageData.baseDamage = mDamages[Level - 1];
            damageData.Type = mDamageTypeValue;
            damageData.DamageDetailType = DamageDetailType.OTHER_SKILL;
            return damageData;
        }
    }

    //冷却计时
    public int StartCD
    {
        get
        {
            return mStartCDs[Level - 1];
        }
    }

    //地面特效
    public string FloorEffect
    {
        get
        {
            return mFloorEffects[Level - 1];
        }
    }

    //技能的描述信息
    public string SkillDescribe
    {
        get
        {
            return mRemarks[Level - 1];
        }
    }

    //技能的等级信息(Q系列的技能的等级都是1，W系列的等级都是2，E系列等级都是3)
    public int SkillLevel
    {
        get
        {
            // Takes the last two decimal digits of the id: 1203 gives 3.
            return SkillId % 100;
        }
    }

    //技能的品质，战法1，战技4，战心7
    public int SkillQuality
    {
        get
        {
            // Returns the same Level used to index every per-level array.
            return Level;
        }
    }
}
