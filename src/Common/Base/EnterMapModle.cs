/*
 * Battle-map entry modes, numbered from 0 with no explicit values. Inserting or reordering members
 * changes the number of every later member.
 */
namespace Common.Base
{
    /// <summary>How the player entered the battle map.</summary>
    public enum EnterMapModle
    {
        /// <summary>
        /// FightSuccess.ReturnMain resets the enter mode to this value after leaving a battle.
        /// </summary>
        NONE,
        ACTIVITY_KING_DEFENSE,
        INTRUSION_KING_DEFENSE,
        DEFENSE,
        FIGHT_VIDEO_REPLAY,
        FAMILY_FIGHT_PVE_VIDEO_REPLAY,
        FAMILY_FIGHT_PVP_VIDEO_REPLAY,
        FIGHT_PVE_VIDEO_REPLAY,
        FAMILY_PVP_ATTACK,
        DETECT_FROM_RANK,
        ATTACK_SELF,
        ATTACK_PVP,
        FAMILY_PVP_DETECT,
        FAMILY_PVE_ATTACK,
        ACTIVITY_ATTACK_PVP,
        FIGHT_BACK_PVP,
        FRIENDS_BATTLE,
        DETECT_PVP,
        ATTACK_PVE,
        ACTIVITY_DETECT_PVE,
        FAMILY_PVE_DETECT,
        DETECT_PVE,
        ACTIVITY_EXPLORE_HAR_DETECT,
        LEGEND,
        ACTIVITY_ATTACK_PVE,
        ACTIVITY_EXPLORE_HAR,
        ACTIVITY_EXPEDITION_DETECT,
        ACTIVITY_EXPEDITION_ATTACK,
        User_GuideAttack,
    }
}
