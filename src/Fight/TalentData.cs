/*
 * Builds a triggered talent for one army from its talent table row. InitTalentData reads the
 * trigger settings and creates an ImpactData for each impact id up to the first negative one. When
 * the talent has a summon, it makes the summon skill and builds that army on the owner's side. It
 * then caches the army so its id waits in SumonArmyIDs. Calling it twice on the same object
 * appends more impacts and queues another army.
 */
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// 需要触发的天赋（talent 表）：触发参数、冷却、释放的技能/召唤/影响、特效音效
/// </summary>
public class TalentData
{
    public int TalentID;
    public int TalentLevel;
    public int[] TriggerParameter;      // 每级一个：攻击次数 / 血量千分比
    public int TriggerInterval;         // 毫秒，-1 只触发一次
    public TalentTriggerSkillPosType TriggerSkillPosType;
    public int[] TargetSelectType;      // TalentSelectType，与 ImpactDatas 一一对应
    public List<ImpactData> ImpactDatas = new List<ImpactData>();
    public int TriggerSkillID;          // 技能ID = TriggerSkillID + TalentLevel - 1
    public int TriggerSummonID;
    public SkillSummonData SummonData;
    public Queue<int> SumonArmyIDs = new Queue<int>();  // 为召唤预先缓存的军队ID
    public string TriggerEffectName;
    public string TriggerSoundName;

    public void InitTalentData(int talentID, int talentLevel, ArmyData ownerArmyData, bool impactLevelChangeByTalent)
    {
        TableInfo table = Singleton<TableDataManager>.GetInstance().talentTable;
        TalentID = talentID;
        TalentLevel = talentLevel;
        TriggerParameter = table.GetIntArray(talentID, "triggerparameter");
        TriggerInterval = table.GetInt(talentID, "triggerinterval");
        TriggerSkillPosType = (TalentTriggerSkillPosType)table.GetInt(talentID, "triggerposition");
        TriggerSkillID = table.GetInt(talentID, "triggerskill");
        TriggerSummonID = table.GetInt(talentID, "triggersummon");
        TriggerEffectName = table.GetString(talentID, "triggereffect");
        TriggerSoundName = table.GetString(talentID, "triggersound");
        TargetSelectType = table.GetIntArray(talentID, "selective");

        int[] impactIDs = table.GetIntArray(talentID, "impact");
        for (int i = 0; i < impactIDs.Length; i++)
        {
            // A negative id ends the list, and any ids after it are ignored.
            if (impactIDs[i] < 0)
            {
                break;
            }
            ImpactData impact = new ImpactData();
            // The level is the talent level, or else the impact id's last two digits (40203 gives
            // 3).
            impact.InitById(impactIDs[i], impactLevelChangeByTalent ? talentLevel : impactIDs[i] % 100);
            ImpactDatas.Add(impact);
        }
        // An empty selection list becomes a single NONE entry, so index 0 always exists.
        if (TargetSelectType.Length == 0)
        {
            TargetSelectType = new int[] { (int)TalentSelectType.NONE };
        }

        if (TriggerSummonID > 0)
        {
            // The summon skill id steps with the level: TriggerSummonID 500 at level 3 uses 502.
            SummonData = (SkillSummonData)SkillManager.MakeSkillData(0, SkillKind.SummonSkill, TriggerSummonID + TalentLevel - 1, TalentLevel);
            ArmyData summonArmy = Singleton<SkillManager>.GetInstance().MakeSummonArmyData(SummonData);
            summonArmy.mSide = ownerArmyData.mSide;
            // The side is set first, so the id is generated for the owner's side.
            summonArmy.id = MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(summonArmy.mSide);
            MonoSceneSingleton<ArmyFactory>.GetInstance().GenerateArmyForCache(summonArmy);
            SumonArmyIDs.Enqueue(summonArmy.id);
        }
    }
}
