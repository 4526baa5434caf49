namespace Common.Base
{
    /// <summary>Ids of the promotions (events).</summary>
    public enum PromontionID
    {
        SevenLogin = 1,
        OnlineSend,
        Chongzhifanli,
        Sevendays,
    }
}
