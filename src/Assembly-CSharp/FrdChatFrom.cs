/// <summary>
/// Self is 0, so an unset sender reads as Self.
/// </summary>
public enum FrdChatFrom
{
    ///来自自身
    Self = 0,
    ///来自好友
    Friend = 1
}
