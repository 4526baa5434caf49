/// <summary>
/// Pairs an integer PawnInstanceID with a MoveController component reference.
/// </summary>
public struct PawnMoveControllerInfo
{
    public int PawnInstanceID;
    public MoveController MoveControllerComponent;
}
