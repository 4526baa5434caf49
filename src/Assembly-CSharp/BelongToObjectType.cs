// BelongToObjectType
public enum BelongToObjectType : int
{
    /// <summary>
    /// UI层的坐标
    /// </summary>
    UIRect = 0,
    /// <summary>
    /// UI层的坐标，带转圈效果
    /// </summary>
    UICycle = 1,

    /// <summary>
    /// 那这个GameObject作为目标
    /// </summary>
    ThreeD = 2,

    /// <summary>
    /// 小地图坐标
    /// </summary>
    MapUI = 3,
    /// <summary>
    /// 仅仅显示手指
    /// </summary>
    OnlyFinger = 4,

    /// <summary>
    /// 提示
    /// </summary>
    Tip = 5,
    /// <summary>
    /// 3D不移动
    /// </summary>
    ThreeDNotMove = 6,

    /// <summary>
    /// 箭头指向
    /// </summary>
    DragonArrow = 7,

}
