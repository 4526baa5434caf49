// GridType
public enum GridType {
    /// <summary>
    /// 建筑物占用的格子
    /// </summary>
    BuildingPlaceGrid = 1,
    /// <summary>
    /// 行人寻路格子
    /// </summary>
    PathGrid = 1 << 1,
}
