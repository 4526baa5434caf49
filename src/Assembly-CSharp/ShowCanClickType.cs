/// <summary>
/// 显示可点击界面的类型
/// </summary>
public enum ShowCanClickType
{
	/// <summary>
	/// 默认
	/// </summary>
    None = 0,
    /// <summary>
    /// 全部
    /// </summary>
    All = 1,
    /// <summary>
    /// 资源建筑
    /// </summary>
    RsBuilding = 2,
	/// <summary>
	/// 学事塔
	/// </summary>
	XueShiTa = 3,
	/// <summary>
	/// 铁匠铺
	/// </summary>
	TieJiangPu = 4,
	/// <summary>
	/// 酒馆
	/// </summary>
	Pub = 5,
	/// <summary>
	/// 商店
	/// </summary>
	Shop = 6,
	/// <summary>
	/// 兵营
	/// </summary>
	Barracks = 7,
	/// <summary>
	/// 心之树
	/// </summary>
	HEART_TREE = 8,
	/// <summary>
	/// 马车
	/// </summary>
	CARRIAGE = 9,
    /// <summary>
    /// 王国防守战
    /// </summary>
    WangGuoFangShouZhan = 10,
	/// <summary>
	/// 家族
	/// </summary>
	Family = 11,

    /// <summary>
    /// 龙堡
    /// </summary>
    Dragon = 12
}
