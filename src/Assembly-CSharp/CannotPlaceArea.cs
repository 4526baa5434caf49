/// <summary>
/// Value pair of a GridIndex and an integer Dimension, copied on assignment.
/// </summary>
public struct CannotPlaceArea
{
	public GridIndex Index;
	public int Dimension;
}
