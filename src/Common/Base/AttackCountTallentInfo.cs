/*
 * Entry i of each list belongs to the same talent: its data, its attack count and its last trigger
 * time.
 */
using System.Collections.Generic;

namespace Common.Base
{
    /// <summary>
    /// 按攻击次数触发的天赋，三个列表一一对应
    /// </summary>
    public class AttackCountTallentInfo
    {
        public List<TalentData> TalentDatas;
        public List<int> AttackCounts;
        public List<float> LastTriggerTime;
    }
}
