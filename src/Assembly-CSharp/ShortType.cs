/// <summary>
/// 缺少每类
/// </summary>
public enum ShortType
{
    /// <summary>
    /// items is 0, so an unset shortage type reads as items.
    /// </summary>
    items = 0,
    resource = 1,
}
