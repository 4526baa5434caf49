/*
 * Spawns enemies wave by wave and handles the bookkeeping between waves in the two king-defense
 * map modes. DefenseFightDataInit follows table ids to a script file, parses it into a queue of
 * timed enemy entries and makes that queue current. While the state is Start, Update spawns each
 * entry whose appear time has passed since the fight began. EnterNextLevel either reports the
 * final result once the level counter passes the maximum, or switches to Setup, pays the per-level
 * token reward and clears and rebuilds fight state for the next wave. Bonus items for buildings
 * and heroes, plus a three-slot magic array, are built from item ids and applied later by
 * AddBuildImpact and AddHeroImpact.
 */
using Common.Base;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using NetProto;

public class ActivityKingDefenseFightScriptManager : MonoSceneSingleton<ActivityKingDefenseFightScriptManager>
{
    /// <summary>
    /// Update spawns enemies only while this is KingDefState.Start; EnterNextLevel sets it to Setup
    /// whenever another wave follows.
    /// </summary>
    public KingDefState mState;
    //决定是否发送战斗结果 雇佣君主使用
    public bool isWin = false;
    //当前防守关卡
    public int mCurDefenseLevel;
    /// <summary>
    /// Set by DefenseFightDataInit to 1 in intrusion mode and 15 in activity mode; EnterNextLevel
    /// ends the fight once mCurDefenseLevel goes above it.
    /// </summary>
    private int mMaxDefenseLevel;
    private int mCurHasCommanderReviveCount;
    private int mTokenNum;
    public bool IsFristEnter = true;

    // 记录每个关卡对应的plan
    private Queue<Queue<ScriptEnemyData>> mAllLevelEnemyQueue = new Queue<Queue<ScriptEnemyData>>();
    /// <summary>
    /// Update peeks at the front entry and stops at the first one that is not yet due, so a
    /// later-due entry at the front also holds back every entry behind it.
    /// </summary>
    private Queue<ScriptEnemyData> mCurEnemyData;

    private UIFight mUIFight;
    //雇佣君主增益的加成项
    private List<GuardItem> mBuildingImpactData = new List<GuardItem>();
    private List<GuardItem> mHeroImpactData = new List<GuardItem>();
    /// <summary>
    /// Filled by the SetMagicAdds overloads, which expect exactly slots 0 to 2 and store each slot
    /// index in the item's nid.
    /// </summary>
    private GuardItem[] mMagicAdds = new GuardItem[3];
    /// <summary>
    /// Per-level token reward read from the guard table's "gettoken" column; EnterNextLevel adds it
    /// to mTokenNum, and DelGetToken lowers it.
    /// </summary>
    private int getTokenNum = 0;


    //增益信息  策划敲定了这个需求。（碉堡  增益碉堡 增益法师 增益君主）

    #region MonoBehaviour Methond
    void Start()
    {
        
    }

    void Update()
    {
        if (MonoSingleton<MapDataManager>.GetInstance() == null)
            return;
        // Returns unless the map was entered in one of the two king-defense modes.
        if ((MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE) &&
            (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE))
            return;
        if (!MonoSceneSingleton<FightSceneController>.GetInstance().BattleIsStarted())
        {
            return;
        }
  
        if (mState != KingDefState.Start)
        {
            return;
        }

        //刷新关卡内的脚本
        while (mCurEnemyData.Count > 0)
        {
            ScriptEnemyData startPlanItem = mCurEnemyData.Peek();
            // Compares real time elapsed since the fight began with the entry's appear time; for
            // example, with a begin time of 100.0 and a current time of 112.5, an entry due at 10
            // spawns and one due at 15 waits. Several due entries can spawn in the same frame.
            if (Time.realtimeSinceStartup - MonoSceneSingleton<FightManager>.GetInstance().GetFightBeginTime() >= startPlanItem.AppearTime)
            {
                ScriptEnemyData removePlanItem = mCurEnemyData.Dequeue();
                DefenseFightScriptManager.GenerateArmy(removePlanItem);
            }
            else
            {
                //都不符合条件，进行下面的更新
                break;
            }   
        }
    }
    #endregion
    #region Class Interface

