/// <summary>
/// 技能目标类型
/// </summary>
public enum SkillTargetType
{
    /// <summary>
    /// 所有 *
    /// </summary>
    All = 1,
    /// <summary>
    /// 小兵与英雄
    /// </summary>
    Unit = 2,
    /// <summary>
    /// 小兵
    /// </summary>
    Soldier = 3,
    /// <summary>
    /// 英雄
    /// </summary>
    Hero = 4,
    /// <summary>
    /// 建筑物
    /// </summary>
    Building = 5,
    /// <summary>
    /// 兵团部队(英雄与士兵)
    /// </summary>
    AllBuildingAndPawn = 8,
    //所地的建筑
    AllBuilding = 9,
}
