namespace Common.Base
{
    /// <summary>Where a panel was opened from.</summary>
    public enum UIEntryType
    {
        FromBag,
        FromHeroList,
        FromGuanqia,
    }
}
