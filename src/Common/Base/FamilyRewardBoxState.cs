namespace Common.Base
{
    /// <summary>A family reward box's state.</summary>
    public enum FamilyRewardBoxState
    {
        NONE,
        DISABLE,
        CAN_RECEIVE,
        RECEIVE_END,
    }
}
