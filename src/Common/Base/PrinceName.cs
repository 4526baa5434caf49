/*
 * String keys for Messenger events. Each constant equals its own name, so a sender and a listener
 * match by sharing the constant.
 */
namespace Common.Base
{
    /// <summary>Messenger event names of the prince (captain), alert and fight-dialog screens.</summary>
    public static class PrinceName
    {
        /// <summary>
        /// Changing a value breaks any listener registered under the old string.
        /// </summary>
        public const string ALERT_PANEL_CLOSE = "ALERT_PANEL_CLOSE";
        public const string FIGHT_DIALOG_END = "FIGHT_DIALOG_END";
        public const string NOTIFY_CLOSE_GET_CAPTAIN = "NOTIFY_CLOSE_GET_CAPTAIN";
        public const string NOTIFY_OPEN_GET_CAPTAIN = "NOTIFY_OPEN_GET_CAPTAIN";
        public const string NOTIFY_Open_ClanForcesRankList = "NOTIFY_Open_ClanForcesRankList";
        public const string RED_CLAN = "RED_CLAN";
        public const string STOP_FIGHT_SPEED_UP = "STOP_FIGHT_SPEED_UP";
    }
}
