/*
 * Keeps the scene's live building objects indexed by building id, with ordinary buildings stored
 * as WorldObject components and traps and totems stored as GameObjects, and reacts to server
 * replies about level-up, speed-up, cancel, obstacle removal and trap or totem recovery. Each
 * reply handler reads its protobuf package and, on success, updates PlayerData, PlayerManager and
 * the scene objects; on both success and failure it unlocks the screen and syncs ServerTimer from
 * the reply. CreateBuildingsForMainScene fills the dictionaries from PlayerData through
 * BuildingAdd, and the handlers and BuildingRemove take entries out. In the two king defense map
 * modes, wreck models and static map objects go into extra dictionaries so that
 * KingDefenseClearBuilding can destroy everything when the KINGDEF_NWXT_WAVE message arrives.
 */
using Common.Base;


using NetProto;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;




using System.Text;


public class BuildingManager : MonoSceneSingleton<BuildingManager>
{
    //建筑物管理
    private Dictionary<int, WorldObject> mNormalBuildings = new Dictionary<int, WorldObject>(); //普通建筑（除陷阱与图腾）
    /// <summary>
    /// Holds only objects added with type Flag or Snare. BuildingAdd routes every other type into
    /// mNormalBuildings, so an id is looked up in one of the two dictionaries depending on its
    /// type.
    /// </summary>
    private Dictionary<int, GameObject> mPitfallAndTotem = new Dictionary<int, GameObject>();//陷阱图腾
    /// <summary>
    /// Filled only in king defense modes by OnObjectDestory, keyed by building id, with the
    /// destroyed-model object of a building that was killed. It is emptied by
    /// KingDefenseClearBuilding.
    /// </summary>
    private Dictionary<int, GameObject> mKingDeathBuildings = new Dictionary<int, GameObject>();//死亡的建筑
    /// <summary>
    /// Works like mKingDeathBuildings, but for traps and totems killed in king defense modes.
    /// </summary>
    private Dictionary<int, GameObject> mKingDeathPitfallAndTotem = new Dictionary<int, GameObject>();//死亡的陷阱图腾

    //私有变量
    
    //地图静态物件
    private Dictionary<int, MapBuilding> m_StaticGameObjects = new Dictionary<int, MapBuilding>();
    //王国防御活动静态物件
    private Dictionary<int, GameObject> mKingStaticGameObjects = new Dictionary<int, GameObject>();

    void Update()
    {
    }

    void Start()
    {

        // Every registration here has a matching removal in OnSingletonDestroy, so that handlers
        // do not keep calling into a destroyed manager.
        Messenger.AddListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnObjectDestory);

        //互联网
        NetMsgQueue.AddHandler((int)S2CPROTOCAL.S2C_CANCEL_BUILDING_LEVELUP, OnG2CCancelNormalBuildingLevelUP);
        NetMsgQueue.AddHandler((int)S2CPROTOCAL.S2C_SPEED_UP_BUILDING_LEVELUP, OnG2CNormalBuildingSpeedLevelUP);
        NetMsgQueue.AddHandler((int)S2CPROTOCAL.S2C_LEVELUP_BUILDING, OnNormalBuildingLevelUP);
        NetMsgQueue.AddHandler((int)S2CPROTOCAL.S2C_DESTROY_BUILDING, OnRemoveObstacle);
        NetMsgQueue.AddHandler((int)ProtoType.S2C_TRAP_TOTEM_RECOVER, OnTrapTotemRecover);//获取回收陷阱图腾

