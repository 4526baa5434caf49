/*
 * A single reminder kind, TAVERN, with value 0.
 */
namespace Common.Base
{
    /// <summary>Quick-entrance reminders.</summary>
    public enum FunctionOpenRemindType
    {
        TAVERN,
    }
}
