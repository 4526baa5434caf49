namespace Common.Base
{
    /// <summary>A promotion reward button's state.</summary>
    public enum ButtonSate
    {
        completed,
        finished,
        overdue,
    }
}
