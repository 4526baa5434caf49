/*
 * A target is an army id or a building. The values -1 and null mean none, and ClearAttackTarget
 * restores them.
 */
using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// 搜索到的攻击目标：敌方军队ID 或 建筑
    /// </summary>
    public class AttackTarget
    {
        public int TargetArmyID = -1;
        public GameObject TargetBuilding;

        public void ClearAttackTarget()
        {
            TargetArmyID = -1;
            TargetBuilding = null;
        }
    }
}
