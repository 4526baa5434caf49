/// <summary>
/// 王国防御战箭头获取位置结构体
/// </summary>
public struct KingDefenseSoldArrowPos
{
    /// <summary>
    /// x方向
    /// </summary>
    public int xPos;
    /// <summary>
    /// y方向
    /// </summary>
    public int yPos;
    /// <summary>
    /// 角度
    /// </summary>
    public int angle;

}
