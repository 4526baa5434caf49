/// <summary>
/// Tower states, with None at 0, Idle at 1 and Fighting at 2.
/// </summary>
public enum TowerState
{
    None = 0,
    Idle = 1,
    Fighting = 2
}
