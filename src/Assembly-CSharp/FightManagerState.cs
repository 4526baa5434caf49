/// <summary>
/// States take implicit values 0 to 7 in declaration order; READY is 0, the default.
/// </summary>
public enum FightManagerState
{
    /// <summary>
    /// 战斗未开始
    /// </summary>
    READY,
    /// <summary>
    /// 部署兵团
    /// </summary>
    PLACE_ARMY,
    /// <summary>
    /// 选择兵团
    /// </summary>
    SELECT_ARMY,
    /// <summary>
    /// 选择(携带)技能
    /// </summary>
    SELECT_SKILL,
	/// <summary>
	/// 正在拖动将领技能
	/// </summary>
	CAPTAIN_SKILL_DRAGING,
	/// <summary>
	/// 将领技能拖动到拉取点
	/// </summary>
	CAPTAIN_SKILL_DROP,
	/// <summary>
	/// 战斗结束，不再放炸弹，但是游戏暂停
	/// </summary>
	PRE_GAME_OVER,
    /// <summary>
    /// 战斗结束
    /// </summary>
    GAME_OVER,
}
