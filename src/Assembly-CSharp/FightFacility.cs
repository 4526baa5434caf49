// FightObjectType
public enum FightObjectType {
    /// <summary>
    /// NONE is 0, so a default-initialized FightObjectType field is NONE.
    /// </summary>
    NONE,
    NORMAL_BUILDING,
    PITFALL_TOTEM,
    HERO_SOLDIER,
}
