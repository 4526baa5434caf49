/// <summary>
/// 影响类型
/// </summary>
public enum ImpactType
{
    /// <summary>
    /// 生命上限   
    /// </summary>
    HpMax = 1,
    /// <summary>
    /// 生命
    /// </summary>
    HpCurrent = 2,
    /// <summary>
    /// 护甲
    /// </summary>
    Guard = 3,
    /// <summary>
    /// 伤害
    /// </summary>
    Damage = 4,
    /// <summary>
    /// 移动速度
    /// </summary>
    MoveSpeed = 5,
    /// <summary>
    /// 攻击间隔
    /// </summary>
    AttackInterval = 6,
    /// <summary>
    /// 攻击范围
    /// </summary>
    AttackDistance = 7,
    /// <summary>
    /// 物抗
    /// </summary>
    PhysicalDamageDec = 8,
    /// <summary>
    /// 魔抗
    /// </summary>
    MagicalDamageDec = 9,
    /// <summary>
    /// 生命上限百分比
    /// </summary>
    HpMaxPercent = 10,
    /// <summary>
    /// 伤害百分比
    /// </summary>
    DamagePercent = 11,
    /// <summary>
    /// 护甲百分比
    /// </summary>
    GuardPercent = 12,
    /// <summary>
    /// 当前生命百分比
    /// </summary>
    HpCurrentPercent = 13,
    /// <summary>
    /// 移动速度百分比
    /// </summary>
    MoveSpeedPercent = 14,
    /// <summary>
    /// 攻击间隔百分比
    /// </summary>
    AttackIntervalPercent = 15,
    /// <summary>
    /// 当前生命的百分比影响于最大生命值
    /// </summary>
    CurHpOfMaxHpPercent = 16,
    /// <summary>
    /// 增加特效
    /// </summary>
    AddEffect = 17,
    /// <summary>
    /// 改变动画
    /// </summary>
    ChangeAnimation = 18,
    /// <summary>
    /// 清除或者增加影响 格式： 1，影响类型，影响数值
    /// </summary>
    ClearOrEffect = 19,
    /// <summary>
    /// 改变材质
    /// </summary>
    ChangeMaterial = 20,
    /// <summary>
    /// 暂停动画
    /// </summary>
    PauseAnimation = 21,
    /// <summary>
    /// 暂停移动
    /// </summary>
    PauseMove = 22,
    /// <summary>
    /// 暂停攻击
    /// </summary>
    PauseAttack = 23,
    /// <summary>
    /// 护盾值
    /// </summary>
    SHIELD = 50,
    /// <summary>
    /// 魔法百分比减免
    /// </summary>
    MagicalDamageDecPercent = 51,
}
