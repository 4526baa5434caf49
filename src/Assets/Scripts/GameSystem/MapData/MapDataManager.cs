/*
 * Holds the client's world-map state and the setup and outcome of the battle the player is
 * entering or has just finished, and turns server replies into that state. Map points arrive in
 * bulk through InitMapPointInfo or one at a time through OnMapPointPush. Both paths go through the
 * Add*Point helpers into mMapPointCollect, keyed by boss_id, and a Show*Point call later attaches
 * a spawned prefab to each entry. A battle usually starts with a NetDo* or Request* call that
 * locks the screen and sends a request; the matching handler registered in Start unlocks it, fills
 * the target's buildings, traps and totems, the attending soldiers and the commander, then loads
 * the scene chosen by SetEnterMapInfo. Result handlers copy rewards into the reward lists that the
 * result panel reads, and ClearRewardInfo empties them again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Common;
using Common.Base;
using NetProto;

public partial class MapDataManager : MonoSingleton<MapDataManager>
{

    public ActivityCanvas.ActivityView ActivityViewType = ActivityCanvas.ActivityView.NONE;
       
    /// <summary>
    /// Counts log pushes since the last SetHasNewLogFlag or SetCurNewLogCount call. OnNewLogPush
    /// adds one per successful push, and both IsHasNewLog and GetCurNewLogCount return this same
    /// value, so it works as a flag and as a count at once.
    /// </summary>
    int mHasNewLog = 0;
    /// <summary>
    /// Set from fight_back_remain_n through SetFightBackNum on every fight-back reply, before that
    /// reply's result code is checked.
    /// </summary>
    public int fight_back_buy_n;
    /// <summary>
    /// Map id given to SetEnterMapInfo; in modes that do not use the defense scene it selects the
    /// scene from mapidTable, and OnMapAttack passes it back in when it switches the mode.
    /// </summary>
    int mEnterMapID;
    /// <summary>
    /// For city:map point id
    /// For defense:0
    /// </summary>
    int mMapPointOnlyID;
    /// <summary>
    /// Current battle mode. AttackCalculateResult, OnFightResult and OnMapAttack branch on it, so
    /// it must hold the right mode before the battle's replies arrive. SetEnterMapInfo, the family
    /// setters and several begin handlers write it; the handlers write it directly.
    /// </summary>
    EnterMapModle mEnterMapModle;
    /// <summary>
    /// Scene loaded when a battle starts. SetEnterMapInfo derives it from the mode, and handlers
    /// such as OnAttackLoadStatusResponse and OnMapDetectPVE load whatever it holds at that moment.
    /// </summary>
    string mEnterSceneName;
    string mLastSceneName;

    /// <summary>
    /// PVP: refence to robot data table
    /// PVE: identify the monster army
    /// Defense:refence to defense data table;
    /// 
    /// can be error condition if there are more than one place need defense data table
    /// </summary>
    int mDefenseFightID;


    /// <summary>
    /// when PVP and defense this varible is useful
    /// but when PVE at the same time like now is main scene, this variable have result
    /// probably
    /// </summary>
    bool mPreviousSceneIsMain;

    /// <summary>
    /// Family battle targets; the SetFamily*EnterMapInfo methods store them and they are read back
    /// only through their getters near the end of the class.
    /// </summary>
    int mCheckpointIDForFamilyPVE;
    uint mTargetBuildingIDForFamilyPVP;
    int mTargetPosForFamilyPVP;

    /// <summary>
    /// Map logs keyed by log_id. AddMapLog overwrites an entry with the same id, FightResultSuccess
    /// removes the log that a won fight came from, and GetMapLogs hands out a copy of the values.
    /// </summary>
    Dictionary<int, MapLogStruct> MapLogs = new Dictionary<int, MapLogStruct>();

    /// <summary>
    /// Every known map point, keyed by boss_id. The Add*Point helpers reuse an existing entry and
    /// overwrite its type and info, so an id changes type in place and the BigMapPoint object stays
    /// the same. PointGameObject is set only once a Show*Point call spawns a prefab for the entry.
    /// </summary>
    Dictionary<int, BigMapPoint> mMapPointCollect = new Dictionary<int, BigMapPoint>();

    /// <summary>
    /// Own-base marker spawned by ShowSelfPoint; RefreshSelfPointEventIcon does nothing while this
    /// is null.
    /// </summary>
    GameObject mSelfPoint;
    /// <summary>
    /// Ids of opened clouds. InitMapPointInfo replaces this field with the message's own cloudArr
    /// list object, and AddOpenedClouds appends to whichever list it holds at that time.
    /// </summary>
    List<uint> OpenedClouds = new List<uint>();
    /// <summary>
    /// Point ids that lie under opened clouds; ShowBigMapPoint spawns only the points listed here.
    /// AddPointsInOpendCloud only appends to it, so a cloud added twice lists its points twice,
    /// which the Contains checks tolerate.
    /// </summary>
    List<int> mPointsInOpendCloud = new List<int>();

    /// <summary>
    /// Commander data shown after a fight. Result handlers set it from the message or rebuild it
    /// from the current battle commander, and ClearRewardInfo resets it to null.
    /// </summary>
    NetProto.msg_Captain mCaptain;
    /// <summary>
    /// Commander taking part in the next battle, deep-copied from begin replies or built from guide
    /// data. The begin handlers set it to null before filling it, except OnStarFightResponse, which
    /// only overwrites it.
    /// </summary>
    NetProto.msg_Captain mAttendCommanderInfo;
    int CurNewLogCount;
    //for pve attack
    List<msg_Heros> mObtainHeros = new List<msg_Heros>();
    /// <summary>
    /// Reward lists that the result panel reads through the Get* accessors. Each holds deep copies
    /// of message entries. OnKingDefenseResult, OnIntrusionDefenseResult, OnActivePvpResultRespons
    /// and OnPveActResult clear them first; the other result handlers only append.
    /// </summary>
    List<msg_RewardRes> mRewardResource = new List<msg_RewardRes>();
    List<msg_item> mRewardItemList = new List<msg_item>();
    List<msg_treasure> mRewardTreasureList = new List<msg_treasure>();
    List<msg_TrapTotem> mRewardTrapTotemList = new List<msg_TrapTotem>();

    /// <summary>
    /// Last settlement time per resource point, in server milliseconds. AddResPoint sets it when it
    /// first sees a point, and SetResPointLastSettlementTime updates it.
    /// </summary>
    Dictionary<int, ulong> mResPointsLastSettlementTime = new Dictionary<int, ulong>();
    #region for PVP need add info\

    /// <summary>
    /// Raw building list of the current target, or a snapshot of the player's own base after
    /// SetTargetPlayerNormalBuildingInfoForMainBuilding. The PVP setter keeps the message's list
    /// object here, and GetVieoBuildingInforPVP rebuilds MapBuilding objects from it.
    /// </summary>
    List<msg_PlayerBuildingInfo> buildingInfos;
    /// <summary>
    /// Raw trap and totem list paired with buildingInfos; GetVieoTrapTotemInfoPVP returns it as it
    /// is.
    /// </summary>
    List<msg_PlayerTrapTotem> trapTotemInfos;
    /// <summary>
    /// MapBuilding objects that SetTargetPlayerNormalBuildingInfoForPVP builds from the target's
    /// building list.
    /// </summary>
    List<MapBuilding> mTargetPlayerNormalBuildingList = new List<MapBuilding>();
    /// <summary>
    /// Separate building list rebuilt on each GetVieoBuildingInforPVP call from whatever
    /// buildingInfos holds.
    /// </summary>
    List<MapBuilding> mTargetPlayerVieoBuildingList = new List<MapBuilding>();

    /// <summary>
    /// 对方每个部队拥有兵营ID，对于该兵营中的 兵数量，等级，类别
    /// </summary>
    Dictionary<int, List<msg_CampHero>> mTargetPlayerBarrackInfo = new Dictionary<int, List<msg_CampHero>>();

    /// <summary>
    /// Target's pitfalls and totems as PitfallBuilding or TotemBuilding objects, chosen by the
    /// highest-bit value of each dataId.
    /// </summary>
    List<MapBuilding> mTargetPlayerPitfallTotemList = new List<MapBuilding>();

    /// <summary>
    /// Soldier count per attending hero id for the next battle. Most begin handlers clear it and
    /// keep the first entry when a hero id repeats. OnFightBackResponse and the Fale helpers use
    /// Add directly, which throws on a repeated id.
    /// </summary>
    Dictionary<int, int> mMyAttendBattleSoldiersCount = new Dictionary<int, int>();

    /// <summary>
    /// Skill data built from the attending treasures in OnAttackLoadStatusResponse; the list index
    /// is also the slot number passed to MakeSkillData.
    /// </summary>
    List<SkillTreasureData> mSkillTreasureDataList = new List<SkillTreasureData>();

    /// <summary>
    /// Change count from the last successful OnFightChangePVP reply.
    /// </summary>
    public uint pvp_chg_times;

    /// <summary>
    /// Buildings of a player viewed from the ranking, built by
    /// SetTargetPlayerBuildingInfoForRanking.
    /// </summary>
    List<MapBuilding> mRankingCheckPlayerBuildingInfo = new List<MapBuilding>();

    msg_PlayerInfo mRankingCheckPlayerBaseInfo = new msg_PlayerInfo();

    /// <summary>
    /// Opponent info stored by OnFriendAttack for the friend battle.
    /// </summary>
    msg_PlayerInfo mPlayerInfoForFriendBattle = new msg_PlayerInfo();

    msg_g2c_check_other_by_guid mEnemyBattlesStatus;
    #endregion
    /// <summary>
    /// Cloud id and map position of each boss point listed in exploreTable, keyed by boss point id.
    /// InitBossPointCloudInfo builds it after the asset download; GetBossPointID and
    /// IsPassedOfSpecifyBossPoint read it.
    /// </summary>
    Dictionary<int, BossPointPreCacheInfo> mBossPointPreCacheInfos = new Dictionary<int, BossPointPreCacheInfo>();

    #region Data For Hide Icon
    /// <summary>
    /// Boss and PVP points that were pushed while the map scene was not showing, or that were
    /// intruded recently; callers read them through the getters and clear them.
    /// </summary>
    List<msg_BossPoint> mForceAttackedBoss = new List<msg_BossPoint>();
    List<msg_PvpPoint> mForceAttackedPVP = new List<msg_PvpPoint>();
    /// <summary>
    /// Map forces keyed by force_id. InitMapPointInfo fills it with Add. AttackBossPoint and
    /// OnFightResult index it directly, and that throws for a force id that is not present.
    /// </summary>
    Dictionary<int, msg_force> mAllBigMapForce = new Dictionary<int, msg_force>();

    public ulong LastCollectTime;

    /// <summary>
    /// Registers every server reply this class handles; OnUninitSingleton removes the same
    /// handlers. OnFightBackResponse is not in this list; it unregisters itself when it runs.
    /// </summary>
    void Start()
    {
        NetMsgQueue.AddHandler((int)Message.msg_g2c_coc_combat_pve_begin, OnPveBeginAttack);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_map_res_collect, OnCollectResource);//collect resource
        NetMsgQueue.AddHandler((int)Message.msg_g2c_map_point_push, OnMapPointPush);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_map_log_push, OnNewLogPush);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_map_fight_change_pvp, OnFightChangePVP);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_map_attack, OnMapAttack);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_friend_fight_play, OnFriendAttack);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_map_fight_result, OnFightResult);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_coc_combat_pve_end, OnFamilyPVEFightResult);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_coc_kgvg_fight_end, OnFamilyPVPFightResult);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_newbie_battle, OnGuideFirstFightEnd);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_map_log_fight_back_result, OnLogFightBackResult);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_attack_calc_result, AttackCalculateResult);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_pveact_result, OnPveActResult);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_map_detect_pve, OnMapDetectPVE);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_map_get_log_reward, OnGetLogReward);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_map_check_log, OnLogCheckResponse);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_attack_load_status, OnAttackLoadStatusResponse);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_kingdefence_result, OnKingDefenseResult);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_invade_result, OnIntrusionDefenseResult);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_throne_fight, OnStarFightResponse);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_throne_result, OnActivePvpResultRespons);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_pveact_fight, OnPvefightResponse);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_coc_kgvg_fight_begin, OnFamilyPVPBetinFightResponse);
        NetMsgQueue.AddHandler((int)Message.msg_g2c_map_detect_pvp, OnMapDetectPVP);
    }

    void Update()
    {

    }

    /// <summary>
    /// Hooks the asset-bundle event so that InitBossPointCloudInfo reads exploreTable once the
    /// download completes, rather than at startup.
    /// </summary>
    protected override void OnSingletonAwake()
    {
        Messenger.AddListener("ASSETBUNDLE_DOWNLOAD_COMPLETE", OnAssetLoadComplete);
    }

    /// <summary>
    /// Stores an int inside a noisy float. The setter shifts the value left by 7 and adds a random
    /// int from 0 to 119 plus a random fraction from 0 to 0.9. The getter floors and shifts right
    /// by 7, and the noise, below 128, drops out. Example: 5 is stored as 640 plus noise, between
    /// 640 and 759.9; flooring gives 640 to 759, and shifting right by 7 returns 5.
    /// </summary>
    public int SkillValueForDefenseWaveStart
    {
        get
        {
            return Mathf.FloorToInt(SkillValueForDefenseWaveStart_Hide) >> 7;
        }
        set
        {
            SkillValueForDefenseWaveStart_Hide = (value << 7) + UnityEngine.Random.Range(0, 120) + UnityEngine.Random.Range(0f, 0.9f);
        }
    }

    /// <summary>
    /// Backing value for SkillValueForDefenseWaveStart; only the property reads and writes it.
    /// </summary>
    float SkillValueForDefenseWaveStart_Hide = 0;


    public bool CurWaveCanSkip;

    public bool isopen;//开启抵住王国防守战
    public bool isstart;//开启防守战


    public bool ishalfKingDef;
    /// <summary> 
    /// 第一波
    /// </summary>
    public bool isfristwava;//防守战
    #region 精力活动 王国合作
    public int king_num;//累计消灭数量
    public int opendiff;
    public int level_id;
    public int skill_point;
    public int magic_coin;
    public NetProto.msg_LogInfos BackOtherInfo { get; set; }
    public List<uint> magic_id;
    public List<msg_magicr> magic_info;
    public List<uint> magic_uint_info;
    #endregion
    /// <summary>
    /// Force named by die_force_id in the last fight result; it stays set until ClearDeathForce or
    /// the next such result.
    /// </summary>
    private msg_force mDeathForce;

    /// <summary>
    /// Point id of the last won ATTACK_PVP or ATTACK_PVE fight, and 0 otherwise, because
    /// OnFightResult resets it at the start of every result.
    /// </summary>
    private int mLastFightSuccessPoint = 0;

    /// <summary>
    /// Opponent info taken from the throne-fight reply in OnStarFightResponse.
    /// </summary>
    public msg_PlayerInfo ActivePvpInfo { get; set; }


    /// <summary>
    /// Undoes the registrations made in Start and OnSingletonAwake, so a torn-down singleton
    /// receives no further replies or download events.
    /// </summary>
    public override void OnUninitSingleton()
    {
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_coc_combat_pve_begin, OnPveBeginAttack);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_res_collect, OnCollectResource);//collect resource
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_point_push, OnMapPointPush);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_log_push, OnNewLogPush);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_fight_change_pvp, OnFightChangePVP);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_attack, OnMapAttack);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_friend_fight_play, OnFriendAttack);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_pveact_result, OnPveActResult);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_attack_calc_result, AttackCalculateResult);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_fight_result, OnFightResult);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_coc_combat_pve_end, OnFamilyPVEFightResult);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_coc_kgvg_fight_end, OnFamilyPVPFightResult);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_newbie_battle, OnGuideFirstFightEnd);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_log_fight_back_result, OnLogFightBackResult);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_detect_pve, OnMapDetectPVE);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_get_log_reward, OnGetLogReward);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_check_log, OnLogCheckResponse);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_attack_load_status, OnAttackLoadStatusResponse);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_kingdefence_result, OnKingDefenseResult);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_invade_result, OnIntrusionDefenseResult);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_throne_fight, OnStarFightResponse);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_throne_result, OnActivePvpResultRespons);
        Messenger.RemoveListener("ASSETBUNDLE_DOWNLOAD_COMPLETE", OnAssetLoadComplete);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_pveact_fight, OnPvefightResponse);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_coc_kgvg_fight_begin, OnFamilyPVPBetinFightResponse);
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_detect_pvp, OnMapDetectPVP);


    }

    /// <summary>
    /// These getters return the live lists, so a caller that keeps a reference sees later adds and
    /// clears.
    /// </summary>
    public List<msg_BossPoint> GetForceAttackedBoss()
    {
        return mForceAttackedBoss;
    }

    public void ClearForceAttackedBoss()
    {
        mForceAttackedBoss.Clear();
    }

    public void AddForceAttackedBoss(msg_BossPoint point)
    {
        mForceAttackedBoss.Add(point);
    }

    public List<msg_PvpPoint> GetForceAttackedPVP()
    {
        return mForceAttackedPVP;
    }

    public void ClearForceAttackedPVP()
    {
        mForceAttackedPVP.Clear();
    }

    public void AddForceAttackedPVP(msg_PvpPoint point)
    {
        mForceAttackedPVP.Add(point);
    }

    public msg_force GetDeathForce()
    {
        return mDeathForce;
    }


    public void SetDeathForce(msg_force force)
    {
        mDeathForce = force;
    }

    public void ClearDeathForce()
    {
        mDeathForce = null;
    }

    public void SetEnemyBattlesStatus(msg_g2c_check_other_by_guid msg)
    {
        mEnemyBattlesStatus = msg;
    }

    public msg_g2c_check_other_by_guid GetEnemyBattlesStatus()
    {
        return mEnemyBattlesStatus;
    }


    /// <summary>
    /// Reads the force's type from princeTable. For type 2 it returns without touching anything.
    /// For any other type it sets relation to 0 on the cached force, and indexing the dictionary
    /// throws if the force id was never loaded by InitMapPointInfo.
    /// </summary>
    public void AttackBossPoint(int forceOfBossPoint)
    {
        int type = Singleton<TableDataManager>.GetInstance().princeTable.GetInt(forceOfBossPoint, "type");
        if (type == 2)
        {
            return; //无势力的据点
        }
        mAllBigMapForce[forceOfBossPoint].relation = 0;
    }

    public Dictionary<int, msg_force> GetAllBigMapForce()
    {
        return mAllBigMapForce;
    }
    #region preload code


    void OnAssetLoadComplete()
    {
        InitBossPointCloudInfo();
    }

    /// <summary>
    /// Builds mBossPointPreCacheInfos from every cloud row in exploreTable: each boss point id
    /// listed in a cloud's bosspoint array maps to that cloud and to a position from
    /// Util.MakeBossPointPos.
    /// </summary>
    void InitBossPointCloudInfo()
    {
        List<int> cloudIDs = Singleton<TableDataManager>.GetInstance().exploreTable.GetIDList();

        for (int i = 0; i < cloudIDs.Count; i++)
        {
            int[] bossPointIDs = Singleton<TableDataManager>.GetInstance().exploreTable.GetIntArray(cloudIDs[i], "bosspoint");
            for (int j = 0; j < bossPointIDs.Length; j++)
            {
                // Negative ids are skipped. An id already cached is skipped too, so a boss point
                // listed under two clouds keeps the first cloud in table order, and a second
                // download event adds nothing.
                if (bossPointIDs[j] < 0 || mBossPointPreCacheInfos.ContainsKey(bossPointIDs[j])) continue;

                BossPointPreCacheInfo tmpInfo = new BossPointPreCacheInfo();
                tmpInfo.CloudID = cloudIDs[i];
                tmpInfo.Position = Util.MakeBossPointPos(bossPointIDs[j]);

                mBossPointPreCacheInfos.Add(bossPointIDs[j], tmpInfo);
            }
        }
    }

    #endregion
    /// <summary>
    /// Linear scan over all points; returns true at the first point of type RESOURCE.
    /// </summary>
    public bool IsHasResProducePoint()
    {
        foreach (var item in mMapPointCollect)
        {
            if (item.Value.PointType == BigMapPointType.RESOURCE) return true;
        }

        return false;
    }

    /// <summary>
    /// Checks only ACT points. It reads each one's pointtype from bosspointTable, using the
    /// dictionary key, which equals the point's boss_id, and compares it with the requested type.
    /// </summary>
    public bool HaveSpecifyActPoint(ActPointTypt type)
    {
        foreach (var item in mMapPointCollect)
        {
            if (item.Value.PointType != BigMapPointType.ACT) continue;

            ActPointTypt tmpType = (ActPointTypt)Singleton<TableDataManager>.GetInstance().bosspointTable.GetInt(item.Key, "pointtype");
            if (tmpType == type)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Despite the parameter name, compares the argument with the boss_id of each BOSS point and
    /// ignores every other point type.
    /// </summary>
    public bool HasSpecifyMapID(int mapID)
    {
        foreach (var item in mMapPointCollect)
        {
            if (item.Value.PointType != BigMapPointType.BOSS) continue;

            if ((int)item.Value.BossPointInfo.boss_id == mapID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reply to RequestPlayerFightInfo. On success it rebuilds the attending soldiers, commander
    /// and skill list, then loads the scene named in mEnterSceneName, so SetEnterMapInfo must have
    /// run before the request.
    /// </summary>
    void OnAttackLoadStatusResponse(object sender, EventArgs pk)
    {
        // Unlocks first, so the screen lock taken by RequestPlayerFightInfo is released even when
        // the result code is not 0.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        msg_g2c_attack_load_status msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_attack_load_status>();

        if ((int)msg.result == 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.attack_load);

            // The old roster and commander are dropped before refilling, so entries from an
            // earlier battle cannot leak into this one.
            mMyAttendBattleSoldiersCount.Clear();
            mAttendCommanderInfo = null;

            if (msg.fight_captain != null)
            {
                mAttendCommanderInfo = Util.DeepCopy(msg.fight_captain);
            }

            for (int i = 0; i < msg.fight_heroes.Count; i++)
            {
                // A hero id that repeats in fight_heroes keeps its first soldier count;
                // Dictionary.Add would throw on the second one.
                if (mMyAttendBattleSoldiersCount.ContainsKey((int)msg.fight_heroes[i].hero_id))
                {
                    continue;
                }
                mMyAttendBattleSoldiersCount.Add((int)msg.fight_heroes[i].hero_id, (int)msg.fight_heroes[i].soldier_num);
            }

            // The list index i becomes the skill slot. The treasure's qt selects which entry of
            // its skillid array is used; for example, qt 2 takes skillid[2].
            mSkillTreasureDataList.Clear();
            for (int i = 0; i < msg.fight_treasure.Count; i++)
            {
                SkillTreasureData skillData = null;
                TreasureData treasureData = Singleton<TreasureManager>.GetInstance().GetATreasureFromListByUType(msg.fight_treasure[i].uniqueid);
                int skillID = treasureData.skillid[msg.fight_treasure[i].qt];
                skillData = SkillManager.MakeSkillData(i, (SkillKind)treasureData.type, skillID, msg.fight_treasure[i].qt);

                // Rounds dataId down to a multiple of 100, so 40312 reads initpoint and deltapoint
                // from row 40300, and all treasures sharing those leading digits share one cost
                // row.
                skillData.SkillNeedPowerBase = Singleton<TableDataManager>.GetInstance().
                    treasureTable.GetInt(treasureData.dataId / 100 * 100, "initpoint");
                skillData.SkillNeedPowerAdd = Singleton<TableDataManager>.GetInstance().
                    treasureTable.GetInt(treasureData.dataId / 100 * 100, "deltapoint");
                mSkillTreasureDataList.Add(skillData);
            }
            // Scene loading starts only after all attending data is filled, because the battle
            // scene reads it through the getters.
            Singleton<GSceneManager>.GetInstance().LoadScene(GetEnterSceneName());
        }

        // The server clock is updated whatever the result code is.
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestampms);
    }

    /// <summary>
    /// Locks the screen and asks for the player's battle setup; OnAttackLoadStatusResponse unlocks
    /// it and loads the scene.
    /// </summary>
    public void RequestPlayerFightInfo()
    {
        msg_c2g_attack_load_status msgSttack = new msg_c2g_attack_load_status();
        msgSttack.charguid = Singleton<PlayerManager>.GetInstance().Guid;

        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetController.Send<msg_c2g_attack_load_status>((int)Message.msg_c2g_attack_load_status, msgSttack);
    }

    /// <summary>
    /// Returns a new list, so callers may change it freely; the order is the dictionary's
    /// enumeration order.
    /// </summary>
    public List<int> GetAttendBattleHeroList()
    {
        List<int> heroIDList = new List<int>(mMyAttendBattleSoldiersCount.Keys.Count);
        heroIDList.AddRange(mMyAttendBattleSoldiersCount.Keys);

        return heroIDList;
    }

    /// <summary>
    /// Returns 0 for a hero that is not in the current roster, instead of throwing.
    /// </summary>
    public int GetAttendBattleSoldiersCount(int heroID)
    {
        if (!mMyAttendBattleSoldiersCount.ContainsKey(heroID))
        {
            return 0;
        }

        return mMyAttendBattleSoldiersCount[heroID];
    }

    public List<SkillTreasureData> GetSkillTreasureDataList()
    {
        return mSkillTreasureDataList;
    }

    /// <summary>
    /// For a point with no recorded settlement this returns the current server time, so elapsed
    /// time since settlement comes out as zero.
    /// </summary>
    public ulong GetResPointLastSettlementTime(int id)
    {
        if (mResPointsLastSettlementTime.ContainsKey(id))
        {
            return mResPointsLastSettlementTime[id];
        }
        return Singleton<ServerTimer>.GetInstance().GetServerTime();
    }

    /// <summary>
    /// Inserts or overwrites; the time is in server milliseconds, the same unit AddResPoint stores.
    /// </summary>
    public void SetResPointLastSettlementTime(int id, ulong time)
    {
        if (mResPointsLastSettlementTime.ContainsKey(id))
        {
            mResPointsLastSettlementTime[id] = time;
        }
        else
        {
            mResPointsLastSettlementTime.Add(id, time);
        }
    }

    /// <summary>
    /// These reward getters return the live lists that the result handlers fill; the result panel
    /// reads them, and ClearRewardInfo empties them.
    /// </summary>
    public List<msg_TrapTotem> GetRewardTrapTotemList()
    {
        return mRewardTrapTotemList;
    }

    public List<msg_treasure> GetRewardTreasureList()
    {
        return mRewardTreasureList;
    }

    public List<msg_Heros> GetObtainHeros()
    {
        return mObtainHeros;
    }

    public List<msg_RewardRes> GetRewardResource()
    {
        return mRewardResource;
    }

    public List<msg_item> GetRewardItemList()
    {
        return mRewardItemList;
    }

    /// <summary>
    /// Appends without a duplicate check, then registers the cloud's points for ShowBigMapPoint.
    /// </summary>
    public void AddOpenedClouds(uint cloudID)
    {
        OpenedClouds.Add(cloudID);
        AddPointsInOpendCloud((int)cloudID);
    }

    /// <summary>
    /// Adds the cloud's boss points, its resource point and its activity points to
    /// mPointsInOpendCloud, reading all three from the cloud's exploreTable row.
    /// </summary>
    public void AddPointsInOpendCloud(int cloudID)
    {
        int[] bossPointIDs = Singleton<TableDataManager>.GetInstance().exploreTable.GetIntArray(cloudID, "bosspoint");

        for (int i = 0; i < bossPointIDs.Length; i++)
        {
            // Ids of 0 or below are skipped for the boss and activity arrays.
            if (bossPointIDs[i] <= 0) continue;

            mPointsInOpendCloud.Add(bossPointIDs[i]);
        }

        // The single resourcepoint value is added without the positive check the arrays get, so a
        // cloud whose value is 0 adds 0 to the list.
        mPointsInOpendCloud.Add(Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(cloudID, "resourcepoint"));

        bossPointIDs = Singleton<TableDataManager>.GetInstance().exploreTable.GetIntArray(cloudID, "activitypoint");

        for (int i = 0; i < bossPointIDs.Length; i++)
        {
            if (bossPointIDs[i] <= 0) continue;

            mPointsInOpendCloud.Add(bossPointIDs[i]);
        }
    }

    public List<uint> GetOpenedClouds()
    {
        return OpenedClouds;
    }

    public void SetEnterSceneName(string name)
    {
        mEnterSceneName = name;
    }

    /// <summary>
    /// The scene name is set by SetEnterMapInfo, SetFamilyPVPEnterMapInfo or the begin handlers;
    /// read it after one of them has run.
    /// </summary>
    public string GetEnterSceneName()
    {
        return mEnterSceneName;
    }

    public string GetLastSceneName()
    {
        return mLastSceneName;
    }

    public void SetLastSceneName(string name)
    {
        mLastSceneName = name;
    }

    public int GetDefenseFightID()
    {
        return mDefenseFightID;
    }

    /// <summary>
    /// Recorded by SetEnterMapInfo, the family setters and OnStarFightResponse.
    /// </summary>
    public bool PreviousSceneIsMain()
    {
        return mPreviousSceneIsMain;
    }

    public msg_Captain GetCaptainInfo()
    {
        return mCaptain;
    }

    /// <summary>
    /// Only for pvp target set double value
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="buildingID"></param>
    /// <param name="pos"></param>
    /// <param name="previousSceneIsMain"></param>
    public void SetFamilyPVPEnterMapInfo(EnterMapModle mode, uint buildingID,
        int pos, bool previousSceneIsMain)
    {
        mEnterMapModle = mode;
        mTargetBuildingIDForFamilyPVP = buildingID;
        mTargetPosForFamilyPVP = pos;
        mPreviousSceneIsMain = previousSceneIsMain;
        // Family PVP always fights in the defense scene, so the scene name is set here instead of
        // through SetEnterMapInfo.
        mEnterSceneName = Singleton<GlobalConfig>.GetInstance().MainBaseDefenseFigntSceneName;
    }

    //for pvp quick finish wave
    public void SetFamilyPVPEnterMapInfo(uint buildingID, int pos)
    {
        // Only the target changes; mode, scene name and the previous-scene flag keep their values.
        mTargetBuildingIDForFamilyPVP = buildingID;
        mTargetPosForFamilyPVP = pos;
    }

    //for pve only
    public void SetFamilyPVEEnterMapInfo(EnterMapModle mode, int checkPointID, bool previousSceneIsMain)
    {
        // Sets no scene name; OnPveBeginAttack loads the checkpoint's scene from
        // family_pveguankaTable itself.
        mEnterMapModle = mode;
        mCheckpointIDForFamilyPVE = checkPointID;
        mPreviousSceneIsMain = previousSceneIsMain;
    }

    public void SetEnterMapInfo(EnterMapModle TempModle)
    {
        // Changes only the mode; ids and scene name stay as they were.
        // OnFamilyPVPBetinFightResponse uses this and then loads the defense scene directly.
        mEnterMapModle = TempModle;
    }

    public void SetPveActiveOnlyId(int onlyid)
    {
        // mCurOnlyId and mCurID feed NetDoActivePveStartFight as index and level_id, and
        // OnPvefightResponse looks up the map in pveTable by mCurID.
        mCurOnlyId = onlyid;
    }

    public void SetPveActiveCurId(int curid)
    {
        mCurID = curid;
    }

    public int GetPveActiveOnlyId()
    {
        return mCurOnlyId;
    }

    public void SetAdventurePosId(int pos)
    {
        mAdventurePosId = pos;
    }

    public int GetAdventurePosId()
    {
        return mAdventurePosId;
    }

    public int GetPveActiveCurId()
    {
        return mCurID;
    }
    /// <summary>
    /// MapID for enter pveLevel
    /// </summary>
    /// <param name="mapID"></param>
    /// <param name="pointID"></param>
    /// <param name="TempModle"></param>
    public void SetEnterMapInfo(int mapID, int pointID, EnterMapModle TempModle, int defenseID = 0, bool previousSceneIsMain = false)
    {
        // pointID is what NetDoAttack later sends as boss_id, and it is also the key that
        // CurFightMapPointIsBoss and OnFightResult use.
        mMapPointOnlyID = pointID;
        mEnterMapID = mapID;
        SetEnterMapInfo(TempModle);
        mDefenseFightID = defenseID;
        mPreviousSceneIsMain = previousSceneIsMain;

        // The base's own position, or any of these modes, fights in the defense scene. Example:
        // OnFriendAttack calls this with mapID 0 and FRIENDS_BATTLE and gets the defense scene
        // without any mapidTable lookup.
        if (pointID == Singleton<GlobalConfig>.GetInstance().MainBasePositionInMap ||
            TempModle == EnterMapModle.ATTACK_PVP ||
            TempModle == EnterMapModle.FIGHT_BACK_PVP ||
            TempModle == EnterMapModle.ACTIVITY_ATTACK_PVP ||
            TempModle == EnterMapModle.DETECT_PVP ||
            TempModle == EnterMapModle.DETECT_FROM_RANK ||
            TempModle == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            TempModle == EnterMapModle.INTRUSION_KING_DEFENSE ||
            TempModle == EnterMapModle.FIGHT_VIDEO_REPLAY ||
            TempModle == EnterMapModle.FRIENDS_BATTLE ||
            TempModle == EnterMapModle.ATTACK_SELF)
        {
            mEnterSceneName = Singleton<GlobalConfig>.GetInstance().MainBaseDefenseFigntSceneName;
        }
        else
        {
            // Every other mode, such as ATTACK_PVE, takes the scene column of mapidTable for
            // mapID.
            mEnterSceneName = Singleton<TableDataManager>.GetInstance().mapidTable.GetString(mapID, "scene");
        }
    }

    public int GetEnterMapID()
    {
        return mEnterMapID;
    }

    public int GetMapPointOnlyID()
    {
        return mMapPointOnlyID;
    }

    public EnterMapModle GetEnterMapModle()
    {
        return mEnterMapModle;
    }

    /// <summary>
    /// Sets only the mode, for the guide attack; ids and scene name are left unchanged.
    /// </summary>
    public void SetmEnterMapModleForUserGuide()
    {
        mEnterMapModle = EnterMapModle.User_GuideAttack;
    }

    /// <summary>
    /// Returns a new list built from the dictionary values, so removing entries from it does not
    /// touch MapLogs.
    /// </summary>
    public List<MapLogStruct> GetMapLogs()
    {
        List<MapLogStruct> tmpMapLogs = new List<MapLogStruct>();
        tmpMapLogs.AddRange(MapLogs.Values);

        return tmpMapLogs;
    }

    /// <summary>
    /// Sends the map overview request for the current player. Unlike the battle requests further
    /// down, it takes no screen lock.
    /// </summary>
    public void GetMapPointFromServer()
    {
        msg_c2g_map_look_over msgMapOverLook = new msg_c2g_map_look_over();
        msgMapOverLook.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send<msg_c2g_map_look_over>((int)Message.msg_c2g_map_look_over, msgMapOverLook);
    }

    public void GetEventListFromServer()
    {
        msg_c2g_map_log msgOfEventList = new msg_c2g_map_log();
        msgOfEventList.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send<msg_c2g_map_log>((int)Message.msg_c2g_map_log, msgOfEventList);
    }

    public List<MapBuilding> GetTargetPlayerPitfallTotemList()
    {
        return mTargetPlayerPitfallTotemList;
    }

    public List<MapBuilding> GetTargetPlayerNormalBuildingList()
    {
        return mTargetPlayerNormalBuildingList;
    }

    public Dictionary<int, List<msg_CampHero>> GetTargetPlayerBarrackInfo()
    {
        return mTargetPlayerBarrackInfo;
    }

    /// <summary>
    /// Finds the PVP point whose boss_id matches id, replaces its info, stamps the refresh time and
    /// asks its spawned Map_PVPPoint to redraw. Only the first match is updated.
    /// </summary>
    void PVPPointChanged(int id, msg_PvpPoint pvpPoint)
    {
        foreach (var item in mMapPointCollect)
        {
            if (item.Value.PointType != BigMapPointType.PVP) continue;

            if (id != item.Value.PVPPointInfo.boss_id) continue;

            item.Value.PVPPointInfo = pvpPoint;
            // Server time is in milliseconds, so dividing by 1000 gives the seconds stored in
            // last_refresh_time; for example 1,700,000,123 ms becomes 1,700,000.
            item.Value.PVPPointInfo.last_refresh_time = (uint)(Singleton<ServerTimer>.GetInstance().GetServerTime() / 1000) ;
            Map_PVPPoint pvpPointSc = item.Value.PointGameObject.GetComponent<Map_PVPPoint>();
            if (pvpPointSc != null)
            {
                pvpPointSc.ResetPointInfo();
            }
            break;
        }
    }

    /// <summary>
    /// Handles up to five point kinds in one push, each independently. The broadcast comes before
    /// the dictionary update, so MAP_POINT_PUSH listeners see the id before mMapPointCollect
    /// changes.
    /// </summary>
    void OnMapPointPush(object Sender, EventArgs Pack)
    {
        msg_g2c_map_point_push msgMapPointPush = new msg_g2c_map_point_push();
        msgMapPointPush = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_point_push>();
        if (msgMapPointPush.BossPoint != null)
        {
            Messenger.Broadcast("MAP_POINT_PUSH", (int)msgMapPointPush.BossPoint.boss_id);
            AddBossPoint(msgMapPointPush.BossPoint);

            // On the map scene the point is spawned at once. Otherwise boss and PVP points are
            // queued in the force-attacked lists, while my, resource and activity points are only
            // stored.
            if (MonoSceneSingleton<SceneConfig>.GetInstance().type == SceneType.Map)
            {
                ShowBossPoint(mMapPointCollect[(int)msgMapPointPush.BossPoint.boss_id]);


            }
            else
            {
                AddForceAttackedBoss(msgMapPointPush.BossPoint);
            }
        }

        if (msgMapPointPush.PvpPoint != null)
        {
            Messenger.Broadcast("MAP_POINT_PUSH", (int)msgMapPointPush.PvpPoint.boss_id);
            AddPVPPoint(msgMapPointPush.PvpPoint);

            if (MonoSceneSingleton<SceneConfig>.GetInstance().type == SceneType.Map)
            {
                ShowPvpPoint(mMapPointCollect[(int)msgMapPointPush.PvpPoint.boss_id]);
            }
            else
            {
                AddForceAttackedPVP(msgMapPointPush.PvpPoint);
            }
        }

        if (msgMapPointPush.MyPoint != null)
        {
            Messenger.Broadcast("MAP_POINT_PUSH", (int)msgMapPointPush.MyPoint.boss_id);
            AddMyPoint(msgMapPointPush.MyPoint);
            if (MonoSceneSingleton<SceneConfig>.GetInstance().type == SceneType.Map)
            {
                ShowMyPoint(mMapPointCollect[(int)msgMapPointPush.MyPoint.boss_id]);
            }
        }

        if (msgMapPointPush.ResPoint != null)
        {
            Messenger.Broadcast("MAP_POINT_PUSH", (int)msgMapPointPush.ResPoint.boss_id);
            // Wrapped in a one-item list so that AddResPoint, which also takes the bulk overview
            // list, can be reused with the push's timestamp.
            List<msg_ResPoint> tmpResPointList = new List<msg_ResPoint>();
            tmpResPointList.Add(msgMapPointPush.ResPoint);
            AddResPoint(tmpResPointList, msgMapPointPush.server_timestamps);

            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Map)
            {
                ShowResPoint(mMapPointCollect[(int)msgMapPointPush.ResPoint.boss_id]);
            }
        }

        if (msgMapPointPush.ActPoint != null)
        {
            Messenger.Broadcast("MAP_POINT_PUSH", (int)msgMapPointPush.ActPoint.boss_id);
            AddActPoint(msgMapPointPush.ActPoint);
            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Map)
            {
                // The activity-open notice is broadcast only when the map scene is showing.
                Messenger.Broadcast("NOTIFY_Activity_Open");
                ShowActPoint(mMapPointCollect[(int)msgMapPointPush.ActPoint.boss_id]);
            }
        }
        // The clock is updated from the push even when every sub-field is null.
        Singleton<ServerTimer>.GetInstance().UpdateTime(msgMapPointPush.server_timestamps);
    }

    /// <summary>
    /// Stores a pushed log and bumps the new-log counter; unlike the setters below, this does not
    /// broadcast RED_LOG_CHANGE.
    /// </summary>
    void OnNewLogPush(object Sender, EventArgs Pack)
    {
        msg_g2c_map_log_push msgPVPLogPush = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_log_push>();
        if ((int)msgPVPLogPush.result == 0)
        {
            MapLogStruct newLog = new MapLogStruct();
            // With a null log, Type keeps the value MapLogStruct starts with, so AddMapLog stores
            // it only if that is NORMAL_LOG; the counter still goes up.
            if (msgPVPLogPush.log != null)
            {
                newLog.Time = msgPVPLogPush.log.event_time;
                newLog.MapLogInfo = msgPVPLogPush.log;
                newLog.Type = MapLogType.NORMAL_LOG;
            }

            AddMapLog(newLog);
            mHasNewLog++;
        }
    }

    /// <summary>
    /// Reverse lookup from map position to boss point id over the pre-cache; returns -1 when no
    /// cached point sits at pos.
    /// </summary>
    int GetBossPointID(int pos)
    {
        foreach (var item in mBossPointPreCacheInfos)
        {
            if (item.Value.Position == pos) return item.Key;
        }

        return -1;
    }

    /// <summary>
    /// Reply to NetDoChange. On success it swaps in the new PVP point and the change count; it
    /// always syncs the clock and releases the lock NetDoChange took.
    /// </summary>
    void OnFightChangePVP(object Sender, EventArgs Pack)
    {
        msg_g2c_map_fight_change_pvp msgMapPointPush = new msg_g2c_map_fight_change_pvp();
        msgMapPointPush = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_fight_change_pvp>();
        if ((int)msgMapPointPush.result == 0)
        {
            PVPPointChanged((int)msgMapPointPush.boss_id, msgMapPointPush.pvp_point);
            pvp_chg_times = msgMapPointPush.chg_times;
        }

        Singleton<ServerTimer>.GetInstance().UpdateTime(msgMapPointPush.server_timestamps);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

    }

    /// <summary>
    /// Spawns the own-base marker at MainBasePositionInMap, with id -1, and fills its name and
    /// level labels.
    /// </summary>
    public void ShowSelfPoint()
    {
        mSelfPoint = UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Map_SelfPoint"));
        if (mSelfPoint == null) return;

        Util.SetMapPointPos(mSelfPoint, -1, Singleton<GlobalConfig>.GetInstance().MainBasePositionInMap);

        // Expects the prefab to hold a PointIcon child with Name and Level children, each carrying
        // a UI Text.
        mSelfPoint.transform.FindChild("PointIcon").FindChild("Name").gameObject.GetComponent<UnityEngine.UI.Text>().text
            = Lang.GetUIString(213101);

        mSelfPoint.transform.FindChild("PointIcon").FindChild("Level").gameObject.GetComponent<UnityEngine.UI.Text>().text
            = Singleton<PlayerManager>.GetInstance().GetPlayerLevel().ToString();
    }

    public void RefreshSelfPointEventIcon()
    {
        if (mSelfPoint == null) return;

        mSelfPoint.GetComponent<Map_SelfPoint>().RefreshEventIcon();
    }

    /// <summary>
    /// Spawns a prefab for every stored point that lies under an opened cloud, by type, then adds
    /// the placeholder resource points under clouds that are still closed.
    /// </summary>
    public void ShowBigMapPoint()
    {
        foreach (var item in mMapPointCollect)
        {
            // Points outside opened clouds stay in mMapPointCollect but get no GameObject, so code
            // that reads PointGameObject must allow for null.
            if (mPointsInOpendCloud.Contains(item.Key))
            {
                switch (item.Value.PointType)
                {
                    case BigMapPointType.BOSS:
                        {
                            ShowBossPoint(item.Value);
                            break;
                        }
                    case BigMapPointType.PVP:
                        {
                            ShowPvpPoint(item.Value);
                            break;
                        }
                    case BigMapPointType.RESOURCE:
                        {
                            ShowResPoint(item.Value);
                            break;
                        }
                    case BigMapPointType.MY_POINT:
                        {
                            ShowMyPoint(item.Value);
                            break;
                        }
                    case BigMapPointType.ACT:
                        {
                            ShowActPoint(item.Value);
                            break;
                        }
                }
            }
        }

        ShowResPointUnderCloud();
    }

    /// <summary>
    /// For each unopened cloud with a positive resourcepoint, spawns a Map_ResPointUnderCloud.
    /// These placeholders are not stored in mMapPointCollect.
    /// </summary>
    void ShowResPointUnderCloud()
    {
        List<int> cloudIDs = Singleton<TableDataManager>.GetInstance().exploreTable.GetIDList();

        for (int i = 0; i < cloudIDs.Count; i++)
        {
            if (OpenedClouds.Contains((uint)cloudIDs[i])) continue;

            int resPointID = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(cloudIDs[i], "resourcepoint");

            if (resPointID <= 0)continue;

            // The placeholder message carries only boss_id; every other field stays at its
            // default.
            msg_ResPoint tmpInfo = new msg_ResPoint();

            tmpInfo.boss_id = (uint)resPointID;

            Map_ResPointUnderCloud pointObj = UnityEngine.Object.Instantiate(Util.LoadResource<Map_ResPointUnderCloud>("Prefab/Control/Map_ResPointUnderCloud"));
            pointObj.Init(tmpInfo);

            Util.SetMapPointPos(pointObj.gameObject, resPointID, 0);
        }
    }

    public void ShowBossPoint()
    {

    }

    /// <summary>
    /// The Show*Point methods each spawn their prefab, call Init with the stored point and write
    /// the object back into PointGameObject; PVPPointChanged and OnCollectResource find it there
    /// later.
    /// </summary>
    public void ShowActPoint(BigMapPoint actPoint)
    {
        Map_ActPoint obj = UnityEngine.Object.Instantiate(Util.LoadResource<Map_ActPoint>("Prefab/Control/Map_ActPoint"));
        obj.Init(actPoint);
        actPoint.PointGameObject = obj.gameObject;
    }

    public void ShowResPoint(BigMapPoint resPointStruct)
    {
        Map_ResPoint obj = UnityEngine.Object.Instantiate(Util.LoadResource<Map_ResPoint>("Prefab/Control/Map_ResPoint"));
        obj.Init(resPointStruct);
        resPointStruct.PointGameObject = obj.gameObject;
    }

    public void ShowMyPoint(BigMapPoint myPoint)
    {
        Map_MyPoint obj = UnityEngine.Object.Instantiate(Util.LoadResource<Map_MyPoint>("Prefab/Control/Map_MyPoint"));
        obj.Init(myPoint);
        myPoint.PointGameObject = obj.gameObject;
        // Of these methods only ShowMyPoint places its object here, using the point's boss_id.
        Util.SetMapPointPos(obj.gameObject, (int)myPoint.MyPoint.boss_id, 0);
    }
    public void ShowBossPoint(BigMapPoint bossPoint)
    {
        Map_BossPoint obj = UnityEngine.Object.Instantiate(Util.LoadResource<Map_BossPoint>("Prefab/Control/Map_BossPoint"));
        obj.Init(bossPoint);
        bossPoint.PointGameObject = obj.gameObject;
    }

    public void ShowPvpPoint(BigMapPoint pvpPointStruct)
    {
        Map_PVPPoint obj = UnityEngine.Object.Instantiate(Util.LoadResource<Map_PVPPoint>("Prefab/Control/Map_PVPPoint"));
        obj.Init(pvpPointStruct);
        pvpPointStruct.PointGameObject = obj.gameObject;
    }

    void ShowBoxPoint(BoxPointStruct boxPointStruct)
    {

    }

    /// <summary>
    /// Adds each of the player's own points in list order; a later entry with the same boss_id
    /// overwrites an earlier one.
    /// </summary>
    void AddMyPoints(List<msg_MyPoint> myPoints)
    {
        for (int i = 0; i < myPoints.Count; i++)
        {
            AddMyPoint(myPoints[i]);
        }
    }

    void AddMyPoint(msg_MyPoint myPoint)
    {
        // An existing entry is reused: ClearPointInfo runs, then the type and MY_POINT data are
        // set. AddPVPPoint, AddBossPoint, AddResPoint and AddActPoint follow the same pattern.
        if (mMapPointCollect.ContainsKey((int)myPoint.boss_id))
        {
            mMapPointCollect[(int)myPoint.boss_id].ClearPointInfo();
            mMapPointCollect[(int)myPoint.boss_id].PointType = BigMapPointType.MY_POINT;
            mMapPointCollect[(int)myPoint.boss_id].MyPoint = myPoint;
        }
        else
        {
            BigMapPoint tmpStruct = new BigMapPoint();
            tmpStruct.PointType = BigMapPointType.MY_POINT;
            tmpStruct.MyPoint = myPoint;
            mMapPointCollect.Add((int)myPoint.boss_id, tmpStruct);
        }
    }

    void AddPVPPoint(msg_PvpPoint fightPoint)
    {
        if (mMapPointCollect.ContainsKey((int)fightPoint.boss_id))
        {
            mMapPointCollect[(int)fightPoint.boss_id].ClearPointInfo();
            mMapPointCollect[(int)fightPoint.boss_id].PointType = BigMapPointType.PVP;
            mMapPointCollect[(int)fightPoint.boss_id].PVPPointInfo = fightPoint;
        }
        else
        {
            BigMapPoint tmpStruct = new BigMapPoint();
            tmpStruct.PointType = BigMapPointType.PVP;
            tmpStruct.PVPPointInfo = fightPoint;
            mMapPointCollect.Add((int)fightPoint.boss_id, tmpStruct);
        }
    }

    void AddBossPoint(msg_BossPoint bossPoint)
    {
        if (mMapPointCollect.ContainsKey((int)bossPoint.boss_id))
        {
            mMapPointCollect[(int)bossPoint.boss_id].ClearPointInfo();
            mMapPointCollect[(int)bossPoint.boss_id].PointType = BigMapPointType.BOSS;
            mMapPointCollect[(int)bossPoint.boss_id].BossPointInfo = bossPoint;
        }
        else
        {
            BigMapPoint tmpStruct = new BigMapPoint();
            tmpStruct.PointType = BigMapPointType.BOSS;
            tmpStruct.BossPointInfo = bossPoint;
            mMapPointCollect.Add((int)bossPoint.boss_id, tmpStruct);
        }
    }

    // server time is Millisecond
    void AddResPoint(List<msg_ResPoint> resPoints, ulong serverTime)
    {
        // resPoints may hold one pushed point or the whole overview list; serverTime is in
        // milliseconds.
        for (int i = 0; i < resPoints.Count; i++)
        {
            if (mMapPointCollect.ContainsKey((int)resPoints[i].boss_id))
            {
                mMapPointCollect[(int)resPoints[i].boss_id].ClearPointInfo();
                mMapPointCollect[(int)resPoints[i].boss_id].PointType = BigMapPointType.RESOURCE;
                mMapPointCollect[(int)resPoints[i].boss_id].ResPointInfo = resPoints[i];
            }
            else
            {
                BigMapPoint tmpStruct = new BigMapPoint();
                tmpStruct.ResPointInfo = resPoints[i];
                tmpStruct.PointType = BigMapPointType.RESOURCE;
                mMapPointCollect.Add((int)resPoints[i].boss_id, tmpStruct);

                // Only a newly seen point gets a settlement time and an upgrade timer; an existing
                // point keeps the ones it had.
                SetResPointLastSettlementTime((int)resPoints[i].boss_id, serverTime);

                // level_tm is in seconds and is scaled to milliseconds for the task. Example:
                // dataid 10305 reads requiretime from row 10306 and passes 10305 % 100 = 5 to the
                // task.
                if (resPoints[i].level_tm > 0)
                {
                    int upLevelTime = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt((int)resPoints[i].dataid + 1, "requiretime");
                    ResLevelUpTimeTask tmpCmd = new ResLevelUpTimeTask(upLevelTime, resPoints[i].level_tm * 1000ul, resPoints[i].boss_id, (int)resPoints[i].dataid % 100);

                    MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(tmpCmd);
                }
            }
        }
    }

    /// <summary>
    /// Reuses an existing entry or adds a new one, storing the point as type ACT.
    /// </summary>
    void AddActPoint(msg_ActPoint actPoint)
    {
        if (mMapPointCollect.ContainsKey((int)actPoint.boss_id))
        {
            mMapPointCollect[(int)actPoint.boss_id].ClearPointInfo();
            mMapPointCollect[(int)actPoint.boss_id].PointType = BigMapPointType.ACT;
            mMapPointCollect[(int)actPoint.boss_id].ActPoint = actPoint;
        }
        else
        {
            BigMapPoint tmpStruct = new BigMapPoint();
            tmpStruct.PointType = BigMapPointType.ACT;
            tmpStruct.ActPoint = actPoint;
            mMapPointCollect.Add((int)actPoint.boss_id, tmpStruct);
        }

    }

    /// <summary>
    /// Returns the spawned object for a point of any type, or null if the id is unknown or the
    /// point was never shown.
    /// </summary>
    public GameObject GetPvPPointGameObjectByID(int id)
    {
        if (mMapPointCollect.ContainsKey(id))
        {
            return mMapPointCollect[id].PointGameObject;
        }

        return null;
    }

    void AddActPoints(List<msg_ActPoint> actPoint)
    {
        for (int i = 0; i < actPoint.Count; i++)
        {
            AddActPoint(actPoint[i]);
        }

    }

    void RemoveActPoint(msg_ActPoint actpoint)
    {

    }

    /// <summary>
    /// Lowers a resource point's stored production without going below zero. Example: production 50
    /// with reduce 80 gives 0; with reduce 30 it gives 20. Unknown ids are ignored.
    /// </summary>
    public void ReduceResPointCurProduce(int id, uint reduceProduce)
    {
        if (!mMapPointCollect.ContainsKey(id)) return;

        if (reduceProduce > mMapPointCollect[id].ResPointInfo.production)
        {
            mMapPointCollect[id].ResPointInfo.production = 0;
        }
        else
        {
            mMapPointCollect[id].ResPointInfo.production -= reduceProduce;
        }
    }

    /// <summary>
    /// Loads the full map overview into state: forces, PVP, boss, resource, activity and own
    /// points, then the opened clouds and their point ids.
    /// </summary>
    public void InitMapPointInfo(msg_g2c_map_look_over msgMapLookOver)
    {
        for (int i = 0; i < msgMapLookOver.forceArr.Count; i++)
        {
            // Dictionary.Add throws on a force_id that is already present, so this expects an
            // empty force map.
            mAllBigMapForce.Add((int)msgMapLookOver.forceArr[i].force_id, msgMapLookOver.forceArr[i]);
        }

        for (int i = 0; i < msgMapLookOver.PvpPointArr.Count; i++)
        {
            AddPVPPoint(msgMapLookOver.PvpPointArr[i]);

            // A PVP point counts as recently attacked when intrude_tm is after 0, before the
            // current second and at most 86,400 seconds old. Example: server 90,000,000 ms is
            // 90,000 s; intrude_tm 10,000 passes, 2,000 does not.
            if (msgMapLookOver.PvpPointArr[i].intrude_tm > 0 && msgMapLookOver.PvpPointArr[i].intrude_tm < msgMapLookOver.server_timestamps / 1000
                && msgMapLookOver.server_timestamps / 1000 - msgMapLookOver.PvpPointArr[i].intrude_tm <= 24 * 3600)
            {
                AddForceAttackedPVP(msgMapLookOver.PvpPointArr[i]);
            }
        }

        for (int i = 0; i < msgMapLookOver.BossPointArr.Count; i++)
        {
            AddBossPoint(msgMapLookOver.BossPointArr[i]);

            // Same 24-hour window for boss points, except that an intrude time equal to the
            // current second also passes.
            if (msgMapLookOver.BossPointArr[i].intrude_tm > 0 && msgMapLookOver.BossPointArr[i].intrude_tm <= msgMapLookOver.server_timestamps / 1000
               && msgMapLookOver.server_timestamps / 1000 - msgMapLookOver.BossPointArr[i].intrude_tm <= 24 * 3600)
            {
                AddForceAttackedBoss(msgMapLookOver.BossPointArr[i]);
            }
        }

        AddResPoint(msgMapLookOver.ResPointArr, msgMapLookOver.server_timestamps);
        AddActPoints(msgMapLookOver.ActPointArr);
        AddMyPoints(msgMapLookOver.MyPointArr);

        // Takes the message's list object itself, so later AddOpenedClouds calls append to that
        // list.
        OpenedClouds = msgMapLookOver.cloudArr;
        //unnecessary to save this data to local

        for (int i = 0; i < msgMapLookOver.cloudArr.Count; i++)
        {
            AddPointsInOpendCloud((int)msgMapLookOver.cloudArr[i]);
        }

        Singleton<ServerTimer>.GetInstance().UpdateTime(msgMapLookOver.server_timestamps);
    }

    /// <summary>
    /// Handles the battle settlement reply. It updates money, soldiers, fight cooldown and
    /// commander, then hands off by mode: family modes notify FamilyMapDataManager, and other modes
    /// either continue the activity flow or show the result panel.
    /// </summary>
    void AttackCalculateResult(object Sender, EventArgs Pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        NetProto.msg_g2c_attack_calc_result msgAttackCalc = new NetProto.msg_g2c_attack_calc_result();
        msgAttackCalc = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_attack_calc_result>();

        // The clock is synced before anything else, whatever the result code.
        Singleton<ServerTimer>.GetInstance().UpdateTime(msgAttackCalc.server_timestampms);

        if ((int)msgAttackCalc.result == 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(msgAttackCalc.money, FirebaseAnalytics.Param.attack_calc_result);

            for (int i = 0; i < msgAttackCalc.heroes.Count; i++)
            {
                // Writes each hero's remaining soldiers back into the army data the server
                // reported.
                Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList((int)msgAttackCalc.heroes[i].hero_id).SetCurSoliderCount((int)msgAttackCalc.heroes[i].soldier_num);
            }

            // A cooldown of 0 means no change; only a nonzero value is written.
            if (msgAttackCalc.attack_cd_tm != 0)
            {
                Singleton<PlayerData>.GetInstance().SetFightCDTime((int)msgAttackCalc.attack_cd_tm);
            }

            if (msgAttackCalc.captain != null)
            {
                mCaptain = msgAttackCalc.captain;
                Singleton<CommanderHeroManager>.GetInstance().RefreshBattleCommanderInfo(msgAttackCalc.captain);
            }

            if (mEnterMapModle == EnterMapModle.FAMILY_PVP_ATTACK)
            {
                MonoSingleton<FamilyMapDataManager>.GetInstance().FamilyPVPBattleCalcProtocolReceived();
            }
            else if (mEnterMapModle == EnterMapModle.FAMILY_PVE_ATTACK)
            {
                MonoSingleton<FamilyMapDataManager>.GetInstance().FamilyPVEBattleCalcProtocolReceived();
            }
            else
            {
                // A fight still marked as playing re-locks the screen. For ACTIVITY_ATTACK_PVE it
                // sends NetActivePveResult, and OnPveActResult unlocks again. The other two listed
                // modes take no action here.
                if ((int)MonoSceneSingleton<FightManager>.GetInstance().GetFightResult() == (int)FightResult.Fight_Playing)
                {
                    Singleton<LockCanvasManager>.GetInstance().LockScreen();
                    if (GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_ATTACK)
                    {
                    }
                    else if (GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR)
                    {
                    }
                    else if (GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE)
                    {
                        NetActivePveResult();
                    }
                }
                else
                {
                    // If the fight already ended, the result panel is shown straight away.
                    MonoSceneSingleton<FightManager>.GetInstance().ShowFinalResultPanel();
                }
            }
        }
        else
        {
            // On a failure code the family modes are still notified and others still get the
            // result panel, so the battle flow can finish either way.
            if (mEnterMapModle == EnterMapModle.FAMILY_PVP_ATTACK)
            {
                MonoSingleton<FamilyMapDataManager>.GetInstance().FamilyPVPBattleCalcProtocolReceived();
            }
            else if (mEnterMapModle == EnterMapModle.FAMILY_PVE_ATTACK)
            {
                MonoSingleton<FamilyMapDataManager>.GetInstance().FamilyPVEBattleCalcProtocolReceived();
            }
            else
            {
                MonoSceneSingleton<FightManager>.GetInstance().ShowFinalResultPanel();
            }
        }
    }

    /// <summary>
    /// King-defense result. It clears the four reward lists, copies items, resources and treasures
    /// on success, and always broadcasts SHOW_KING_SETELEMENT so the settlement view opens even on
    /// failure.
    /// </summary>
    void OnKingDefenseResult(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        mRewardItemList.Clear();
        mRewardResource.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();
        msg_g2c_kingdefence_result msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_kingdefence_result>();

        if ((int)msg.result == 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.kingdefence_result);

            for (int i = 0; i < msg.item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy(msg.item[i]));
                // Each item is counted into the inventory right away, and a deep copy is kept for
                // the reward display.
                Singleton<ItemManager>.GetInstance().GetSpecialItem(msg.item[i].itemid).AddItemCount((int)msg.item[i].count);
            }

            for (int i = 0; i < msg.reward_res.Count; i++)
            {
                mRewardResource.Add(Util.DeepCopy(msg.reward_res[i]));
            }

            for (int i = 0; i < msg.trea.Count; i++)
            {
                mRewardTreasureList.Add(Util.DeepCopy(msg.trea[i]));
            }

            // Hands the copied treasure list to TreasureManager, so it receives the same objects
            // the reward list holds.
            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(mRewardTreasureList, "防守战获得");
        }
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestampms);
        Messenger.Broadcast("SHOW_KING_SETELEMENT");
    }
    void OnIntrusionDefenseResult(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        mRewardItemList.Clear();
        mRewardResource.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();
        msg_g2c_invade_result msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_invade_result>();

        if ((int)msg.result == 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.invade_result);

            for (int i = 0; i < msg.item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy(msg.item[i]));
                Singleton<ItemManager>.GetInstance().GetSpecialItem(msg.item[i].itemid).AddItemCount((int)msg.item[i].count);
            }
            // Only the first reward_res entry is kept; any further entries are ignored.
            if (msg.reward_res.Count > 0)
            {
                mRewardResource.Add(Util.DeepCopy(msg.reward_res[0]));
            }
        }
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestampms);
        Messenger.Broadcast("SHOW_KING_SETELEMENT");
    }



    /// <summary>
    /// Throne PVP result. It clears the four reward lists but not mObtainHeros, which keeps growing
    /// until ClearRewardInfo runs.
    /// </summary>
    void OnActivePvpResultRespons(object Sender, EventArgs Pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        mRewardItemList.Clear();
        mRewardResource.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();

        msg_g2c_throne_result msgResult = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_throne_result>();

        if ((int)msgResult.result == 0)
        {

            // The PVP cooldown is set from battle_cd before the rewards are copied.
            Singleton<PvpGroupManager>.GetInstance().SetPvpCDTime((int)msgResult.battle_cd);

            //添加 活动积分资源
            msg_RewardRes panMaoJiFenRes = new msg_RewardRes();
            // The score gain is shown as a synthetic resource of res_type 10 placed first in
            // mRewardResource, ahead of the server's own resources.
            panMaoJiFenRes.res_type = 10;
            panMaoJiFenRes.res_num = msgResult.add_score;
            mRewardResource.Add(Util.DeepCopy(panMaoJiFenRes));

            int i;
            for (i = 0; i < msgResult.reward_res.Count; i++)
            {
                mRewardResource.Add(Util.DeepCopy(msgResult.reward_res[i]));
            }

            for (i = 0; i < msgResult.reward_item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy(msgResult.reward_item[i]));
                Singleton<ItemManager>.GetInstance().GetSpecialItem(msgResult.reward_item[i].itemid).AddItemCount((int)msgResult.reward_item[i].count);
            }

            Singleton<ArmyHeroManager>.GetInstance().AddHero(msgResult.reward_hero, null);
            for (i = 0; i < msgResult.reward_hero.Count; i++)
            {
                mObtainHeros.Add(msgResult.reward_hero[i]);
            }

            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msgResult.reward_trea, "战斗结束");
            for (i = 0; i < msgResult.reward_trea.Count; i++)
            {
                mRewardTreasureList.Add(Util.DeepCopy(msgResult.reward_trea[i]));
            }

            Singleton<PlayerData>.GetInstance().SetData(msgResult.reward_trap, "战斗结束");
            for (i = 0; i < msgResult.reward_trap.Count; i++)
            {
                mRewardTrapTotemList.Add(Util.DeepCopy(msgResult.reward_trap[i]));
            }

            Singleton<PvpGroupManager>.GetInstance().SetRankData(msgResult.user_data);

            // When a battle commander exists, mCaptain is rebuilt from its current exp and id with
            // state 1, since the reply carries no captain.
            if (Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander() != null)
            {
                msg_Captain tmpCaptain = new msg_Captain();
                tmpCaptain.exp = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().curExp;
                tmpCaptain.dataid = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().heroID;
                tmpCaptain.state = 1;
                mCaptain = tmpCaptain;
            }
        }

        MonoSceneSingleton<FightManager>.GetInstance().ShowFinalResultPanel();
        Singleton<ServerTimer>.GetInstance().UpdateTime(msgResult.server_timestampms);
    }

    /// <summary>
    /// PVE activity result, the reply to NetActivePveResult. It unlocks, clears the four reward
    /// lists, applies money, remaining attempts, heroes, items, treasures, resources and traps,
    /// then shows the result panel.
    /// </summary>
    void OnPveActResult(object Sender, EventArgs Pack)
    {

        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        mRewardItemList.Clear();
        mRewardResource.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();
        NetProto.msg_g2c_pveact_result msgResult = new NetProto.msg_g2c_pveact_result();
        msgResult = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_pveact_result>();

        if ((int)msgResult.result == 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(msgResult.money, FirebaseAnalytics.Param.attack_calc_result);
            // The remaining attempts come from the server and overwrite the local count.
            Singleton<PveActivityManager>.GetInstance().SetAttNum((int)msgResult.remain_times);

            Singleton<ArmyHeroManager>.GetInstance().AddHero(msgResult.hero, FirebaseAnalytics.Param.attack_calc_result);
            for (int i = 0; i < msgResult.hero.Count; i++)
            {
                mObtainHeros.Add(msgResult.hero[i]);
            }

            for (int i = 0; i < msgResult.item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy(msgResult.item[i]));
                Singleton<ItemManager>.GetInstance().GetSpecialItem(msgResult.item[i].itemid).AddItemCount((int)msgResult.item[i].count);
            }

            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msgResult.treasure, "PVE活动结束");

            for (int i = 0; i < msgResult.treasure.Count; i++)
            {
                mRewardTreasureList.Add(Util.DeepCopy(msgResult.treasure[i]));
            }

            for (int i = 0; i < msgResult.reward_res.Count; i++)
            {
                mRewardResource.Add(Util.DeepCopy(msgResult.reward_res[i]));
            }

            Singleton<PlayerData>.GetInstance().SetData(msgResult.trap, "PVE活动结束");

            for (int i = 0; i < msgResult.trap.Count; i++)
            {
                mRewardTrapTotemList.Add(Util.DeepCopy(msgResult.trap[i]));
            }

            // Caches the pre-battle hero state reported by the server for the result view.
            Singleton<ArmyHeroManager>.GetInstance().SetCacheBattleBeforeDic(msgResult.fight_heroes);
        }

        MonoSceneSingleton<FightManager>.GetInstance().ShowFinalResultPanel();
        Singleton<ServerTimer>.GetInstance().UpdateTime(msgResult.server_timestampms);
    }

    /// <summary>
    /// Empties every reward list, mObtainHeros included, and drops mCaptain. The result handlers
    /// that do not clear first rely on this running between battles.
    /// </summary>
    public void ClearRewardInfo()
    {
        mCaptain = null;
        mObtainHeros.Clear();
        mRewardItemList.Clear();
        mRewardResource.Clear();
        mRewardTreasureList.Clear();
        mRewardTrapTotemList.Clear();
    }

    /// <summary>
    /// Guide battle end. It appends rewards on success without clearing first, then applies money,
    /// unlocks and returns to the main scene whatever the result.
    /// </summary>
    void OnGuideFirstFightEnd(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_newbie_battle msgGuideFightEnd = new NetProto.msg_g2c_newbie_battle();
        msgGuideFightEnd = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_newbie_battle>();

        if ((int)msgGuideFightEnd.result == 0)
        {
            for (int i = 0; i < msgGuideFightEnd.reward_res.Count; i++)
            {
                mRewardResource.Add(Util.DeepCopy(msgGuideFightEnd.reward_res[i]));
            }

            for (int i = 0; i < msgGuideFightEnd.reward_item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy(msgGuideFightEnd.reward_item[i]));
                Singleton<ItemManager>.GetInstance().GetSpecialItem(msgGuideFightEnd.reward_item[i].itemid).AddItemCount((int)msgGuideFightEnd.reward_item[i].count);
            }

            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msgGuideFightEnd.reward_treasure, "战斗结束");

            for (int i = 0; i < msgGuideFightEnd.reward_treasure.Count; i++)
            {
                mRewardTreasureList.Add(Util.DeepCopy(msgGuideFightEnd.reward_treasure[i]));
            }

            Singleton<PlayerData>.GetInstance().SetData(msgGuideFightEnd.reward_trap_totem, "战斗结束");

            for (int i = 0; i < msgGuideFightEnd.reward_trap_totem.Count; i++)
            {
                mRewardTrapTotemList.Add(Util.DeepCopy(msgGuideFightEnd.reward_trap_totem[i]));
            }
        }

        // Money is set even when the result code is not 0.
        Singleton<PlayerManager>.GetInstance().SetMoney(msgGuideFightEnd.money, FirebaseAnalytics.Param.family_pve_fight_result);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        Singleton<ServerTimer>.GetInstance().UpdateTime(msgGuideFightEnd.server_timestamps);
        Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
    }

    /// <summary>
    /// Family PVP end. battle_result gates the rewards, while result gates money. battle_Flag is
    /// set under either code, so it is written twice when both are 0.
    /// </summary>
    void OnFamilyPVPFightResult(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_coc_kgvg_fight_end msgFamilyPVPFightEnd = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_coc_kgvg_fight_end>();

        if ((int)msgFamilyPVPFightEnd.battle_result == 0)
        {
            for (int i = 0; i < msgFamilyPVPFightEnd.reward_res.Count; i++)
            {
                mRewardResource.Add(Util.DeepCopy(msgFamilyPVPFightEnd.reward_res[i]));
            }

            for (int i = 0; i < msgFamilyPVPFightEnd.reward_item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy(msgFamilyPVPFightEnd.reward_item[i]));
                Singleton<ItemManager>.GetInstance().GetSpecialItem(msgFamilyPVPFightEnd.reward_item[i].itemid).AddItemCount((int)msgFamilyPVPFightEnd.reward_item[i].count);
            }

            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msgFamilyPVPFightEnd.reward_treasure, "战斗结束");

            for (int i = 0; i < msgFamilyPVPFightEnd.reward_treasure.Count; i++)
            {
                mRewardTreasureList.Add(Util.DeepCopy(msgFamilyPVPFightEnd.reward_treasure[i]));
            }

            Singleton<PlayerData>.GetInstance().SetData(msgFamilyPVPFightEnd.reward_trap_totem, "战斗结束");

            for (int i = 0; i < msgFamilyPVPFightEnd.reward_trap_totem.Count; i++)
            {
                mRewardTrapTotemList.Add(Util.DeepCopy(msgFamilyPVPFightEnd.reward_trap_totem[i]));
            }

            Singleton<ArmyHeroManager>.GetInstance().SetCacheBattleBeforeDic(msgFamilyPVPFightEnd.fight_heroes);
            MonoSingleton<FamilyMapDataManager>.GetInstance().battle_Flag = msgFamilyPVPFightEnd.battle_flag;
        }

        if ((int)msgFamilyPVPFightEnd.result == 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(msgFamilyPVPFightEnd.money, FirebaseAnalytics.Param.family_pve_fight_result);
            MonoSingleton<FamilyMapDataManager>.GetInstance().battle_Flag = msgFamilyPVPFightEnd.battle_flag;
        }

        Singleton<ServerTimer>.GetInstance().UpdateTime(msgFamilyPVPFightEnd.server_timestampms);

        // Notified last, after rewards and clock are in place.
        MonoSingleton<FamilyMapDataManager>.GetInstance().FamilyPVPBattleEndProtocolReceived();
    }

    void OnFamilyPVEFightResult(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_coc_combat_pve_end msgPVEFightEnd = new NetProto.msg_g2c_coc_combat_pve_end();

        msgPVEFightEnd = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_coc_combat_pve_end>();

        // Resets MyBattleNum to 0 only on battle_result 0, alongside the rewards and money.
        if ((int)msgPVEFightEnd.battle_result == 0)
        {
            Singleton<FamilyPveManager>.GetInstance().MyBattleNum = 0;
            Singleton<FamilyPveManager>.GetInstance().battle_Flag = msgPVEFightEnd.battle_flag;

            for (int i = 0; i < msgPVEFightEnd.reward_res.Count; i++)
            {
                mRewardResource.Add(Util.DeepCopy(msgPVEFightEnd.reward_res[i]));
            }

            for (int i = 0; i < msgPVEFightEnd.reward_item.Count; i++)
            {
                mRewardItemList.Add(Util.DeepCopy(msgPVEFightEnd.reward_item[i]));
                Singleton<ItemManager>.GetInstance().GetSpecialItem(msgPVEFightEnd.reward_item[i].itemid).AddItemCount((int)msgPVEFightEnd.reward_item[i].count);
            }

            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msgPVEFightEnd.reward_treasure, "战斗结束");

            for (int i = 0; i < msgPVEFightEnd.reward_treasure.Count; i++)
            {
                mRewardTreasureList.Add(Util.DeepCopy(msgPVEFightEnd.reward_treasure[i]));
            }

            Singleton<PlayerData>.GetInstance().SetData(msgPVEFightEnd.reward_trap_totem, "战斗结束");

            for (int i = 0; i < msgPVEFightEnd.reward_trap_totem.Count; i++)
            {
                mRewardTrapTotemList.Add(Util.DeepCopy(msgPVEFightEnd.reward_trap_totem[i]));
            }

            Singleton<PlayerManager>.GetInstance().SetMoney(msgPVEFightEnd.money, FirebaseAnalytics.Param.family_pve_fight_result);
            Singleton<ArmyHeroManager>.GetInstance().SetCacheBattleBeforeDic(msgPVEFightEnd.fight_heroes);
        }

        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        Singleton<ServerTimer>.GetInstance().UpdateTime(msgPVEFightEnd.server_timestampms);

        // The family manager is notified whatever the codes were, after the lock is released.
        MonoSingleton<FamilyMapDataManager>.GetInstance().FamilyPVEBattleEndProtocolReceived();
    }

    /// <summary>
    /// Map fight result for attacks, fight-backs and similar modes. It records the won point,
    /// rewards, soldiers, money and commander, then shows the result panel and releases the lock.
    /// </summary>
    void OnFightResult(object Sender, EventArgs Pack)
    {
        // Reset first, so a loss or an error leaves 0 and only a won ATTACK_PVP or ATTACK_PVE sets
        // a point id.
        mLastFightSuccessPoint = 0;

        NetProto.msg_g2c_map_fight_result msgFightEnd = new NetProto.msg_g2c_map_fight_result();
        msgFightEnd = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_fight_result>();
        if ((int)msgFightEnd.result == 0)
        {
            // die_force_id 0 means no force died; a positive id must exist in mAllBigMapForce.
            if (msgFightEnd.die_force_id > 0)
            {
                mDeathForce = mAllBigMapForce[(int)msgFightEnd.die_force_id];
            }

            if ((int)msgFightEnd.battle_result == 0)//success
            {
                if (mEnterMapModle == EnterMapModle.ATTACK_PVP || mEnterMapModle == EnterMapModle.ATTACK_PVE)
                {
                    mLastFightSuccessPoint = mMapPointOnlyID;
                }

                // Removes the log this fight came from before the rewards are recorded.
                FightResultSuccess(msgFightEnd);
                for (int i = 0; i < msgFightEnd.reward_item.Count; i++)
                {
                    mRewardItemList.Add(Util.DeepCopy(msgFightEnd.reward_item[i]));
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(msgFightEnd.reward_item[i].itemid).AddItemCount((int)msgFightEnd.reward_item[i].count);
                }

                for (int i = 0; i < msgFightEnd.reward_res.Count; i++)
                {
                    mRewardResource.Add(Util.DeepCopy(msgFightEnd.reward_res[i]));
                }

                Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msgFightEnd.reward_treasure, "战斗结束");
                for (int i = 0; i < msgFightEnd.reward_treasure.Count; i++)
                {
                    mRewardTreasureList.Add(Util.DeepCopy(msgFightEnd.reward_treasure[i]));
                }

                Singleton<PlayerData>.GetInstance().SetData(msgFightEnd.reward_trap_totem, "战斗结束");


                for (int i = 0; i < msgFightEnd.reward_trap_totem.Count; i++)
                {
                    mRewardTrapTotemList.Add(Util.DeepCopy(msgFightEnd.reward_trap_totem[i]));
                }
            }
            else if (msgFightEnd.battle_result == NetProto.msg_g2c_map_fight_result.battle_status.battle_fail)
            {
                FightResultfaild((int)msgFightEnd.boss_id);

            }

            // Soldiers, money, cap, commander and cooldown are applied for a fail as well as a
            // win, as long as result is 0.
            Singleton<ArmyHeroManager>.GetInstance().SetCacheBattleBeforeDic(msgFightEnd.hero);
            Singleton<PlayerManager>.GetInstance().SetMoney(msgFightEnd.money, FirebaseAnalytics.Param.map_fight_result);
            Singleton<PlayerManager>.GetInstance().SetMoneyMax(msgFightEnd.money_bound);

            if (msgFightEnd.captain != null)
            {
                Singleton<CommanderHeroManager>.GetInstance().RefreshBattleCommanderInfo(msgFightEnd.captain);
            }

            if (msgFightEnd.attack_cd_tm != 0)
            {
                Singleton<PlayerData>.GetInstance().SetFightCDTime((int)msgFightEnd.attack_cd_tm);
            }
        }

        // mCaptain comes from the message when present. Otherwise, in guide data mode, it is built
        // from the current battle commander with exp and recover time 0 and state 1; failing both
        // it keeps its previous value.
        if (msgFightEnd.captain != null)
        {
            mCaptain = msgFightEnd.captain;
        }
        else if (Singleton<CommanderHeroManager>.GetInstance().ifGuideFaleData)
        {
            mCaptain = new NetProto.msg_Captain();
            mCaptain.exp = 0;
            mCaptain.recover_tm = 0;
            mCaptain.skill_step = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().curSkill;
            mCaptain.dataid = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().heroID;
            mCaptain.state = 1;
        }

        MonoSceneSingleton<FightManager>.GetInstance().ShowFinalResultPanel();
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        Singleton<ServerTimer>.GetInstance().UpdateTime(msgFightEnd.server_timestamps);
    }

    /// <summary>
    /// Fight-back result. It follows OnFightResult except that no log is removed and soldiers are
    /// written back per hero, skipping heroes not found locally.
    /// </summary>
    void OnLogFightBackResult(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_map_log_fight_back_result msgLogFightBackEnd = new NetProto.msg_g2c_map_log_fight_back_result();
        msgLogFightBackEnd = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_log_fight_back_result>();
        if ((int)msgLogFightBackEnd.result == 0)
        {
            if ((int)msgLogFightBackEnd.battle_result == 0)//success
            {
                for (int i = 0; i < msgLogFightBackEnd.reward_item.Count; i++)
                {
                    mRewardItemList.Add(Util.DeepCopy(msgLogFightBackEnd.reward_item[i]));
                    Singleton<ItemManager>.GetInstance().GetSpecialItem(msgLogFightBackEnd.reward_item[i].itemid).AddItemCount((int)msgLogFightBackEnd.reward_item[i].count);
                }

                for (int i = 0; i < msgLogFightBackEnd.reward_res.Count; i++)
                {
                    mRewardResource.Add(Util.DeepCopy(msgLogFightBackEnd.reward_res[i]));
                }

                Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msgLogFightBackEnd.reward_treasure, "战斗结束");
                for (int i = 0; i < msgLogFightBackEnd.reward_treasure.Count; i++)
                {
                    mRewardTreasureList.Add(Util.DeepCopy(msgLogFightBackEnd.reward_treasure[i]));
                }

                Singleton<PlayerData>.GetInstance().SetData(msgLogFightBackEnd.reward_trap_totem, "战斗结束");


                for (int i = 0; i < msgLogFightBackEnd.reward_trap_totem.Count; i++)
                {
                    mRewardTrapTotemList.Add(Util.DeepCopy(msgLogFightBackEnd.reward_trap_totem[i]));
                }
            }

            // Heroes missing from the army list are skipped instead of throwing.
            for (int i = 0; i < msgLogFightBackEnd.hero.Count; i++)
            {
                ArmyHeroData tmpData = Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList((int)msgLogFightBackEnd.hero[i].hero_id);
                if (tmpData != null)
                {
                    tmpData.SetCurSoliderCount((int)msgLogFightBackEnd.hero[i].soldier_num);
                }
            }

            Singleton<PlayerManager>.GetInstance().SetMoney(msgLogFightBackEnd.money, FirebaseAnalytics.Param.map_log_fight_back_result);
            Singleton<PlayerManager>.GetInstance().SetMoneyMax(msgLogFightBackEnd.money_bound);

            if (msgLogFightBackEnd.captain != null)
            {
                Singleton<CommanderHeroManager>.GetInstance().RefreshBattleCommanderInfo(msgLogFightBackEnd.captain);
            }

            if (msgLogFightBackEnd.attack_cd_tm != 0)
            {
                Singleton<PlayerData>.GetInstance().SetFightCDTime((int)msgLogFightBackEnd.attack_cd_tm);
            }
        }

        // Same commander fallback as in OnFightResult, including the guide data case.
        if (msgLogFightBackEnd.captain != null)
        {
            mCaptain = msgLogFightBackEnd.captain;
        }
        else if (Singleton<CommanderHeroManager>.GetInstance().ifGuideFaleData)
        {
            mCaptain = new NetProto.msg_Captain();
            mCaptain.exp = 0;
            mCaptain.recover_tm = 0;
            mCaptain.skill_step = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().curSkill;
            mCaptain.dataid = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().heroID;
            mCaptain.state = 1;
        }

        MonoSceneSingleton<FightManager>.GetInstance().ShowFinalResultPanel();
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        Singleton<ServerTimer>.GetInstance().UpdateTime(msgLogFightBackEnd.server_timestamps);
    }

    /// <summary>
    /// Activity PVE level id, index and adventure position, set through the accessors above.
    /// </summary>
    int mCurID = 0;
    int mCurOnlyId = 0;
    int mAdventurePosId = 0;

    int mAdventureMaopId = 0;

    /// <summary>
    /// Drains the fight command recorder into a msg_FightVideoInfo, adds talent ids of unplaced
    /// heroes, hands that video to FightManager and sends the PVE result request carrying only the
    /// player guid.
    /// </summary>
    void NetActivePveResult()
    {
        NetProto.msg_c2g_pveact_result msgresult = new NetProto.msg_c2g_pveact_result();

        Queue<FightCommand> tempcommands = Singleton<FightCommandRecorder>.GetInstance().GetCommands();

        NetProto.msg_FightVideoInfo tempfightvideo = new NetProto.msg_FightVideoInfo();//日志

        // Dequeue empties the recorder, so a second call in the same fight finds no commands.
        // Command types not listed in the switch are dropped.
        while (tempcommands.Count > 0)
        {
            FightCommand tempcmd = tempcommands.Dequeue();
            switch (tempcmd.Type)
            {
                case FightCommandType.BUILDING_DEATH:
                    {
                        tempfightvideo.FightBuildingDeathArr.Add(((FightCommandBuildingDeath)tempcmd).BuildingDeathCommand);
                        break;
                    }
                case FightCommandType.MOVE_ARMY:
                    {
                        tempfightvideo.FightArmyMoveArr.Add(((FightCommandArmyMove)tempcmd).MoveArmyCommand);
                        break;
                    }
                case FightCommandType.PAWN_DEATH:
                    {
                        tempfightvideo.FightPawnDeathArr.Add(((FightCommandPawnDeath)tempcmd).PawnDeathCommand);
                        break;
                    }
                case FightCommandType.PLACE_ARMY:
                    {
                        tempfightvideo.FightArmyArr.Add(((FightCommandPlaceArmy)tempcmd).PlaceArmyCommond);
                        break;
                    }
                case FightCommandType.USE_SKILL:
                    {
                        tempfightvideo.FightUseSkillsArr.Add(((FightCommandUseSkill)tempcmd).UseSkillCommand);
                        break;
                    }
                case FightCommandType.LOCK_BUILDING_TARGET:
                    {
                        tempfightvideo.FightLockBuildingArr.Add(((FightCommandLockBuildingTarget)tempcmd).LockBuildingTargetCommand);
                        break;
                    }
                case FightCommandType.LOCK_HERO_TARGET:
                    {
                        tempfightvideo.FightLockHeroArr.Add(((FightCommandLockHeroTarget)tempcmd).LockHeroTargetCommand);
                        break;
                    }
                case FightCommandType.LOCK_SOLDIER_TARGET:
                    {
                        tempfightvideo.FightLockSoldier.Add(((FightCommandLockSoldierTarget)tempcmd).LockSoldierTargetCommand);
                        break;
                    }
            }
        }

        // 这里是查找还有多少个英雄可以被上阵的，把那些可用的英雄的talent添加进talentList里
        for (int i = 0; i < MonoSceneSingleton<FightManager>.GetInstance().GetArmyDatas().Count; ++i)
        {
            // Heroes already placed, and heroes whose talentID is 0 or below, add nothing to
            // talentList.
            if (MonoSceneSingleton<FightManager>.GetInstance().GetArmyDatas()[i].isHavePlaced)
                continue;
            if (MonoSceneSingleton<FightManager>.GetInstance().GetArmyDatas()[i].hero.talentID <= 0)
                continue;
            else
            {
                tempfightvideo.talentList.Add(MonoSceneSingleton<FightManager>.GetInstance().GetArmyDatas()[i].hero.talentID);
            }
        }

        // The video goes to FightManager; the outgoing request does not carry it.
        MonoSceneSingleton<FightManager>.GetInstance().SetPveVideoInfo(tempfightvideo);


        msgresult.guid = Singleton<PlayerManager>.GetInstance().Guid;

        NetController.Send<NetProto.msg_c2g_pveact_result>((int)Message.msg_c2g_pveact_result, msgresult);
    }


    void FightResultfaild(int id)
    {

    }

    /// <summary>
    /// Removes the log named by pvp_log_id, if present, so a won fight-back no longer appears in
    /// GetMapLogs.
    /// </summary>
    void FightResultSuccess(NetProto.msg_g2c_map_fight_result fightResult)
    {
        if (MapLogs.ContainsKey((int)fightResult.pvp_log_id))
        {
            MapLogs.Remove((int)fightResult.pvp_log_id);
        }
    }

    /// <summary>
    /// Reply to NetDoDetectPVE. It syncs the clock, unlocks and loads mEnterSceneName without
    /// checking the result code.
    /// </summary>
    void OnMapDetectPVE(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_map_detect_pve msgDetectPVE = new NetProto.msg_g2c_map_detect_pve();
        msgDetectPVE = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_detect_pve>();

        Singleton<ServerTimer>.GetInstance().UpdateTime(msgDetectPVE.server_timestamps);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        Singleton<GSceneManager>.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_fight_spy");
    }

    /// <summary>
    /// Keeps the raw list for replays and rebuilds the pitfall and totem objects. An entry whose
    /// dataId gives highest-bit 1 becomes a PitfallBuilding, 2 a TotemBuilding; any other value is
    /// skipped.
    /// </summary>
    public void SetTargetPlayerOitfallTotemInfoForPVP(List<msg_PlayerTrapTotem> PitfallTotem)
    {
        trapTotemInfos = PitfallTotem;

        mTargetPlayerPitfallTotemList.Clear();
        for (int i = 0; i < PitfallTotem.Count; i++)
        {
            if (Util.GetHighestBitOfPitfallOrTotemID((int)PitfallTotem[i].dataId) == 1)
            {
                PitfallBuilding tmpBuilding = new PitfallBuilding();
                // The position of the entry in the message list becomes the building id; message
                // coordinates go straight into the placement grid.
                tmpBuilding.InitById(i, (int)PitfallTotem[i].dataId);
                tmpBuilding.GridPosIndexForPlace.XIndex = PitfallTotem[i].posX;
                tmpBuilding.GridPosIndexForPlace.ZIndex = PitfallTotem[i].posY;
                tmpBuilding.Quality = (int)PitfallTotem[i].qt;
                mTargetPlayerPitfallTotemList.Add(tmpBuilding);
            }
            else if (Util.GetHighestBitOfPitfallOrTotemID((int)PitfallTotem[i].dataId) == 2)
            {
                TotemBuilding tmpTotem = new TotemBuilding();
                tmpTotem.InitById(i, (int)PitfallTotem[i].dataId);
                tmpTotem.GridPosIndexForPlace.XIndex = PitfallTotem[i].posX;
                tmpTotem.GridPosIndexForPlace.ZIndex = PitfallTotem[i].posY;
                tmpTotem.Quality = (int)PitfallTotem[i].qt;

                mTargetPlayerPitfallTotemList.Add(tmpTotem);
            }
        }
    }
    public List<msg_PlayerTrapTotem> GetVieoTrapTotemInfoPVP()
    {
        return trapTotemInfos;
    }
    /// <summary>
    /// Snapshots the player's own base into buildingInfos and trapTotemInfos in message form, so
    /// GetVieoBuildingInforPVP and GetVieoTrapTotemInfoPVP can replay it like a target's base.
    /// </summary>
    public void SetTargetPlayerNormalBuildingInfoForMainBuilding()
    {
        if (buildingInfos == null)
            buildingInfos = new List<msg_PlayerBuildingInfo>();

        if (trapTotemInfos == null)
            trapTotemInfos = new List<msg_PlayerTrapTotem>();

        // Those fields may still hold lists received by the PVP setters, and Clear empties those
        // same list objects.
        buildingInfos.Clear();
        trapTotemInfos.Clear();
        List<MapBuilding> tmpdatas = new List<MapBuilding>();
        tmpdatas.AddRange(Singleton<PlayerData>.GetInstance().GetBuildingDatas().Values);
        for (int i = 0; i < tmpdatas.Count; i++)
        {
            msg_PlayerBuildingInfo tmpInfo = new msg_PlayerBuildingInfo();
            tmpInfo.buildingId = tmpdatas[i].id;
            tmpInfo.dataId = (uint)tmpdatas[i].dataId;
            tmpInfo.posX = tmpdatas[i].GridPosIndexForPlace.XIndex;
            tmpInfo.posY = tmpdatas[i].GridPosIndexForPlace.ZIndex;
            // Barracks also carry their defending heroes, gathered by _GetBarrackHeroByID.
            if (tmpdatas[i].type == MapBuildingType.Barrack)
            {
                var tmphero = _GetBarrackHeroByID(tmpdatas[i].id);
                tmpInfo.hero.AddRange(tmphero);
            }
            buildingInfos.Add(tmpInfo);
        }

        //陷阱data

        foreach (var item in Singleton<PlayerData>.GetInstance().GetMyAllPitfall())
        {
            // Only placed pitfalls are exported. CenterPos and GridPosIndexForPath are written
            // back onto the player's own objects as a side effect.
            if (!item.Value.IsSet) continue;
            item.Value.CenterPos = Building.GetCenterPos(item.Value.GridPosIndexForPlace, item.Value.BuildingGridSize);
            item.Value.GridPosIndexForPath = MapParser.GetLeftDownGrid(item.Value.PathGridSize, item.Value.CenterPos);
            msg_PlayerTrapTotem pitfall = new msg_PlayerTrapTotem();
            pitfall.dataId = (uint)item.Value.dataId;
            pitfall.qt = (uint)item.Value.Quality;
            // Traps and totems are exported with path-grid coordinates, while buildings above use
            // the placement grid.
            pitfall.posX = item.Value.GridPosIndexForPath.XIndex;
            pitfall.posY = item.Value.GridPosIndexForPath.ZIndex;
            trapTotemInfos.Add(pitfall);
        }
        //图腾data
        foreach (var item in Singleton<PlayerData>.GetInstance().GetMyAllTotem())
        {
            if (!item.Value.IsSet) continue;
            item.Value.CenterPos = Building.GetCenterPos(item.Value.GridPosIndexForPlace, item.Value.BuildingGridSize);
            item.Value.GridPosIndexForPath = MapParser.GetLeftDownGrid(item.Value.PathGridSize, item.Value.CenterPos);
            msg_PlayerTrapTotem totem = new msg_PlayerTrapTotem();
            totem.dataId = (uint)item.Value.dataId;
            totem.qt = (uint)item.Value.Quality;
            totem.posX = item.Value.GridPosIndexForPath.XIndex;
            totem.posY = item.Value.GridPosIndexForPath.ZIndex;
            trapTotemInfos.Add(totem);
        }
    }

    /// <summary>
    /// Collects the defending heroes for one barrack id as msg_CampHero entries with data id and
    /// talent level; returns an empty list when no defence entry matches.
    /// </summary>
    private List<msg_CampHero> _GetBarrackHeroByID(int id)
    {
        List<msg_CampHero> tHeros = new List<msg_CampHero>();
        foreach (var item in Singleton<ArmyHeroManager>.GetInstance().GetDefenceHeroInfosByPos())
        {
            if (item.Key == id)
            {
                for (int i = 0; i < item.Value.Count; i++)
                {
                    var heroData = Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(item.Value[i]);
                    msg_CampHero msghero = new msg_CampHero();
                    msghero.data_id = (uint)heroData.heroID;
                    msghero.skill_lv = (uint)heroData.talentCurrentLv;
                    tHeros.Add(msghero);
                }
            }
        }
        return tHeros;
    }


    /// <summary>
    /// Rebuilds the target's MapBuilding list and barrack hero map from the message, keeps the
    /// message list in buildingInfos and pushes the barrack map to FightCommandPlayer.
    /// </summary>
    public void SetTargetPlayerNormalBuildingInfoForPVP(List<msg_PlayerBuildingInfo> msg_buildingInfos)
    {
        buildingInfos = msg_buildingInfos;
        mTargetPlayerNormalBuildingList.Clear();
        mTargetPlayerBarrackInfo.Clear();

        for (int i = 0; i < buildingInfos.Count; i++)
        {
            MapBuilding tmp = new MapBuilding();
            tmp.InitById((int)buildingInfos[i].buildingId, (int)buildingInfos[i].dataId);
            tmp.GridPosIndexForPlace.XIndex = (int)buildingInfos[i].posX;
            tmp.GridPosIndexForPlace.ZIndex = (int)buildingInfos[i].posY;
            mTargetPlayerNormalBuildingList.Add(tmp);

            if (tmp.type == MapBuildingType.Barrack)
            {
                // Dictionary.Add throws if two barracks share a buildingId.
                mTargetPlayerBarrackInfo.Add((int)buildingInfos[i].buildingId, buildingInfos[i].hero);
            }
        }
        MonoSingleton<FightCommandPlayer>.GetInstance().SetBarrackInfo(mTargetPlayerBarrackInfo);
    }

    /// <summary>
    /// Rebuilds replay buildings from buildingInfos, so one of the setters must have filled it
    /// first. It also replaces the barrack map that FightCommandPlayer holds.
    /// </summary>
    public List<MapBuilding> GetVieoBuildingInforPVP()
    {
        mTargetPlayerVieoBuildingList.Clear();
        mTargetPlayerBarrackInfo.Clear();
        for (int i = 0; i < buildingInfos.Count; i++)
        {
            MapBuilding tmp = new MapBuilding();
            tmp.InitById((int)buildingInfos[i].buildingId, (int)buildingInfos[i].dataId);
            tmp.GridPosIndexForPlace.XIndex = (int)buildingInfos[i].posX;
            tmp.GridPosIndexForPlace.ZIndex = (int)buildingInfos[i].posY;
            mTargetPlayerVieoBuildingList.Add(tmp);

            if (tmp.type == MapBuildingType.Barrack)
            {
                mTargetPlayerBarrackInfo.Add((int)buildingInfos[i].buildingId, buildingInfos[i].hero);
            }
        }
        MonoSingleton<FightCommandPlayer>.GetInstance().SetBarrackInfo(mTargetPlayerBarrackInfo);
        return mTargetPlayerVieoBuildingList;
    }

    /// <summary>
    /// The parameter has the same name as the buildingInfos field and hides it, so this method
    /// leaves the stored replay list untouched while still replacing the shared barrack map.
    /// </summary>
    public void SetTargetPlayerBuildingInfoForRanking(List<msg_PlayerBuildingInfo> buildingInfos)
    {
        mRankingCheckPlayerBuildingInfo.Clear();
        mTargetPlayerBarrackInfo.Clear();
        for (int i = 0; i < buildingInfos.Count; i++)
        {
            MapBuilding tmp = new MapBuilding();
            tmp.InitById((int)buildingInfos[i].buildingId, (int)buildingInfos[i].dataId);
            tmp.GridPosIndexForPlace.XIndex = (int)buildingInfos[i].posX;
            tmp.GridPosIndexForPlace.ZIndex = (int)buildingInfos[i].posY;

            if (tmp.type == MapBuildingType.Barrack)
            {
                mTargetPlayerBarrackInfo.Add((int)buildingInfos[i].buildingId, buildingInfos[i].hero);
            }

            mRankingCheckPlayerBuildingInfo.Add(tmp);
        }
        MonoSingleton<FightCommandPlayer>.GetInstance().SetBarrackInfo(mTargetPlayerBarrackInfo);
    }

    /// <summary>
    /// Reply to NetDoDetectPVP. Only on success does it load the target's base and enter the scene;
    /// the lock is released either way.
    /// </summary>
    void OnMapDetectPVP(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_map_detect_pvp msgDetectPVP = new NetProto.msg_g2c_map_detect_pvp();
        msgDetectPVP = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_detect_pvp>();
        if ((int)msgDetectPVP.result == 0)
        {
            SetTargetPlayerNormalBuildingInfoForPVP(msgDetectPVP.buildingInfo);
            SetTargetPlayerOitfallTotemInfoForPVP(msgDetectPVP.traptotemInfo);
            Singleton<ServerTimer>.GetInstance().UpdateTime(msgDetectPVP.server_timestamps);
            Singleton<GSceneManager>.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_fight_spy");
        }
        else
        {
            Singleton<ServerTimer>.GetInstance().UpdateTime(msgDetectPVP.server_timestamps);
        }
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
    }

    /// <summary>
    /// Fight-back begin reply. It removes its own handler first, so each registration serves
    /// exactly one reply.
    /// </summary>
    public void OnFightBackResponse(object sender, EventArgs Pack)
    {
        NetMsgQueue.RemoveHandler((int)Message.msg_g2c_map_log_fight_back, OnFightBackResponse);

        msg_g2c_map_log_fight_back msgFightBackInfo = ((EventArgsNetPackage)Pack).package.GetProtoData<msg_g2c_map_log_fight_back>();
        // The remaining fight-back count is updated even when the request failed.
        SetFightBackNum((int)msgFightBackInfo.fight_back_remain_n);

        if ((int)msgFightBackInfo.result == 0)
        {

            // Sets the mode and defense scene directly, without SetEnterMapInfo, so ids and the
            // previous-scene flag keep their earlier values.
            MapDataManager.GetInstance().mEnterMapModle = EnterMapModle.FIGHT_BACK_PVP;
            MapDataManager.GetInstance().mEnterSceneName = Singleton<GlobalConfig>.GetInstance().MainBaseDefenseFigntSceneName;
            SetTargetPlayerNormalBuildingInfoForPVP(msgFightBackInfo.buildingInfo);
            SetTargetPlayerOitfallTotemInfoForPVP(msgFightBackInfo.traptotemInfo);

            if (MapLogs.ContainsKey((int)msgFightBackInfo.log_id))
            {
                // Marks the source log as fought back so the log view can reflect it.
                MapLogs[(int)msgFightBackInfo.log_id].MapLogInfo.is_fight_back = 1;
            }

            mAttendCommanderInfo = null;
            if (msgFightBackInfo.CaptainInfo != null)
            {
                mAttendCommanderInfo = Util.DeepCopy(msgFightBackInfo.CaptainInfo);
            }

            // In guide data mode the commander from the reply is replaced by one built from the
            // current battle commander.
            if (Singleton<CommanderHeroManager>.GetInstance().ifGuideFaleData)
            {
                mAttendCommanderInfo = new NetProto.msg_Captain();
                mAttendCommanderInfo.exp = 0;
                mAttendCommanderInfo.recover_tm = 0;
                mAttendCommanderInfo.skill_step = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().curSkill;
                mAttendCommanderInfo.dataid = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().heroID;
                mAttendCommanderInfo.state = 1;
            }

            mMyAttendBattleSoldiersCount.Clear();
            for (int i = 0; i < msgFightBackInfo.HeroInfo.Count; i++)
            {
                // Add without a ContainsKey check, so a repeated hero_id throws here.
                mMyAttendBattleSoldiersCount.Add((int)msgFightBackInfo.HeroInfo[i].hero_id, (int)msgFightBackInfo.HeroInfo[i].soldier_num);
            }

            // Guide data mode replaces the roster with the current battle heroes at full soldier
            // count.
            if (Singleton<ArmyHeroManager>.GetInstance().ifGuideFaleData)
            {
                SetFaleDataForGuide(Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroIds());
            }

            Singleton<GSceneManager>.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
        }
    }

    #region star活动

    /// <summary>
    /// Throne PVP begin reply. It sets mode, scene and target base, fills the roster and commander,
    /// then loads the defense scene.
    /// </summary>
    void OnStarFightResponse(object Sender, EventArgs Pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

    	NetProto.msg_g2c_throne_fight msg = new NetProto.msg_g2c_throne_fight();
        msg = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_throne_fight>();
        if ((int)msg.result == 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.throne_fight);
            ActivePvpInfo = msg.userinfo;
            
            // The mode and scene are set directly, and the previous scene is marked as not the
            // main one.
            MapDataManager.GetInstance().mEnterMapModle = EnterMapModle.ACTIVITY_ATTACK_PVP;
            MapDataManager.GetInstance().mPreviousSceneIsMain = false;
            MapDataManager.GetInstance().mEnterSceneName = Singleton<GlobalConfig>.GetInstance().MainBaseDefenseFigntSceneName;
            SetTargetPlayerNormalBuildingInfoForPVP(msg.buildingInfo);

            SetTargetPlayerOitfallTotemInfoForPVP(msg.traptotemInfo);

            mMyAttendBattleSoldiersCount.Clear();
            // mAttendCommanderInfo is not reset first, so with no fight_captain and no guide data
            // it keeps whatever it held.
            if (msg.fight_captain != null)
            {
                mAttendCommanderInfo = Util.DeepCopy(msg.fight_captain);
            }

            if (Singleton<CommanderHeroManager>.GetInstance().ifGuideFaleData)
            {
                mAttendCommanderInfo = new NetProto.msg_Captain();
                mAttendCommanderInfo.exp = 0;
                mAttendCommanderInfo.recover_tm = 0;
                mAttendCommanderInfo.skill_step = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().curSkill;
                mAttendCommanderInfo.dataid = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().heroID;
                mAttendCommanderInfo.state = 1;
            }

            for (int i = 0; i < msg.fight_heroes.Count; i++)
            {
                if (mMyAttendBattleSoldiersCount.ContainsKey((int)msg.fight_heroes[i].hero_id))
                {
                    continue;
                }
                mMyAttendBattleSoldiersCount.Add((int)msg.fight_heroes[i].hero_id, (int)msg.fight_heroes[i].soldier_num);
            }

            if (Singleton<ArmyHeroManager>.GetInstance().ifGuideFaleData)
            {
                SetFaleDataForGuide(Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroIds());
            }

            Singleton<GSceneManager>.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
        }
    }

    #endregion

    /// <summary>
    /// Family PVE begin reply. The roster and commander are cleared before the result check, so a
    /// failed reply leaves them empty.
    /// </summary>
    void OnPveBeginAttack(object sender, EventArgs pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        NetProto.msg_g2c_coc_combat_pve_begin msgPveBegin = new NetProto.msg_g2c_coc_combat_pve_begin();

        msgPveBegin = ((EventArgsNetPackage)pack).package.GetProtoData<NetProto.msg_g2c_coc_combat_pve_begin>();

        mMyAttendBattleSoldiersCount.Clear();
        mAttendCommanderInfo = null;

        if ((int)msgPveBegin.result == 0)
        {
            Singleton<FamilyPveManager>.GetInstance().MyBattleNum = msgPveBegin.my_battle_num;

            if (msgPveBegin.fight_captain != null)
            {
                mAttendCommanderInfo = Util.DeepCopy(msgPveBegin.fight_captain);
            }

            for (int i = 0; i < msgPveBegin.fight_heroes.Count; i++)
            {
                if (mMyAttendBattleSoldiersCount.ContainsKey((int)msgPveBegin.fight_heroes[i].hero_id))
                {
                    continue;
                }
                mMyAttendBattleSoldiersCount.Add((int)msgPveBegin.fight_heroes[i].hero_id, (int)msgPveBegin.fight_heroes[i].soldier_num);
            }

            MonoSingleton<FamilyMapDataManager>.GetInstance().ResetPVEProtocolReceiveState();
            int checkPointID = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVEAttackCheckPointID();
            // The checkpoint comes from FamilyMapDataManager, and the previous-scene flag is set
            // to false.
            MonoSingleton<MapDataManager>.GetInstance().SetFamilyPVEEnterMapInfo(EnterMapModle.FAMILY_PVE_ATTACK, checkPointID, false);
            // Loads the checkpoint's scene from family_pveguankaTable, since
            // SetFamilyPVEEnterMapInfo sets no scene name.
            Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<TableDataManager>.GetInstance().family_pveguankaTable.GetString(checkPointID, "scene"));
        }

        Singleton<ServerTimer>.GetInstance().UpdateTime(msgPveBegin.server_timestampms);
    }

    /// <summary>
    /// Friend battle begin reply. It stores the opponent info, enters FRIENDS_BATTLE mode, loads
    /// the friend's base and roster, then enters the defense scene.
    /// </summary>
    void OnFriendAttack(object sender, EventArgs pack)
    {
        msg_g2c_friend_fight_play msg = new msg_g2c_friend_fight_play();

        msg = ((EventArgsNetPackage)pack).package.GetProtoData<msg_g2c_friend_fight_play>();

        if ((int)msg.result == 0)
        {
            mPlayerInfoForFriendBattle = msg.playerInfo;

            // Point 0 and map 0 are fine here because FRIENDS_BATTLE always selects the defense
            // scene.
            MapDataManager.GetInstance().SetEnterMapInfo(0, 0, EnterMapModle.FRIENDS_BATTLE, 0, true);

            SetTargetPlayerNormalBuildingInfoForPVP(msg.buildingInfo);

            SetTargetPlayerOitfallTotemInfoForPVP(msg.traptotemInfo);

            mMyAttendBattleSoldiersCount.Clear();
            mAttendCommanderInfo = null;

            if (msg.CaptainInfo != null)
            {
                mAttendCommanderInfo = Util.DeepCopy(msg.CaptainInfo);
            }

            for (int i = 0; i < msg.HeroInfo.Count; i++)
            {
                if (mMyAttendBattleSoldiersCount.ContainsKey((int)msg.HeroInfo[i].hero_id))
                {
                    continue;
                }
                mMyAttendBattleSoldiersCount.Add((int)msg.HeroInfo[i].hero_id, (int)msg.HeroInfo[i].soldier_num);
            }

            Singleton<GSceneManager>.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
        }

        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);
    }

    /// <summary>
    /// Reply to NetDoAttack. It derives the battle mode from the stored point type, loads the PVP
    /// target's base when needed, fills roster and commander, then loads the scene and applies
    /// money.
    /// </summary>
    void OnMapAttack(object Sender, EventArgs Pack)
    {
        msg_g2c_map_attack msgMapAttack = new msg_g2c_map_attack();
        msgMapAttack = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_attack>();
        if ((int)msgMapAttack.result == 0)
        {
            // The mode from before the reply, such as a detect mode, is kept for the scene check
            // near the end.
            EnterMapModle tmpModle = MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle();
            EnterMapModle tmpModle2 = EnterMapModle.NONE;

            // A BOSS point becomes ATTACK_PVE and a PVP point ATTACK_PVP. For any other point the
            // current mode stays as it is.
            if (IsPVEPoint((int)msgMapAttack.boss_id))
            {
                // Passes the boss point's force to AttackBossPoint, which sets that force's
                // relation to 0.
                AttackBossPoint((int)mMapPointCollect[(int)msgMapAttack.boss_id].BossPointInfo.force);
                tmpModle2 = EnterMapModle.ATTACK_PVE;
            }
            else if (IsPVPPoint((int)msgMapAttack.boss_id))
            {
                tmpModle2 = EnterMapModle.ATTACK_PVP;
            }

            string preScene = "";

            if (tmpModle2 != EnterMapModle.NONE)
            {
                preScene = MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName();
                // Re-runs SetEnterMapInfo with the stored map and point ids so that the scene name
                // follows the new mode.
                SetEnterMapInfo(mEnterMapID, mMapPointOnlyID, tmpModle2, 0, false);
            }

            // Only PVP needs a target base; the PVE branch takes no action here.
            if (GetEnterMapModle() == EnterMapModle.ATTACK_PVE)
            {

            }
            else if (GetEnterMapModle() == EnterMapModle.ATTACK_PVP)
            {
                SetTargetPlayerNormalBuildingInfoForPVP(msgMapAttack.buildingInfo);
                SetTargetPlayerOitfallTotemInfoForPVP(msgMapAttack.traptotemInfo);
            }

            mMyAttendBattleSoldiersCount.Clear();
            mAttendCommanderInfo = null;

            if (msgMapAttack.CaptainInfo != null)
            {
                mAttendCommanderInfo = Util.DeepCopy(msgMapAttack.CaptainInfo);
            }

            // In guide data mode the commander is rebuilt from the current battle commander.
            if (Singleton<CommanderHeroManager>.GetInstance().ifGuideFaleData)
            {
                SetGuideFaleDataForCommander();
            }

            for (int i = 0; i < msgMapAttack.HeroInfo.Count; i++)
            {
                if (mMyAttendBattleSoldiersCount.ContainsKey((int)msgMapAttack.HeroInfo[i].hero_id))
                {
                    continue;
                }

                mMyAttendBattleSoldiersCount.Add((int)msgMapAttack.HeroInfo[i].hero_id, (int)msgMapAttack.HeroInfo[i].soldier_num);
            }

            if (Singleton<ArmyHeroManager>.GetInstance().ifGuideFaleData)
            {
                SetFaleDataForGuide(Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroIds());
            }

            // Whichever branch runs, the enter scene loads and the reply's money is applied.
            if (preScene == MapDataManager.GetInstance().GetEnterSceneName() &&
                (tmpModle == EnterMapModle.DETECT_PVE ||
                tmpModle == EnterMapModle.DETECT_PVP ||
                tmpModle == EnterMapModle.ACTIVITY_DETECT_PVE ||
                tmpModle == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT))
            {
                Singleton<GSceneManager>.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
                Singleton<PlayerManager>.GetInstance().SetMoney(msgMapAttack.money, FirebaseAnalytics.Param.pvp_fight);
            }
            else
            {
                Singleton<GSceneManager>.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
                Singleton<PlayerManager>.GetInstance().SetMoney(msgMapAttack.money, FirebaseAnalytics.Param.pvp_fight);
            }

        }

        Singleton<ServerTimer>.GetInstance().UpdateTime(msgMapAttack.server_timestamps);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
    }

    /// <summary>
    /// Family PVP begin reply. It stores the remaining attack count, sets FAMILY_PVP_ATTACK, loads
    /// the target base and roster, then enters the defense scene by name.
    /// </summary>
    void OnFamilyPVPBetinFightResponse(object sender, EventArgs pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetProto.msg_g2c_coc_kgvg_fight_begin msgFamilyPVPBegin = new NetProto.msg_g2c_coc_kgvg_fight_begin();
        msgFamilyPVPBegin = ((EventArgsNetPackage)pack).package.GetProtoData<NetProto.msg_g2c_coc_kgvg_fight_begin>();
        if ((int)msgFamilyPVPBegin.result == 0)
        {
            MonoSingleton<FamilyMapDataManager>.GetInstance().MyRemainAttackCount = msgFamilyPVPBegin.my_battle_num;

            // Only the mode is set; the scene is loaded directly below, so mEnterSceneName is not
            // used here.
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(EnterMapModle.FAMILY_PVP_ATTACK);
            SetTargetPlayerNormalBuildingInfoForPVP(msgFamilyPVPBegin.buildingInfo);
            SetTargetPlayerOitfallTotemInfoForPVP(msgFamilyPVPBegin.traptotemInfo);

            mMyAttendBattleSoldiersCount.Clear();
            mAttendCommanderInfo = null;

            if (msgFamilyPVPBegin.fight_captain != null)
            {
                mAttendCommanderInfo = Util.DeepCopy(msgFamilyPVPBegin.fight_captain);
            }

            for (int i = 0; i < msgFamilyPVPBegin.fight_heroes.Count; i++)
            {
                if (mMyAttendBattleSoldiersCount.ContainsKey((int)msgFamilyPVPBegin.fight_heroes[i].hero_id))
                {
                    continue;
                }
                mMyAttendBattleSoldiersCount.Add((int)msgFamilyPVPBegin.fight_heroes[i].hero_id, 
                    (int)msgFamilyPVPBegin.fight_heroes[i].soldier_num);
            }

            Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainBaseDefenseFigntSceneName);
        }

        Singleton<ServerTimer>.GetInstance().UpdateTime(msgFamilyPVPBegin.server_timestampms);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
    }

    public void SetGuideFaleDataForCommander()
    {
        mAttendCommanderInfo = new NetProto.msg_Captain();
        mAttendCommanderInfo.exp = 0;
        mAttendCommanderInfo.recover_tm = 0;
        mAttendCommanderInfo.skill_step = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().curSkill;
        mAttendCommanderInfo.dataid = (uint)Singleton<CommanderHeroManager>.GetInstance().GetCurBattleCommander().heroID;
        mAttendCommanderInfo.state = 1;
    }

    /// <summary>
    /// Activity PVE begin reply. It maps the level to its map id, enters ACTIVITY_ATTACK_PVE and
    /// chains RequestPlayerFightInfo, whose reply loads the scene.
    /// </summary>
    void OnPvefightResponse(object Sender, EventArgs Pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetProto.msg_g2c_pveact_fight msg = new NetProto.msg_g2c_pveact_fight();

        msg = (Pack as EventArgsNetPackage).package.GetProtoData<NetProto.msg_g2c_pveact_fight>();

        if ((int)msg.result == 0)
        {
            TableInfo tmptable = Singleton<TableDataManager>.GetInstance().pveTable;
            // Reads mapid from pveTable using the level id stored by SetPveActiveCurId.
            int mapid = tmptable.GetInt(MapDataManager.GetInstance().GetPveActiveCurId(), "mapid");
            // Point id -1 marks that this battle has no map point.
            MapDataManager.GetInstance().SetEnterMapInfo(mapid, -1, EnterMapModle.ACTIVITY_ATTACK_PVE, 0, false);
            RequestPlayerFightInfo();
        }
    }

    /// <summary>
    /// Builds the roster from the current battle heroes with their current soldier counts, using 0
    /// for a hero not found in the army list.
    /// </summary>
    public void SetHerosFaleDataForAttackSelf()
    {
        List<int> curBattleHeros = Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroIds();
        mMyAttendBattleSoldiersCount.Clear();
        for (int i = 0; i < curBattleHeros.Count; i++)
        {
            ArmyHeroData tmphero = Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(curBattleHeros[i]);
            int tmpsoldiernum = tmphero != null ? tmphero.GetCurSoldierCount() : 0;
            mMyAttendBattleSoldiersCount.Add(curBattleHeros[i], tmpsoldiernum);
        }
    }

    /// <summary>
    /// Same roster build as SetHerosFaleDataForAttackSelf, for the legend battle.
    /// </summary>
    public void SetHerosFaleDataForLegend()
    {
        List<int> curBattleHeros = Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroIds();
        mMyAttendBattleSoldiersCount.Clear();
        for (int i = 0; i < curBattleHeros.Count; i++)
        {
            ArmyHeroData tmphero = Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(curBattleHeros[i]);
            int tmpsoldiernum = tmphero != null ? tmphero.GetCurSoldierCount() : 0;
            mMyAttendBattleSoldiersCount.Add(curBattleHeros[i], tmpsoldiernum);
        }
    }

    /// <summary>
    /// Fills the roster with each listed hero's total soldier count; every id must resolve to a
    /// hero, and a repeated id throws.
    /// </summary>
    public void SetFaleDataForGuide(List<int> curBattleHeros)
    {
        mMyAttendBattleSoldiersCount.Clear();
        for (int i = 0; i < curBattleHeros.Count; i++)
        {
            mMyAttendBattleSoldiersCount.Add(curBattleHeros[i], 
                Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(curBattleHeros[i]).GetTotalSoldierNumber());
        }
    }

    /// <summary>
    /// Replaces the whole entry, unlike the Add*Point helpers, which keep the existing object and
    /// overwrite its fields.
    /// </summary>
    public void AddMapPoint(int id, BigMapPoint point)
    {
        if (mMapPointCollect.ContainsKey(id))
        {
            mMapPointCollect[id] = point;
        }
        else
        {
            mMapPointCollect.Add(id, point);
        }
    }

    public Dictionary<int, BigMapPoint> GetMapPointCollect()
    {
        return mMapPointCollect;
    }

    int mLogDiamondRewardCount = 0;

    /// <summary>
    /// Must be set before the log reward reply arrives; OnGetLogReward adds this amount on success.
    /// </summary>
    public void SetLogDiamondRewardCount(int count)
    {
        mLogDiamondRewardCount = count;
    }

    /// <summary>
    /// Reply to the log reward request. On success it adds mLogDiamondRewardCount through the
    /// second argument of AddMoney; the lock is released and the clock synced either way.
    /// </summary>
    void OnGetLogReward(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_map_get_log_reward msgLogResponse = new NetProto.msg_g2c_map_get_log_reward();
        msgLogResponse = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_get_log_reward>();

        if ((int)msgLogResponse.result == 0)
        {
            Singleton<PlayerManager>.GetInstance().AddMoney(0, mLogDiamondRewardCount, "GetLogReward");
        }

        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        Singleton<ServerTimer>.GetInstance().UpdateTime(msgLogResponse.server_timestamps);
    }



    public GameObject GetSelfPoint()
    {
        return mSelfPoint;
    }

    /// <summary>
    /// Stores or replaces a normal log by log_id; logs of other types are ignored.
    /// </summary>
    public void AddMapLog(MapLogStruct log)
    {
        if (log.Type == MapLogType.NORMAL_LOG)
        {
            MapLogs[(int)log.MapLogInfo.log_id] = log;
        }
    }

    public void RemoveMapLog(MapLogStruct log)
    {
        if (log.Type == MapLogType.NORMAL_LOG)
        {
            MapLogs.Remove((int)log.MapLogInfo.log_id);
        }
    }

    public void SetFightBackNum(int num)
    {
        fight_back_buy_n = num;
    }
    public int GetFightBackNum()
    {
        return fight_back_buy_n;
    }

    /// <summary>
    /// Returns the counter itself, not a 0 or 1 flag, so any value above 0 means there are new
    /// logs.
    /// </summary>
    public int IsHasNewLog()
    {
        return mHasNewLog;
    }

    /// <summary>
    /// Both setters write the same counter and broadcast RED_LOG_CHANGE so listeners refresh.
    /// </summary>
    public void SetHasNewLogFlag(int hasNewLog)
    {
        mHasNewLog = hasNewLog;
        Messenger.Broadcast("RED_LOG_CHANGE");
    }

    public int GetCurNewLogCount()
    {
        return mHasNewLog;
    }

    public void SetCurNewLogCount(int count)
    {
        mHasNewLog = count;
        Messenger.Broadcast("RED_LOG_CHANGE");
    }

    /// <summary>
    /// A point counts as PVE when it is stored with type BOSS; unknown ids return false.
    /// </summary>
    public bool IsPVEPoint(int id)
    {
        return mMapPointCollect.ContainsKey(id) && mMapPointCollect[id].PointType == BigMapPointType.BOSS;
    }

    public bool IsPVPPoint(int id)
    {
        return mMapPointCollect.ContainsKey(id) && mMapPointCollect[id].PointType == BigMapPointType.PVP;
    }

    /// <summary>
    /// Log check reply; only the server clock is updated.
    /// </summary>
    void OnLogCheckResponse(object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_map_check_log msgLogCheckResponse = new NetProto.msg_g2c_map_check_log();
        msgLogCheckResponse = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_check_log>();

        Singleton<ServerTimer>.GetInstance().UpdateTime(msgLogCheckResponse.server_timestamps);
    }

    /// <summary>
    /// Locks the screen and asks to change the PVP point at position; OnFightChangePVP unlocks it.
    /// </summary>
    public void NetDoChange(int position)
    {
        NetProto.msg_c2g_map_fight_change_pvp msgMapChange = new NetProto.msg_c2g_map_fight_change_pvp();
        msgMapChange.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msgMapChange.boss_id = (uint)position;
        NetController.Send<NetProto.msg_c2g_map_fight_change_pvp>((int)Message.msg_c2g_map_fight_change_pvp, msgMapChange);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    /// <summary>
    /// Attacks the point stored by SetEnterMapInfo, so that must run first; OnMapAttack unlocks the
    /// screen.
    /// </summary>
    public void NetDoAttack()
    {
        NetProto.msg_c2g_map_attack msgMapAttack = new NetProto.msg_c2g_map_attack();
        msgMapAttack.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msgMapAttack.boss_id = (uint)mMapPointOnlyID;
        NetController.Send<NetProto.msg_c2g_map_attack>((int)Message.msg_c2g_map_attack, msgMapAttack);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();


    }

    public void NetDoActivityAttack()
    {
        ExpeditionView.ExpdtitionAttack();
    }


    /// <summary>
    /// Starts the activity PVE fight using the index and level id set by the accessors;
    /// OnPvefightResponse handles the reply.
    /// </summary>
    public void NetDoActivePveStartFight()
    {
        NetProto.msg_c2g_pveact_fight msgAttack = new NetProto.msg_c2g_pveact_fight();
        msgAttack.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msgAttack.index = (uint)mCurOnlyId;
        msgAttack.level_id = (uint)mCurID;
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetController.Send<NetProto.msg_c2g_pveact_fight>((int)Message.msg_c2g_pveact_fight, msgAttack);
    }
    #region ForNet

    /// <summary>
    /// The detect requests lock the screen after sending; OnMapDetectPVE and OnMapDetectPVP release
    /// the lock.
    /// </summary>
    public void NetDoDetectPVE(int TempPos)
    {
        NetProto.msg_c2g_map_detect_pve msgDetectPVE = new NetProto.msg_c2g_map_detect_pve();
        msgDetectPVE.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msgDetectPVE.boss_id = (uint)TempPos;
        NetController.Send<NetProto.msg_c2g_map_detect_pve>((int)Message.msg_c2g_map_detect_pve, msgDetectPVE);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    public void NetDoDetectPVP(int TempPos)
    {
        NetProto.msg_c2g_map_detect_pvp msgDetectPVP = new NetProto.msg_c2g_map_detect_pvp();
        msgDetectPVP.guid = Singleton<PlayerManager>.GetInstance().Guid;
        msgDetectPVP.boss_id = (uint)TempPos;
        NetController.Send<NetProto.msg_c2g_map_detect_pvp>((int)Message.msg_c2g_map_detect_pvp, msgDetectPVP);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    #endregion

    public void SetRankingCheckPlayerBaseInfo(msg_PlayerInfo msg)
    {
        mRankingCheckPlayerBaseInfo = msg;
    }

    public msg_PlayerInfo GetPlayerInfoForFriendBattle()
    {
        return mPlayerInfoForFriendBattle;
    }

    public List<MapBuilding> GetRankingCheckPlayerBuilding()
    {
        return mRankingCheckPlayerBuildingInfo;
    }

    public msg_PlayerInfo GetRankingCheckPlayerBaseInfo()
    {
        return mRankingCheckPlayerBaseInfo;
    }

    private object[] mOpenTheRankPanelDataList;
    public object[] OpenTheRankPanelDataList
    {
        get
        {
            return mOpenTheRankPanelDataList;
        }
        set
        {
            mOpenTheRankPanelDataList = value;
        }
    }

    /// <summary>
    /// Nonzero only after a won ATTACK_PVP or ATTACK_PVE result, until ResetLastFightSuccessPoint
    /// or the next result.
    /// </summary>
    public int GetLastFightSuccessPoint()
    {
        return mLastFightSuccessPoint;
    }




    /// <summary>
    /// Returns the public field FuckTmepBool when any activity point has pointtype FEN_ZU_SAI, and
    /// false when there is none.
    /// </summary>
    public bool PVPActivityIsOpen()
    {
        foreach (var item in mMapPointCollect)
        {
            if (item.Value.PointType != BigMapPointType.ACT) continue;

            ActPointTypt tmpType = (ActPointTypt)Singleton<TableDataManager>.GetInstance()
                .bosspointTable.GetInt((int)item.Value.ActPoint.boss_id, "pointtype");
            if (tmpType == ActPointTypt.FEN_ZU_SAI)
            {
                return FuckTmepBool;
            }
        }
        return false;
    }

    /// <summary>
    /// Starts true; PVPActivityIsOpen returns its value.
    /// </summary>
    public bool FuckTmepBool = true;
    public void ResetLastFightSuccessPoint()
    {
        mLastFightSuccessPoint = 0;
    }

    /// <summary>
    /// Decides whether a boss point is already beaten. It needs a cached point whose cloud is open,
    /// then finds the first boss point listed for that cloud that still exists as BOSS.
    /// </summary>
    public bool IsPassedOfSpecifyBossPoint(int bossPointID)
    {
        if (!mBossPointPreCacheInfos.ContainsKey(bossPointID)) return false;

        if (!OpenedClouds.Contains((uint)mBossPointPreCacheInfos[bossPointID].CloudID)) return false;

        int[] bossPointIDsUnderCloud = Singleton<TableDataManager>.GetInstance()
             .exploreTable.GetIntArray(mBossPointPreCacheInfos[bossPointID].CloudID, "bosspoint");

        for (int i = 0; i < bossPointIDsUnderCloud.Length; i++)
        {
            if (CurHaveSpecifyBossPoint(bossPointIDsUnderCloud[i]))
            {
                // The point counts as passed only when its id is below that first remaining one.
                // Example: cloud lists 101, 102, 103, and 101 is gone: 101 passes, 102 and 103 do
                // not.
                if (bossPointID >= bossPointIDsUnderCloud[i]) return false;

                return true;    
            }
        }

        // When no listed boss point remains, every point under the cloud counts as passed.
        return true;
    }

    bool CurHaveSpecifyBossPoint(int bossPointID)
    {
        if (mMapPointCollect.ContainsKey(bossPointID) && mMapPointCollect[bossPointID].PointType == BigMapPointType.BOSS)
        {
            return true;
        }

        return false;            
    }

    public void SetAttendCommanderInfo(NetProto.msg_Captain commander)
    {
        mAttendCommanderInfo = commander;
    }

    public NetProto.msg_Captain GetAttendCommanderInfo()
    {
        return mAttendCommanderInfo;
    }

    /// <summary>
    /// True only when the point set by SetEnterMapInfo is stored and has type BOSS.
    /// </summary>
    public bool CurFightMapPointIsBoss()
    {
        if (!mMapPointCollect.ContainsKey(mMapPointOnlyID))
        {
            return false;
        }

        if (mMapPointCollect[mMapPointOnlyID].PointType != BigMapPointType.BOSS)
        {
            return false;
        }

        return true;
    }

    public int GetTargetPosForFamilyPVP()
    {
        return mTargetPosForFamilyPVP;
    }

    public uint GetTargetBuildingIDForFamilyPVP()
    {
        return mTargetBuildingIDForFamilyPVP;
    }

    public int GetCheckpointIDForFamilyPVE()
    {
        return mCheckpointIDForFamilyPVE;
    }

    public void SetCurLegendHeroData(HandBookHeroData data)
    {
        mHandBookHeroData = data;
    }

    public HandBookHeroData GetCurLegendHeroData()
    {
        return mHandBookHeroData;
    }

    HandBookHeroData mHandBookHeroData;

    public Dictionary<int, BossPointPreCacheInfo> GetBossPointPreCacheInfos()
    {
        return mBossPointPreCacheInfos;
    }

    /// <summary>
    /// Forwards the collect reply to the spawned Map_ResPoint of that point; the point must have
    /// been shown so that PointGameObject is set.
    /// </summary>
    void OnCollectResource(object Sender, EventArgs Pack)
    {
        msg_g2c_map_res_collect msgCollectResponse = new msg_g2c_map_res_collect();
        msgCollectResponse = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_res_collect>();

        if (mMapPointCollect.ContainsKey((int)msgCollectResponse.boss_id))
        {
            mMapPointCollect[(int)msgCollectResponse.boss_id].PointGameObject.GetComponent<Map_ResPoint>().CollectMyResource(msgCollectResponse);
        }
    }

    public bool HavePVPPoint()
    {
        foreach (var item in mMapPointCollect)
        {
            if (item.Value.PointType == BigMapPointType.PVP) return true;
        }

        return false;
    }

    /// <summary>
    /// The int overload of Random.Range excludes 3, so one of the three icon names is picked with
    /// equal chance.
    /// </summary>
    public string GetPVPPointIcon()
    {
        int tmpID = UnityEngine.Random.Range(0, 3);
        switch (tmpID)
        {
            case 0: return "dcb_pvp02";
            case 1: return "dcb_pvp03";
            case 2: return "dcb_pvp04";
            default: return "dcb_pvp02";
        }
    }
    #endregion
}
