/*
 * Pairs an army with the lasting impacts from its untriggered talents.
 */
using System.Collections.Generic;

/// <summary>
/// 不需触发的天赋：所属军队和它带来的持续影响，按选择目标类型收集到进攻/防守方
/// </summary>
public struct ArmyTalentData
{
    public ArmyData OwnerArmy;
    public List<ImpactData> ImpactDataList;
}
