/// <summary>
/// World object kinds: None, Building, Pawn or StaticObject, numbered from 0.
/// </summary>
public enum WorldObjectType
{
	None,
	Building,
	Pawn,
	StaticObject
}
