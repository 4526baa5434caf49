namespace Common.Base
{
    /// <summary>Why the hero information panel was opened.</summary>
    public enum HeroInformationTopPanelOpenType
    {
        HAND_BOOK,
        Activity,
    }
}
