/// <summary>
/// 地图上的放兵区域：位置和左上角路径格子
/// </summary>
public class ArmyPlaceArea
{
    public PlaceArmyAreaPos AreaPos;
    public GridIndex LeftUpGrid;
}
