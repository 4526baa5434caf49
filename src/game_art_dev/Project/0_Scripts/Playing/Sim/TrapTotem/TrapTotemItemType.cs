/// <summary>
/// Trap totem item kinds, where None is -1, below Normoal at 0 and Decompose at 1.
/// </summary>
public enum TrapTotemItemType
{
    Normoal = 0,
    Decompose = 1,
    None = -1,
}
