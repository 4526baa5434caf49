/// <summary>
/// BlueToSellotaped is 0 and HighToShort is 1, by declaration order.
/// </summary>
public enum BtnType
{
    /// <summary>
    /// 蓝转绑定
    /// </summary>
    BlueToSellotaped,
    /// <summary>
    /// 高用短缺
    /// </summary>
    HighToShort,
}
