/// <summary>
/// 国王防御战斗状态
/// </summary>
public enum KingDefState
{
    /// <summary>
    /// 设置兵阵
    /// </summary>
    Setup,
    /// <summary>
    /// 战斗开始
    /// </summary>
    Start,
    /// <summary>
    /// 战斗结束
    /// </summary>
    Over,
    /// <summary>
    /// Battle takes 3, after Over 2; inserting members before it renumbers it.
    /// </summary>
    Battle
}
