namespace Common.Base
{
    /// <summary>Where a chat line comes from.</summary>
    public enum WordChatType
    {
        WORLD,
    }
}
