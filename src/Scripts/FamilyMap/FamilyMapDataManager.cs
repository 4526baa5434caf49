/*
 * Client-side state for the family map's PVP fight, PVE checkpoints and domain defense, fed by
 * server messages. Start registers eight NetMsgQueue handlers and OnUninitSingleton removes the
 * same eight. The load requests lock the screen, and their response handlers unlock it. The
 * handlers copy payloads into public fields or dictionaries, broadcast Messenger events so views
 * can refresh, and pass the server timestamp to ServerTimer. The battle end and calc flags work in
 * pairs: the result panel opens once both of a pair have arrived, and the matching Reset must run
 * before the next battle.
 */
using Common.Base;
using NetProto;
using System.Collections.Generic;
using UnityEngine;

public class FamilyMapDataManager : MonoSingleton<FamilyMapDataManager>
{
    /// <summary>
    /// Number of defender slots created for a new domain building in the push overload of
    /// UpdateFamilyDomainBuildingInfo; a slot index pos must stay below this.
    /// </summary>
    public const int DomainDefenseMaxNum = 3;
    public FamilyMapType mMapType;
    
    #region member function

    /// <summary>
    /// Stored and returned as given; nothing in this class reads it.
    /// </summary>
    private int mPVEAttackCheckPointID = 0;
    /// <summary>
    /// The four flags form two end/calc pairs, one for PVE and one for PVP; they are set by the
    /// *ProtocolReceived methods and cleared by the Reset methods.
    /// </summary>
    private bool mFamilyPVEBattleEndProtocolReceived = false;
    private bool mFamilyPVEBattleCalcProtocolReceived = false;
    private bool mFamilyPVPBattleEndProtocolReceived = false;
    private bool mFamilyPVPBattleCalcProtocolReceived = false;
    /// <summary>
    /// Becomes true only after a successful domain load response and is never cleared here.
    /// </summary>
    private bool mFamilyDomainInfoPulled = false;
    /// <summary>
    /// Domain buildings keyed by building ID; each entry's Players list holds one player guid per
    /// defense slot, with 0 marking an empty slot.
    /// </summary>
    private Dictionary<uint, FamilyDomainBuilding> mFamilyDomainBuildingInfo = new Dictionary<uint, FamilyDomainBuilding>();
    /// <summary>
    /// Set together with mHandlePanelCenterPos by SetCurSelectedBuildingID.
    /// </summary>
    private uint mCurSelectedBuildingID = 0;
    /// <summary>
    /// Maps a defending player's guid to the building they defend; AddDefensePlayer ignores
    /// duplicates, so the first building recorded for a player is kept.
    /// </summary>
    private Dictionary<ulong, uint> mDefensePlayers = new Dictionary<ulong, uint>();
    private Vector3 mHandlePanelCenterPos = Vector3.zero;
    
    /// <summary>
    /// The fields from here to battle_Flag are all overwritten by a successful PVP load; the sync
    /// push updates only the attack, win, occupy and remain counts and the two scores.
    /// </summary>
    public bool IsSignUp = false;
    public uint FamilyFightResult = 0;
    public uint LevelForRewardReceive = 0;
    public uint RewardIsReceive = 0;
    public uint MyRemainAttackCount = 0;
    public uint TargetFamilyIsValid = 0;
    public string TargetFamilyName = null;
    public uint TargetFamilyLevel = 0;
    public uint TargetFamilyFlag = 0;
    public int MyFamilyScore = 0;
    public int EnemyFamilyScore = 0;
    public uint MyFamilyAttackCount = 0;
    public uint MyFamilyWinCount = 0;
    public uint MyFamilyOccupyCount = 0;
    public uint MyFamilyRemainCount = 0;
    public uint EnemyFamilyAttackCount = 0;
    public uint EnemyFamilyWinCount = 0;
    public uint EnemyFamilyOccupyCount = 0;
    public uint EnemyFamilyRemainCount = 0;
    public uint battle_Flag = 0;
    /// <summary>
    /// PVP buildings keyed by building_id; entries are changed in place through the indexer, which
    /// compiles only because FamilyPVPBuilding is a class.
    /// </summary>
    private Dictionary<uint, FamilyPVPBuilding> mPVPBuildingsInfo = new Dictionary<uint, FamilyPVPBuilding>();

