/// <summary>
/// 小队界面所属面板
/// </summary>
public enum SquadCanvasSonPanels
{
    /// <summary>
	/// 显示界面
	/// </summary>
	showPanel = 0,
    /// <summary>
    /// 将领界面
    /// </summary>
    captainPanel = 1,
    /// <summary>
    /// 英雄界面
    /// </summary>
    heroPanel = 2,
    /// <summary>
    /// 宝物界面
    /// </summary>
    treasurePanel = 3,
    /// <summary>
    /// showNow aliases showPanel 0; both names compare equal.
    /// </summary>
    showNow = showPanel,
}
