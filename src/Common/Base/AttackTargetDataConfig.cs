namespace Common.Base
{
    /// <summary>
    /// 攻击目标配置（AttackData.AttackPriors 中的值）
    /// </summary>
    public class AttackTargetDataConfig
    {
        public enum PriorType
        {
            Base = 1,                   // 主城和民居
            Barrack = 2,                // 主城、防御塔、兵营
            Special = 3,                // 陷阱图腾
            BaseOrHouseWithArmy = 4,    // 军队优先
        }
    }
}
