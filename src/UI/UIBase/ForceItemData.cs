/// <summary>
/// Carries a force's relation, point count and ID; TributeForceItem.Init reads only PointCount.
/// </summary>
public class ForceItemData
{
    public int Relation;

    public int PointCount;

    public int ForceID;
}
