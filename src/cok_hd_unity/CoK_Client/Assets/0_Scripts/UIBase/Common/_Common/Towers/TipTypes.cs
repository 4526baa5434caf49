/// <summary>
/// Implicit values run from Resource = 0 to Hero = 5 in declaration order.
/// </summary>
public enum TipTypes
{
    Resource,       //!< 资源
    Item,           //!< 道具
    Treasure,       //!< 宝具
    Trigger,        //!< 加速符
    Chancel,
    Hero,			//!< 英雄
};
