/// <summary>
/// 我的防守的buildings运行类型
/// </summary>
public enum OpenTrapListType
{
    /// <summary>
    /// NONE 0 is the default. Trap lists take odd values and totem lists even: 1/2, 3/4, 5/6; All
    /// is 7.
    /// </summary>
    NONE = 0,
    /// <summary>
    /// 陷阱列表
    /// </summary>
    TRAP = 1,
    /// <summary>
    /// 图腾列表
    /// </summary>
    TOTEM = 2,
    /// <summary>
    /// 可升级的陷阱列表
    /// </summary>
    UPLEVELTRAP = 3,
    /// <summary>
    /// 可升级的图腾列表
    /// </summary>
    UPLEVELTOTEM = 4,
    /// <summary>
    /// 可进化的陷阱列表
    /// </summary>
    EVOTRAP = 5,
    /// <summary>
    /// 可进化的图腾列表
    /// </summary>
    EVOTOTEM = 6,
    /// <summary>
    /// 所有列表
    /// </summary>
    All = 7,
    /// <summary>
    /// 回收的
    /// </summary>
    Recovery = 8,
}
