/// <summary>
/// Sending is 0, so an unset state reads as Sending.
/// </summary>
public enum FrdChatState
{
    ///发送中
    Sending = 0,
    ///发送失败
    Failed = 1,
    ///发送成功
    Success = 2
}
