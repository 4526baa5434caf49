// PawnType
public enum PawnType {
    NONE,
    HERO,
    SOLDIER,
    COMMANDER,
    /// <summary>
    /// Alias sharing COMMANDER's value 3, so both names compare equal.
    /// </summary>
    CAMPAIGN_HERO = COMMANDER,
}
