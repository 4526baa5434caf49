/// <summary>
/// Pairs an integer PawnInstanceID with a SearchEnemyController component reference.
/// </summary>
public struct PawnSearchEnemyInfo
{
	public int PawnInstanceID;
	public SearchEnemyController SearchEnemyControllerComponent;
}
