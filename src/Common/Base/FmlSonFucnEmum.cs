/*
 * Five family sub-functions, numbered 0 to 4 in declaration order.
 */
namespace Common.Base
{
    /// <summary>The family sub-functions.</summary>
    public enum FmlSonFucnEmum
    {
        Battle,
        Chancel,
        Donate,
        Land,
        Shop,
    }
}
