/*
 * Collects the objects a skill selects within its range: one list of all targets plus separate
 * lists of pawns, buildings and traps. ClearTarget empties all four so the same instance can be
 * reused for the next cast.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// 技能范围内选中的目标
    /// </summary>
    public class SkillTarget
    {
        public List<GameObject> targets = new List<GameObject>();
        public List<GameObject> PawnTargets = new List<GameObject>();
        public List<GameObject> AllBuildingTargets = new List<GameObject>();
        public List<GameObject> TrapTargets = new List<GameObject>();

        public void ClearTarget()
        {
            targets.Clear();
            PawnTargets.Clear();
            AllBuildingTargets.Clear();
            TrapTargets.Clear();
        }
    }
}