    /// <summary>
    /// Keep this list in step with OnUninitSingleton so that every handler added here is removed
    /// there.
    /// </summary>
    void Start()
    {
        NetMsgQueue.AddHandler((ushort)Proto.G2C_COC_KGVG_DATA_SYNC_PUSH, FamilyPVPInfoSyncPush);
        NetMsgQueue.AddHandler((ushort)Proto.G2C_COC_KGVG_LOAD, OnFamilyPVPInfoLoadResponse);
        NetMsgQueue.AddHandler((ushort)Proto.G2C_COC_MY_MANOR_SET_MEM, OnDefenseSetResponse);
        NetMsgQueue.AddHandler((ushort)Proto.G2C_COC_KPVE_OPEN_SYNC_PUSH, OnPVEBattleOpen);
        NetMsgQueue.AddHandler((ushort)Proto.G2C_COC_KPVE_SYNC_PUSH, OnPveCheckpointDataChange);
        NetMsgQueue.AddHandler((ushort)Proto.G2C_COC_COMBAT_SCORE_REWARD, OnFamilyPVEScoreReward);
        NetMsgQueue.AddHandler((ushort)Proto.G2C_COC_MY_MANOR_LOAD, OnFamilyDomainInfoLoad);
        NetMsgQueue.AddHandler((ushort)Proto.G2C_COC_MANOR_MEM_SYNC_PUSH, OnFamilyDomainInfoChanged);
    }

    private void Update()
    {

    }
        
    /// <summary>
    /// End and calc may arrive in either order. Each method sets its own flag and opens the panel
    /// only if the other flag is already set. For example, calc arrives first and only sets its
    /// flag; end then arrives and the panel is shown.
    /// </summary>
    public void FamilyPVEBattleEndProtocolReceived()
    {
        mFamilyPVEBattleEndProtocolReceived = true;
        if(mFamilyPVEBattleCalcProtocolReceived == true)
        {
            FightManager.GetInstance().ShowFinalResultPanel();
        }
    }

    public void FamilyPVEBattleCalcProtocolReceived()
    {
        mFamilyPVEBattleCalcProtocolReceived = true;
        if(mFamilyPVEBattleEndProtocolReceived == true)
        {
            FightManager.GetInstance().ShowFinalResultPanel();
        }
    }

    /// <summary>
    /// Must run before the next PVE battle; otherwise a stale true flag would let that battle's
    /// first protocol open the result panel at once.
    /// </summary>
    public void ResetPVEProtocolReceiveState()
    {
        mFamilyPVEBattleEndProtocolReceived = false;
        mFamilyPVEBattleCalcProtocolReceived = false;
    }

    /// <summary>
    /// Same pairing as the PVE version, but it also releases the screen lock before showing the
    /// result panel.
    /// </summary>
    public void FamilyPVPBattleEndProtocolReceived()
    {
        mFamilyPVPBattleEndProtocolReceived = true;
        if(mFamilyPVPBattleCalcProtocolReceived == true)
        {
            Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
            FightManager.GetInstance().ShowFinalResultPanel();
        }
    }

    public void FamilyPVPBattleCalcProtocolReceived()
    {
        mFamilyPVPBattleCalcProtocolReceived = true;
        if(mFamilyPVPBattleEndProtocolReceived == true)
        {
            Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
            FightManager.GetInstance().ShowFinalResultPanel();
        }
    }

    /// <summary>
    /// Must run before the next PVP battle for the same reason as the PVE reset.
    /// </summary>
    public void ResetPVPProtocolReceiveState()
    {
        mFamilyPVPBattleEndProtocolReceived = false;
        mFamilyPVPBattleCalcProtocolReceived = false;
    }

    public int GetPVEAttackCheckPointID()
    {
        return mPVEAttackCheckPointID;
    }

    public void SetPVEAttackCheckPointID(int id)
    {
        mPVEAttackCheckPointID = id;
    }

    public void SetFamilyMapType(FamilyMapType type)
    {
        mMapType = type;
    }

    public FamilyMapType GetFamilyMapType()
    {
        return mMapType;
    }

