// PawnType
public enum PawnType {
    NONE,
    HERO,
    SOLDIER,
    COMMANDER,
}
