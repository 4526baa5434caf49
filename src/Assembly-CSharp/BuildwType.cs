/// <summary>
/// 建筑物的类型
/// </summary>
public enum BuildwType
{
    /// <summary>
    /// 防御类
    /// </summary>
    BtDefenseBuilding = 1,
    /// <summary>
    /// 功能类
    /// </summary>
    BtFunctionBuilding = 2,
    /// <summary>
    /// 陷阱
    /// </summary>
    BtPitfallBuilding = 3,
    /// <summary>
    /// 图腾
    /// </summary>
    BtTotemBuilding = 4,
}
