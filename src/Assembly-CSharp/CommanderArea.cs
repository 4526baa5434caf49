/// <summary>
/// Three values with implicit numbers: None 0, Circle 1, Road 2.
/// </summary>
public enum CommanderAreaType
{
    None,
    Circle,
    Road
}
