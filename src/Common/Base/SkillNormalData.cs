/*
 * Holds one normal skill's settings, read from the skills table. InitById fills every table-backed
 * field from the row of skillId, stores the caller's selectedId as Id and keeps the given level.
 * The values are copied once, so later reads do not touch the table. The setters of Enable, CD,
 * Id, Icon and Name let callers override the copied values afterwards. SkillLevel and SkillQuality
 * are computed on read rather than stored.
 */
namespace Common.Base
{
    /// <summary>
    /// 普通技能（skills 表）：神器主动技能和天赋触发的技能，由 SkillController 释放
    /// </summary>
    public class SkillNormalData : SkillTreasureData
    {
        /// <summary>
        /// Row key into the skills table; SkillLevel is taken from its last two digits.
        /// </summary>
        public int SkillId;
        public int Level;

        public SkillType type;
        public SkillTargetSide targetSide;
        public SkillTargetType targetType;
        public int radius;
        public int rangeSkillSmallRadius;   // 随机落点技能每个落点的伤害半径
        public int dropCount;               // 随机落点数
        public int interval;                // 毫秒
        public int duration;                // 毫秒
        public float effectDelayTime;       // 秒
        /// <summary>
        /// Starts as an empty array until InitById replaces it with the row's impact list.
        /// </summary>
        public int[] impacts = new int[0];
        /// <summary>
        /// This one DamageData object is filled in place by InitById, not replaced.
        /// </summary>
        public DamageData damage = new DamageData();
        public string effect = string.Empty;
        public string effectAudio = string.Empty;
        public string PreEffect = string.Empty;
        public string shakeId = string.Empty;

        public bool IsInitiativeSkill = true;           // 主动释放（神器技能），否则为天赋被动技能
        public ArmySide SkillSourceArmySide = ArmySide.None;

        /// <summary>
        /// Stays -1 until InitById or the Id setter assigns the caller's selected id.
        /// </summary>
        private int mId = -1;
        private bool mEnable = true;
        private int mCD;
        private string mIcon;
        private string mName;
        private string mDescribe;

        public void InitById(int selectedId, int skillId, int level)
        {
            TableInfo table = Singleton<TableDataManager>.GetInstance().skillsTable;
            mId = selectedId;
            SkillId = skillId;
            Level = level;
            mName = table.GetString(skillId, "skillname");
            mIcon = table.GetString(skillId, "icon");
            mDescribe = table.GetString(skillId, "remarks");
            mCD = table.GetInt(skillId, "cd");
            type = (SkillType)table.GetInt(skillId, "skilltype");
            targetSide = (SkillTargetSide)table.GetInt(skillId, "selective");
            targetType = (SkillTargetType)table.GetInt(skillId, "selectivetype");
            radius = table.GetInt(skillId, "releaserange");
            rangeSkillSmallRadius = table.GetInt(skillId, "smallrange");
            dropCount = table.GetInt(skillId, "dropcount");
            interval = table.GetInt(skillId, "interval");
            duration = table.GetInt(skillId, "duration");
            // The table holds the delay in milliseconds and the float divisor keeps the fraction,
            // so 1500 becomes 1.5f seconds; integer division would give 1.
            effectDelayTime = table.GetInt(skillId, "skilleffectdelay") / 1000.0f;
            impacts = table.GetIntArray(skillId, "impact");
            damage.baseDamage = table.GetInt(skillId, "damage");
            damage.Type = (DamageType)table.GetInt(skillId, "damagetype");
            effect = table.GetString(skillId, "effects");
            effectAudio = table.GetString(skillId, "sound");
            PreEffect = table.GetString(skillId, "haloeffect");
            shakeId = table.GetString(skillId, "shakeid");
        }

        public int GetLevel()
        {
            return Level;
        }

        public SkillKind Kind { get { return SkillKind.NormalSkill; } }
        public int SkillNeedPowerBase { get; set; }
        public int SkillNeedPowerAdd { get; set; }
        public bool Enable { get { return mEnable; } set { mEnable = value; } }
        public int CD { get { return mCD; } set { mCD = value; } }
        public int Id { get { return mId; } set { mId = value; } }
        public string Icon { get { return mIcon; } set { mIcon = value; } }
        public string Name { get { return mName; } set { mName = value; } }
        public string SkillDescribe { get { return mDescribe; } }
        /// <summary>
        /// The last two decimal digits of SkillId, e.g. SkillId 10305 gives 10305 % 100 = 5.
        /// </summary>
        public int SkillLevel { get { return SkillId % 100; } }
        /// <summary>
        /// Returns Level, the value passed to InitById, not the digits SkillLevel reads.
        /// </summary>
        public int SkillQuality { get { return Level; } }
    }
}