    public int GetCurHasCommanderReviveCount()
    {
        return this.mCurHasCommanderReviveCount;
    }

    public int GetMaxDefenseLevel()
    {
        return this.mMaxDefenseLevel;
    }
    
    public int GetCurDefenseLevel()
    {
        return this.mCurDefenseLevel;
    }

    public void SetDefenseLevel(int level)
    {
        mCurDefenseLevel = level;
    }

    public int GetToken()
    {
        return mTokenNum;
    }

    public void DelGetToken(int delnum)
    {
        // The reward never drops below zero: with 3 left, removing 5 gives -2, which is clamped to
        // 0.
        getTokenNum -= delnum;
        getTokenNum = Mathf.Max(getTokenNum, 0);
    }

    public void SetToken(int tokennum)
    {
        mTokenNum = tokennum;
        // The broadcast lets listeners refresh their token display after every change.
        Messenger.Broadcast("KING_RESFRSH_TOKEN");
    }

    /// <summary>
    /// Type 1 adds to the building list and type 2 to the hero list; any other type is dropped
    /// silently.
    /// </summary>
    public void SetKingDefImpack(int type,GuardItem data)
    {
        int key = type;
        switch(key)
        {
            case 1:
                mBuildingImpactData.Add(data);
                break;
            case 2:
                mHeroImpactData.Add(data);
                break;
        }
    }


    /// <summary>
    /// Builds a new GuardItem for each id and files it by its impacttarget, adding to whatever is
    /// already in the lists until ClearKingImpact empties them.
    /// </summary>
    public void SetKingDefImpacks(List<uint> magic_id)
    {
        for(int i = 0; i< magic_id.Count;i++)
        {
            GuardItem data = _GetGuardItem((int)magic_id[i]);
            SetKingDefImpack(data.impacttarget, data);
        }
    }

    public List<GuardItem> GetBuildImpact()
    {
        return mBuildingImpactData;
    }

    public List<GuardItem> GetHeroImpact()
    {
        return mHeroImpactData;
    }

    public void ClearKingImpact()
    {
        mBuildingImpactData.Clear();
        mHeroImpactData.Clear();
    }

    /// <summary>
    /// Follows guard or intrusion id, then defenseid, then scriptid to a file path, for example
    /// scriptid 42 in intrusion mode gives "DefenseFightScript/42.txt". Activity mode reads from
    /// the KingDefenseFightScript subfolder and also sets the token reward. Any other mode leaves
    /// both queues unchanged.
    /// </summary>
    public void DefenseFightDataInit()
    {
        //本关idid
        int guarddataid = MonoSingleton<MapDataManager>.GetInstance().GetDefenseFightID();
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            mMaxDefenseLevel = 1;
            int defenseid = TableDataManager.GetInstance().intrusionTable.GetInt(guarddataid, "defenseid");
            int scriptid = TableDataManager.GetInstance().defenseTable.GetInt(defenseid, "scriptid");
            StringBuilder sb = new StringBuilder("DefenseFightScript/");
            sb.Append(scriptid.ToString()).Append(".txt");

            mAllLevelEnemyQueue.Enqueue(DefenseFightScriptManager.ParseDefenseFile(sb.ToString()));

            // The outer queue holds only this one parsed script, so dequeuing it makes it current
            // and leaves the outer queue empty, which makes IsAllLevelGenerateArmyEnd report true.
            mCurEnemyData = mAllLevelEnemyQueue.Dequeue();
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
        {
            mMaxDefenseLevel = 15;
            // In half-king mode, magic_info must hold at least three entries for SetMagicAdds.
            if (MonoSingleton<MapDataManager>.GetInstance().ishalfKingDef)
            {
                //雇佣君主也只有3个了。
                SetMagicAdds( MonoSingleton<MapDataManager>.GetInstance().magic_info);
            }

            int defenseid = TableDataManager.GetInstance().guardTable.GetInt(guarddataid, "defenseid");
            //当前关卡增加的挑战币数量
            getTokenNum = TableDataManager.GetInstance().guardTable.GetInt(guarddataid, "gettoken");

            int scriptid = TableDataManager.GetInstance().defenseTable.GetInt(defenseid, "scriptid");
            StringBuilder sb = new StringBuilder("DefenseFightScript/KingDefenseFightScript/");
            sb.Append(scriptid.ToString()).Append(".txt"); 
            
            mAllLevelEnemyQueue.Enqueue(DefenseFightScriptManager.ParseDefenseFile(sb.ToString()));

            mCurEnemyData = mAllLevelEnemyQueue.Dequeue();
        }        
    }

