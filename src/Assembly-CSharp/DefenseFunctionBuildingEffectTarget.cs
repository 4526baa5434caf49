/// <summary>
/// 目标阵营
/// </summary>
public enum DefenseFunctionBuildingEffectTarget
{
    /// <summary>
    /// ALL is 3, numerically ENEMY | MINE; NONE 0 selects neither side.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 敌方
    /// </summary>
    ENEMY = 1,
    /// <summary>
    /// 我方
    /// </summary>
    MINE = 2,
    /// <summary>
    /// 敌我双方
    /// </summary>
    ALL = 3
}
