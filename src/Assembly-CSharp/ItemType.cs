/// <summary>
/// 道具类型
/// </summary>
public enum ItemType
{
    /// <summary>
    /// 未知
    /// </summary>
     NONE = 0,
    /// <summary>
    /// 打开获得
    /// </summary>
     GET_ITEM = 1,
    /// <summary>
    /// 碎片合成
    /// </summary>
     GET_TREASURE_FROM_PIECE = 2,
    /// <summary>
    /// 资源
    /// </summary>
     RESOURCE = 3,
    /// <summary>
    /// 碎片道具合成道具
    /// </summary>
     GET_ITEM_FROM_PIECE = 4 ,
    /// <summary>
    /// 随机获得道具
    /// </summary>
     GET_RANDOM_BOX = 5 ,
    /// <summary>
    ///奖励卡片合成的空道具
    /// </summary>
     GET_EMPTY = 7,
}
