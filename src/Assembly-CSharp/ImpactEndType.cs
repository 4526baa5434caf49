/// <summary>
/// 影响结束类型
/// </summary>
public enum ImpactEndType
{
    /// <summary>
    /// 清除
    /// </summary>
    Clear = 1,
    /// <summary>
    /// 不清除
    /// </summary>
    NotClear = 0
}
