/// <summary>
/// 天赋选择类型
/// </summary>
public enum TalentSelectType
{
	/// <summary>
	/// NONE 0 is the default. Enemy-side targets 8 to 10 follow the same hero, soldier, army order
	/// as my-side 4 to 6.
	/// </summary>
	NONE = 0,

	/// <summary>
	/// 选择英雄
	/// </summary>
	HERO = 1,

	/// <summary>
	/// 选择这个士兵所属的英雄的对应士兵
	/// </summary>
	SOLDIER_BELONE_THIS_HERO = 2,

	/// <summary>
	/// 所属部队
	/// </summary>
	ARMY = 3,
    /// <summary>
    /// 所有我方英雄
    /// </summary>
    ALL_HERO_MY_SIDE = 4,
    /// <summary>
    /// 所有士兵
    /// </summary>
    ALL_SOLDIER_MY_SIDE = 5,
    /// <summary>
    /// 所有我方部队
    /// </summary>
    ALL_ARMY_MY_SIDE = 6,
    /// <summary>
    /// 攻击目标
    /// </summary>
    ATTACK_TARGET = 7,
    /// <summary>
    /// 敌人打击全体英雄
    /// </summary>
    ALL_HERO_ENEMY_SIDE=8,
    /// <summary>
    /// 对全体敌人士兵发动天赋
    /// </summary>
    ALL_SOLDIER_ENEMY_SIDE=9,
    /// <summary>
    /// 对全体敌人部队发动天赋
    /// </summary>
    ALL_ARMY_ENEMY_SIDE=10
}
