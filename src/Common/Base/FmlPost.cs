namespace Common.Base
{
    /// <summary>Family posts (family_people rows).</summary>
    public enum FmlPost
    {
        Owner = 0,
        Member = 2,
    }
}