    /// <summary>
    /// Removes the eight handlers registered in Start.
    /// </summary>
    public override void OnUninitSingleton()
    {
        NetMsgQueue.RemoveHandler((ushort)Proto.G2C_COC_KGVG_DATA_SYNC_PUSH, FamilyPVPInfoSyncPush);
        NetMsgQueue.RemoveHandler((ushort)Proto.G2C_COC_KGVG_LOAD, OnFamilyPVPInfoLoadResponse);
        NetMsgQueue.RemoveHandler((ushort)Proto.G2C_COC_MY_MANOR_SET_MEM, OnDefenseSetResponse);
        NetMsgQueue.RemoveHandler((ushort)Proto.G2C_COC_KPVE_OPEN_SYNC_PUSH, OnPVEBattleOpen);
        NetMsgQueue.RemoveHandler((ushort)Proto.G2C_COC_KPVE_SYNC_PUSH, OnPveCheckpointDataChange);
        NetMsgQueue.RemoveHandler((ushort)Proto.G2C_COC_COMBAT_SCORE_REWARD, OnFamilyPVEScoreReward);
        NetMsgQueue.RemoveHandler((ushort)Proto.G2C_COC_MY_MANOR_LOAD, OnFamilyDomainInfoLoad);
        NetMsgQueue.RemoveHandler((ushort)Proto.G2C_COC_MANOR_MEM_SYNC_PUSH, OnFamilyDomainInfoChanged);
    }

