/// <summary>
/// Groups an integer AppearTime, a GridIndex AppearPosition and an ArmyData value.
/// </summary>
public struct ScriptEnemyData{
    public int AppearTime;
    public GridIndex AppearPosition;
    public ArmyData ScriptArmyData;
}