    /// <summary>
    /// Sends the battle commander's hero id and skill step to MapDataManager, or sends null when no
    /// commander is set for battle.
    /// </summary>
    public void SetCommanderInfo()
    {
       
        msg_Captain Info = new msg_Captain();
        CommanderHeroData mHeroList = Singleton<CommanderHeroManager>.GetInstance().
            GetIsBattleCommander();
        if (mHeroList != null)
        {
            Info.dataid = (uint)mHeroList.heroID;
            Info.skill_step = (uint)mHeroList.curSkill;
            MonoSingleton<MapDataManager>.GetInstance().SetAttendCommanderInfo(Info);
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().SetAttendCommanderInfo(null);
        }   
    }

    /// <summary>
    /// 当前波是否寄出完毕
    /// </summary>
    public bool IsCurLevelGenerateArmyEnd()
    {
        // Becomes true once Update has dequeued every entry of the current script.
        return mCurEnemyData.Count == 0;
    }

    public bool IsAllLevelGenerateArmyEnd()
    {
        return mAllLevelEnemyQueue.Count == 0;
    }

    /// <summary>
    /// 进入下一波
    /// </summary>
    /// <param name="nextLevel">是否进入下一关，</param>
    public void EnterNextLevel(bool nextLevel)
    {
        // When false, the level number stays the same, but the token reward and the wave reset
        // below still run.
        if (nextLevel)
        {
            ++mCurDefenseLevel;            
        }

        //是否已经打满最后一关，打满就回家
        if(mCurDefenseLevel > mMaxDefenseLevel)
        {
            mCurDefenseLevel = mMaxDefenseLevel;
            Messenger.Broadcast("STOP_FIGHT_SPEED_UP");

            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
            {
                MonoSceneSingleton<FightManager>.GetInstance().NetKingDefenseResult(true);
            }
            else
            {
                MonoSceneSingleton<FightManager>.GetInstance().NerIntrusionResult(true);
            }                     
            return;
        }

        // Setup halts spawning in Update until the state is changed back to Start.
        mState = KingDefState.Setup;
        int tokennum = GetToken();
        // For example, 20 tokens plus a reward of 5 sets 25 and broadcasts the refresh.
        SetToken(tokennum + getTokenNum);
        //关卡清除部分数据
        //2 清除兵种技能
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().ClearCommanderSkillTypeByKingDefense();
        //3 清除英雄
        MonoSceneSingleton<FightManager>.GetInstance().KingDefClearDefHero();
        //4 清除英雄技能的总管理的技能增益
        MonoSceneSingleton<FightManager>.GetInstance().ClearSideTalentByKingDefense();
        //5 清除陷阱的增益信息
        MonoSceneSingleton<FightPitfallManager>.GetInstance().ClearPitfallBuildingByKingDefense();
        //6 重置士兵工厂的兵种缓存池
        MonoSceneSingleton<ArmyFactory>.GetInstance().ClearCacheByKingdefense();
        //7 清理定时器
        MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().ClearCacheResByKingDefsence();

        //到选人界面之前，先发送进入下一波的消息，让已经购买过法术的可以立刻生成二波士兵。
        Messenger.Broadcast<bool>("KINGDEF_NWXT_WAVE", nextLevel);

        //之前，所有建筑需要满血。管理器还是存着的。把状态修改了，上一波已经死亡的建筑，重生之后能够被看到
        MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneGridPlane().InitGridPlane();
        // The grid is reset first, then buildings are recreated from player data, then all of them
        // are set to full health, so buildings destroyed in the last wave come back.
        MonoSceneSingleton<FightManager>.GetInstance().CreateBuildingFormPlayerDataForFight();
        MonoSceneSingleton<BuildingManager>.GetInstance().SetAllBuildingFullHpByKingDefsen();
    }

