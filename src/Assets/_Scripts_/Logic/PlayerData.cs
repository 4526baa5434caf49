/*
 * Holds the local player's base state as a singleton: normal and king-defense building
 * dictionaries, trap (pitfall) and totem collections, key building IDs and levels, the idle worker
 * count, cached mail, alliance-assist times and the attack cooldown. Server data enters through
 * SetData and the Add/Set methods. Positions are derived on the client from each item's placement
 * grid and footprint size, and the getters then answer queries such as which items are upgrading
 * or how many buildings of a type exist. Which building dictionary callers get depends on the
 * current map mode and on whether the king-defense fight is being entered for the first time. The
 * attack cooldown is stored as seconds plus the server time at which it was set, so the remaining
 * time is recomputed on each read; clearing it goes through a confirm box, a diamond check and a
 * server request whose reply resets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common.Base;
using NetProto;

public partial class PlayerData : Singleton<PlayerData>
{
    /// <summary>
    /// Kept between 0 and the configured worker count by ClampIdleWorkerCount after every change.
    /// </summary>
    private int IdleWorkerCount;
    private int NextBuildingID = -1;//对应的是building表 ID
    /// <summary>
    /// Stays -1 until SetBaseBuildingDataID fills it from the buildings table.
    /// </summary>
    private int BaseBuildingLevel = -1;
    private int BaseBuildingDataID = -1;


    ///科技院BuildingID
    private int mTieJiangPuBuildingID;
    /// <summary>
    /// Stays -1 until SetTieJiangPuBuildingID or SetmTieJiangPuBuildingLevel sets it.
    /// </summary>
    private int mTieJiangPuBuildingLevel = -1;
    private int RadarLevel;//雷达
    private int DiggerLevel;//矿工
    private int HomeHallLevel;//领主府
    private int mBachelorTowerID;//单身公舍
    private int mKnightsHallID;//骑士公舍

    /// <summary>
    /// Cooldown length in seconds, counted from mServerTimeForFightCDTime. A value of 0 means no
    /// cooldown, and GetCurFightCDTime also sets it back to 0 once it has run out.
    /// </summary>
    private int mFightCDTime;
    ///<summary>
    /// 设置战斗CD时的服务器时间（毫秒）
    ///</summary>
    private ulong mServerTimeForFightCDTime;

    //缓存的邮件
    private Dictionary<uint, MailCanvasItemVo> mMailCacheDic = new Dictionary<uint, MailCanvasItemVo>();

    //辅助过的建筑
    private Dictionary<int, int> mConsortiaAssistBuildings = new Dictionary<int, int>();

    /// <summary>
    /// Returns the recorded value for the building, or 0 when none is recorded, so a stored 0 looks
    /// the same to callers as no record.
    /// </summary>
    public int GetConsortiaAssistBuildingTime(int buildingID)
    {
        if(mConsortiaAssistBuildings.ContainsKey(buildingID))
        {
            return mConsortiaAssistBuildings[buildingID];
        }

        return 0;
    }

    /// <summary>
    /// Inserts or overwrites, so the latest value for a building always wins.
    /// </summary>
    public void AddConsortiaAssistBuilding(int buildingID, int second)
    {
        if(mConsortiaAssistBuildings.ContainsKey(buildingID))
        {
            mConsortiaAssistBuildings[buildingID] = second;
        }
        else
        {
            mConsortiaAssistBuildings.Add(buildingID, second);
        }
    }

    public void RemoveConsortiaAssistBuilding(int buildingID)
    {
        mConsortiaAssistBuildings.Remove(buildingID);
    }
    /// <summary>
    /// 缓存的邮件
    /// </summary>
    public Dictionary<uint, MailCanvasItemVo> MailCacheDic
    {
        get { return mMailCacheDic; }
    }

    /// <summary>
    /// Unread count held apart from the mail cache; GetUnReadMailCount adds it to the number of
    /// cached unread mails.
    /// </summary>
    public int unGetUnReadNum = 0;
    public int GetUnReadMailCount()
    {
        int num = 0;
        // Cached mails with status 0 count as unread; for example, two such cached mails with
        // unGetUnReadNum at 3 give 5.
        foreach (MailCanvasItemVo mailVo in mMailCacheDic.Values)
        {
            if (mailVo.Msg.status == 0)
            {
                ++num;
            }
        }
        return num + unGetUnReadNum;
    }

    /// <summary>
    /// Both dictionaries are keyed by building id. GetNormalBuildingDatas chooses between them by
    /// map mode, and the king-defense one may also hold entries under id + 1000 when two buildings
    /// share an id.
    /// </summary>
    Dictionary<int, MapBuilding> BuildingDatas = new Dictionary<int, MapBuilding>();//BuildID == Building.txt配置Key
    Dictionary<int, MapBuilding> KingDefBuildingDatas = new Dictionary<int, MapBuilding>();//BuildID == Building.txt配置Key

    /// <summary>
    /// Traps and totems keyed by each item's OnlyId, the server id passed to InitById in SetData;
    /// the add methods ignore ids already present.
    /// </summary>
    Dictionary<int, TrapAndStatueBase> mMyAllPitfall = new Dictionary<int, TrapAndStatueBase>();
    Dictionary<int, TrapAndStatueBase> mMyAllTotem = new Dictionary<int, TrapAndStatueBase>();

    Dictionary<int, TrapAndStatueBase> mKingMyAllPitfall = new Dictionary<int, TrapAndStatueBase>();
    Dictionary<int, TrapAndStatueBase> mKingMyAllTotem = new Dictionary<int, TrapAndStatueBase>();

    ///<summary>
    /// 地上摆放了的陷阱图腾,末被分配到队列中的 KEY == BuildID, Value = pos
    ///</summary>
    Dictionary<int, GridIndex> mPlacedPitfallTotemPos = new Dictionary<int, GridIndex>();

    /// <summary>
    /// Keeps the first position recorded for a building id; later calls for the same id are ignored
    /// rather than moving it. ClearPlayerData empties this map.
    /// </summary>
    public void AddPlacedPitfallTotemPos(int buildingID, int xPos, int zpos)
    {
        if (mPlacedPitfallTotemPos.ContainsKey(buildingID))
        {
            return;
        }
        mPlacedPitfallTotemPos.Add(buildingID, new GridIndex(xPos, zpos));
    }

    //移除陷阱的方法
    public void RemovePitfall(int id)
    {
        // Removing an id that is not present does nothing.
        if (mMyAllPitfall.ContainsKey(id) == false) return;
        mMyAllPitfall.Remove(id);
    }

    //移除图腾的方法
    public void RemoveTotem(int id)
    {
        if (mMyAllTotem.ContainsKey(id) == false) return;
        mMyAllTotem.Remove(id);
    }

    /// <summary>
    /// 设置领地战建筑数据库，msg_game2client::ack_building_creatures_infos();
    /// </summary>
    /// <param name="trap_totem_arr"></param>
    public void SetData(List<msg_TrapTotem> trap_totem_arr, string reason = null)
    {
        // Routes each server record by Util.GetHighestBitOfPitfallOrTotemID of its data_id: 1
        // builds a trap, 2 a totem, and any other value is skipped. Records whose id is already
        // stored are skipped too, so replaying the same list does not duplicate items or timers.
        int nHightestBit = 0;
        for (int i = 0; i < trap_totem_arr.Count; i++)
        {
            nHightestBit = Util.GetHighestBitOfPitfallOrTotemID((int)trap_totem_arr[i].data_id);

            //陷阱
            if (nHightestBit == 1)
            {
                if (mMyAllPitfall.ContainsKey((int)trap_totem_arr[i].id) == true) continue;

                //通过数据实例化一个陷阱
                PitfallBuilding pitfall = new PitfallBuilding();
                int dataId = (int)trap_totem_arr[i].data_id;
                pitfall.Quality = (int)trap_totem_arr[i].quality;
                pitfall.InitById((int)trap_totem_arr[i].id, dataId);

                // is_set 0 means not placed; any nonzero value means placed.
                if (trap_totem_arr[i].is_set == 0)
                    pitfall.IsSet = false;
                else
                    pitfall.IsSet = true;

                pitfall.SetPitfallID((int)trap_totem_arr[i].id);
                pitfall.LevelUPTime = trap_totem_arr[i].lvup_tm;
                // The placement grid comes from the server's pos_x/pos_y. The centre is derived
                // from it and the building footprint, and the path grid from that centre and the
                // path footprint, so these three assignments must stay in this order.
                pitfall.GridPosIndexForPlace = new GridIndex((int)trap_totem_arr[i].pos_x,
                                                                            (int)trap_totem_arr[i].pos_y);
                pitfall.CenterPos = Building.GetCenterPos(pitfall.GridPosIndexForPlace, pitfall.BuildingGridSize);
                pitfall.GridPosIndexForPath = MapParser.GetLeftDownGrid(pitfall.PathGridSize, pitfall.CenterPos);
                ///缓存到履历并初始化显示
                AddPitfallBuilding(pitfall, reason);

                // A nonzero level-up time means the trap is mid-upgrade, so a timer task is queued
                // with the time the upgrade needs, the stored level-up time and the item's OnlyId.
                if (pitfall.LevelUPTime > 0)
                {
                    TrapTotemLevelUPTimeTask tempTimeTask = new TrapTotemLevelUPTimeTask(pitfall.NeedTimeForLevelUP,
                                                                 pitfall.LevelUPTime, pitfall.OnlyId); ;

                    MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(tempTimeTask);
                }
            }
            else if (nHightestBit == 2)
            {
                // Same steps as the trap branch, but for totems; here IsSet is assigned before
                // InitById rather than after it.
                if (mMyAllTotem.ContainsKey((int)trap_totem_arr[i].id) == true) continue;
                //通过数据实例化一个图腾
                TotemBuilding tTotem = new TotemBuilding();
                tTotem.Quality = (int)trap_totem_arr[i].quality;
                if (trap_totem_arr[i].is_set == 0)
                    tTotem.IsSet = false;
                else
                    tTotem.IsSet = true;
                tTotem.InitById((int)trap_totem_arr[i].id, (int)trap_totem_arr[i].data_id);
                tTotem.SetTotemID((int)trap_totem_arr[i].id);
                tTotem.LevelUPTime = trap_totem_arr[i].lvup_tm;
                tTotem.GridPosIndexForPlace = new GridIndex((int)trap_totem_arr[i].pos_x,
                                                                            (int)trap_totem_arr[i].pos_y);
                tTotem.CenterPos = Building.GetCenterPos(tTotem.GridPosIndexForPlace, tTotem.BuildingGridSize);
                tTotem.GridPosIndexForPath = MapParser.GetLeftDownGrid(tTotem.PathGridSize, tTotem.CenterPos);
                ///缓存到履历并初始化显示
                AddTotemBuilding(tTotem, reason);

                if (tTotem.LevelUPTime > 0)
                {
                    TrapTotemLevelUPTimeTask tempTimeTask = new TrapTotemLevelUPTimeTask(tTotem.NeedTimeForLevelUP,
                                                                 tTotem.LevelUPTime, tTotem.OnlyId); ;

                    MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(tempTimeTask);
                }
            }
        }
    }

    //添加一个新陷阱到履历列表（包括陷阱队列增加的陷阱）
    public void AddPitfallBuilding(PitfallBuilding tempPitfall, string reason)
    {
        // Duplicate OnlyIds return before the broadcast, so the red-point refresh fires only when
        // a new trap is actually stored.
        if (mMyAllPitfall.ContainsKey(tempPitfall.OnlyId) == true) return;

        mMyAllPitfall.Add(tempPitfall.OnlyId, tempPitfall);

        //广播陷阱图腾红点
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, so changes made by the caller change this
    /// singleton's state.
    /// </summary>
    public Dictionary<int, TrapAndStatueBase> GetMyAllPitfall()
    {
        return mMyAllPitfall;
    }

    //添加一个新图腾到履历列表 （包括陷阱队列增加的图腾）
    public void AddTotemBuilding(TotemBuilding tempTotem, string reason)
    {
        // Mirrors AddPitfallBuilding for totems, including the single RED_POINT_BUILD_CHANGE
        // broadcast per new entry.
        if (mMyAllTotem.ContainsKey(tempTotem.OnlyId) == true) return;

        mMyAllTotem.Add(tempTotem.OnlyId, tempTotem);

        //广播陷阱图腾红点
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    public Dictionary<int, TrapAndStatueBase> GetMyAllTotem()
    {
        return mMyAllTotem;
    }

    /// <summary>
    /// In either king-defense map mode, the first entry reads the normal dictionary and later
    /// entries read the king-defense dictionary; every other mode always gets BuildingDatas.
    /// </summary>
    public Dictionary<int, MapBuilding> GetNormalBuildingDatas()
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            if(MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().IsFristEnter)
                return BuildingDatas;
            else
                return KingDefBuildingDatas;
        }
        else
             return BuildingDatas;
    }

    /// <summary>
    /// Always the normal dictionary, whatever the map mode.
    /// </summary>
    public Dictionary<int, MapBuilding> GetBuildingDatas()
    {
        return BuildingDatas;
    }

    /// <summary>
    /// Rebuilds the king-defense dictionary from deep copies of its values, so later edits do not
    /// touch the objects stored before. Keys come from each copy's id, and a second building with
    /// the same id is stored at id + 1000; for example, two entries with id 5 end up under 5 and
    /// 1005.
    /// </summary>
    public void CloneKingDefBuildingDatas()
    {
        Dictionary<int, MapBuilding> tempDic = new Dictionary<int, MapBuilding>();
        using (Dictionary<int, MapBuilding>.Enumerator it = KingDefBuildingDatas.GetEnumerator())
        {
            while (it.MoveNext())
            {
                MapBuilding tempVal = (Util.DeepCopy(it.Current.Value)) as MapBuilding;//目前有六级诸侯殿 ID是相同的
                if (tempDic.ContainsKey(tempVal.id) == false)
                    tempDic.Add(tempVal.id, tempVal);
                else
                    tempDic[tempVal.id + 1000] = tempVal;
            }
        }
        // Clearing the old dictionary before swapping in the new one also empties any reference a
        // caller got earlier from GetNormalBuildingDatas.
        KingDefBuildingDatas.Clear();
        KingDefBuildingDatas = tempDic;
    }

    #region IdleWorker
    public bool HaveIdleWorker()
    {
        return IdleWorkerCount > 0;
    }

    /// <summary>
    /// With a WorkerCount of 5, adding at 5 stays at 5 and subtracting at 0 stays at 0.
    /// </summary>
    void ClampIdleWorkerCount()
    {
        IdleWorkerCount = Mathf.Clamp(IdleWorkerCount, 0, Singleton<GlobalConfig>.GetInstance().WorkerCount);
    }

    public void SetIdleWorkerCount(int count)
    {
        // Out-of-range input is clamped rather than rejected; for example, -2 becomes 0.
        IdleWorkerCount = count;
        ClampIdleWorkerCount();
    }

    public void AddIdleWorkerCount()
    {
        ++IdleWorkerCount;
        ClampIdleWorkerCount();
    }

    public void SubIdleWorkerCount()
    {
        --IdleWorkerCount;
        ClampIdleWorkerCount();
    }
    #endregion

    public bool DiggerIsLevelUP()
    {
        // 如果探险学会 LevelUPTime > 0，则表示正在升级，否则位 0
        using (Dictionary<int, MapBuilding>.Enumerator it = BuildingDatas.GetEnumerator())
        {
            while (it.MoveNext())
            {
                // Only the first TanXianXueHui building found during enumeration is checked, and a
                // LevelUPTime above 0 on it means an upgrade is running.
                if (it.Current.Value.CreateableType == MapBuildingCreateableType.TanXianXueHui)
                {
                    return it.Current.Value.LevelUPTime > 0 ? true : false;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 获取单身公舍建筑ID
    /// </summary>
    /// <returns></returns>
    public int GetBachelorTowerID()
    {
        return mBachelorTowerID;
    }
    /// <summary>
    /// 设置单身公舍建筑ID
    /// </summary>
    /// <param name="level"></param>
    public void SetBachelorTowerID(int level)
    {
        mBachelorTowerID = level;
    }
    /// <summary>
    /// 获取骑士公会等级Data，等级=DataID
    /// </summary>
    /// <returns></returns>
    public int GetKnightsHallLevel()
    {
        // The level is not stored; Util.GetBuildingLevel derives it from the stored building ID on
        // each call.
        return Util.GetBuildingLevel(mKnightsHallID);
    }
    /// <summary>
    /// 获取骑士公会建筑ID
    /// </summary>
    /// <returns></returns>
    public int GetKnightsHallID()
    {
        return mKnightsHallID;
    }
    /// <summary>
    /// 设置骑士公会建筑ID
    /// </summary>
    /// <param name="id"></param>
    public void SetKnightsHallID(int id)
    {
        mKnightsHallID = id;
    }

    /// <summary>
    /// 获取领主府等级
    /// </summary>
    /// <returns></returns>
    public int GetHomeHallLevel()
    {
        return HomeHallLevel;
    }
    /// <summary>
    /// 设置领主府等级
    /// </summary>
    /// <param name="level"></param>
    public void SetHomeHallLevel(int level)
    {
        HomeHallLevel = level;
    }
    /// <summary>
    /// 获取探险学会等级
    /// </summary>
    /// <returns></returns>
    public int GetDiggerLevel()
    {
        return DiggerLevel;
    }
    /// <summary>
    /// 设置探险学会等级
    /// </summary>
    /// <param name="TempLevel"></param>
    public void SetDiggerLevel(int TempLevel)
    {
        DiggerLevel = TempLevel;
    }
    /// <summary>
    /// 获取科技院ID
    /// </summary>
    /// <returns></returns>
    public int GetTieJiangPuBuildingID()
    {
        return mTieJiangPuBuildingID;
    }
    /// <summary>
    /// 设置科技院ID
    /// </summary>
    /// <param name="id"></param>
    public void SetTieJiangPuBuildingID(int id)
    {
        mTieJiangPuBuildingID = id;
        // Setting the ID also reads its "level" from the buildings table and stores it, which
        // keeps the level getter in step with the ID; SetmTieJiangPuBuildingLevel can still
        // override that level afterwards.
        SetmTieJiangPuBuildingLevel(Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(mTieJiangPuBuildingID, "level"));
    }
    /// <summary>
    /// 获取科技院等级
    /// </summary>
    /// <returns></returns>
    public int GetTieJiangPuBuildingLevel()
    {
        return mTieJiangPuBuildingLevel;
    }
    /// <summary>
    /// 设置科技院等级
    /// </summary>
    /// <param name="level"></param>
    public void SetmTieJiangPuBuildingLevel(int level)
    {
        mTieJiangPuBuildingLevel = level;
    }

    /// <summary>
    /// 获取雷达等级
    /// </summary>
    /// <returns></returns>
    public int GetRadarLevel()
    {
        return RadarLevel;
    }
    /// <summary>
    /// 设置雷达等级
    /// </summary>
    /// <param name="TempLevel"></param>
    public void SetRadarLevel(int TempLevel)
    {
        RadarLevel = TempLevel;
    }
    /// <summary>
    /// 设置基地建筑ID
    /// </summary>
    /// <param name="TempID"></param>
    public void SetBaseBuildingDataID(int TempID)
    {
        this.BaseBuildingDataID = TempID;

        // The level comes from the buildings table's "level" column for this ID.
        // SetBaseBuildingLevel broadcasts PLAYER_LEVEL_CHANGE with it, so listeners are notified
        // on every call, even when the level is unchanged.
        SetBaseBuildingLevel(Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(this.BaseBuildingDataID, "level"));
    }
    /// <summary>
    /// 设置领地战领主府等级(不能为0)
    /// 领地战玩家等级=领主府等级
    /// </summary>
    /// <param name="Level"></param>
    void SetBaseBuildingLevel(int Level)
    {
        this.BaseBuildingLevel = Level;
        Messenger.Broadcast<int>("PLAYER_LEVEL_CHANGE", this.BaseBuildingLevel);
    }
    /// <summary>
    /// 获取领地战基地的BaseBuildDataID
    /// </summary>
    /// <returns></returns>
    public int GetBaseBuildingDataID()
    {
        return this.BaseBuildingDataID;
    }
    /// <summary>
    /// 获取领地战领主府等级
    /// </summary>
    /// <returns></returns>
    public int GetBaseBuildingLevel()
    {
        return this.BaseBuildingLevel;
    }
    /// <summary>
    /// 玩家的建筑要放到正确的位置，他们的位置是由客户端计算的。
    /// </summary>
    public void InitPlayertBuildingData()
    {
        ///每次调用此函数都重新初始化所有建筑相关的数据
        List<int> tempKeys = new List<int>();
        // Recomputes the centre and path grid for every building, trap and totem from its
        // placement grid, in the same order SetData uses; each loop walks a snapshot of the keys
        // taken before the loop starts.
        tempKeys.AddRange(BuildingDatas.Keys);

        for (int j = 0; j < tempKeys.Count; j++)
        {
            BuildingDatas[tempKeys[j]].CenterPos = Building.GetCenterPos(BuildingDatas[tempKeys[j]].GridPosIndexForPlace,
                                                                                BuildingDatas[tempKeys[j]].BuildingGridSize);
            BuildingDatas[tempKeys[j]].GridPosIndexForPath =
                MapParser.GetLeftDownGrid(BuildingDatas[tempKeys[j]].PathGridSize, BuildingDatas[tempKeys[j]].CenterPos);
        }

        tempKeys.Clear();
        tempKeys.AddRange(mMyAllPitfall.Keys);
        for (int j = 0; j < tempKeys.Count; j++)
        {
            mMyAllPitfall[tempKeys[j]].CenterPos = Building.GetCenterPos(mMyAllPitfall[tempKeys[j]].GridPosIndexForPlace,
                                                                                mMyAllPitfall[tempKeys[j]].BuildingGridSize);
            mMyAllPitfall[tempKeys[j]].GridPosIndexForPath =
                MapParser.GetLeftDownGrid(mMyAllPitfall[tempKeys[j]].PathGridSize, mMyAllPitfall[tempKeys[j]].CenterPos);
        }

        tempKeys.Clear();
        tempKeys.AddRange(mMyAllTotem.Keys);
        for (int j = 0; j < tempKeys.Count; j++)
        {
            mMyAllTotem[tempKeys[j]].CenterPos = Building.GetCenterPos(mMyAllTotem[tempKeys[j]].GridPosIndexForPlace,
                                                                                mMyAllTotem[tempKeys[j]].BuildingGridSize);
            mMyAllTotem[tempKeys[j]].GridPosIndexForPath =
                MapParser.GetLeftDownGrid(mMyAllTotem[tempKeys[j]].PathGridSize, mMyAllTotem[tempKeys[j]].CenterPos);
        }
    }
    /// <summary>
    /// 添加玩家的领地战建筑
    /// </summary>
    /// <param name="TempB"></param>
    public void AddPlayertBuildingData(MapBuilding TempB)
    {
        // Inserts or replaces by id, unlike the trap and totem add methods, which keep the first
        // entry.
        BuildingDatas[TempB.id] = TempB;
    }
    /// <summary>
    /// Accepted only while the king-defense fight is on its first entry; otherwise the building is
    /// dropped. A repeated id is written to id + 1000, overwriting any earlier entry there.
    /// </summary>
    public void AddKingDefBuildingData(MapBuilding tempB)
    {
        if (MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().IsFristEnter == false) return;

        if (KingDefBuildingDatas.ContainsKey(tempB.id) == false)
            KingDefBuildingDatas.Add(tempB.id, tempB);
        else
            KingDefBuildingDatas[tempB.id + 1000] = tempB;//目前有六级诸侯殿 ID是相同的
    }
    /// <summary>
    /// 移除玩家的领地战建筑
    /// </summary>
    /// <param name="TempID"></param>
    public void RemovePlayertBuildingData(int TempID)
    {
        if (BuildingDatas.ContainsKey(TempID))
        {
            BuildingDatas.Remove(TempID);
        }
    }
    /// <summary>
    /// 清空领地战玩家数据
    /// </summary>

    public void ClearPlayerData()
    {
        // Clears only the normal building, trap, totem and placed-position data; king-defense
        // buildings, cached mail, assist times, stored IDs, levels and the cooldown are left as
        // they are.
        BuildingDatas.Clear();
        mMyAllPitfall.Clear();
        mMyAllTotem.Clear();
        mPlacedPitfallTotemPos.Clear();
    }
    /// <summary>
    /// 清除王者防卫战
    /// </summary>
    public void ClearKingDefBuildingData()
    {
        KingDefBuildingDatas.Clear();
    }
    /// <summary>
    /// 获取建筑ID
    /// </summary>
    /// <returns></returns>
    public int GetNextBuildingID()
    {
        return NextBuildingID;
    }

    /// <summary>
    /// 设置建筑ID
    /// </summary>
    /// <param name="TempID"></param>
    public void SetNextBuildingID(int TempID)
    {
        NextBuildingID = TempID;
    }

    /// <summary>
    /// 初始化陷阱或是图腾的创造时间，call by handler
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buildingID"></param>
    /// <param name="tempTime"></param>
    public void InitPitfallOrTotemCreateTime(int id, int buildingID, ulong tempTime)
    {
        // The highest-bit value decides which collection to search (1 for traps, 2 for totems);
        // unknown ids or other values change nothing. A match is marked as placed and given the
        // creation time.
        int realBonusID = Util.GetHighestBitOfPitfallOrTotemID(buildingID);
        if (realBonusID == 1 && mMyAllPitfall.ContainsKey(id))
        {
            mMyAllPitfall[id].IsSet = true;
            mMyAllPitfall[id].CreateTime = tempTime;
        }
        else if (realBonusID == 2 && mMyAllTotem.ContainsKey(id))
        {
            mMyAllTotem[id].IsSet = true;
            mMyAllTotem[id].CreateTime = tempTime;
        }
    }

    /// <summary>
    /// 创建完成之后初始化普通建筑的时间，call by UI
    /// </summary>
    /// <param name="BuildingID"></param>
    /// <param name="TempTime"></param>
    public void InitNormalBuildingCreateTime(int BuildingID, ulong TempTime)
    {
        if (BuildingDatas.ContainsKey(BuildingID))
        {
            // Creation and level-up times are set equal. GetUpgradingBuilding treats a nonzero
            // equal pair as upgrading, while HasBuildingType skips buildings whose two times are
            // equal.
            BuildingDatas[BuildingID].CreateTime = TempTime;
            BuildingDatas[BuildingID].LevelUPTime = TempTime;
        }
        else
        {
            // An unknown id is only logged; no entry is created.
            GLogger.Log("PlayerData InitBuildingCreateTime Error!! ID = " + BuildingID);
        }
    }

    public void SetBuildingLevelUPTime(int BuildingID, ulong TempTime)
    {
        if (BuildingDatas.ContainsKey(BuildingID))
        {
            BuildingDatas[BuildingID].LevelUPTime = TempTime;
        }
        else
        {
            GLogger.Log("PlayerData SetBuildingLevelUPTime Error!! ID = " + BuildingID);
        }
    }

    public int GetAlreadyPlacedPitfallNum()
    {
        int counter = 0;
        List<int> tempKeys = new List<int>();
        // Counts traps whose IsSet is true, that is, those marked placed by SetData or
        // InitPitfallOrTotemCreateTime.
        tempKeys.AddRange(mMyAllPitfall.Keys);
        for (int i = 0; i < tempKeys.Count; i++)
        {
            if (mMyAllPitfall[tempKeys[i]].IsSet)
                counter++;
        }
        return counter;
    }

    public int GetAlreadyPlacedTotemNum()
    {
        int counter = 0;
        List<int> tempKeys = new List<int>();
        tempKeys.AddRange(mMyAllTotem.Keys);
        for (int i = 0; i < tempKeys.Count; i++)
        {
            if (mMyAllTotem[tempKeys[i]].IsSet)
                counter++;
        }
        return counter;
    }

    /// <summary>
    /// 查看领地战中是否已有指定 BuildingID 的建筑
    /// </summary>
    /// <param name="typeId">建筑的类型ID，定义见Building.txt</param>
    /// <returns></returns>
    public bool HasBuildingType(int typeId)
    {
        using (Dictionary<int, MapBuilding>.Enumerator it = BuildingDatas.GetEnumerator())
        {
            while (it.MoveNext())
            {
                // Buildings are grouped by dataId / 100 using integer division, so 10305 and 10301
                // both give 103 and match. A match counts only if its CreateTime differs from its
                // LevelUPTime.
                if (typeId / 100 == it.Current.Value.dataId / 100)
                {
                    if(it.Current.Value.CreateTime != it.Current.Value.LevelUPTime)
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 领地战中指定 BuildingID 的建筑数量
    /// </summary>
    /// <param name="typeId">建筑的类型ID，定义见Building.txt</param>
    /// <returns></returns>
    public int GetBuildingTypeCount(int typeId)
    {
        int count = 0;
        using (Dictionary<int, MapBuilding>.Enumerator it = BuildingDatas.GetEnumerator())
        {
            while (it.MoveNext())
            {
                // Uses the same dataId / 100 grouping as HasBuildingType but skips the time check,
                // so buildings with equal creation and level-up times are counted here.
                if (typeId / 100 == it.Current.Value.dataId / 100)
                {
                    count++;
                }
            }
        }
        return count;
    }
    public List<MapBuilding> GetBuildingByDataId(int dataId)
    {
        // Groups by multiplying by 0.01f and truncating rather than by integer division; for
        // example, 10305 gives 103.05, which truncates to 103.
        var checkType = (int)(dataId * 0.01f);
        var list = new List<MapBuilding>();
        var it = BuildingDatas.GetEnumerator();
        while(it.MoveNext())
        {
            if((int)(it.Current.Value.dataId * 0.01f) == checkType)
            {
                list.Add(it.Current.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// Runs when the singleton is torn down and applies the same partial reset as ClearPlayerData.
    /// </summary>
    public override void OnUninitSingleton()
    {
        ClearPlayerData();
    }

    /// <summary>
    /// 返回正在升级的陷阱或是图腾
    /// </summary>
    /// <returns></returns>
    public List<TrapAndStatueBase> GetQueueTrapAndTotem()
    {
        List<TrapAndStatueBase> tempValues = new List<TrapAndStatueBase>();
        List<TrapAndStatueBase> upgradingValues = new List<TrapAndStatueBase>();

        tempValues.AddRange(mMyAllPitfall.Values);
        tempValues.AddRange(mMyAllTotem.Values);

        for (int i = 0; i < tempValues.Count; i++)
        {
            // Uses LevelUPTime > 0 for both traps and totems, a looser test than
            // GetUpgradingPitfall and GetUpgradingTotem, which require LevelUPTime > CreateTime.
            if (tempValues[i].LevelUPTime > 0)
            {
                upgradingValues.Add(tempValues[i]);
            }
        }
        return upgradingValues;
    }

    /// <summary>
    /// 返回领地战中正在升级的建筑
    /// </summary>
    /// <returns></returns>
    public List<MapBuilding> GetUpgradingBuilding()
    {
        List<MapBuilding> upgradingBuildings = new List<MapBuilding>();
        if (null == BuildingDatas)
        {
            return upgradingBuildings;
        }

        using (Dictionary<int, MapBuilding>.Enumerator it = BuildingDatas.GetEnumerator())
        {
            while(it.MoveNext())
            {
                // A building counts as upgrading if its level-up time is past its creation time,
                // or if the two are equal and nonzero; a building with both times at 0 is left
                // out.
                if (it.Current.Value.LevelUPTime > it.Current.Value.CreateTime)
                {
                    upgradingBuildings.Add(it.Current.Value);
                }
                else if (it.Current.Value.LevelUPTime > 0 && it.Current.Value.LevelUPTime == it.Current.Value.CreateTime)
                {
                    //雷达如果不在升级中，升级时间保持和创建时间一样，所以判断作特殊处理
                    upgradingBuildings.Add(it.Current.Value);
                }
            }
        }
        return upgradingBuildings;
    }

    /// <summary>
    /// 返回正在升级的陷阱
    /// </summary>
    /// <returns></returns>
    public List<TrapAndStatueBase> GetUpgradingPitfall()
    {
        List<TrapAndStatueBase> upgradingBuildings = new List<TrapAndStatueBase>();
        if (null == mMyAllPitfall)
        {
            return upgradingBuildings;
        }

        using (Dictionary<int, TrapAndStatueBase>.Enumerator it = mMyAllPitfall.GetEnumerator())
        {
            while (it.MoveNext())
            {
                // Only LevelUPTime > CreateTime counts, so an item with equal times is not
                // returned here, although GetQueueTrapAndTotem includes it when the time is
                // nonzero.
                if (it.Current.Value.LevelUPTime > it.Current.Value.CreateTime)
                {
                    upgradingBuildings.Add(it.Current.Value);
                }
            }
        }
        return upgradingBuildings;
    }

    /// <summary>
    /// 返回正在升级的图腾
    /// </summary>
    /// <returns></returns>
    public List<TrapAndStatueBase> GetUpgradingTotem()
    {
        List<TrapAndStatueBase> upgradingBuildings = new List<TrapAndStatueBase>();
        if (null == mMyAllTotem)
        {
            return upgradingBuildings;
        }

        using (Dictionary<int, TrapAndStatueBase>.Enumerator it = mMyAllTotem.GetEnumerator())
        {
            while (it.MoveNext())
            {
                if (it.Current.Value.LevelUPTime > it.Current.Value.CreateTime)
                {
                    upgradingBuildings.Add(it.Current.Value);
                }
            }
        }
        return upgradingBuildings;
    }

    /// <summary>
    /// Records the cooldown in seconds together with the current server time in milliseconds; the
    /// remaining time is derived from these two values on each read.
    /// </summary>
    public void SetFightCDTime(int time)
    {
        mFightCDTime = time;
        mServerTimeForFightCDTime = ServerTimer.GetInstance().GetServerTime();
    }

    /// <summary>
    /// 返回剩余时间
    /// </summary>
    /// <returns></returns>
    public int GetCurFightCDTime()
    {
        // Elapsed time is the server time minus the stored start, converted from milliseconds to
        // seconds. For example, a 60 s cooldown read 2500 ms later gives 60 - 2.5 + 1 = 58.5,
        // truncated to 58. Once 60000 ms have passed, the field is reset and 0 is returned. If the
        // server time is behind the stored start, 0 is returned without a reset.
        if (mFightCDTime == 0) return 0;
        //这里一定要服务器时间大于客户端时间
        if (ServerTimer.GetInstance().GetServerTime() >= mServerTimeForFightCDTime)
        {
            //时间比较减少网络延迟的影响 ： 服务器发送时间 + 单程延迟 = 客户端收到消息的当前时间 - 客户端发送时间 + 单程延迟
            if ((float)(ServerTimer.GetInstance().GetServerTime() - mServerTimeForFightCDTime) / 1000f >= mFightCDTime)
            {
                mFightCDTime = 0;
                return 0;
            }
            else
            {
                return (int)(mFightCDTime - (float)(ServerTimer.GetInstance().GetServerTime() - mServerTimeForFightCDTime) / 1000f + 1f);
            }
        }
        else
            return 0;
    }

    /// <summary>
    /// The diamond price is computed from the cooldown remaining at the moment of the click and
    /// shown in the confirm box; OnClearCDCheck receives the player's answer.
    /// </summary>
    public void OnClearFightCDClick()
    {
        int fNeedDiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(GetCurFightCDTime(), SourceType.Time);
        string tMsg = string.Format(Lang.GetUIString(213003), fNeedDiamond);
        MessageBoxManager.GetInstance().ShowMessageBoxSelectAddIcon(tMsg, OnClearCDCheck, SourceType.Diamond, fNeedDiamond); 
    }

    public void OnClearCDCheck(bool b)
    {
        if (b)
        {
            // Re-reads the cooldown because it may have run down or ended while the box was open.
            // At 0 nothing is sent, and if the recomputed cost exceeds the diamond balance, the
            // buy-diamond prompt is shown instead.
            int cdTime = GetCurFightCDTime();
            if (cdTime != 0)
            {
                int consume = DiamondManeger.GetInstance().GetNeedDiamondOneSource(cdTime, SourceType.Time);
                if (consume > PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
                {
                    UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
                    return;
                }
                SendClearFightCD();
            }
        }
    }

    public void SendClearFightCD()
    {
        msg_c2g_clear_com_attack_cd_tm tMsg = new msg_c2g_clear_com_attack_cd_tm();
        tMsg.charguid = PlayerManager.GetInstance().Guid;
        // The reply handler is registered before the request is sent, so it is already in place
        // when the reply arrives.
        NetMsgQueue.AddHandler(21503, OnClearFightCD);
        NetController.Send<msg_c2g_clear_com_attack_cd_tm>(11503, tMsg, true);
    }

    public void OnClearFightCD(object sender, EventArgs pk)
    {
        msg_g2c_clear_com_attack_cd_tm protoData = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_clear_com_attack_cd_tm>();
        // Result 0 clears the cooldown and applies the money value from the reply; any other
        // result leaves the cooldown as it is.
        if ((int)protoData.result == 0)
        {
            mFightCDTime = 0;
            PlayerManager.GetInstance().SetMoney(protoData.money, FirebaseAnalytics.Param.clear_fight_cd, 0);
        }
        // The server clock is updated from the reply's timestamp whatever the result.
        ServerTimer.GetInstance().UpdateTime(protoData.server_timestampms);
    }
}
