namespace Common.Base
{
    /// <summary>A promotion reward button's state.</summary>
    public enum ButtonSate
    {
        completed = 2,
        finished,
        overdue,
    }
}
