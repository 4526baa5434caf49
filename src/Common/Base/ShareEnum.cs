namespace Common.Base
{
    /// <summary>Row ids of other settings in the shareconfig table.</summary>
    public enum ShareEnum
    {
        EPLAYER_CHANGENAME_GEM = 101,
        ESAVE_DRAGON_ITEM,
        ESAVE_DRAGON_TIMELIMIT,
    }
}
