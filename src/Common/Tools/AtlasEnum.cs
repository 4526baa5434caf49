/*
 * Each atlas has one member. The spellings are kept exactly as they are, such as the leading
 * underscore of _CommonIcon and the lower case of herorect, because a member's text serves as the
 * prefab name.
 */
namespace Common.Tools
{
    /// <summary>The atlases UIHellper.GetAtlasByAtlasEnum loads, by prefab name under Resources "Atlas/".</summary>
    public enum AtlasEnum
    {
        _CommonIcon,
        Bigmap,
        BigmapHero,
        Buildingico,
        Chancel,
        Currency,
        Family,
        FamilyScore,
        FightUI,
        Goods,
        Herohead,
        herorect,
        HeroTalent,
        HeroTalentPositive,
        Mail,
        NationalFlag,
        Property,
        Squad,
        Teasure,
        Totemandtrap,
        UIMain,
    }
}
