namespace Common.Base
{
    /// <summary>What a hero list item is shown for.</summary>
    public enum HeroListItemType
    {
        Base,
        Uplevel,
        UpSkillUseItem,
        UpSkillLeft,
        UpSkillRight,
        Compose,
        ComposeUseItem,
        ComposeLeft,
        ComposeRight,
        Reborn,
        Repatriate,
        Upgrade = Base,     // the hero list's item, tapped: the hero's detail
    }
}
