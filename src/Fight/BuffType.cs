/// <summary>
/// impacts 表 statelogic 列（与 ImpactType 同一编号），界面按它显示属性说明
/// </summary>
public enum BuffType
{
    SMSX = ImpactType.HpMax,                        // 生命上限
    DQSM = ImpactType.HpCurrent,                    // 当前生命
    HJ = ImpactType.Guard,                          // 护甲
    GJ = ImpactType.Damage,                         // 攻击
    YDSD = ImpactType.MoveSpeed,                    // 移动速度
    GJJG = ImpactType.AttackInterval,               // 攻击间隔
    GJJL = ImpactType.AttackDistance,               // 攻击距离
    FYJM = ImpactType.PhysicalDamageDec,            // 防御减免
    MK = ImpactType.MagicalDamageDec,               // 魔抗
    SMSXBFB = ImpactType.HpMaxPercent,              // 生命上限百分比
    GJBFB = ImpactType.DamagePercent,               // 攻击百分比
    FYBFB = ImpactType.GuardPercent,                // 防御百分比
    DQSMBFB = ImpactType.HpCurrentPercent,          // 当前生命百分比
    JS = ImpactType.MoveSpeedPercent,               // 加速
    JGJSD = ImpactType.AttackIntervalPercent,       // 间隔加速度
    JSMBFB = ImpactType.CurHpOfMaxHpPercent,        // 减生命百分比
    TZDZ = ImpactType.PauseAnimation,               // 停止动作
    TZYD = ImpactType.PauseMove,                    // 停止移动
    TZGJ = ImpactType.PauseAttack,                  // 停止攻击
    YYSJ = 52,                                      // 源主时间
    DJSJ = 53,                                      // 冻结时间
    DSSJ = 54,                                      // 定身时间
    BD = 55,                                        // 眩晕
    ZDHFSJJM = 56,                                  // 战斗恢复时间减免
}
