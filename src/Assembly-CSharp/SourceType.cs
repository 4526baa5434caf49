/// <summary>
/// 道具类型
/// </summary>
public enum SourceType
{
    /// <summary>
    /// default
    /// </summary>
    NONE = -1,
    /// <summary>
    /// 钻石
    /// </summary>
    Diamond = 0,
    /// <summary>
    /// 金币
    /// </summary>
    Gold = 1,
    /// <summary>
    /// 木材
    /// </summary>
    Wood = 2,
    /// <summary>
    /// 石头
    /// </summary>
    Stone = 3,
    /// <summary>
    /// 黑曜石
    /// </summary>
    Obsidian = 4,
    /// <summary>
    /// 英雄经验
    /// </summary>
    Hero_EXP = 5,
    /// <summary>
    /// 玩家经验
    /// </summary>
    Player_EXP = 6,
    /// <summary>
    /// 资源令牌
    /// </summary>
    Resource_Medal = 7,
    /// <summary>
    /// 活跃度
    /// </summary>
    LIVENESS = 8,
    /// <summary>
    /// 建议
    /// </summary>
    ADVICES = 9,
    /// <summary>
    /// 积分
    /// </summary>
    INTEGRAL = 10,
    /// <summary>
    /// 荣誉
    /// </summary>
    HONOR = 11,
    /// <summary>
    /// 战力
    /// </summary>
    POWER = 12,
    /// <summary>
    /// 声望
    /// </summary>
    PRESTIGE = 13,
    /// <summary>
    /// 家族物资
    /// </summary>
    Coc_Donate = 14,
    /// <summary>
    /// 武力
    /// </summary>
    FORCE = 15,
    /// <summary>
    /// 附魔材料 附音石
    /// </summary>
    FuYin = 16,
    /// <summary>
    /// 附魔材料 购买道具
    /// </summary>
    SealBuyItem = 17,

    /// <summary>
    /// 将领经验
    /// </summary>
    CAPTAIN_EXP = 100,
    /// <summary>
    /// 将领技能cd
    /// </summary>
    Time = 200,
    /// <summary>
    /// These aliases share values with Gold 1, Wood 2, Stone 3 and Obsidian 4, so
    /// SOURCE_TYPE_CRYSTAL equals Obsidian. NONE is -1, so the default 0 means Diamond. Values jump
    /// from 17 to 100 and 200, and the gaps match no member.
    /// </summary>
    SOURCE_TYPE_GOLD = Gold, SOURCE_TYPE_WOOD = Wood, SOURCE_TYPE_STONE = Stone, SOURCE_TYPE_CRYSTAL = Obsidian,
}
