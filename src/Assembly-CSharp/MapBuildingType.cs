/// <summary>
/// 建筑物类型
/// </summary>
public enum MapBuildingType{
    /// <summary>
    /// 基地
    /// </summary>
    Base = 1,

    /// <summary>
    /// 箭塔
    /// </summary>
    Tower = 2,

    /// <summary>
    /// 炮塔
    /// </summary>
    Flag = 3,

    /// <summary>
    /// 火焰塔
    /// </summary>
    Snare = 4,

    /// <summary>
    /// 兵营
    /// </summary>
    Barrack = 5,

    /// <summary>
    /// 一般建筑
    /// </summary>
    NormalBuilding = 6,
    /// <summary>
    /// 不可建造
    /// </summary>
    NotBuild = 7,
    /// <summary>
    /// 不可攻击
    /// </summary>
    Unattackable = 8,
    /// <summary>
    /// 障碍物
    /// </summary>
    Obstacle = 9,
}
