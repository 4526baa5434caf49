/// <summary>
/// 飞点事件类型
/// </summary>
public enum FlyingPointInfo
{
    /// <summary>
    /// None is 0; NightKingInvade is 1 and NewLord is 2.
    /// </summary>
    None,
    /// <summary>
    /// 夜王入侵
    /// </summary>
    NightKingInvade,
    /// <summary>
    /// 新王之选
    /// </summary>
    NewLord
}
