/// <summary>
/// 地图点的几种类型
/// </summary>
public enum MapPointType
{
    /// <summary>
    /// NONE is 0; later members take 1 to 7 in declaration order, with DEFENSE as 7.
    /// </summary>
    NONE,
    /// <summary>
    /// 宝箱
    /// </summary>
    Box,

    /// <summary>
    /// 挖矿
    /// </summary>
    Dig,

    /// <summary>
    /// 打怪
    /// </summary>
    Monster,

    /// <summary>
    /// 采集
    /// </summary>
    Resource,

    /// <summary>
    /// 掠夺
    /// </summary>
    Rob,

    /// <summary>
    /// BOSS
    /// </summary>
    Boss,

    /// <summary>
    /// 防守
    /// </summary>
    DEFENSE
}
