/// <summary>
/// 品质
/// </summary>
public enum QualityEnum
{
    NONE = -1,
    WHITE_QUALITY = 0,
    GREEN_QUALITY = 1,
    BLUE_QUALITY = 2,
    BLUE_PLUS_QUALITY = 3,
    PURPLE_QUALITY = 4,
    PURPLE_PLUS_QUALITY = 5,
    GOLD_QUALITY = 6,

    /// <summary>
    /// MAX is one past GOLD_QUALITY, so real qualities run 0 through 6.
    /// </summary>
    MAX = 7,
}
