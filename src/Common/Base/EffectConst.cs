namespace Common.Base
{
    public static class EffectConst
    {
        /// <summary>Effect kinds of the king-defence magic additions.</summary>
        public enum EFFECT_LOGIC
        {
            INCREASE_SOLDIER_ATTACK_PERCENT = 1,
            INCREASE_SOLDIER_ATTACK_SPEED_PERCENT,
            REVIVE,
        }
    }
}
