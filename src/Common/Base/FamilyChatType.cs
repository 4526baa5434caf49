namespace Common.Base
{
    /// <summary>The kinds of family chat messages.</summary>
    public enum FamilyChatType
    {
        CHAT,
        HELP_BUILD,
        HELP_DEBRIS,
        NEW_MSG,
        OPEN_Family_Battle,
        OPEN_Family_Fight,
        Reward_Family_Battle,
        Reward_Family_Fight,
    }
}
