/*
 * Holds one fight object's attack and defense stats and turns an incoming attack into a damage
 * number. GetDamage is called on the defender with the attacker's DamageData. It checks the
 * defender's dodge cycle, the attacker's critical cycle and the defender's block cycle, then
 * applies a diminishing-returns defense curve with a floor. Dodge, critical and block are not
 * random: each fires on every Nth eligible call through a counter kept in the instance.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DamageData
{
    private const float kMinDamageFactor = 0.15f;
    private const int kRestrictFactor = 100;
    public int baseDamage;
    public DamageType Type = DamageType.Physical;
    public DamageDetailType DamageDetailType;
    public int guard;
    public float magicalDamageDec;//魔法抵抗

    public int criticalInterval;
    public float criticalFactor;//暴击伤害
    public int dodgeInterval;//闪避必须小于等于其他类型攻击（非技能攻击类型）
    public int blockInterval;//格挡必须小于等于其他类型攻击（非技能攻击类型）
    /// <summary>
    /// The default of 1 makes a block cancel the hit entirely, because damage is multiplied by 1
    /// minus this factor.
    /// </summary>
    public float blockFactor = 1f;//格挡伤害
    public float physicalDamageFactor;
    public int physicalDamageAddition;
    public float magicalDamageFactor;
    public int magicalDamageAddition;
    public float guardFactor;
    public int guardAddition;
    public int magicalDamageDecFactor;
    public float MagicalDamageDecPercent;

    /// <summary>
    /// Both dictionaries are keyed by FightObjectTypeOfOwner cast to int, and GetDamage reads them
    /// on the defending instance.
    /// </summary>
    public Dictionary<int, float> AttackIncreaseParameter = new Dictionary<int, float>();
    public Dictionary<int, float> AttackDecreaseParameter = new Dictionary<int, float>();
    public FightObjectType FightObjectTypeOfOwner;

    int criticalCounter = 0;
    int dodgeCounter = 0;
    int blockCounter = 0;

    /// <summary>
    /// Multiplies the attacker's base damage when the target is a pawn; a negative value skips the
    /// scaling.
    /// </summary>
    private float mPawnDamageReduce = 1.0f; // 攻击士兵时的伤害系数

    public void SetPawnDamageReduce(float value)
    {
        mPawnDamageReduce = value;
    }

    public float GetPawnDamageReduce()
    {
        return mPawnDamageReduce;
    }

    /// <summary>
    /// A dodge returns 0. Otherwise attack is base damage scaled by factor plus addition and
    /// rounded, and defense is computed the same way. With k as the configured
    /// DamageCalculateFactor, damage is attack / (def·k + 1), multiplied by (1 + critical), (1 −
    /// block) and (1 + increase − decrease). For example, with k 0.01 a defense of 100 halves an
    /// attack of 200 to 100.
    /// </summary>
    public int GetDamage(DamageData from, WorldObjectType targetWorldObjectType)
    {
        if (GetDodge(from))
        {
            return 0;
        }
        float criticalFactor = from.GetCriticalFactor();
        float blockFactor = GetBlockFactor(from);
        float increaseParameter = !AttackIncreaseParameter.ContainsKey((int)FightObjectTypeOfOwner) ? 0f : AttackIncreaseParameter[(int)FightObjectTypeOfOwner];
        float decreaseParameter = !AttackDecreaseParameter.ContainsKey((int)FightObjectTypeOfOwner) ? 0f : AttackDecreaseParameter[(int)FightObjectTypeOfOwner];
        float fromBaseDamage = from.baseDamage;
        if (targetWorldObjectType == WorldObjectType.Pawn && from.GetPawnDamageReduce() >= 0)
        {
            fromBaseDamage = fromBaseDamage * from.GetPawnDamageReduce();
        }
        if (from.Type == DamageType.Physical)
        {
            int attack = Mathf.RoundToInt(fromBaseDamage * (1 + from.physicalDamageFactor) + from.physicalDamageAddition);
            int def = Mathf.RoundToInt(guard * (1 + guardFactor) + guardAddition);
            // When def/(def + 1/k) exceeds 0.85, that is when def·k is above about 5.67, the curve
            // is replaced by a flat 15% of attack. That is roughly where the curve itself reaches
            // 0.15.
            float result = def / (def + 1f / GlobalConfig.GetInstance().DamageCalculateFactor) > 0.85f ? attack * kMinDamageFactor * (1f + criticalFactor) * (1f - blockFactor) * (1f + increaseParameter - decreaseParameter) : attack / (def * GlobalConfig.GetInstance().DamageCalculateFactor + 1f) * (1f + criticalFactor) * (1f - blockFactor) * (1f + increaseParameter - decreaseParameter);
            return Mathf.RoundToInt(result);
        }
        else if (from.Type == DamageType.Magic)
        {
            int attack = Mathf.RoundToInt(fromBaseDamage * (1 + from.magicalDamageFactor) + from.magicalDamageAddition);
            // Magic resistance adds the two flat values and then scales by the percent, so (20 +
            // 10) × 1.5 gives 45. The result feeds the same curve as physical defense.
            float mdd = magicalDamageDec + magicalDamageDecFactor;
            mdd *= (1 + MagicalDamageDecPercent);
            float result = mdd / (mdd + 1f / GlobalConfig.GetInstance().DamageCalculateFactor) > 0.85f ? attack * kMinDamageFactor * (1f + criticalFactor) * (1f - blockFactor) * (1f + increaseParameter - decreaseParameter) : attack / (mdd * GlobalConfig.GetInstance().DamageCalculateFactor + 1f) * (1f + criticalFactor) * (1f - blockFactor) * (1f + increaseParameter - decreaseParameter);
            return Mathf.RoundToInt(result);
        }
        // Damage types other than Physical and Magic deal 0.
        return 0;
    }

    /// <summary>
    /// With criticalInterval 3, the first and second calls return 0 and the third returns
    /// criticalFactor and resets the counter. An interval of 0 or less never gives a critical.
    /// </summary>
    public float GetCriticalFactor()
    {
        if (criticalInterval > 0)
        {
            criticalCounter++;
            if (criticalCounter >= criticalInterval)
            {
                criticalCounter = 0;
                return criticalFactor;
            }
        }
        return 0f;
    }

    public bool GetDodge(DamageData from)
    {
        // Normal attacks, treasure skills, other skills, tower positions and pitfalls can never be
        // dodged, and GetBlockFactor exempts the same list from blocking.
        if (from.DamageDetailType == DamageDetailType.NORMAL ||
            from.DamageDetailType == DamageDetailType.TREASURE_SKILL ||
            from.DamageDetailType == DamageDetailType.OTHER_SKILL ||
            from.DamageDetailType == DamageDetailType.TOWERPOSITION ||
            from.DamageDetailType == DamageDetailType.PITFALL)
        {
            return false;
        }
        if (dodgeInterval > 0)
        {
            dodgeCounter++;
            if (dodgeCounter >= dodgeInterval)
            {
                dodgeCounter = 0;
                if (blockInterval > 0)
                {
                    // A dodge also advances the block counter, so dodged hits still count toward
                    // the next block.
                    blockCounter++;
                }
                return true;
            }
        }
        return false;
    }

    public float GetBlockFactor(DamageData from)
    {
        if (from.DamageDetailType == DamageDetailType.NORMAL ||
                from.DamageDetailType == DamageDetailType.TREASURE_SKILL ||
                from.DamageDetailType == DamageDetailType.OTHER_SKILL ||
                from.DamageDetailType == DamageDetailType.TOWERPOSITION ||
                from.DamageDetailType == DamageDetailType.PITFALL)
        {
            return 0f;
        }
        if (blockInterval > 0)
        {
            blockCounter++;
            if (blockCounter >= blockInterval)
            {
                blockCounter = 0;
                return blockFactor;
            }
        }
        return 0f;
    }
}
