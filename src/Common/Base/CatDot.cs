/*
 * A single tracking point, Memory_Check, with value 0.
 */
namespace Common.Base
{
    public enum CatDot
    {
        Memory_Check,
    }
}
