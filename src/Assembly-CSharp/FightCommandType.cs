/// <summary>
/// PVE战斗中出现的各种行为
/// </summary>
public enum FightCommandType
{
    /// <summary>
    /// NONE 0 is the default. Values 1 to 8 are explicit, so reordering members keeps their
    /// numbers.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 放置部队
    /// </summary>
    PLACE_ARMY = 1,
    /// <summary>
    /// 移动部队
    /// </summary>
    MOVE_ARMY = 2,
    /// <summary>
    /// 使用技能
    /// </summary>
    USE_SKILL = 3,
    /// <summary>
    /// 建筑死亡
    /// </summary>
    BUILDING_DEATH = 4,
    /// <summary>
    /// 兵团死亡
    /// </summary>
    PAWN_DEATH = 5,
    /// <summary>
    /// 建筑目标锁定
    /// </summary>
    LOCK_BUILDING_TARGET = 6,
    /// <summary>
    /// 英雄目标锁定
    /// </summary>
    LOCK_HERO_TARGET = 7,
    /// <summary>
    /// 小兵目标锁定
    /// </summary>
    LOCK_SOLDIER_TARGET = 8,
}
