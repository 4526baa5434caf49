/*
 * Builds the battle's skill list from the treasures taken into battle and casts a chosen skill.
 * SettingSkills makes one skill per battle treasure that has a skill at its quality, numbering
 * them in order as button ids. SkillSelected stores the chosen one. AddSkill charges its power
 * cost and records it for replay. It then spawns the effect prefab for a normal skill, or creates
 * an army for a summon, which DestroyArmy kills once the skill's duration runs out.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// 战斗技能：出战神器生成的技能列表、技能选择、技能释放（普通技能和召唤）
    /// </summary>
    public class SkillManager : Singleton<SkillManager>
    {
        /// <summary>
        /// A skill's index in this array equals its selected id, the number MakeSkillData was
        /// given.
        /// </summary>
        private SkillTreasureData[] mSkills = new SkillTreasureData[0];
        /// <summary>
        /// -1 means no skill is selected.
        /// </summary>
        private int mCurrentSelectedSkillId = -1;

        /// <summary>
        /// Summon kinds get SkillSummonData and every other kind gets SkillNormalData; both are set
        /// up from the same three numbers.
        /// </summary>
        public static SkillTreasureData MakeSkillData(int selectedId, SkillKind kind, int skillId, int level)
        {
            if (kind == SkillKind.SummonSkill)
            {
                SkillSummonData summon = new SkillSummonData();
                summon.InitById(selectedId, skillId, level);
                return summon;
            }
            SkillNormalData normal = new SkillNormalData();
            normal.InitById(selectedId, skillId, level);
            return normal;
        }

        /// <summary>
        /// 按出战神器重建技能列表，技能序号即技能按钮序号
        /// </summary>
        public void SettingSkills()
        {
            TreasureManager treasureManager = Singleton<TreasureManager>.GetInstance();
            TableInfo treasureTable = Singleton<TableDataManager>.GetInstance().treasureTable;
            List<SkillTreasureData> skills = new List<SkillTreasureData>();
            // For each battle equip id only the first matching treasure counts. A treasure without
            // a skill at its quality adds nothing, so later skills shift down and the ids stay
            // consecutive.
            foreach (int equipId in treasureManager.GetBattleTreasureList())
            {
                foreach (TreasureData treasure in treasureManager.GetTreasureDic().Values)
                {
                    // The quality indexes skillid: quality 2 picks skillid[2], while quality 3 on
                    // a 3-entry array is skipped.
                    if (treasure.equipid != equipId || treasure.skillid == null || treasure.quality >= treasure.skillid.Length)
                    {
                        continue;
                    }
                    SkillTreasureData skill = MakeSkillData(skills.Count, (SkillKind)treasure.type, treasure.skillid[treasure.quality], treasure.quality);
                    // Costs come from the treasure table row whose id is dataId rounded down to
                    // the hundred: dataId 10305 reads row 10300.
                    skill.SkillNeedPowerBase = treasureTable.GetInt(treasure.dataId / 100 * 100, "initpoint");
                    skill.SkillNeedPowerAdd = treasureTable.GetInt(treasure.dataId / 100 * 100, "deltapoint");
                    skills.Add(skill);
                    break;
                }
            }
            mSkills = skills.ToArray();
            // Rebuilding drops any earlier selection, whose id could now point at another skill.
            mCurrentSelectedSkillId = -1;
        }

        public SkillTreasureData[] GetSkills()
        {
            return mSkills;
        }

        public int GetCurrentSelectedSkillId()
        {
            return mCurrentSelectedSkillId;
        }

        public void SkillSelected(int id)
        {
            mCurrentSelectedSkillId = id;
        }

        /// <summary>
        /// 玩家（或录像回放）在 pos 处释放技能：扣技能能量、记录录像指令、释放
        /// </summary>
        public void AddSkill(Vector3 pos, SkillTreasureData data, WhereForClick where)
        {
            // A null or disabled skill is ignored, and the selection is kept.
            if (data == null || !data.Enable)
            {
                return;
            }
            FightSkillPowerManager power = MonoSceneSingleton<FightSkillPowerManager>.GetInstance();
            // Each use raises the cost: with base 10 and step 5, a skill used twice costs 10 + 5 *
            // 2 = 20. Without enough power nothing happens and the selection stays.
            int needPower = data.SkillNeedPowerBase + data.SkillNeedPowerAdd * power.GetSkillUseCount(data.Id);
            if (needPower > power.GetCurSkillPower())
            {
                return;
            }
            power.SubCurSkillPower(needPower);
            power.AddSkillUseCount(data.Id);
            // The use count was just raised, so the UI shows the cost of the next cast: 25 in the
            // example.
            power.SetUISkillPower(data.Id, data.SkillNeedPowerBase + data.SkillNeedPowerAdd * power.GetSkillUseCount(data.Id));

            FightManager fightManager = MonoSceneSingleton<FightManager>.GetInstance();
            // The command time is measured from the start of recording; before recording starts it
            // is 0.
            float startTime = fightManager.GetStartRecordVideoTime();
            ArmySide side = fightManager.GetMyArmySide();
            if (data.Kind == SkillKind.SummonSkill)
            {
                SkillSummonData summon = (SkillSummonData)data;
                Singleton<FightCommandRecorder>.GetInstance().AddSkillCommand(startTime > 0 ? Time.time - startTime : 0, summon.SkillId, (int)data.Kind, summon.Level, pos);
                // The summon uses the army id the fight manager keeps for this skill.
                AddSkillSummon(pos, summon, side, fightManager.GetInitiativeSummonSkillArmyID(data.Id));
            }
            else
            {
                SkillNormalData normal = (SkillNormalData)data;
                Singleton<FightCommandRecorder>.GetInstance().AddSkillCommand(startTime > 0 ? Time.time - startTime : 0, normal.SkillId, (int)data.Kind, normal.Level, pos);
                // Marks the cast as the player's own, coming from the player's side.
                normal.IsInitiativeSkill = true;
                normal.SkillSourceArmySide = side;
                AddSkillNormal(pos, normal);
            }
            // The selection is cleared only after a successful cast.
            mCurrentSelectedSkillId = -1;
        }

        /// <summary>
        /// 在 pos 处生成技能特效，由其上的 SkillController 对范围内目标造成伤害和影响
        /// </summary>
        public void AddSkillNormal(Vector3 pos, SkillNormalData data)
        {
            string path = "Prefab/Skills/" + data.effect;
            // The cached object, or else the loaded prefab, is the template for a new copy;
            // SetActive makes the copy show even when the template is inactive.
            GameObject res = MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetSkillGameObjectCache(path);
            if (res == null)
            {
                res = Util.LoadResource<GameObject>(path);
            }
            GameObject skill = (GameObject)Object.Instantiate(res, pos, Quaternion.identity);
            skill.SetActive(true);
            SkillController controller = skill.GetComponent<SkillController>();
            // A prefab without SkillController gets one, so Init always has a target.
            if (controller == null)
            {
                controller = skill.AddComponent<SkillController>();
            }
            controller.Init(data);
        }

        /// <summary>
        /// 在 pos 处召唤军队；armyID 为预先缓存的军队，-1 则新建
        /// </summary>
        public void AddSkillSummon(Vector3 pos, SkillSummonData data, ArmySide side, int armyID)
        {
            FightManager fightManager = MonoSceneSingleton<FightManager>.GetInstance();
            ArmyData armyData = MakeSummonArmyData(data);
            armyData.mSide = side;
            // An armyID below 0 asks the fight manager for a new id on that side.
            armyData.id = armyID >= 0 ? armyID : fightManager.GenerateArmyID(side);
            Army army = MonoSceneSingleton<ArmyFactory>.GetInstance().CreateArmy(armyData);
            ArmyFactory.ArmyPositionSet(army, pos);
            ArmyFactory.CheckBattleTalentTrigger(army);
            fightManager.AddNewArmyBySkill(army);

            ResourcePreCacheManager cache = MonoSceneSingleton<ResourcePreCacheManager>.GetInstance();
            // An empty name or "-1" means the summon has no effect.
            if (data.effects.Length > 0 && data.effects != "-1")
            {
                string path = "Prefab/Skills/" + data.effects;
                // A reusable cached effect is preferred; the pending entry hands it back to the
                // cache 10 seconds of Time.time later.
                GameObject effect = cache.GetCanCircleUseResource(path);
                if (effect == null)
                {
                    effect = (GameObject)Object.Instantiate(Util.LoadResource<GameObject>(path));
                }
                effect.SetActive(true);
                effect.transform.position = pos;
                ResourceRetrievePending pending = new ResourceRetrievePending();
                pending.BeginPendingTime = Time.time;
                pending.Duration = 10;
                pending.Name = path;
                pending.ResourceGameObject = effect;
                pending.ResourceType = CacheResourceType.CIRCLE_USE;
                cache.AddPendingRetrieveResource(pending);
            }
            // The sound clip is looked up in the cache by name.
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(cache.GetAudioClipCache(data.sound));

            // Duration is in milliseconds: 5000 kills the army after 5 seconds, and 0 or less
            // leaves it in the fight.
            if (data.Duration > 0)
            {
                MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(DestroyArmy, data.Duration / 1000.0f, new object[] { army });
            }
        }

        /// <summary>
        /// 召唤的军队数据：英雄和 SoldierCount 个士兵
        /// </summary>
        public ArmyData MakeSummonArmyData(SkillSummonData data)
        {
            ArmyData armyData = new ArmyData();
            ArmyHeroData hero = new ArmyHeroData();
            hero.InitById(0, data.HeroID);
            hero.talentCurrentLv = data.Level;
            armyData.hero = hero;
            // A SoldierCount of 0 leaves the army with only its hero.
            armyData.soldiers = new SoldierData[data.SoldierCount];
            for (int i = 0; i < data.SoldierCount; i++)
            {
                armyData.soldiers[i] = new SoldierData();
                // The soldier id is split into its last two digits and the id with those digits
                // set to 01: 20305 gives InitById(i, 20301, 5).
                armyData.soldiers[i].InitById(i, data.SoldierID - data.SoldierID % 100 + 1, data.SoldierID % 100);
            }
            return armyData;
        }

        /// <summary>
        /// 召唤时间到：召唤出的军队全部死亡（param[0] 为 Army）
        /// </summary>
        public static void DestroyArmy(object[] param)
        {
            // A parameter that is missing or is not an Army is ignored.
            Army army = param[0] as Army;
            if (army == null)
            {
                return;
            }
            // The hero and the soldiers are handled alike. Destroyed or null pawns, and those
            // already at 0 HP, are skipped, so none is killed twice.
            List<GameObject> pawns = new List<GameObject>(army.GetSoldiers());
            pawns.Add(army.GetHero());
            foreach (GameObject pawn in pawns)
            {
                Attackable attackable = pawn == null ? null : pawn.GetComponent<Attackable>();
                if (attackable != null && attackable.GetHp() > 0)
                {
                    attackable.SetHp(0, SetHpSource.NONE);
                }
            }
        }
    }
}
