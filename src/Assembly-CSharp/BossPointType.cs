/// <summary>
/// NONE takes 0, so an unset boss point type reads as NONE.
/// </summary>
public enum BossPointType
{
    NONE,
    /// <summary>
    /// 大城堡
    /// </summary>
    BIG_CASTLE_POINT,
    /// <summary>
    /// 小城堡
    /// </summary>
    SMALL_CASTLE_POINT,
    /// <summary>
    /// 主城
    /// </summary>
    STRONG_POINT
}
