/*
 * Guide groups, numbered from 0 (None) in declaration order, so reordering changes every later
 * value.
 */
namespace Common.Base
{
    public enum GuideGroupEnum
    {
        None,
        FirstFight,
        UpHeroLevel,
        UpHeroSkill,
        UpHeroCompose,
        ExplorePub,
        ShowShop,
        PVEFignt,
        GroupBattle,
        SetAllBattle,
        Mission1_1,
        Mission2_6,
        Mission2_7,
    }
}