        // The next-wave message clears every building object, including wrecks and static objects,
        // through KingDefenseClearBuilding.
        Messenger.AddListener<bool>("KINGDEF_NWXT_WAVE", KingDefenseClearBuilding);
        
    }

    private void OnTrapTotemRecover(object Sender, System.EventArgs Pack)
    {
        NetProto.msg_g2c_trap_totem_recover MsgInfo = new NetProto.msg_g2c_trap_totem_recover();
        // The object built on the line above is replaced at once; only the decoded package is
        // used.
        MsgInfo = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_trap_totem_recover>();
        if (MsgInfo.result == NetProto.eResult.succeed)
        {

            // Stays 0 when the recovered id is found in neither the trap nor the totem collection.
            // In that case the key 0 is looked up in the scene dictionary below.
            int trapOrtotemid = 0;
            // Traps are checked first. Marking the entry as not set keeps
            // CreateBuildingsForMainScene from spawning it again, because that method skips any
            // entry whose IsSet is false.
            if (Singleton<PlayerData>.GetInstance().GetMyAllPitfall().ContainsKey((int)MsgInfo.id))
            {
                Singleton<PlayerData>.GetInstance().GetMyAllPitfall()[(int)MsgInfo.id].IsSet = false;
                trapOrtotemid = Singleton<PlayerData>.GetInstance().GetMyAllPitfall()[(int)MsgInfo.id].id;
            }
            else if (Singleton<PlayerData>.GetInstance().GetMyAllTotem().ContainsKey((int)MsgInfo.id))
            {
                Singleton<PlayerData>.GetInstance().GetMyAllTotem()[(int)MsgInfo.id].IsSet = false;
                trapOrtotemid = Singleton<PlayerData>.GetInstance().GetMyAllTotem()[(int)MsgInfo.id].id;
            }

            // The scene object is keyed by the PlayerData entry's id field, not by the message id,
            // so the two must agree for the object to be found and destroyed.
            Dictionary<int, GameObject> pitfallAndTotemGO = BuildingManager.GetInstance().GetPitfallAndTotem();
            if (pitfallAndTotemGO.ContainsKey(trapOrtotemid))
            {
                GameObject.Destroy(pitfallAndTotemGO[trapOrtotemid]);
                pitfallAndTotemGO.Remove(trapOrtotemid);
            }

            // Clears the editor selection, which would otherwise point at the object that was just
            // destroyed.
            BuildingEditor.GetInstance().SetCurSelectedBuilding(null);
        }
        
        // Runs on both success and failure, so the screen lock taken before the request is always
        // released.
        LockCanvasManager.GetInstance().UnlockScreen();


        Singleton<ServerTimer>.GetInstance().UpdateTime(MsgInfo.server_timestamps);
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    private void OnRemoveObstacle(object Sender, System.EventArgs Pack)
    {
        NetProto.msg_g2c_destroy_build MsgInfo = new NetProto.msg_g2c_destroy_build();
        MsgInfo = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_destroy_build>();
        if (MsgInfo.result == NetProto.eResult.succeed)
        {
            // Drops the player data first, then the scene index. BuildingRemove only unregisters
            // the object and does not destroy it.
            Singleton<PlayerData>.GetInstance().RemovePlayertBuildingData((int)MsgInfo.buildId);
            BuildingRemove((int)MsgInfo.buildId, false);

            // The object actually destroyed is whatever the editor currently has selected, not the
            // object that BuildingRemove returned.
            Destroy(BuildingEditor.GetInstance().GetCurSelectedBuilding());
            BuildingEditor.GetInstance().SetCurSelectedBuilding(null);


            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_main_clear");
            // Sets the money to the server's total, not a delta, and tags it with the
            // obstacle-removal analytics label.
            Singleton<PlayerManager>.GetInstance().SetMoney(MsgInfo.money, FirebaseAnalytics.Param.remove_obstacle,0);
        }

        LockCanvasManager.GetInstance().UnlockScreen();
        Singleton<ServerTimer>.GetInstance().UpdateTime(MsgInfo.server_timestamps);
    }

    //普通建筑物升级响应,计时开始
    private void NormalBuildingLevelUPNormalResponse(int BuildingID)
    {
        // Uses the dictionary indexer, which throws when the id is missing. The only caller checks
        // the key before calling.
        Building TempG = mNormalBuildings[BuildingID].GetBuildingComponent();
        if (TempG != null)
        {
            // Stamps the level-up start with server time. NeedDiamondNumForSpeedUP later measures
            // the elapsed time from this value, and it uses the next level's requiretime when this
            // value differs from CreateTime.
            TempG.GetBuildingData().LevelUPTime = Singleton<ServerTimer>.GetInstance().GetServerTime();
        }

        AttachmentRender   TempAT = mNormalBuildings[BuildingID].GetAttachmentRenderComponent();

        if (TempAT == null)
        {
            return;
        }
        // Puts the building into its upgrading state and then builds the in-progress model shown
        // on it.
        TempAT.MarkBuildingBeginLevelUP(true);
        TempAT.GenerateOnBuildingModel();

    }
    private void OnNormalBuildingLevelUP(object Sender, System.EventArgs Pack)
    {
        NetProto.msg_g2c_building_levelup MsgInfo = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_building_levelup>();
        // Server time is synced before anything else, so a reply for an unknown building still
        // updates the clock.
        Singleton<ServerTimer>.GetInstance().UpdateTime(MsgInfo.server_timestamps);

        // When the building is missing, only the screen is unlocked. The sound and broadcasts at
        // the end of the method are skipped.
        if (!mNormalBuildings.ContainsKey((int)MsgInfo.buildId) || mNormalBuildings[(int)MsgInfo.buildId] == null)
        {
            LockCanvasManager.GetInstance().UnlockScreen();
            return;
        }

        if (MsgInfo.result == msg_g2c_building_levelup.status.succeed)
        {
            string name = FirebaseAnalytics.Param.building_start_lvup;
            // A value of 0 means a timed upgrade: it takes an idle worker and starts the
            // countdown. A value of 1 means the upgrade finished at once. Any other value leaves
            // the default analytics name and only updates money.
            if (MsgInfo.is_immediately == 0u)
            {
                name = FirebaseAnalytics.Param.building_start_lvup;
                Singleton<PlayerData>.GetInstance().SubIdleWorkerCount();

                NormalBuildingLevelUPNormalResponse((int)MsgInfo.buildId);

                // Sent only for timed upgrades, after the countdown state is in place.
                Messenger.Broadcast<int>("NOTIFY_BUILDING_UPLEVEL_CLICK", (int)MsgInfo.buildId);
            }
            else if (MsgInfo.is_immediately == 1u)
            {
                name = FirebaseAnalytics.Param.building_lvup_immediately;
                MonoSingleton<ProtocolReceiveManager>.GetInstance().NormalBuildingLevelUPCompleted((int)MsgInfo.buildId);
                                            



                // An instant finish can raise the player level, so the server's level is applied
                // here. A timed start does not apply it.
                Singleton<PlayerManager>.GetInstance().SetPlayerLevel((int)MsgInfo.user_level);
            }
            Singleton<PlayerManager>.GetInstance().SetMoney(MsgInfo.money, name, (int)MsgInfo.buildId);
            Singleton<PlayerManager>.GetInstance().SetMoneyMax(MsgInfo.money_bound);

        }
        else
        {
            // On any failure the upgrading mark is cleared, so the building returns to its normal
            // look.
            mNormalBuildings[(int)MsgInfo.buildId].GetAttachmentRenderComponent().MarkBuildingBeginLevelUP(false);
            if (MsgInfo.result == msg_g2c_building_levelup.status.err_access_chapter)
            {
                MapBuilding buildingData = mNormalBuildings[(int)MsgInfo.buildId].GetBuildingComponent().GetBuildingData();
                // Only buildings whose dataId divided by 100 is 101 get the tip, and only when a
                // next-level row exists. For example, dataId 10105 gives 101 and reads row 10106.
                if (buildingData.dataId / 100 == 101 && Singleton<TableDataManager>.GetInstance().commonTable.HasId(buildingData.dataId + 1))
                {
                    int bossPointId = Singleton<TableDataManager>.GetInstance().commonTable.GetInt(buildingData.dataId + 1, "bosspointid");
                    int playerLevel = Singleton<TableDataManager>.GetInstance().commonTable.GetInt(buildingData.dataId + 1, "playerlvl");
                    string tips = string.Format(Lang.GetUIString(11366), playerLevel);
                    // A bosspointid of -1 shows only the player-level tip. Any other id also
                    // appends the chapter name, found through the boss point's chapterid and the
                    // mapid table.
                    if (bossPointId == -1)
                    {
                        AlertMessage.GetInstance().ShowAlert(tips, MessageAlertType.CENTRE);
                    }
                    else
                    {
                        int chapterId = Singleton<TableDataManager>.GetInstance().bosspointTable.GetInt(bossPointId, "chapterid");
                        string chapterName = Singleton<TableDataManager>.GetInstance().mapidTable.GetString(chapterId, "name");
                        AlertMessage.GetInstance().ShowAlert(tips + string.Format(Lang.GetUIString(11367), chapterName), MessageAlertType.CENTRE);
                    }
                }
            }
        }

        LockCanvasManager.GetInstance().UnlockScreen();

        // The start sound and the queue and red-dot broadcasts run on failure as well as on
        // success.
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_build_start");
        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BUILDING_QUEUE);
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    void FirebaseBaselv(int dataId)
    {
        MapBuildingCreateableType type = (MapBuildingCreateableType)Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(dataId, "buildtype");

        if (type == MapBuildingCreateableType.ZhuJidi)
        {

        }
    }
    #region  接口区

    public Dictionary<int, MapBuilding> GetStaticGameObjectsInfo()
    {
        return m_StaticGameObjects;
    }
    /// <summary>
    /// Place-army buildings and camera-focus buildings are never recorded.
    /// </summary>
    public void AddStaticGameObjectInfo(MapBuilding TempM,GameObject obj = null)
    {
        if (BuildingEditor.IsPlaceArmyBuilding(TempM.dataId))
        {
            return;
        }
        if (BuildingEditor.IsSpecialBuildingForCameraFocus(TempM.dataId))
        {
            return;
        }
        if(MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            // In king defense modes the GameObject is also kept, so that KingDefenseClearBuilding
            // can destroy it. Only the first non-null object per id is stored.
            if (!mKingStaticGameObjects.ContainsKey(TempM.id) && obj != null)
            {
                mKingStaticGameObjects[TempM.id] = obj;
            }
        }
        // The first MapBuilding recorded for an id wins, and later calls with the same id are
        // ignored.
        if (!m_StaticGameObjects.ContainsKey(TempM.id))
        {
            m_StaticGameObjects.Add(TempM.id, TempM);
        }
    }
    public void RemoveStaticGameObjectInfo(int TempID)
    {
        if (m_StaticGameObjects.ContainsKey(TempID))
        {
            m_StaticGameObjects.Remove(TempID);
        }
    }
    //钻石加速
    public static int NeedDiamondNumForSpeedUP(MapBuilding TempM)
    {
        // All times here are in milliseconds. Assist time is converted from seconds by multiplying
        // by 1000, and the final value is divided by 1000 to give seconds.
        ulong TempUsedSecond = 0, CostTotalTime = 0, CostedTime = 0; ;

        // When CreateTime equals LevelUPTime, the building is still under its first construction,
        // so the current level's requiretime is used. Otherwise the building is upgrading, and the
        // next row (dataId + 1) is used.
        if (TempM.CreateTime == TempM.LevelUPTime && TempM.LevelUPTime > 0)
        {
            CostTotalTime = (ulong)Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(TempM.dataId, "requiretime");
            // Guards the ulong subtraction so that a server clock behind the start time gives 0
            // elapsed instead of wrapping around.
            if (Singleton<ServerTimer>.GetInstance().GetServerTime() > TempM.CreateTime)
            {
                CostedTime = Singleton<ServerTimer>.GetInstance().GetServerTime() - TempM.CreateTime;
            }
        }
        else if (TempM.LevelUPTime > 0)
        {
            CostTotalTime = (ulong)Singleton<TableDataManager>.GetInstance().buildingsTable.GetInt(TempM.dataId + 1, "requiretime");
            if (Singleton<ServerTimer>.GetInstance().GetServerTime() > TempM.LevelUPTime)
            {
                CostedTime = Singleton<ServerTimer>.GetInstance().GetServerTime() - TempM.LevelUPTime;
            }
        }
        // Worked example: requiretime 60000, 20000 elapsed and 10 s of assist give 60000 - 20000 -
        // 10000 = 30000 ms, so 30 seconds are priced. When the elapsed and assist time reach the
        // total, 0 seconds are priced.
        if (CostTotalTime > CostedTime + ((ulong)Singleton<PlayerData>.GetInstance().GetConsortiaAssistBuildingTime(TempM.id) * 1000))
        {
            TempUsedSecond = CostTotalTime - CostedTime - ((ulong)Singleton<PlayerData>.GetInstance().GetConsortiaAssistBuildingTime(TempM.id) * 1000);
        }

        // Rounds up to whole seconds, so 30001 ms is priced as 31 s. When LevelUPTime is 0, both
        // branches are skipped and the result is 0.
        int TempNeedDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt((float)TempUsedSecond / 1000), (SourceType.Time));

        // Clamps any negative result from the price lookup to 0.
        return TempNeedDiamond <= 0 ? 0 : TempNeedDiamond;
    }

    //世界地图建筑物升级加速响应
    private void OnG2CNormalBuildingSpeedLevelUP(object sender, System.EventArgs pk)
    {
        NetProto.msg_g2c_building_speed_levelup outmsg = new NetProto.msg_g2c_building_speed_levelup();
        outmsg = (pk as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_building_speed_levelup>();

		if (NetProto.msg_g2c_building_speed_levelup.status.succeed == outmsg.result &&
			Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas().ContainsKey((int)outmsg.buildId))
		{
			// Finishing the upgrade early frees the worker and clears the alliance-assist record
			// for this building.
			Singleton<PlayerData>.GetInstance ().AddIdleWorkerCount ();
			//感赞为cd时间重置
			Singleton<PlayerData>.GetInstance().RemoveConsortiaAssistBuilding((int)outmsg.buildId);

			// Completion is handed to ProtocolReceiveManager, the same path the instant level-up
			// uses. The level and money updates from the reply follow it.
			MonoSingleton<ProtocolReceiveManager>.GetInstance().NormalBuildingLevelUPCompleted((int)outmsg.buildId);
			
			Singleton<PlayerManager>.GetInstance().SetPlayerLevel((int)outmsg.user_level);
			Singleton<PlayerManager>.GetInstance().SetMoney (outmsg.money, FirebaseAnalytics.Param.building_speed, (int)outmsg.buildId);
			Singleton<PlayerManager>.GetInstance ().SetMoneyMax (outmsg.money_bound);
        }
        LockCanvasManager.GetInstance().UnlockScreen();
		

        Singleton<ServerTimer>.GetInstance().UpdateTime(outmsg.server_timestamps);

        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BUILDING_QUEUE);
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    //取消建筑物升级响应
    private void OnG2CCancelNormalBuildingLevelUP(object sender, System.EventArgs pk)
    {
        NetProto.msg_g2c_cancel_building_levelup outmsg = new NetProto.msg_g2c_cancel_building_levelup();
        outmsg = (pk as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_cancel_building_levelup>();
        // Only acts when the server reports success and PlayerData still holds the building.
        if (NetProto.msg_g2c_cancel_building_levelup.status.succeed == outmsg.result &&
			Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas().ContainsKey((int)outmsg.buildId))
        {
            //取消升级状态，增加空闲状态数目
            Singleton<PlayerData>.GetInstance().AddIdleWorkerCount();

            // The alliance-assist record is dropped for both kinds of cancel.
            Singleton<PlayerData>.GetInstance().RemoveConsortiaAssistBuilding((int)outmsg.buildId);

            //是初始建造时间等于升级计时器那么就取消建造状态，不然就是升级状态
            if (Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas()[(int)outmsg.buildId].CreateTime == Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas()[(int)outmsg.buildId].LevelUPTime && Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas()[(int)outmsg.buildId].LevelUPTime > 0 && mNormalBuildings.ContainsKey((int)outmsg.buildId))
            {
                // This branch cancels a first construction, so the building is removed completely:
                // the attachment UI, the scene object and then the player data.
                AttachmentRender TempAttachment = mNormalBuildings[(int)outmsg.buildId].GetAttachmentRenderComponent();
                if (TempAttachment != null)
                {
                    TempAttachment.SetAttachmentUIActive(false);
                    TempAttachment.DestroyRemainTimeProgress();
                }

                // BuildingRemove only unregisters the object, so it has to be destroyed here.
                GameObject TempGameObject = BuildingRemove((int)outmsg.buildId, false);
                GameObject.Destroy(TempGameObject);

                Singleton<PlayerData>.GetInstance().RemovePlayertBuildingData((int)outmsg.buildId);
            }
            else if (mNormalBuildings.ContainsKey((int)outmsg.buildId))
            {
                AttachmentRender TempAttachment = mNormalBuildings[(int)outmsg.buildId].GetAttachmentRenderComponent();
                if (TempAttachment != null)
                {
                    // This branch cancels an upgrade. The building stays, and only the upgrade
                    // mark and the in-progress model are removed.
                    TempAttachment.MarkCancelBuildingLevelUP();
                    TempAttachment.DestroyBuildingModel();
                }
            }

            Singleton<PlayerManager>.GetInstance().SetMoney(outmsg.money, FirebaseAnalytics.Param.building_lvup_cancle, (int)outmsg.buildId);
        }
        LockCanvasManager.GetInstance().UnlockScreen();

        Singleton<ServerTimer>.GetInstance().UpdateTime(outmsg.server_timestamps);

        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BUILDING_QUEUE);
        // Reset to -1 on every reply, whether or not the cancel succeeded.
        FamilyManager.GetInstance().nowHaveAssBuild = -1;
        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    void RestoreMoney(MapBuilding TempM)
    {
        // Reads the next level's upgrade cost, with types and amounts as parallel arrays. The
        // amounts array must be at least as long as the types array.
        int[] TempSilverArray = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempM.dataId + 1, "upgradecosttype");
        int[] TempNumberArray = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(TempM.dataId + 1, "upgradecostnumber");

        for (int i = 0; i < TempSilverArray.Length; i++)
        {
            // A negative cost type marks an unused slot and is skipped.
            if (TempSilverArray[i] < 0)
            {
                continue;
            }

            // Returns a share of each cost. The int cast truncates, so an amount of 1000 at a
            // RestoreRate of 0.5 returns 500.
            Singleton<PlayerManager>.GetInstance().AddMoney(TempSilverArray[i], (int)(TempNumberArray[i] * Singleton<GlobalConfig>.GetInstance().RestoreRate), "RestoreMoney");
        }
    }

    public void CreateBuildingsForMainScene()
    {
        // Does nothing outside the Main scene type.
        if (SceneConfig.GetInstance().GetSceneType() != SceneType.Main)
        {
            return;
        }
        var enumerator = Singleton<PlayerData>.GetInstance().GetNormalBuildingDatas().GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (BuildingEditor.IsPlaceArmyBuilding(enumerator.Current.Value.dataId))
            {
                continue;
            }

            // Objects the factory fails to create (null) are not registered.
            GameObject TempBuilding = Singleton<BuildingFactory>.GetInstance().createBuilding(enumerator.Current.Value,0);
            if (TempBuilding != null)
            {
                BuildingManager.GetInstance().BuildingAdd(enumerator.Current.Value.id, TempBuilding, enumerator.Current.Value.type);
                // Unattackable buildings lose their MeshCollider, so they cannot be hit.
                if (enumerator.Current.Value.type == MapBuildingType.Unattackable)
                {
                    MeshCollider mc = TempBuilding.GetComponent<MeshCollider>();
                   GameObject.Destroy(mc);
                }
            }
        }
        var trapEnumerator = Singleton<PlayerData>.GetInstance().GetMyAllPitfall().GetEnumerator();
        while (trapEnumerator.MoveNext())
        {
            // Traps and totems are spawned only when IsSet is true, which OnTrapTotemRecover sets
            // to false.
            if (!trapEnumerator.Current.Value.IsSet)
            {
                continue;
            }

            GameObject TempBuilding = Singleton<BuildingFactory>.GetInstance().createBuilding(trapEnumerator.Current.Value, 0);
            if (TempBuilding != null)
            {
                BuildingManager.GetInstance().BuildingAdd(trapEnumerator.Current.Value.id, TempBuilding, trapEnumerator.Current.Value.type);
            }
        }
        var statuesEnumerator = Singleton<PlayerData>.GetInstance().GetMyAllTotem().GetEnumerator();
        while (statuesEnumerator.MoveNext())
        {
            if (!statuesEnumerator.Current.Value.IsSet)
            {
                continue;
            }

            GameObject TempBuilding = Singleton<BuildingFactory>.GetInstance().createBuilding(statuesEnumerator.Current.Value, 0);
            if (TempBuilding != null)
            {
                BuildingManager.GetInstance().BuildingAdd(statuesEnumerator.Current.Value.id, TempBuilding, statuesEnumerator.Current.Value.type);
            }
        }

        Messenger.Broadcast("RED_POINT_BUILD_CHANGE");
    }

    //抽象出该函数主要是方便建筑物的添加以及同类型在其它函数中的处理
    public void BuildingAdd(int TempID, GameObject TempBuilding, MapBuildingType buildingType)
    {
        // Flag and Snare types go to the trap and totem dictionary. Every other type stores its
        // WorldObject component. An existing entry with the same id is overwritten.
        if (buildingType == MapBuildingType.Flag || buildingType == MapBuildingType.Snare)
        {
            mPitfallAndTotem[TempID] = TempBuilding;
        }
        else
        {
            mNormalBuildings[TempID] = TempBuilding.GetComponent<WorldObject>();
        }
    }
    //抽象出该函数主要是方便建筑物的删除以及同类型在其它函数中的处理
    public GameObject BuildingRemove(int TempID,bool pitfallOrTotem)
    {
        // The caller chooses which dictionary to search; an id in the other one is not found.
        // Returns the removed object, or null when it is absent. The object is never destroyed
        // here.
        if(pitfallOrTotem)
        {
            if (mPitfallAndTotem.ContainsKey(TempID))
            {
                GameObject go = mPitfallAndTotem[TempID];
                mPitfallAndTotem.Remove(TempID);
                return go;
            }
        }else
        {
            if (mNormalBuildings.ContainsKey(TempID))
            {
                GameObject go = mNormalBuildings[TempID].gameObject;
                mNormalBuildings.Remove(TempID);
                return go;
            }
        }
        return null;
    }
    //抽象出该函数主要是方便获取相应类型的建筑或类型的判断
    public Dictionary<int, GameObject> GetPitfallAndTotem()
    {
        return mPitfallAndTotem;
    }
    public Dictionary<int, WorldObject> GetNormalBuildings()
    {
        return mNormalBuildings;
    }
    /// <summary>
    /// Searches normal buildings first, then traps and totems, and returns null when neither holds
    /// the id.
    /// </summary>
    public GameObject GetNormalBuilding(int id)
    {
        if (mNormalBuildings.ContainsKey(id))
        {
            return mNormalBuildings[id].gameObject;
        }
        if(mPitfallAndTotem.ContainsKey(id))
        {
            return mPitfallAndTotem[id];
        }
        return null;
    }
    public void CalculateTargetBuildingsInRange(Vector3 center, float range, AttackTargets target,float minRange = 0.0f)
    {
        var enumeratorNormalBuildings = mNormalBuildings.GetEnumerator();
        while (enumeratorNormalBuildings.MoveNext())
        {
            var building = enumeratorNormalBuildings.Current;
            Vector3 radius = building.Value.gameObject.transform.position - center;
            float sqrMagnitude = radius.sqrMagnitude;
            // Compares squared distances, so the range is half-open. With range 5 and minRange 2,
            // a building at distance 2 is added and one at distance 5 is not.
            if (sqrMagnitude < range * range && sqrMagnitude >= minRange*minRange)
            {
                // The true distance is computed only for buildings that pass the check, and it is
                // handed to the target list.
                target.AddBuilding(enumeratorNormalBuildings.Current.Value.gameObject, (enumeratorNormalBuildings.Current.Value.gameObject.transform.position - center).magnitude);
            }
        }
        var enumeratorPitfallAndTotem = mPitfallAndTotem.GetEnumerator();
        while (enumeratorPitfallAndTotem.MoveNext())
        {
            var building = enumeratorPitfallAndTotem.Current;
            Vector3 radius = building.Value.transform.position - center;
            float sqrMagnitude = radius.sqrMagnitude;
            if (sqrMagnitude < range * range && sqrMagnitude >= minRange * minRange)
            {
                target.AddBuilding(enumeratorPitfallAndTotem.Current.Value, (enumeratorPitfallAndTotem.Current.Value.transform.position - center).magnitude);
            }
        }
    }

    #endregion
    void OnDisable()
    {
    }

    /// <summary>
    /// 释放自身资源
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        // Clears the four building dictionaries and then removes every handler that Start
        // registered.
        mNormalBuildings.Clear();
        mPitfallAndTotem.Clear();
        mKingDeathBuildings.Clear();
        mKingDeathPitfallAndTotem.Clear();


        
        Messenger.RemoveListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnObjectDestory);
        NetMsgQueue.RemoveHandler((int)S2CPROTOCAL.S2C_CANCEL_BUILDING_LEVELUP, OnG2CCancelNormalBuildingLevelUP);
        NetMsgQueue.RemoveHandler((int)S2CPROTOCAL.S2C_SPEED_UP_BUILDING_LEVELUP, OnG2CNormalBuildingSpeedLevelUP);
        NetMsgQueue.RemoveHandler((int)S2CPROTOCAL.S2C_LEVELUP_BUILDING, OnNormalBuildingLevelUP);
        NetMsgQueue.RemoveHandler((int)S2CPROTOCAL.S2C_DESTROY_BUILDING, OnRemoveObstacle);
        NetMsgQueue.RemoveHandler((int)ProtoType.S2C_TRAP_TOTEM_RECOVER, OnTrapTotemRecover);
    }

    void OnObjectDestory(GameObject obj)
    {
        var enumerator = mNormalBuildings.GetEnumerator();
        int token;
        while (enumerator.MoveNext())
        {
            // Matches by object identity. Only the first match is handled.
            if (obj == enumerator.Current.Value.gameObject)
            {
                if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                {
                    mKingDeathBuildings.Add(enumerator.Current.Key, enumerator.Current.Value.GetBuildingComponent().GetDestroyedModelGameObject());

                    // In king defense modes, a destroyed building subtracts a token amount parsed
                    // from the shared config table. Destroyed traps and totems do not.
                    token = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100113, "value"));
                    ActivityKingDefenseFightScriptManager.GetInstance().DelGetToken(token);

                }
                // Removes by the Building component's id, which must equal the dictionary key.
                // Returning right after the removal avoids advancing an enumerator over a
                // dictionary that has changed, which would throw.
                mNormalBuildings.Remove(enumerator.Current.Value.GetBuildingComponent().id);
                return;
            }
        }

        var enumerator1 = mPitfallAndTotem.GetEnumerator();
        while (enumerator1.MoveNext())
        {
            if (obj == enumerator1.Current.Value)
            {
                if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                {
                    mKingDeathPitfallAndTotem.Add(enumerator1.Current.Key, enumerator1.Current.Value.GetComponent<Building>().GetDestroyedModelGameObject());
                }
                mPitfallAndTotem.Remove(enumerator1.Current.Value.GetComponent<Building>().id);
                return;
            }
        }
    }

    public void KingDefenseClearBuilding(bool nextLevel)
    {
        var enumerator1 = mNormalBuildings.GetEnumerator();
        while (enumerator1.MoveNext())
        {
                // Unity's Destroy takes effect at the end of the frame, so the dictionaries can
                // still be walked safely while the objects are being destroyed.
                Destroy(enumerator1.Current.Value.gameObject);
        }
        
        var enumerator2 = mPitfallAndTotem.GetEnumerator();
        while (enumerator2.MoveNext())
        {
            var pair = enumerator2.Current;
                Destroy(pair.Value);
        }
        var enumerator3 = mKingDeathBuildings.GetEnumerator();
        while (enumerator3.MoveNext())
        {
            var pair = enumerator3.Current;
                Destroy(pair.Value);
        }
        var enumerator4 = mKingDeathPitfallAndTotem.GetEnumerator();
        while (enumerator4.MoveNext())
        {
            var pair = enumerator4.Current;
                Destroy(pair.Value);
        }
        var enumerator5 = mKingStaticGameObjects.GetEnumerator();
        while (enumerator5.MoveNext())
        {
            Destroy(enumerator5.Current.Value);
        }

        // All five dictionaries are emptied after the destroy calls, so no entry keeps pointing at
        // a destroyed object.
        mNormalBuildings.Clear();
        mPitfallAndTotem.Clear();
        mKingDeathBuildings.Clear();
        mKingDeathPitfallAndTotem.Clear();
        mKingStaticGameObjects.Clear();
    }

    public void SetBuildingBuffByKingDef(ImpactData impact)
    {
        var enumerator = mNormalBuildings.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Only normal buildings get the impact; traps and totems are not touched.
            enumerator.Current.Value.GetImpactControllerManagerComponent().AddImpact(impact, false);
        }
    }

    public void SetAllBuildingFullHpByKingDefsen()
    {
        var enumerator = mNormalBuildings.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Buildings without an Attackable component are skipped.
            Attackable attackable = enumerator.Current.Value.GetAttackableComponent();
            if (attackable != null)
                attackable.SetHp(attackable.GetHpMax(), SetHpSource.NONE);
        }
    }

    public void ClearBuildingBuffByKingDef()
    {
    }

    public Vector3 GetBuildPos(int dataid)
    {
        var enumerator = mNormalBuildings.GetEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<int, WorldObject> building = enumerator.Current;
            // Matches on dataId divided by 100, so 10203 and 10207 both match 102. Returns the
            // local position of the first match, or Vector3.zero when none matches.
            if ((building.Value.GetBuildingComponent().GetBuildingData().dataId/100) == (dataid/100))
            {
                return enumerator.Current.Value.gameObject.transform.localPosition;
            }
        }
        return Vector3.zero;
    }
}
