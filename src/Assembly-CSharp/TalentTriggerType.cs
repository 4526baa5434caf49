/// <summary>
/// 天赋触发类型
/// </summary>
public enum TalentTriggerType
{
    /// <summary>
    /// NONE is 0 and NO_TRIGGER is -1; an unset value reads as NONE.
    /// </summary>
    NONE = 0,

    /// <summary>
    /// 没有触发
    /// </summary>
    NO_TRIGGER = -1,

    /// <summary>
    /// 攻击数目
    /// </summary>
    ATTACK_COUNT = 1,

    /// <summary>
    /// 死亡
    /// </summary>
    DEAD = 2,

    /// <summary>
    /// 战斗
    /// </summary>
    BATTLE = 3,

    /// <summary>
    /// 生命值百分比
    /// </summary>
    HEALTH_PERCENT = 4,
}
