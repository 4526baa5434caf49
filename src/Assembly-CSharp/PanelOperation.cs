/// <summary>
/// 主界面子界面操作
/// </summary>
public enum PanelOperation
{
	/// <summary>
	/// 直接打开
	/// </summary>
	OnOpen,
	/// <summary>
	/// 直接关闭
	/// </summary>
	OnClose,
	/// <summary>
	/// 置顶打开
	/// </summary>
	ToOpen,
	/// <summary>
	/// 返回上一界面
	/// </summary>
	ToClose
}
