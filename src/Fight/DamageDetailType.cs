/// <summary>
/// 伤害来源细分：士兵攻击(PAWN)、塔的锁定攻击(TOWERTARGET)可被闪避/格挡，其余不可
/// </summary>
public enum DamageDetailType
{
    NORMAL = 0,
    PAWN = 1,
    TREASURE_SKILL = 2,
    OTHER_SKILL = 3,
    /// <summary>
    /// Of the two tower kinds, only TOWERTARGET below can be dodged or blocked.
    /// </summary>
    TOWERPOSITION = 4,
    TOWERTARGET = 5,
    PITFALL = 6,
}
