/// <summary>
/// 资源点的状态
/// </summary>
public enum ResourcePointState
{
    /// <summary>
    /// NONE 0 is the default; states 1 to 3 are explicit.
    /// </summary>
    NONE = 0,
    LOCK = 1,
    CAN_ATTACK = 2,
    PRODUCING = 3
};
