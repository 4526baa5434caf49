/// <summary>
/// 世界地图上据点的种类
/// </summary>
public enum BigMapPointType
{
    MY_POINT,
    PVP,
    BOSS,
    RESOURCE,
    ACT,
}