    /// <summary>
    /// Each optional field is applied only when its Specified flag is set, so a push carrying only
    /// the scores leaves the counts unchanged.
    /// </summary>
    void FamilyPVPInfoSyncPush(object sender, System.EventArgs pack)
    {
        msg_g2c_coc_kgvg_data_sync_push msg = new msg_g2c_coc_kgvg_data_sync_push();
        EventArgsNetPackage package = (pack as EventArgsNetPackage);
        msg = package.package.GetProtoData<msg_g2c_coc_kgvg_data_sync_push>();

        if(msg.my_coc_battle_nSpecified == true)
        {
            MyFamilyAttackCount = msg.my_coc_battle_n;
        }
        if(msg.my_coc_win_nSpecified == true)
        {
            MyFamilyWinCount = msg.my_coc_win_n;
        }
        if(msg.my_coc_point_nSpecified == true)
        {
            MyFamilyOccupyCount = msg.my_coc_point_n;
        }
        if(msg.my_coc_left_nSpecified == true)
        {
            MyFamilyRemainCount = msg.my_coc_left_n;
        }
        if(msg.tar_coc_battle_nSpecified == true)
        {
            EnemyFamilyAttackCount = msg.tar_coc_battle_n;
        }
        if(msg.tar_coc_win_nSpecified == true)
        {
            EnemyFamilyWinCount = msg.tar_coc_win_n;
        }
        if(msg.tar_coc_point_nSpecified == true)
        {
            EnemyFamilyOccupyCount = msg.tar_coc_point_n;
        }
        if(msg.tar_coc_left_nSpecified == true)
        {
            EnemyFamilyRemainCount = msg.tar_coc_left_n;
        }
        if(msg.my_coc_scoreSpecified == true)
        {
            MyFamilyScore = msg.my_coc_score;
        }
        if(msg.tar_coc_scoreSpecified == true)
        {
            EnemyFamilyScore = msg.tar_coc_score;
        }

        // Each building is merged before its event is broadcast, so listeners reading
        // GetPVPBuildingsInfo on FAMILY_PVP_POINT_PUSH see the new state.
        for(int i = 0;i < msg.point_list.Count; ++i)
        {
            UpdatePVPBuildingInfo(msg.point_list[i]);
            Messenger.Broadcast<uint>("FAMILY_PVP_POINT_PUSH", msg.point_list[i].building_id);
        }

        ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);
    }

    /// <summary>
    /// The lock is released before the result is checked, so a failed load still unlocks the
    /// screen, syncs the time and broadcasts FAMILY_PVP_INFO_LOAD_RESPONSE, while the stored fields
    /// keep their old values.
    /// </summary>
    void OnFamilyPVPInfoLoadResponse(object sender, System.EventArgs pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        msg_g2c_coc_kgvg_load msg = new msg_g2c_coc_kgvg_load();
        EventArgsNetPackage package = (pack as EventArgsNetPackage);
        msg = package.package.GetProtoData<msg_g2c_coc_kgvg_load>();

        if(msg.result == 0)
        {
            // Any positive is_sign_up counts as signed up.
            IsSignUp = (msg.is_sign_up > 0);
            FamilyFightResult = msg.fight_ret;
            LevelForRewardReceive = msg.my_coc_lv;
            RewardIsReceive = msg.is_recv;
            MyRemainAttackCount = msg.my_battle_num;
            TargetFamilyIsValid = msg.is_tar_coc_valid;
            TargetFamilyName = msg.tar_coc_name;
            TargetFamilyLevel = msg.tar_coc_lv;
            TargetFamilyFlag = msg.tar_coc_ph;
            MyFamilyScore = msg.my_coc_score;
            EnemyFamilyScore = msg.tar_coc_score;
            MyFamilyAttackCount = msg.my_coc_battle_n;
            MyFamilyWinCount = msg.my_coc_win_n;
            MyFamilyOccupyCount = msg.my_coc_point_n;
            MyFamilyRemainCount = msg.my_coc_left_n;
            EnemyFamilyAttackCount = msg.tar_coc_battle_n;
            EnemyFamilyWinCount = msg.tar_coc_win_n;
            EnemyFamilyOccupyCount = msg.tar_coc_point_n;
            EnemyFamilyRemainCount = msg.tar_coc_left_n;

            MonoSingleton<FamilyMapDataManager>.GetInstance().battle_Flag = msg.battle_flag;

            // Buildings are merged, not cleared, so a building missing from point_list keeps its
            // earlier state.
            for (int i = 0; i < msg.point_list.Count; ++i)
            {
                UpdatePVPBuildingInfo(msg.point_list[i]);
            }
        }

        ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);

        Messenger.Broadcast("FAMILY_PVP_INFO_LOAD_RESPONSE");
    }

    /// <summary>
    /// Only syncs the time and unlocks the screen; domain slots change only through
    /// OnFamilyDomainInfoChanged.
    /// </summary>
    void OnDefenseSetResponse(object sender, System.EventArgs pack)
    {
        msg_g2c_coc_my_manor_set_mem msg = new msg_g2c_coc_my_manor_set_mem();
        EventArgsNetPackage package = (pack as EventArgsNetPackage);
        msg = package.package.GetProtoData<msg_g2c_coc_my_manor_set_mem>();

        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);

        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
    }

    void OnPVEBattleOpen(object sender, System.EventArgs pack)
    {
        msg_g2c_coc_kpve_open_sync_push msg = new msg_g2c_coc_kpve_open_sync_push();
        EventArgsNetPackage package = (pack as EventArgsNetPackage);
        msg = package.package.GetProtoData<msg_g2c_coc_kpve_open_sync_push>();

        // A PVE open push clears the PVE manager's data before the time sync.
        Singleton<FamilyPveManager>.GetInstance().ResetData();

        ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);
    }

    /// <summary>
    /// The slot is updated first. The building's "pointed" column then gives a row of
    /// family_pvepointTable, whose "iocation" array must hold at least two values, and those two
    /// values are broadcast with the slot change.
    /// </summary>
    void OnFamilyDomainInfoChanged(object sender, System.EventArgs pack)
    {
        msg_g2c_coc_manor_mem_sync_push msg = new msg_g2c_coc_manor_mem_sync_push();
        EventArgsNetPackage package = (pack as EventArgsNetPackage);
        msg = package.package.GetProtoData<msg_g2c_coc_manor_mem_sync_push>();

        UpdateFamilyDomainBuildingInfo(msg.build_id, msg.pos, msg.mem_guid);

        int checkPointID = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)msg.build_id, "pointed");
        int[] position = Singleton<TableDataManager>.GetInstance().family_pvepointTable.GetIntArray(checkPointID, "iocation");

        Messenger.Broadcast<int, int, uint, uint, ulong>("FAMILY_DOMAIN_DEFENSE_CHANGE", position[0], position[1], msg.build_id, msg.pos, msg.mem_guid);

        ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);
    }

    void OnFamilyDomainInfoLoad(object sender, System.EventArgs pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        msg_g2c_coc_my_manor_load msg = new msg_g2c_coc_my_manor_load();
        EventArgsNetPackage package = (pack as EventArgsNetPackage);
        msg = package.package.GetProtoData<msg_g2c_coc_my_manor_load>();

        // The buildings are filled in before family_map loads, so the scene finds them populated;
        // a failed load neither marks the info as pulled nor changes scene.
        if(msg.result == 0)
        {
            mFamilyDomainInfoPulled = true;
            for (int i = 0; i < msg.gk_list.Count; ++i) 
            {
                UpdateFamilyDomainBuildingInfo(msg.gk_list[i]);
            }

            MonoSingleton<FamilyMapDataManager>.GetInstance().SetFamilyMapType(FamilyMapType.Family_Domain);
            Singleton<GSceneManager>.GetInstance().LoadScene("family_map");
        }

        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }

    void OnFamilyPVEScoreReward(object sender, System.EventArgs pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        msg_g2c_coc_combat_score_reward msg = new msg_g2c_coc_combat_score_reward();
        EventArgsNetPackage package = (pack as EventArgsNetPackage);
        msg = package.package.GetProtoData<msg_g2c_coc_combat_score_reward>();

        // On success, money and the reward ID are applied first. Each reward list is applied only
        // when it is non-null and non-empty. The whole message is then broadcast.
        if(msg.result == 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.family_pve_score_reward);
            Singleton<FamilyPveManager>.GetInstance().GetRewardID = msg.reward_id;
            if (msg.reward_hero != null && msg.reward_hero.Count > 0)
            {
                Singleton<ArmyHeroManager>.GetInstance().AddHero(msg.reward_hero,FirebaseAnalytics.Param.family_pve_score_reward);
            }
            if (msg.reward_item != null && msg.reward_item.Count > 0)
            {
                Singleton<ItemManager>.GetInstance().SetItemsFormServer(msg.reward_item, true);
            }
            if (msg.reward_trap_totem != null && msg.reward_trap_totem.Count > 0)
            {
                Singleton<PlayerData>.GetInstance().SetData(msg.reward_trap_totem);
            }
            if (msg.reward_treasure != null && msg.reward_treasure.Count > 0)
            {
                Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msg.reward_treasure);
            }

            Messenger.Broadcast<msg_g2c_coc_combat_score_reward>("FAMILY_PVE_SCORE_REWARD", msg);
        }

        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
    }

    void OnPveCheckpointDataChange(object sender, System.EventArgs pack)
    {
        msg_g2c_coc_kpve_sync_push msg = new msg_g2c_coc_kpve_sync_push();
        EventArgsNetPackage package = (pack as EventArgsNetPackage);
        msg = package.package.GetProtoData<msg_g2c_coc_kpve_sync_push>();

        // The score is set before the checkpoints, and FAMILY_PVE_SCORE_CHANGE is broadcast once
        // after the loop, not once per checkpoint.
        Singleton<FamilyPveManager>.GetInstance().NowScore = (int)msg.now_score;

        for(int i = 0; i < msg.gk_list.Count; ++i)
        {
            Singleton<FamilyPveManager>.GetInstance().UpdateCheckpoint(msg.gk_list[i]);

            // A point-change event is sent only for checkpoints the PVE manager maps to a
            // stronghold; the stronghold's "iocation" row must hold at least two values.
            if (Singleton<FamilyPveManager>.GetInstance().GetCheckpointAndStrongholdData().ContainsKey(msg.gk_list[i].guanka_id) == true) 
            {
                int pveStrongholdID = Singleton<FamilyPveManager>.GetInstance().GetCheckpointAndStrongholdData()[msg.gk_list[i].guanka_id];
                int[] position = Singleton<TableDataManager>.GetInstance().family_pvepointTable.GetIntArray(pveStrongholdID, "iocation");

                Messenger.Broadcast<int, int>("FAMILY_PVE_POINT_CHANGE", position[0], position[1]);
            }
        }

        Messenger.Broadcast("FAMILY_PVE_SCORE_CHANGE");

        ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);
    }

    public bool IsFamilyDomainInfoPulled()
    {
        return mFamilyDomainInfoPulled;
    }

    /// <summary>
    /// Inserts the building or replaces the whole entry; mDefensePlayers is not touched.
    /// </summary>
    public void AddFamilyDomainBuildingInfo(FamilyDomainBuilding building)
    {
        if(mFamilyDomainBuildingInfo.ContainsKey(building.BuildingID) == true)
        {
            mFamilyDomainBuildingInfo[building.BuildingID] = building;
        }
        else
        {
            mFamilyDomainBuildingInfo.Add(building.BuildingID, building);
        }
    }

    /// <summary>
    /// An existing entry gets Players set to the message's mem_guid, and a new entry also takes its
    /// type from family_buildingTable. The entry is read, changed and stored back, which is correct
    /// whether FamilyDomainBuilding is a class or a struct.
    /// </summary>
    public void UpdateFamilyDomainBuildingInfo(msg_coc_manorgk gk)
    {
        if (mFamilyDomainBuildingInfo.ContainsKey(gk.building_id) == true)
        {
            FamilyDomainBuilding temp = mFamilyDomainBuildingInfo[gk.building_id];
            temp.Players = gk.mem_guid;
            mFamilyDomainBuildingInfo[gk.building_id] = temp;
        }
        else 
        {
            FamilyDomainBuilding temp = new FamilyDomainBuilding();
            temp.BuildingID = gk.building_id;
            temp.BuildingType = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)temp.BuildingID, "building_type");
            temp.Players = gk.mem_guid;
            mFamilyDomainBuildingInfo.Add(gk.building_id, temp);
        }

        // Zero guids are empty slots and are skipped; the rest are added to the defender map,
        // where already-known players are ignored.
        for (int i = 0; i < gk.mem_guid.Count; ++i)
        {
            if (gk.mem_guid[i] == 0)
            {
                continue;
            }
            AddDefensePlayer(gk.mem_guid[i], gk.building_id);
        }
    }

    /// <summary>
    /// pos indexes Players and must be below its count, which is DomainDefenseMaxNum for entries
    /// created here. Example: slot 1 holds 1001 and a push brings guid 0, so 1001 leaves the
    /// defender map and slot 1 becomes 0.
    /// </summary>
    public void UpdateFamilyDomainBuildingInfo(uint buildingID, uint pos, ulong guid)//新人入驻或是离开
    {
        if (mFamilyDomainBuildingInfo.ContainsKey(buildingID) == true)
        {
            FamilyDomainBuilding temp = mFamilyDomainBuildingInfo[buildingID];

            if(temp.Players[(int)pos] > 0 && guid == 0)
            {
                RemoveDefensePlayer(temp.Players[(int)pos]);
            }

            if (guid > 0)
            {
                AddDefensePlayer(guid , buildingID);
            }

            temp.Players[(int)pos] = guid;
            mFamilyDomainBuildingInfo[buildingID] = temp;
        }
        else
        {
            FamilyDomainBuilding temp = new FamilyDomainBuilding();
            temp.BuildingID = buildingID;
            temp.BuildingType = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)buildingID, "building_type");

            // A new building gets DomainDefenseMaxNum empty slots first, so writing Players[pos]
            // has a list to index.
            for(int i = 0;i < DomainDefenseMaxNum; ++i)
            {
                temp.Players.Add(0);
            }

            temp.Players[(int)pos] = guid;
            mFamilyDomainBuildingInfo.Add(buildingID , temp);
            AddDefensePlayer(guid, buildingID);
        }
    }

    /// <summary>
    /// Returns the live dictionary; changes made by callers alter this manager's state.
    /// </summary>
    public Dictionary<uint, FamilyDomainBuilding> GetFamilyDomainBuildingInfo()
    {
        return mFamilyDomainBuildingInfo;
    }

    /// <summary>
    /// With the default unchecked context, a negative pos wraps in the uint cast; for example, -1
    /// becomes 4294967295.
    /// </summary>
    public void NetFamilyPVPAttack(uint buildingID, int pos)
    {
        msg_c2g_coc_kgvg_fight_begin msg = new msg_c2g_coc_kgvg_fight_begin();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msg.build_id = (int)buildingID;
        msg.pos = (uint)pos;
        NetController.Send<msg_c2g_coc_kgvg_fight_begin>((ushort)Proto.C2G_COC_KGVG_FIGHT_BEGIN, msg, isContainToken: true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    /// <summary>
    /// The response handler OnFamilyDomainInfoLoad unlocks the screen and, on success, loads the
    /// family_map scene.
    /// </summary>
    public void NetFamilyDomainInfoPull()
    {
        msg_c2g_coc_my_manor_load msg = new msg_c2g_coc_my_manor_load();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send<msg_c2g_coc_my_manor_load>((ushort)Proto.C2G_COC_MY_MANOR_LOAD, msg, isContainToken: true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    public void SetCurSelectedBuildingID(uint id , Vector3 pos)
    {
        mCurSelectedBuildingID = id;
        mHandlePanelCenterPos = pos;
    }

    public uint GetCurSelectedBuildingID()
    {
        return mCurSelectedBuildingID;
    }

    public Vector3 GetHandlePanelCenterPos()
    {
        return mHandlePanelCenterPos;
    }

    public Dictionary<ulong, uint> GetDefensePlayers()
    {
        return mDefensePlayers;
    }

    /// <summary>
    /// A player already mapped keeps the first building recorded; a later call with another
    /// building ID changes nothing.
    /// </summary>
    public void AddDefensePlayer(ulong player , uint buildingID)
    {
        if(mDefensePlayers.ContainsKey(player) == true)
        {
            return;
        }

        mDefensePlayers.Add(player , buildingID);
    }

    /// <summary>
    /// Dictionary.Remove on a missing guid just returns false, so removing an unknown player does
    /// nothing.
    /// </summary>
    public void RemoveDefensePlayer(ulong player)
    {
        mDefensePlayers.Remove(player);
    }

    public Dictionary<uint , FamilyPVPBuilding> GetPVPBuildingsInfo()
    {
        return mPVPBuildingsInfo;
    }

    /// <summary>
    /// OnFamilyPVPInfoLoadResponse releases the lock taken here and broadcasts
    /// FAMILY_PVP_INFO_LOAD_RESPONSE.
    /// </summary>
    public void NetFamilyPVPInfoLoad()
    {
        msg_c2g_coc_kgvg_load msg = new msg_c2g_coc_kgvg_load();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send<msg_c2g_coc_kgvg_load>((ushort)Proto.C2G_COC_KGVG_LOAD, msg, isContainToken: true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    /// <summary>
    /// Reads exactly three entries from building.user, so the message must carry at least three. An
    /// existing entry is updated in place and relies on DefenseUsers already holding three users,
    /// which the new-entry branch guarantees.
    /// </summary>
    public void UpdatePVPBuildingInfo(msg_coc_gvg_gk building)
    {
        if(mPVPBuildingsInfo.ContainsKey(building.building_id))
        {
            mPVPBuildingsInfo[building.building_id].IsLose = building.is_lost;
            mPVPBuildingsInfo[building.building_id].IsFighting = building.is_fighting;

            for(int i = 0; i < 3; ++i)
            {
                mPVPBuildingsInfo[building.building_id].DefenseUsers[i].Guid = building.user[i].user_guid;
                mPVPBuildingsInfo[building.building_id].DefenseUsers[i].Name = building.user[i].user_name;
                mPVPBuildingsInfo[building.building_id].DefenseUsers[i].Level = building.user[i].user_lv;
                mPVPBuildingsInfo[building.building_id].DefenseUsers[i].Head = building.user[i].user_ph;
                mPVPBuildingsInfo[building.building_id].DefenseUsers[i].CupNum = building.user[i].user_cup;
                mPVPBuildingsInfo[building.building_id].DefenseUsers[i].IsLose = building.user[i].is_lost;
            }
        }
        else
        {
            FamilyPVPBuilding temp = new FamilyPVPBuilding();
            temp.BuildingID = building.building_id;
            // The building type comes from family_buildingTable, keyed by building_id cast to int.
            temp.BuildingType = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)building.building_id, "building_type");
            temp.IsLose = building.is_lost;
            temp.IsFighting = building.is_fighting;

            for(int i = 0; i < 3; ++i)
            {
                FamilyPVPDefenseUser user = new FamilyPVPDefenseUser();
                user.Guid = building.user[i].user_guid;
                user.Name = building.user[i].user_name;
                user.Level = building.user[i].user_lv;
                user.Head = building.user[i].user_ph;
                user.CupNum = building.user[i].user_cup;
                user.IsLose = building.user[i].is_lost;
                temp.DefenseUsers.Add(user);
            }

            mPVPBuildingsInfo.Add(temp.BuildingID, temp);
        }
    }
    #endregion
}
