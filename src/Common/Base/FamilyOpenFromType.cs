namespace Common.Base
{
    /// <summary>Where the family panel was opened from.</summary>
    public enum FamilyOpenFromType
    {
        MyFamily,
        FamilyCanvas,
        Top10Fml,
    }
}
