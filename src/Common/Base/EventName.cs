/*
 * Messenger event names. Each constant equals its own name, so a broadcaster and a listener match
 * whether they use the constant or the literal string.
 */
namespace Common.Base
{
    /// <summary>Messenger event names of the family, shop and task-guide screens.</summary>
    public static class EventName
    {
        public const string CHECK_NEXT_TASK_GUIDE_STEP = "CHECK_NEXT_TASK_GUIDE_STEP";
        public const string FamilyUpLevelDone = "FamilyUpLevelDone";
        public const string FmlSonFuncClick = "FmlSonFuncClick";
        public const string JoinOrExitFamily = "JoinOrExitFamily";
        public const string SET_SHOP_CUR_GOODS = "SET_SHOP_CUR_GOODS";
        public const string ShowTipChange = "ShowTipChange";
        public const string UpdateFmlBasePanel = "UpdateFmlBasePanel";
    }
}
