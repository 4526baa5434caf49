/// <summary>
/// What a click can land on: NONE, LAND, PAWN or BUILDING.
/// </summary>
public enum WhereForClick
{
    NONE,
    LAND,
    PAWN,
    BUILDING
}
