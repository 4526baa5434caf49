/// <summary>
/// 天赋触发技能的位置类型
/// </summary>
public enum TalentTriggerSkillPosType
{
	/// <summary>
	/// NONE is -1, so the default 0 matches no member.
	/// </summary>
	NONE = -1,

	/// <summary>
	/// 英雄位置（士兵则是司令官位置）
	/// </summary>
	HERO_POSITION = 1,

	/// <summary>
	/// 攻击对象的位置
	/// </summary>
	ATTACK_TARGET_POSITION = 2
}
