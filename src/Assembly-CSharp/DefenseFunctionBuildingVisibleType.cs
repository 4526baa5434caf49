/// <summary>
/// 建筑物可见类型
/// </summary>
public enum DefenseFunctionBuildingVisibleType
{
    /// <summary>
    /// NONE 0 is the default, distinct from both VISIBLE and INVISIBLE.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 显示
    /// </summary>
    VISIBLE = 1,
    /// <summary>
    /// 隐藏
    /// </summary>
    INVISIBLE = 2,
}
