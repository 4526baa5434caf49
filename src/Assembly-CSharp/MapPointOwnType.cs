/// <summary>
/// 地图对应的模式
/// </summary>
public enum MapPointOwnType
{
    /// <summary>
    /// 活动
    /// </summary>
    Activity = 1,

    /// <summary>
    /// PVE
    /// </summary>
    Pve = 2,

    /// <summary>
    /// PVP
    /// </summary>
    Pvp = 3,

    /// <summary>
    /// Self
    /// </summary>
    Self = 4,
}
