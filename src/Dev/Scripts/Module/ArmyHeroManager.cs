/*
 * Keeps the client-side state of the player's heroes: the owned roster keyed by hero instance id,
 * the list of fielded hero ids, one handbook entry per hero type, and at most one achievement task
 * per task group. UpdateHeroManger rebuilds the roster, the fielded list and the handbook from a
 * full server snapshot. AddHero, RemoveHeroById, the push handlers and SetCacheBattleBeforeDic
 * then change that state in place. SetGuideFaleData replaces the roster with heroes built from a
 * config table. CleanGuideFaleData asks the server for a fresh snapshot, and the reply goes back
 * through UpdateHeroManger. Limits such as free recalls are parsed from config tables on each call
 * rather than cached.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using NetProto;


/// <summary>
/// Reads the task table when the singleton is first constructed, so that table must be readable by
/// then.
/// </summary>
public class ArmyHeroManager : Singleton<ArmyHeroManager>
{





    /// <summary>
    /// Number of recalls already used, copied from the snapshot's repat_times;
    /// GetFreeRepatriateTimes subtracts it from the configured allowance.
    /// </summary>
    public int mReparationTimes;
    public readonly int maxHeroGrade = 6;

    /// <summary>
    /// True while the roster holds table-built heroes from SetGuideFaleData instead of server data;
    /// CleanGuideFaleData sets it back to false before requesting real data.
    /// </summary>
    public bool ifGuideFaleData = false;

    Dictionary<int, HeroStoryInfo> mStoryGroupDictionary = new Dictionary<int, HeroStoryInfo>();
    Dictionary<int, int> mMaxStoryIDs = new Dictionary<int, int>();

    //用于记录每个英雄属性成长里最后一个，  key 是英雄属性group，value是对应的achievement id 
    Dictionary<int, int> mHeroLastStateAchievement = new Dictionary<int, int>();

    //记录每个英雄属性  ， key 是英雄属性group，value是对应的achievement   用来判断成长是否完成
    Dictionary<int, TaskData> mHeroAchievement = new Dictionary<int, TaskData>();

    /// <summary>
    /// Handbook entries keyed by Util.GetHeroType, so each type holds one entry; its HeroID is
    /// swapped only for a strictly higher-quality hero of that type.
    /// </summary>
    Dictionary<int, HandBookHeroData> mHandBookHeroDatas = new Dictionary<int, HandBookHeroData>();


    /// <summary>
    /// Owned heroes keyed by ArmyHeroData.id as set by InitByMsg or InitById.
    /// </summary>
    Dictionary<int, ArmyHeroData> mHeroDic = new Dictionary<int, ArmyHeroData>();

    /// <summary>
    /// Fielded hero ids, in the order the server or SetCurBattleHeroIds supplied them; ids need not
    /// be present in mHeroDic.
    /// </summary>
    List<int> mCurBattleHeros = new List<int>();

    List<int> mLegendNeedHeros = new List<int>();

    //因为在生成传奇里会设置5个英雄占阵
    //ok传奇里回来需还原编队里的英雄出战状态  在此记录编队里的五个英雄的出战状态
    List<int> mRecordCurBattleHerosForLegend = new List<int>();

    public ArmyHeroManager()
    {
        InitHeroLastStateAchievement();
    }

    /// <summary>
    /// Goes through SetCurBattleHeroIds, so every owned hero's ifInBattle flag is reset to match
    /// the recorded list.
    /// </summary>
    public void RecoverCurBattleHerosForLegend()
    {
        SetCurBattleHeroIds(mRecordCurBattleHerosForLegend);
    }

    /// <summary>
    /// Entries are keyed by task group, so passing any task id of a group drops whichever task of
    /// that group is stored, not necessarily this one.
    /// </summary>
    public void RemoveHeroAchievement(int taskID)
    {
        int group = Common.Base.Singleton<TableDataManager>.GetInstance().taskTable.GetInt(taskID, "group");
        if (!mHeroAchievement.ContainsKey(group))
        {
            return;
        }
        else
        {
            mHeroAchievement.Remove(group);
        }
    }

    /// <summary>
    /// Any earlier task of the same group is replaced, so at most one task per group is kept.
    /// </summary>
    public void AddHeroAchievement(TaskData task)
    {
        int group = Common.Base.Singleton<TableDataManager>.GetInstance().taskTable.GetInt(task.DataId, "group");
        if (mHeroAchievement.ContainsKey(group))
        {
            mHeroAchievement[group] = task;
        }
        else
        {
            mHeroAchievement.Add(group, task);
        }
    }

    /// <summary>
    /// Returns the live dictionary; changes made by callers act on this manager's handbook.
    /// </summary>
    public Dictionary<int, HandBookHeroData> GetHandBookHeroDatas()
    {
        return mHandBookHeroDatas;
    }

    public int GetTotalHeroCount()
    {
        int kinghallevel = Common.Base.Singleton<PlayerData>.GetInstance().GetKnightsHallLevel();
        if (kinghallevel == 0)
            kinghallevel = 1;
        // Row is 60100 plus the knights hall level, with level 0 treated as 1: levels 0 and 1 both
        // read row 60101, level 3 reads row 60103. Only the first heroamounts element is used.
        int heroCount = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(60100 + kinghallevel, "heroamounts")[0];
        return heroCount;
    }


    public int CurHerosCount
    {
        get
        {
            // Count of owned heroes, unlike GetTotalHeroCount, which reads a table value.
            return mHeroDic.Count;
        }
    }

    void InitHeroLastStateAchievement()
    {
        mHeroLastStateAchievement.Clear();
        //遍历taskTable,找到属性成长的，等级最高的，存到 列表里
        List<int> ids = Common.Base.Singleton<TableDataManager>.GetInstance().taskTable.GetIDList();
        for (int i = 0; i < ids.Count; i++)
        {
            int type = Common.Base.Singleton<TableDataManager>.GetInstance().taskTable.GetInt(ids[i], "type");
            // Only tasks of type 3 count. Within a group, the largest task id wins: ids 3005 and
            // 3002 in one group leave 3005.
            if (type != 3)
                continue;

            int group = Common.Base.Singleton<TableDataManager>.GetInstance().taskTable.GetInt(ids[i], "group");
            //如果已经包含group了 做个权重

            if (mHeroLastStateAchievement.ContainsKey(group))
            {
                //代表比较大 替换掉
                if (mHeroLastStateAchievement[group] < ids[i])
                    mHeroLastStateAchievement[group] = ids[i];
            }
            else
            {
                mHeroLastStateAchievement.Add(group, ids[i]);
            }
        }
    }

    /// <summary>
    /// 更新英雄信息
    /// </summary>
    /// <param name="allheros"></param>
    public void UpdateHeroManger(msg_g2c_get_all_heros allheros)
    {
        // This is a full replacement. Roster and fielded list are cleared first, so heroes absent
        // from the message are dropped, and a repeated hero id in herosArray makes Dictionary.Add
        // throw.
        mHeroDic.Clear();
        msg_g2c_get_all_heros msgHeros = allheros;
        mReparationTimes = (int)allheros.repat_times;

        mCurBattleHeros.Clear();
        for (int i = 0; i < msgHeros.fightingids.Count; i++)
        {
            mCurBattleHeros.Add(msgHeros.fightingids[i]);
        }

        for (int i = 0; i < msgHeros.herosArray.Count; i++)
        {
            ArmyHeroData heroData = new ArmyHeroData();
            heroData.InitByMsg(msgHeros.herosArray[i]);

            mHeroDic.Add(heroData.id, heroData);
        }

        mHandBookHeroDatas.Clear();
        // Each hero table id below 90010001 seeds a placeholder per type (NowReachLevel 0, state
        // -1). When several ids share a type, the last one listed remains.
        List<int> heroIds = Common.Base.Singleton<TableDataManager>.GetInstance().heroesTable.GetIDList();
        for (int i = 0; i < heroIds.Count; i++)
        {
            if (heroIds[i] < 90010001)
            {
                HandBookHeroData data = new HandBookHeroData();
                data.HeroID = heroIds[i];
                data.NowReachLevel = 0;
                data.state = -1;

                int heroType = Util.GetHeroType(data.HeroID);
                if (!mHandBookHeroDatas.ContainsKey(heroType))
                {
                    mHandBookHeroDatas.Add(heroType, data);
                }
                else
                {
                    mHandBookHeroDatas[heroType] = data;
                }
            }

        }
        // The server's handbook entries then overwrite the placeholders of their types, with
        // talents, opened talents, level and state taken from the message.
        for (int i = 0; i < msgHeros.hero_manual.Count; i++)
        {
            HandBookHeroData data = new HandBookHeroData();
            data.HeroID = (int)msgHeros.hero_manual[i].id;
            for (int j = 0; j < msgHeros.hero_manual[i].attr_id.Count; j++)
            {
                data.TalentIDs.Add((int)msgHeros.hero_manual[i].attr_id[j]);
            }
            for (int j = 0; j < msgHeros.hero_manual[i].talent_id.Count; j++)
            {
                data.openTalentIDs.Add((int)msgHeros.hero_manual[i].talent_id[j]);
            }
            data.NowReachLevel = (int)msgHeros.hero_manual[i].lv;
            data.state = (int)msgHeros.hero_manual[i].state;

            int heroType = Util.GetHeroType(data.HeroID);
            if (!mHandBookHeroDatas.ContainsKey(heroType))
            {
                mHandBookHeroDatas.Add(heroType, data);
            }
            else
            {
                mHandBookHeroDatas[heroType] = data;
            }
        }

    }

    //返回几级英雄可以复活
    //2.0新增规则  在复活英雄时大于等于蓝色的英雄会给出提示
    public int GetHeroCanRebornGrade()
    {
        // int.Parse on the value string of shareconfig row 100210; a non-numeric value throws.
        return int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100210, "value"));
    }

    //增加英雄
    public void AddHero(List<msg_Heros> herosArray, string reason)
    {
        // Each hero overwrites any entry with the same id, adds its unlockPhoto to PlayerManager
        // if not already there, and updates the handbook from its dataid. Both broadcasts fire
        // once after the loop, even for an empty list.
        if (mHeroDic == null)
            mHeroDic = new Dictionary<int, ArmyHeroData>();

        for (int i = 0; i < herosArray.Count; i++)
        {
            ArmyHeroData heroData = new ArmyHeroData();
            heroData.InitByMsg(herosArray[i]);
            if (!Common.Base.Singleton<PlayerManager>.GetInstance().UnLockPhotoIDs.Contains(heroData.unlockPhoto))
            {
                Common.Base.Singleton<PlayerManager>.GetInstance().UnLockPhotoIDs.Add(heroData.unlockPhoto);
            }
            mHeroDic[heroData.id] = heroData;
            UpdateHandBookHeroInfo((int)herosArray[i].dataid);
        }

        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        Messenger.Broadcast("REFRESH_HAND_BOOK_RED_POINT_IN_MAIN");
    }

    public void UpdateHandBookHeroInfo(int heroID)
    {
        // Converts the id to its level-1 form: if GetHeroLevel returns 3 for 10203, newHeroID is
        // 10201. An existing entry takes it only on strictly higher quality; an unseen type gets a
        // new entry with default level and state.
        int newHeroID = heroID - Util.GetHeroLevel(heroID) + 1;
        int heroType = Util.GetHeroType(newHeroID);
        if (mHandBookHeroDatas.ContainsKey(heroType))
        {
            if (Util.GetHeroQuality(newHeroID) > Util.GetHeroQuality(mHandBookHeroDatas[heroType].HeroID))
            {
                mHandBookHeroDatas[heroType].HeroID = newHeroID;
            }
        }
        else
        {
            HandBookHeroData data = new HandBookHeroData();
            data.HeroID = newHeroID;
            mHandBookHeroDatas.Add(heroType, data);
        }
    }

    //获取当前英雄再次免费招募的次数
    public int GetFreeRepatriateTimes()
    {
        int freeTimes = int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100215, "value"));
        // Free allowance minus used recalls, floored at 0: allowance 3 with 1 used gives 2, with 5
        // used gives 0.
        if (freeTimes - mReparationTimes > 0)
        {
            return freeTimes - mReparationTimes;
        }
        return 0;
    }

    //删除英雄
    public void RemoveHeroById(int chooseCostHeroID, string reason = null)
    {
        // Clears the hero from both the lineup and the roster. Unknown ids are ignored, and
        // List.Remove drops only the first matching lineup entry.
        if (mCurBattleHeros.Contains(chooseCostHeroID))
        {
            mCurBattleHeros.Remove(chooseCostHeroID);
        }
        if (mHeroDic.ContainsKey(chooseCostHeroID))
        {
            mHeroDic.Remove(chooseCostHeroID);
        }
    }

    public List<ArmyHeroData> GetHeros()
    {
        // A new list, so callers may sort or trim it without touching the roster; the hero objects
        // themselves are shared.
        List<ArmyHeroData> result = new List<ArmyHeroData>();
        result.AddRange(mHeroDic.Values);

        return result;
    }

    public Dictionary<int, ArmyHeroData> GetHerosDic()
    {
        return mHeroDic;
    }

    public ArmyHeroData GetAHeroFromList(int ID)
    {
        // Null when the id is not owned.
        ArmyHeroData retHeroData = null;
        if (mHeroDic.ContainsKey(ID))
        {
            retHeroData = mHeroDic[ID];
        }
        return retHeroData;
    }

    /// <returns>The arm yh ero data by hero identifier.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="heroID">Hero I.</param>
    /// <param name="skill_lv">Skill lv.</param>
    /// <param name="soldiercount">Soldiercount.</param>
    public ArmyHeroData GetArmyHeroDataByHeroId(int id, int heroID, int skill_lv, int soldiercount)
    {
        // Builds a standalone hero with instance id 1 passed to InitById; it is not stored in
        // mHeroDic.
        ArmyHeroData result = new ArmyHeroData();
        result.InitById(1, heroID);
        result.SetCurSoliderCount(soldiercount);
        result.talentCurrentLv = skill_lv;


        return result;
    }

    public Dictionary<long, List<int>> GetDefenceHeroInfosByPos()
    {

        // Groups owned heroes by defenceBarrackId, sorts each group ascending by GoOutOrder
        // through Util.AutoSort, then returns the hero ids per barrack in that order.
        Dictionary<long, List<ArmyHeroData>> heroPos = new Dictionary<long, List<ArmyHeroData>>();
        foreach (ArmyHeroData h in mHeroDic.Values)
        {
            if (heroPos.ContainsKey(h.defenceBarrackId))
            {
                heroPos[h.defenceBarrackId].Add(h);
            }
            else
            {
                heroPos[h.defenceBarrackId] = new List<ArmyHeroData>();
                heroPos[h.defenceBarrackId].Add(h);
            }
        }

        Dictionary<long, List<int>> heroIds = new Dictionary<long, List<int>>();

        foreach (int bindex in heroPos.Keys)
        {
            List<ArmyHeroData> tmpMember = Util.AutoSort<ArmyHeroData>(heroPos[bindex], new MemberInfoStringBool("GoOutOrder", false));//从小打到到大上阵
            for (int i = 0; i < tmpMember.Count; i++)
            {
                if (heroIds.ContainsKey(bindex))
                {
                    heroIds[bindex].Add(tmpMember[i].id);
                }
                else
                {
                    heroIds[bindex] = new List<int>();
                    heroIds[bindex].Add(tmpMember[i].id);
                }
            }
        }

        return heroIds;
    }

    public List<int> GetBarrackUnLockLevels()
    {

        List<int> barrackLockLevel = new List<int>();

        int preLockHeroNum = 0; //前一个兵营的初始锁定英雄个数

        // Records a row's last two digits each time its first heroslots value exceeds the highest
        // seen so far. Values 1,1,2,2,3 for rows 50101 to 50105 give levels 1, 3 and 5.
        for (int id = 50101; id <= 50120; id++)
        {
            int lockHeroNum = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(id, "heroslots")[0];
            if (lockHeroNum > preLockHeroNum)
            {
                preLockHeroNum = lockHeroNum;
                barrackLockLevel.Add(id % 100);//所以会 1 2 3  4  5 这样进来
            }
        }

        return barrackLockLevel;
    }

    public List<int> GetLegendNeedHeros()
    {
        return mLegendNeedHeros;
    }

    public void SetLegendNeedHeros(List<int> heros)
    {
        // Empties the previously held list, including for any caller still holding it from
        // GetLegendNeedHeros, then keeps the given list by reference.
        mLegendNeedHeros.Clear();
        mLegendNeedHeros = heros;
    }

    /// <summary>
    /// 设置当前上阵武将ID列表
    /// </summary>
    /// <param name="heroIds">Hero identifiers.</param>
    public void SetCurBattleHeroIds(List<int> heroIds)
    {
        // Copies the ids into a fresh list, so later edits to heroIds do not change the lineup.
        // Then ifInBattle is set true for owned heroes in heroIds and false for every other owned
        // hero.
        mCurBattleHeros = new List<int>();
        heroIds.ForEach(delegate(int id)
        {
            mCurBattleHeros.Add(id);
        });

        foreach (var kv in mHeroDic)
        {
            int heroId = kv.Key;
            kv.Value.ifInBattle = false;
            if (heroIds.Contains(heroId))
            {
                mHeroDic[heroId].ifInBattle = true;
            }
        }
    }

    public int GetCurBattleHeroCount()
    {
        return mCurBattleHeros.Count;
    }

    public List<int> GetCurBattleHeroIds()
    {
        // A copy, so callers cannot alter the lineup through it.
        var idList = new List<int>();
        mCurBattleHeros.ForEach(delegate(int id)
        {
            idList.Add(id);
        });
        return idList;
    }

    public void SupplySoldiers(List<uint> heros)
    {
        for (int i = 0; i < heros.Count; i++)
        {
            // Refills each listed owned hero to GetTotalSoldierNumber; ids not in the roster are
            // skipped.
            if (mHeroDic.ContainsKey((int)heros[i]))
                mHeroDic[(int)heros[i]].SetCurSoliderCount(mHeroDic[(int)heros[i]].GetTotalSoldierNumber());
        }
    }

    public void SetGuideFaleData()
    {
        ifGuideFaleData = true;
        //筛选当前剧情节点、上阵英雄
        var heroguilds = Common.Base.Singleton<TableDataManager>.GetInstance().userguidefaledata;
        var idlist = heroguilds.GetIDList();

        // Roster and lineup are wiped and rebuilt only from type-1 rows of userguidefaledata.
        mHeroDic.Clear();
        mCurBattleHeros.Clear();

        for (int i = 0; i < idlist.Count; i++)
        {
            int type = heroguilds.GetInt(idlist[i], "type");



            if (type == 1)
            {
                ArmyHeroData hero = new ArmyHeroData();
                int dataid = heroguilds.GetInt(idlist[i], "dataid");
                // The id is dataid minus 1 plus level: dataid 10101 with level 4 gives 10104. The
                // loop index i is passed as InitById's first argument. Each hero is fielded, fully
                // supplied and set to GetUpSkillLimit.
                int heroid = dataid - 1 + heroguilds.GetInt(idlist[i], "level");

                hero.InitById(i, heroid);
                hero.ifInBattle = true;
                hero.SetCurSoliderCount(hero.GetTotalSoldierNumber());
                hero.talentCurrentLv = hero.GetUpSkillLimit();
                mHeroDic[hero.id] = hero;

                mCurBattleHeros.Add(hero.id);
            }




        }
    }

    public void CleanGuideFaleData()
    {
        // The flag drops at once, but the roster stays table-built until reply 20200 reaches
        // OnGGetHeros. The handler must be registered before request 10200 is sent.
        ifGuideFaleData = false;

        NetMsgQueue.AddHandler(20200, OnGGetHeros);
        msg_c2g_get_all_heros msg = new msg_c2g_get_all_heros();
        msg.guid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send<msg_c2g_get_all_heros>(10200, msg, true);
    }

    void OnGGetHeros(object sender, System.EventArgs pk)
    {
        // Unregisters itself first, so later 20200 replies are not handled here, then rebuilds all
        // state through UpdateHeroManger.
        NetMsgQueue.RemoveHandler(20200, OnGGetHeros);
        msg_g2c_get_all_heros response = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_get_all_heros>();
        UpdateHeroManger(response);
    }

    public override void OnUninitSingleton()
    {
    }

    public int GetUpLevelUseItemID()
    {
        // int.Parse on the value string of shareconfig row 100217; a non-numeric value throws.
        return int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100217, "value"));
    }

    public int GetAllCanUpGradeCount()
    {
        int count = 0;
        Dictionary<int, int> canUpHeros = new Dictionary<int, int>();
        // Counts upgrade-ready heroes per grade, then adds half of each count rounded down. Five
        // ready grade-2 heroes and one grade-3 hero give 2.
        foreach (var one in mHeroDic)
        {
            if (one.Value.CheckMeIfUpGradeEnable())
            {
                if (canUpHeros.ContainsKey(one.Value.grade))
                {
                    canUpHeros[one.Value.grade] += 1;
                }
                else
                {
                    canUpHeros.Add(one.Value.grade, 1);
                }
            }
        }
        foreach (var one in canUpHeros)
        {
            if (one.Value >= 2)
            {
                count = count + one.Value / 2;
            }
        }
        return count;
    }



    /// <summary>
    /// Hero instance id mapped to {level, curHaveExp} as they were before the fight, filled by
    /// SetCacheBattleBeforeDic.
    /// </summary>
    public Dictionary<int, int[]> mCacheBattleBeforeDic = new Dictionary<int, int[]>();
    public Dictionary<int, int[]> GetCacheBattleBeforeDic()
    {
        return mCacheBattleBeforeDic;
    }





    //战斗开始前更新英雄信息
    public void SetCacheBattleBeforeDic(List<msg_FightHeroes> heroeses)
    {
        mCacheBattleBeforeDic.Clear();
        for (int i = 0; i < heroeses.Count; i++)
        {
            ArmyHeroData itemhero = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList((int)heroeses[i].hero_id);
            if (itemhero != null)
            {
                // Saves level and experience before the fight values overwrite them. A repeated
                // hero_id in heroeses makes Add throw; heroes not owned are skipped.
                mCacheBattleBeforeDic.Add(itemhero.id, new int[2] { itemhero.level, itemhero.curHaveExp });
                itemhero.SetCurSoliderCount((int)heroeses[i].soldier_num);
                // Keeps the id's digits above the last two and puts hero_lv in their place:
                // 1020305 with hero_lv 7 becomes 1020307.
                itemhero.InitById(itemhero.id, itemhero.heroID / 100 * 100 + (int)heroeses[i].hero_lv);
                itemhero.curHaveExp = (int)heroeses[i].hero_exp;


                // Uses heroID / 10000 of the updated id as the handbook key. NowReachLevel rises
                // to the id's last two digits if those are higher. State 0 becomes 1 once that
                // level equals maxlv of the id's 01 row.
                if (Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetHandBookHeroDatas().ContainsKey(itemhero.heroID / 10000))
                {
                    HandBookHeroData selindata = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetHandBookHeroDatas()[itemhero.heroID / 10000];
                    int mycurlevel = selindata.NowReachLevel;
                    if (mycurlevel < (itemhero.heroID % 100))
                        selindata.NowReachLevel = itemhero.heroID % 100;
                    if (selindata.NowReachLevel == Common.Base.Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(itemhero.heroID / 100 * 100 + 1, "maxlv") && selindata.state == 0)
                    {
                        selindata.state = 1;
                    }
                }

            }
        }
    }





    /// <summary>
    /// Adds or overwrites a full handbook entry per pushed hero, keyed by type, in the same shape
    /// UpdateHeroManger builds from the snapshot.
    /// </summary>
    public void Onheroes_man_open_push(msg_g2c_heroes_man_open_push msg)
    {
        for (int i = 0; i < msg.hero_man.Count; i++)
        {
            HandBookHeroData data = new HandBookHeroData();
            data.HeroID = (int)msg.hero_man[i].id;
            for (int j = 0; j < msg.hero_man[i].attr_id.Count; j++)
            {
                data.TalentIDs.Add((int)msg.hero_man[i].attr_id[j]);
            }
            for (int j = 0; j < msg.hero_man[i].talent_id.Count; j++)
            {
                data.openTalentIDs.Add((int)msg.hero_man[i].talent_id[j]);
            }
            data.NowReachLevel = (int)msg.hero_man[i].lv;
            data.state = (int)msg.hero_man[i].state;

            int heroType = Util.GetHeroType(data.HeroID);
            if (!mHandBookHeroDatas.ContainsKey(heroType))
            {
                mHandBookHeroDatas.Add(heroType, data);
            }
            else
            {
                mHandBookHeroDatas[heroType] = data;
            }
        }
    }

    public void Onheroes_love_attr_open_push(msg_g2c_heroes_love_attr_open_push msg)
    {
        // The attribute id is added to the type's openTalentIDs at most once; pushes for a type
        // without an entry are ignored.
        int heroType = Util.GetHeroType((int)msg.hero_id);
        if (mHandBookHeroDatas.ContainsKey(heroType))
        {
            if (!mHandBookHeroDatas[heroType].openTalentIDs.Contains((int)msg.attr_id))
            {
                mHandBookHeroDatas[heroType].openTalentIDs.Add((int)msg.attr_id);
            }
        }
    }

    List<int> mRebornActivityHeros = new List<int>();
    public void SetRebornActivityHeros(List<msg_act_hero_relive> heroArr)
    {
        mRebornActivityHeros.Clear();
        for (int i = 0; i < heroArr.Count; i++)
        {
            // Stores hero_id divided by 10000 with integer division, e.g. 1020305 gives 102;
            // duplicates are kept.
            mRebornActivityHeros.Add((int)heroArr[i].hero_id / 10000);
        }
    }

    public List<int> GetRebornActivityHeros()
    {
        return mRebornActivityHeros;
    }
}
