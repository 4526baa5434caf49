namespace Common.Base
{
    /// <summary>Row ids of the family settings in the shareconfig table.</summary>
    public enum ShareConfigID
    {
        FAMILY_JOIN_DEFAULT_POST = 1,
        FAMILY_JOIN_HONOR_LIMIT,
        FML_RECRUITTIME,
        FML_BATTLE_OPEN_LEVEL,
        FML_DONATE_OPEN_LEVEL,
        FML_LAND_UNLOCKMAP_LEVEL,
        FML_SHENGDIAN_MIN_LEVEL,
        FML_SHOP_OPEN_LEVEL,
    }
}
