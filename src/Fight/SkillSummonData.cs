/*
 * Loads one summon skill row and exposes it through its SkillTreasureData members. InitById stores
 * the selection id, skill id and level. It then reads every other field from the summon table,
 * keyed by the skill id.
 */
using Common.Base;

/// <summary>
/// 召唤技能（summon 表）：在释放点召唤一支军队（英雄+士兵），duration 毫秒后消失（0 为不消失）
/// </summary>
public class SkillSummonData : SkillTreasureData
{
    public int SkillId;
    public int Level;
    public int HeroID;
    public int SoldierID;       // 士兵ID，末两位为等级
    public int SoldierCount;
    public int Duration;
    public string effects = string.Empty;
    public string sound = string.Empty;

    /// <summary>
    /// Stays -1 until InitById or the Id setter assigns a selection id.
    /// </summary>
    private int mId = -1;
    private bool mEnable = true;
    private int mCD;
    private string mIcon;
    private string mName;
    private string mDescribe;

    public void InitById(int selectedId, int skillId, int level)
    {
        TableInfo table = Singleton<TableDataManager>.GetInstance().summonSkillTable;
        mId = selectedId;
        SkillId = skillId;
        Level = level;
        mName = table.GetString(skillId, "skillname");
        mIcon = table.GetString(skillId, "icon");
        mDescribe = table.GetString(skillId, "remarks");
        mCD = table.GetInt(skillId, "cd");
        HeroID = table.GetInt(skillId, "heroid");
        SoldierID = table.GetInt(skillId, "soldierid");
        SoldierCount = table.GetInt(skillId, "soldiercount");
        Duration = table.GetInt(skillId, "duration");
        effects = table.GetString(skillId, "effects");
        sound = table.GetString(skillId, "sound");
    }

    public SkillKind Kind { get { return SkillKind.SummonSkill; } }
    /// <summary>
    /// InitById does not set the power costs; callers must set them.
    /// </summary>
    public int SkillNeedPowerBase { get; set; }
    public int SkillNeedPowerAdd { get; set; }
    public bool Enable { get { return mEnable; } set { mEnable = value; } }
    public int CD { get { return mCD; } set { mCD = value; } }
    public int Id { get { return mId; } set { mId = value; } }
    public string Icon { get { return mIcon; } set { mIcon = value; } }
    public string Name { get { return mName; } set { mName = value; } }
    public string SkillDescribe { get { return mDescribe; } }
    /// <summary>
    /// This comes from the skill id's last two digits (30105 gives 5), not from the Level field.
    /// </summary>
    public int SkillLevel { get { return SkillId % 100; } }
    /// <summary>
    /// Returns the level passed to InitById.
    /// </summary>
    public int SkillQuality { get { return Level; } }
}
