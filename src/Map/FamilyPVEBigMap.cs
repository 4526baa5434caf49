using UnityEngine;

/// <summary>
/// 家族 PVE 地图：地图的宽高（世界坐标，地图中心在原点）
/// </summary>
public class FamilyPVEBigMap : MonoBehaviour
{
    public float MapWidth;
    public float MapHeight;
}