    /// <summary>
    /// 魔法。当前关卡是每隔几关生成一波。
    /// </summary>
    /// <returns></returns>
    public GuardItem[] GetMagicAdds()
    {
        return mMagicAdds;
    }

    /// <summary>
    /// 设置魔法，保存在本地。
    /// </summary>
    /// <param name="magic_info"></param>
    public void SetMagicAdds(List<msg_magicr> magic_info)
    {
        // mIsFrist is the inverse of the server's is_buy flag, and nid records the slot index.
        mMagicAdds[0] = _GetGuardItem((int)magic_info[0].magic_id);
        mMagicAdds[0].mIsFrist = !magic_info[0].is_buy;
        mMagicAdds[0].nid = 0;
        mMagicAdds[1] = _GetGuardItem((int)magic_info[1].magic_id);
        mMagicAdds[1].mIsFrist = !magic_info[1].is_buy;
        mMagicAdds[1].nid = 1;
        mMagicAdds[2] = _GetGuardItem((int)magic_info[2].magic_id);
        mMagicAdds[2].mIsFrist = !magic_info[2].is_buy;
        mMagicAdds[2].nid = 2;
    }

    /// <summary>
    /// 设置魔法，保存在本地。
    /// </summary>
    /// <param name="magic_id"></param>
    public void SetMagicAdds(List<uint> magic_id)
    {
        // Unlike the overload above, this one leaves mIsFrist as GuardItem.Init set it.
        mMagicAdds[0] = _GetGuardItem((int)magic_id[0]);
        mMagicAdds[0].nid = 0;
        mMagicAdds[1] = _GetGuardItem((int)magic_id[1]);
        mMagicAdds[1].nid = 1;
        mMagicAdds[2] = _GetGuardItem((int)magic_id[2]);
        mMagicAdds[2].nid = 2;
    }

    /// <summary>
    /// Returns a new GuardItem on every call, so repeated ids give separate objects.
    /// </summary>
    public GuardItem _GetGuardItem(int itemid)
    {
        GuardItem GuardItem = new GuardItem();
        GuardItem.Init(itemid);
        return GuardItem;
    }
   
   
    /// <summary>
    /// Clears the defending heroes, refreshes the commander info, recreates commander data and then
    /// rebuilds the hero container on the object found by the name "UIFight".
    /// </summary>
    public void UpDataCommanderInfo()
    {
        MonoSceneSingleton<FightManager>.GetInstance().KingDefClearDefHero();
        SetCommanderInfo();       
        MonoSceneSingleton<FightManager>.GetInstance().CreateCommanderData();
        GameObject mUiFight = GameObject.Find("UIFight");
        UIFight mUi = mUiFight.GetComponent<UIFight>();
        mUi.KingDefInitHeroContainer();
    }

    ///直接修改了之前策划的需求，将加成直接加在所有建筑上面
    public void AddBuildImpact()
    {
        // Turns each impact id of every building bonus into level-1 ImpactData and hands it to
        // BuildingManager, which applies it to the buildings.
        for (int j = 0; j < mBuildingImpactData.Count; j++)
        {
            for (int i = 0; i < mBuildingImpactData[j].impactId.Length; i++)          
            {
                ImpactData data = new ImpactData();
                data.InitById(mBuildingImpactData[j].impactId[i], 1);
                MonoSceneSingleton<BuildingManager>.GetInstance().SetBuildingBuffByKingDef(data);
            }
        }
    }
    /// <summary>
    /// Does the same as AddBuildImpact for hero bonuses, passing each level-1 ImpactData to
    /// FightManager.
    /// </summary>
    public void AddHeroImpact()
    {
        for (int j = 0; j < mHeroImpactData.Count; j++)
        {
            for (int i = 0; i < mHeroImpactData[j].impactId.Length; i++)
            {
                ImpactData data = new ImpactData();
                data.InitById(mHeroImpactData[j].impactId[i], 1);
                MonoSceneSingleton<FightManager>.GetInstance().SetKingDefImpact(data);
            }
        }
    }
  
    
    #endregion
}
