/// <summary>
/// Two tower target kinds: Target is 1 and Position is 2.
/// </summary>
public enum TowerTargetType
{
    Target   = 0x1,
    Position = 0x2,
}
