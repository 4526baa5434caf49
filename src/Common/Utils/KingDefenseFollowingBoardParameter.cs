namespace Common.Utils
{
    /// <summary>Row ids of the king-defence settings in the shareconfig table.</summary>
    public enum KingDefenseFollowingBoardParameter
    {
        KING_GUARDS = 301,
    }
}
