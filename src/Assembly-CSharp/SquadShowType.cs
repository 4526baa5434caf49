/// <summary>
/// 进入编辑小队的界面类型
/// </summary>
public enum SquadShowType
{
    /// <summary>
    /// NONE 0 is the default. Values 1 to 12 are explicit and contiguous, so FAMILY_PVP 12 is the
    /// highest and reordering keeps numbers.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 仅仅编辑小队
    /// </summary>
    OnlySet = 1,
    /// <summary>
    /// 打地图
    /// </summary>
    PVE = 2,
    /// <summary>
    /// 打活动副本
    /// </summary>
    Activity_pve = 3,
    /// <summary>
    /// 刷卡版
    /// </summary>
    Shua_Ka = 4,
    /// <summary>
    /// 多人副本
    /// </summary>
    Group_Game = 5,
    /// <summary>
    /// 铁王座战斗
    /// </summary>
    PVP = 6,
    /// <summary>
    /// 防御
    /// </summary>
    Defense = 7,
    /// <summary>
    /// 好友切磋
    /// </summary>
    FRIEND_BATTLE = 8,
    /// <summary>
    /// 传奇争夺
    /// </summary>
    LEGEND = 9,
    /// <summary>
    /// 防守自己
    /// </summary>
    ATTACK_SELF = 10,
    /// <summary>
    /// 家族PVE
    /// </summary>
    FAMILY_PVE = 11,
    /// <summary>
    /// 家族PVP
    /// </summary>
    FAMILY_PVP = 12,

}
