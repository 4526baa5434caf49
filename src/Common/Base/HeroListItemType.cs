namespace Common.Base
{
    /// <summary>What a hero list item is shown for.</summary>
    public enum HeroListItemType
    {
        Base,
        Uplevel,
        Upgrade,
        UpSkillUseItem,
        UpSkillLeft,
        UpSkillRight,
        Compose,
        ComposeUseItem,
        ComposeLeft,
        ComposeRight,
        Reborn,
        Repatriate,
    }
}
