namespace Common.Base
{
    /// <summary>Effect kinds of the family technologies (first number of their effect).</summary>
    public enum eEfficaciesType
    {
        FML_TECH_EFF_ROB = 1,
    }
}
