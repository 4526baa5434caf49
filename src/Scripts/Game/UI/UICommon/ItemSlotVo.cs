using Common.Tools;
/// <summary>
/// 通用物品的一些数据，用于作为通用物品的管理类
/// </summary>
public class ItemSlotVo
{
    /// <summary>
    /// 图片的名称
    /// </summary>
    public string Icon;
    /// <summary>
    /// 通用物品框的颜色
    /// </summary>
    public int Quality;
    /// <summary>
    /// 数量
    /// </summary>
    public int Num;
}
