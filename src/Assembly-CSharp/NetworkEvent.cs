/// <summary>
/// 网络连接的几种类型
/// </summary>
public enum NetworkEvent
{
    /// <summary>
    /// Failures are negative and Connect is positive; 0 matches no member.
    /// </summary>
    Connect = 1,
    ConnectError = -1,
    Disconnect = -2,
}
