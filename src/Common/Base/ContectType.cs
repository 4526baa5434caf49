/*
 * Three customer-service contact kinds, numbered 0 to 2.
 */
namespace Common.Base
{
    /// <summary>The customer-service contacts.</summary>
    public enum ContectType
    {
        wexin,
        v_kefu,
        n_kefu,
    }
}
