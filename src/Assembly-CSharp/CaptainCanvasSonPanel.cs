/// <summary>
/// 武将界面子界面
/// </summary>
public enum CaptainCanvasSonPanel
{
	/// <summary>
	/// 显示界面
	/// </summary>
	ShowPanel = 0,
    /// <summary>
    /// 未获得武将
    /// </summary>
    CaptainNotHave = 1,
    /// <summary>
    /// 武将存活
    /// </summary>
    CaptainLive = 2,
    /// <summary>
    /// 将亡
    /// </summary>
    CaptainDead = 3,
    /// <summary>
    /// 将领技能界面打开
    /// </summary>
    CaptainSkill = 4,
    /// <summary>
    /// 进入将领
    /// </summary>
    GetCaptain = 5,
}
