/// <summary>
/// 目标类型
/// </summary>
public enum DefenseFunctionBuildingEffectTargetType
{
    /// <summary>
    /// Values 6 and 7 are unused; 8 and 9 equal SkillTargetType's AllBuildingAndPawn and
    /// AllBuilding.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 所有的
    /// </summary>
    ALL_GAME_OBJECT = 1,
    /// <summary>
    /// 所有的除了建筑物
    /// </summary>
    ALL_GAME_OBJECT_EXCLUDE_BUILDING = 2,
    /// <summary>
    /// 小兵
    /// </summary>
    ALL_SOLDIER = 3,
    /// <summary>
    /// 英雄
    /// </summary>
    ALL_HERO = 4,
    /// <summary>
    /// 常规建筑物
    /// </summary>
    ALL_NORMAL_BUILDING = 5,
    /// <summary>
    /// 兵团部队(英雄与士兵)
    /// </summary>
    ALL_BUILDING_AND_PAWN = 8,
    //所地的建筑
    All_BUILDING = 9,
}
