namespace Common.Base
{
    /// <summary>
    /// 军队移动目标的来源
    /// </summary>
    public enum ArmyMoveTargetType
    {
        NONE = 0,
        COMMANDER_SKILL = 1,     // 君主技能冲锋
        COMMANDER_NO_ENEMY = 2,  // 君主附近无敌人时的移动
    }
}
