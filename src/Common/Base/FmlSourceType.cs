/*
 * Two family resources: Prosperity is 0 and Coc_exp is 1.
 */
namespace Common.Base
{
    /// <summary>Family resources.</summary>
    public enum FmlSourceType
    {
        Prosperity,
        Coc_exp,
    }
}
