/*
 * Runs a defending barrack in a fight scene: it builds a queue of defender armies from table,
 * server, replay or local hero data, then spawns them one at a time. InitBarrack fills the queue
 * and picks the first army. Each frame, Update waits until an attacking unit comes within the
 * tower range, then accumulates power. When the stored power reaches the next army's cost, it
 * places that army on free grid cells found in rings around the barrack. In king-defense modes, a
 * deep-copied backup queue and a message listener let the same roster be rebuilt and resumed for a
 * new level.
 */
using Common.Base;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using NetProto;

public class BarrackController : MonoBehaviour
{
    /// <summary>
    /// 在路网中的网格位置
    /// </summary>
    private GridIndex BarrackGridPosIndexForPath = new GridIndex(-1, -1);

    /// <summary>
    /// 在路网中的路网网格大小
    /// </summary>
    private int BarrackPathGridSize;

    /// <summary>
    /// 产出速度
    /// </summary>
    private float[] mPowerGenerateSpeed;
    /// <summary>
    /// 当前产出速度索引
    /// </summary>
    private int mCurGenerateIndex = 0;

    /// <summary>
    /// 当前产出的Power
    /// </summary>
    private float mCurrentPower;

    /// <summary>
    /// 英雄产出队列
    /// </summary>
    private Queue<ArmyData> mGenerateArmyQueue = new Queue<ArmyData>();
    
    /// <summary>
    /// 国王防守英雄队列
    /// </summary>
    private Queue<ArmyData> mGenerateArmyQueueForKingDfense = new Queue<ArmyData>();

    /// <summary>
    /// 阵营ID
    /// </summary>
    private int mCampID = 0;

    /// <summary>
    /// 下一个英雄
    /// </summary>
    private ArmyData mNextGenerateArmy = null;

    /// <summary>
    /// 下一个英雄需求Power
    /// </summary>
    private int mNextGenerateHeroNeedPower = 0;
    
    /// <summary>
    /// 是否暂停
    /// </summary>
    private bool mPausing = false;

    /// <summary>
    /// 上次监测Battle时间
    /// </summary>
    private float mLastCheckBattleTime = 0f;
    
    /// <summary>
    /// Battle是否触发
    /// </summary>
    private bool mBattleTriggered = false;

    /// <summary>
    /// Cached in Awake; CheckBeginBattle reads the tower range from it, so Update must not reach
    /// that check before Awake has run.
    /// </summary>
    private WorldObject mWorldObjectComponent;

    /// <summary>
    /// Table row ID: InitBarrack uses it to read the "pointspeed" array, and
    /// SetBarrackIDByKingDefense can overwrite it before the next king-defense rebuild.
    /// </summary>
    private int BarrackID;

    /// <summary>
    /// Init
    /// </summary>
    private void Awake()
    {
        // Cached once so the per-check range lookup in CheckBeginBattle does not repeat
        // GetComponent.
        mWorldObjectComponent = gameObject.GetComponent<WorldObject>();
    }

    private void OnDestroy()
    {
        // Pairs with the AddListener in Start; without this removal, the messenger would keep
        // calling KingDefenseUpDataArmy on a destroyed barrack.
        Messenger.RemoveListener("ACTIVITY_KING_DEFENSE_BARRACK_UPDATA", KingDefenseUpDataArmy);
    }

    private void Start()
    {
        // Registered in Start rather than Awake, so a barrack only reacts to king-defense rebuild
        // messages once it is fully set up.
        Messenger.AddListener("ACTIVITY_KING_DEFENSE_BARRACK_UPDATA", KingDefenseUpDataArmy);
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    private void Update()
    {
        // Pause() sets this flag in most defense modes during InitBarrack, so those barracks
        // produce nothing until Resume is called.
        if (mPausing)
        {
            return;
        }

        /// 如果不是战斗场景，停止产兵
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance() == null) { return; }
        // Read once here and reused for the long mode test below; detect/scouting modes, unstarted
        // battles and finished or finishing games all stop production.
        EnterMapModle tempModel = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle();
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().type != SceneType.Fight || tempModel == EnterMapModle.DETECT_PVE ||
                tempModel == EnterMapModle.FAMILY_PVE_DETECT||
                tempModel == EnterMapModle.FAMILY_PVP_DETECT||
                tempModel == EnterMapModle.ACTIVITY_DETECT_PVE||
                tempModel == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT ||
                tempModel == EnterMapModle.DETECT_PVP ||
                tempModel == EnterMapModle.DETECT_FROM_RANK ||
                tempModel == EnterMapModle.ACTIVITY_EXPEDITION_DETECT ||
                !Common.Base.MonoSceneSingleton<FightSceneController>.GetInstance().BattleIsStarted() ||
                Common.Base.MonoSceneSingleton<FightManager>.GetInstance().IsPreGameOver() ||
                Common.Base.MonoSceneSingleton<FightManager>.GetInstance().IsGameOver())
        {
            return;
        }

        // Stays null when InitBarrack returned early or the queue ran out, which also keeps the
        // code below from indexing a power-speed array that may never have been loaded.
        if (mNextGenerateArmy == null)
        {
            return;
        }

        /// 当前是否在Pitfall的影响之下
        if (FightPitfallManager.GetInstance().IsUnderPitfallEffect(16, gameObject))
        {
            // While this pitfall check reports an effect on this barrack, power neither
            // accumulates nor spends, so production is frozen rather than reset.
            return;
        }
        /// Battle是否触发标记
        if (!mBattleTriggered)
        {
            // Checks for nearby attackers at most once per configured interval instead of every
            // frame; once mBattleTriggered becomes true, nothing in this class clears it, so the
            // check stops for good.
            if (Time.time - mLastCheckBattleTime > Common.Base.Singleton<GlobalConfig>.GetInstance().BarrackCheckBattleInterval)
            {
                // The random offset moves the next check time by up to ±0.05 s, so barracks that
                // started on the same frame drift apart and do not all scan attackers together.
                mLastCheckBattleTime = Time.time + Random.Range(-0.05f, 0.05f);
                mBattleTriggered = CheckBeginBattle();
                if (!mBattleTriggered)
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }

        // Speeds are scaled by 1000 per second. Example: a speed of 0.5 at deltaTime 0.02 adds 10
        // power per frame, so a hero needing 600 power takes 60 frames.
        mCurrentPower += mPowerGenerateSpeed[mCurGenerateIndex] * Time.deltaTime * 1000;
        if (mCurrentPower >= mNextGenerateHeroNeedPower)
        {
            // If no free set of cells is found, no power is spent and it keeps growing past the
            // cost; placement is retried every frame until it succeeds.
            if (FindGridsForProduceSoldier())
            {
                // The cost is subtracted instead of resetting to zero, so any overflow counts
                // toward the next hero.
                mCurrentPower -= mNextGenerateHeroNeedPower;
                SetNextGenerateInfo();
                // Each produced hero moves to the next speed entry. The clamp below keeps the last
                // entry in use for every later hero; with 3 speeds, heroes 3, 4, 5 and so on all
                // use index 2.
                mCurGenerateIndex++;
                if (mCurGenerateIndex >= mPowerGenerateSpeed.Length)
                {
                    mCurGenerateIndex = mPowerGenerateSpeed.Length - 1;
                }
            }
        }
    }

    /// <summary>
    /// Touch on land is disabled and the guide camera toggle is turned off before the tween, so
    /// user input does not compete with the scripted camera move.
    /// </summary>
    private void OnBarrackTriggered()
    {
        /// 1.禁停导游界面
        UserGuideWhiteList.IfCanTouchLand = false;
        // The tween chains OnUpdate and OnComplete, so the camera broadcasts run on every tween
        // step and the pause fires once at the end.
        Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", false);

        /// 2.镜头移动到关注的建筑前
        Common.Base.MonoSceneSingleton<MainCamera>.GetInstance().gameObject.transform.DOMove(Common.Base.MonoSingleton<GuideCanvasController>.GetInstance().CameraMoveEndPosAfterBarrackTrigger, Common.Base.MonoSingleton<GuideCanvasController>.GetInstance().CameraMoveTimeAfterBarrackTrigger, false).Play().OnComplete(OnCameraMoveEndAfterBarrackTrigger).OnUpdate(OnCameraMoveForUserGuide);
    }

    private void OnCameraMoveForUserGuide()
    {
        // Broadcast on each tween update so listeners of the camera stretch and drag messages
        // follow the camera while it is moved by code.
        Messenger.Broadcast("CAMERAL_STRETCH");
        Messenger.Broadcast<object>("CAMERADRAG", Common.Base.MonoSceneSingleton<MainCamera>.GetInstance().gameObject);
    }

    /// <summary>
    /// Pauses the fight once the camera arrives, then calls the follow-up half a second later.
    /// Invoke calls it by its string name, so renaming that method breaks the call without a
    /// compile error.
    /// </summary>
    private void OnCameraMoveEndAfterBarrackTrigger()
    {
        /// 战斗暂停
        Messenger.Broadcast<bool>("NOTIFY_PAUSE", true);
        Invoke("CameraMoveEndAndPauseAfterBarrackTrigger", 0.5f);
    }

    private void CameraMoveEndAndPauseAfterBarrackTrigger()
    {
    }

    /// <summary>
    /// 检查是否开始战斗
    /// </summary>
    private bool CheckBeginBattle()
    {
        // Scans every attacking army for a hero or soldier closer than the tower range. It returns
        // on the first hit, so the order of the dictionary only affects speed, not the result.
        Dictionary<int, Army>.Enumerator tempEnumerator = Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetAttackArmys().GetEnumerator();
        // Squared range is compared with sqrMagnitude to avoid a square root per unit. Example:
        // range 5 gives 25, so a unit 4.9 units away (24.01) triggers and one exactly 5 away does
        // not, because the test is strict.
        float tempRange2 = mWorldObjectComponent.GetBuildingComponent().GetBuildingData().tower.range *
            mWorldObjectComponent.GetBuildingComponent().GetBuildingData().tower.range;
        while (tempEnumerator.MoveNext())
        {
            if (tempEnumerator.Current.Value == null)
            {
                continue;
            }
            // Armies whose hero is gone are still checked through their soldiers below.
            if (tempEnumerator.Current.Value.GetHero() != null)
            {
                if ((tempEnumerator.Current.Value.GetHero().transform.position -
                    gameObject.transform.position).sqrMagnitude < tempRange2)
                {
                    return true;
                }
            }

            for (int i = 0; i < tempEnumerator.Current.Value.GetSoldiers().Count; ++i)
            {
                if (tempEnumerator.Current.Value.GetSoldiers()[i] == null)
                {
                    continue;
                }
                if ((tempEnumerator.Current.Value.GetSoldiers()[i].transform.position -
                     gameObject.transform.position).sqrMagnitude < tempRange2)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 获取当前生产power百分比
    /// </summary>
    public float GetCurrentGeneratePercentage()
    {
        // Ratio of stored power to the current hero's cost, e.g. 300 of 600 gives 0.5. Because
        // overflow power is kept, it can exceed 1 while placement keeps failing.
        return (mCurrentPower * 1.0f) / mNextGenerateHeroNeedPower;
    }

    /// <summary>
    /// 获取下一个生产英雄信息
    /// </summary>
    public ArmyData GetNextGenerateArmyInfo()
    {
        return mNextGenerateArmy;
    }

    /// <summary>
    /// 是否有兵正在生产
    /// </summary>
    public bool IsHeroGenerating()
    {
        // False before the first attacker comes in range even when an army is queued, so the
        // progress display can tell waiting apart from producing.
        return mBattleTriggered && mNextGenerateArmy != null;
    }

    public void SetCampID(int campID)
    {
        // Must be called before InitBarrack in the PVE and legend modes, which read hero columns
        // from the camp table by this ID and skip setup entirely while it is 0 or less.
        mCampID = campID;
    }

    public int GetCampID()
    {
        return mCampID;
    }


    /// <summary>
    /// InitBarrack兵营控制器
    /// </summary>
    /// <param name="TempID">表数据ID</param>
    /// <param name="TempGridPosIndexForPath">路网网格位置</param>
    /// <param name="TempPathGridSize">路网格子数量</param>
    public void InitBarrack(int TempID, GridIndex TempGridPosIndexForPath, int TempPathGridSize)
    {
        // Editor and main-base scenes never produce, so no queue, speeds or progress bar are
        // created there.
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor ||
            Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main)
        {
            return;
        }

        // Position and footprint are stored so FindGridsForProduceSoldier can search around the
        // barrack later; until then the position stays at (-1, -1).
        BarrackID = TempID;
        BarrackGridPosIndexForPath.XIndex = TempGridPosIndexForPath.XIndex;
        BarrackGridPosIndexForPath.ZIndex = TempGridPosIndexForPath.ZIndex;
        BarrackPathGridSize = TempPathGridSize;

        // A PVE or legend barrack without a camp has no hero list, so it stops before loading
        // speeds. mNextGenerateArmy then stays null and Update exits before using them.
        if (mCampID <= 0 && (
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE || //PVE
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_ATTACK ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.LEGEND)) //传奇
        {
            return;
        }
        
        /// 产出速度
        mPowerGenerateSpeed = Common.Base.Singleton<TableDataManager>.GetInstance().buildingsTable.GetFloatArray(BarrackID, "pointspeed");

        EnterMapModle tempModel = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle();
        if (tempModel == EnterMapModle.ATTACK_PVE ||
            tempModel == EnterMapModle.FAMILY_PVE_ATTACK ||
            tempModel == EnterMapModle.LEGEND ||
            tempModel == EnterMapModle.User_GuideAttack ||
            tempModel == EnterMapModle.ACTIVITY_EXPEDITION_ATTACK ||
            tempModel == EnterMapModle.ACTIVITY_EXPLORE_HAR ||
            tempModel == EnterMapModle.ACTIVITY_ATTACK_PVE ||
            !Common.Base.Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight))
        {
            // Camp rows hold up to ten columns, "hero1" to "hero10"; the first negative value ends
            // the list, so later columns are ignored.
            for (int i = 0; i < 10; ++i)
            {
                int HeroID = Common.Base.Singleton<TableDataManager>.GetInstance().campidTable.GetInt(mCampID, "hero" + (i + 1));
                if (HeroID < 0)
                {
                    break;
                }

                // A hero ID packs a type in its hundreds and a level in its last two digits.
                // Example: 1205 gives first-level ID 1201, with 5 passed as both level arguments.
                // Skill level is fixed at 1 here.
                ArmyData TempArmyData = DefenseFightScriptManager.MakeArmyData(HeroID / 100 * 100 + 1, HeroID % 100, HeroID % 100, 1);
                TempArmyData.mSide = ArmySide.Defend;
                // Each army gets a fresh defend-side ID before it is queued, so armies from
                // different barracks do not collide in the fight manager.
                TempArmyData.id = Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(TempArmyData.mSide);
                mGenerateArmyQueue.Enqueue(TempArmyData);
                if (TempArmyData.hero != null)
                {
                    Common.Base.MonoSceneSingleton<FightManager>.GetInstance().MakeArmyTalentData(TempArmyData);
                }
                // Armies are built for the cache up front, so spawning later only needs to place
                // them.
                ArmyFactory.GetInstance().GenerateArmyForCache(TempArmyData);
            }
        }
        else if (tempModel == EnterMapModle.ATTACK_PVP ||
            tempModel == EnterMapModle.FAMILY_PVP_ATTACK ||
            tempModel == EnterMapModle.ACTIVITY_ATTACK_PVP ||
            tempModel == EnterMapModle.FIGHT_BACK_PVP ||
            tempModel == EnterMapModle.FRIENDS_BATTLE)
        {
            Building BarrackBuilding = gameObject.GetComponent<Building>();
            Dictionary<int, List<msg_CampHero>> infos = Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetTargetPlayerBarrackInfo();
            // A barrack with no entry in the target player's data gets an empty queue and returns
            // before SetNextGenerateInfo and the progress bar setup.
            if (!infos.ContainsKey(BarrackBuilding.GetBuildingData().id))
            {
                return;
            }
            for (int i = 0; i < infos[BarrackBuilding.GetBuildingData().id].Count; ++i )
            {
                int _heroId = (int)infos[BarrackBuilding.GetBuildingData().id][i].data_id;
                int _heroType = _heroId % 100;
                // Subtracting the last two digits and adding 1 gives the same first-level ID as
                // the camp branch. Example: 1205 − 5 + 1 = 1201. Here the skill level comes from
                // the server data.
                int _heroLvId = _heroId - _heroType + 1;
            
                ArmyData TempArmyData = DefenseFightScriptManager.MakeArmyData(_heroLvId, _heroType, _heroType, (int)infos[BarrackBuilding.GetBuildingData().id][i].skill_lv);
                TempArmyData.mSide = ArmySide.Defend;
                TempArmyData.id = Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(TempArmyData.mSide);
                mGenerateArmyQueue.Enqueue(TempArmyData);
                if (TempArmyData.hero != null)
                {
                    Common.Base.MonoSceneSingleton<FightManager>.GetInstance().MakeArmyTalentData(TempArmyData);
                }
                ArmyFactory.GetInstance().GenerateArmyForCache(TempArmyData);
            }
        }
        else if (tempModel == EnterMapModle.DEFENSE ||
            tempModel == EnterMapModle.ATTACK_SELF ||
            tempModel == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            tempModel == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            Building BarrackBuilding = gameObject.GetComponent<Building>();
            // Defense and king-defense barracks start paused and only produce after Resume; the
            // ATTACK_SELF mode is left running.
            if (tempModel != EnterMapModle.ATTACK_SELF)
            {
                this.Pause();
            }
            Dictionary<long, List<int>>.Enumerator tempEnumerator = Common.Base.Singleton<ArmyHeroManager>.GetInstance().
                GetDefenceHeroInfosByPos().GetEnumerator();
            while(tempEnumerator.MoveNext())
            {
                // The lookup is keyed by the building ID; only this barrack's entry is read, and
                // the break below stops the scan after it.
                if (tempEnumerator.Current.Key != BarrackBuilding.GetBuildingData().id)
                {
                    continue;
                }

                for (int i = 0; i < tempEnumerator.Current.Value.Count; ++i)
                {
                    ArmyHeroData HeroData = Common.Base.Singleton<ArmyHeroManager>.GetInstance().GetAHeroFromList(tempEnumerator.Current.Value[i]);
                    ArmyData TempArmyData = DefenseFightScriptManager.MakeArmyData(HeroData.GetfisrtLevelHeroID(), HeroData.level, HeroData.level, 1);
                    TempArmyData.mSide = ArmySide.Defend;
                    TempArmyData.id = Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(TempArmyData.mSide);
                    mGenerateArmyQueue.Enqueue(TempArmyData);

                    if(Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
                        Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
                    {
                        // The backup copy is made before MakeArmyTalentData runs on the original.
                        // ActivityKingDefenseLevelSwitch later restores the working queue from
                        // these copies.
                        mGenerateArmyQueueForKingDfense.Enqueue(Util.DeepCopy(TempArmyData));
                    }
                    if (TempArmyData.hero != null)
                    {
                        Common.Base.MonoSceneSingleton<FightManager>.GetInstance().MakeArmyTalentData(TempArmyData);
                    }
                    ArmyFactory.GetInstance().GenerateArmyForCache(TempArmyData);
                }
                break;
            }
        }
        else if (tempModel == EnterMapModle.FIGHT_VIDEO_REPLAY)
        {
            Building BarrackBuilding = gameObject.GetComponent<Building>();
            // Replays read each barrack's roster from the recorded fight rather than from the map
            // data, then decode IDs the same way as the PVP branch.
            Dictionary<int, List<msg_CampHero>> infos = Common.Base.MonoSingleton<FightCommandPlayer>.GetInstance().GetBarrackInfo();
            if (!infos.ContainsKey(BarrackBuilding.GetBuildingData().id))
            {
                return;
            }
            for (int i = 0; i < infos[BarrackBuilding.GetBuildingData().id].Count; ++i)
            {
                int _heroId = (int)infos[BarrackBuilding.GetBuildingData().id][i].data_id;
                int _heroTypeL = _heroId / 100;
                int _heroType = _heroId % 100;
                int _heroLvId = _heroTypeL * 100 + 1;

                ArmyData TempArmyData = DefenseFightScriptManager.MakeArmyData(_heroLvId, _heroType, _heroType, (int)infos[BarrackBuilding.GetBuildingData().id][i].skill_lv);
                TempArmyData.mSide = ArmySide.Defend;
                TempArmyData.id = Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(TempArmyData.mSide);
                mGenerateArmyQueue.Enqueue(TempArmyData);
                if (TempArmyData.hero != null)
                {
                    Common.Base.MonoSceneSingleton<FightManager>.GetInstance().MakeArmyTalentData(TempArmyData);
                }
                ArmyFactory.GetInstance().GenerateArmyForCache(TempArmyData);
            }
        }
        else if (tempModel == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY ||
            tempModel == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY ||
            tempModel == EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY)
        {
            // PVE-style replays rebuild the roster from the camp table exactly as the live PVE
            // branch does, so the result depends on mCampID being set the same way.
            for (int i = 0; i < 10; ++i)
            {
                int HeroID = Common.Base.Singleton<TableDataManager>.GetInstance().campidTable.GetInt(mCampID, "hero" + (i + 1));
                if (HeroID < 0)
                {
                    break;
                }

                ArmyData TempArmyData = DefenseFightScriptManager.MakeArmyData(HeroID / 100 * 100 + 1, HeroID % 100, HeroID % 100, 1);
                TempArmyData.mSide = ArmySide.Defend;
                TempArmyData.id = Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(TempArmyData.mSide);
                mGenerateArmyQueue.Enqueue(TempArmyData);
                if (TempArmyData.hero != null)
                {
                    Common.Base.MonoSceneSingleton<FightManager>.GetInstance().MakeArmyTalentData(TempArmyData);
                }
                ArmyFactory.GetInstance().GenerateArmyForCache(TempArmyData);
            }
        }

        // Takes the first army off the queue, or leaves it null when the queue is empty, and sets
        // its power cost before any frame can produce.
        SetNextGenerateInfo();

        /// 设置GenerateProgress
        if (Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {
            // The progress display is given this controller so it can poll
            // GetCurrentGeneratePercentage and the next army info.
            gameObject.GetComponent<AttachmentRender>().InitBarrackGenerateProgress(this);
        }
    }     

    /// <summary>
    /// 设置下一个建造英雄信息
    /// </summary>
    private void SetNextGenerateInfo()
    {
        // Only these modes, or any fight before the first-fight guide is done, advance the queue.
        // In any other mode mNextGenerateArmy keeps its previous value, but the change message is
        // still broadcast.
        if (Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE ||//PVE
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_ATTACK ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.LEGEND || //传奇
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||//防守
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_ATTACK ||//无尽远征
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR||//探险
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_ATTACK||//PVP
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FRIENDS_BATTLE ||//好友切磋
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_SELF ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.User_GuideAttack ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY || // 战报重放
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_VIDEO_REPLAY ||
            Common.Base.MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE ||
            !Common.Base.Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight)
            )

        {
            /// 兵队列不为空
            if (mGenerateArmyQueue.Count > 0)
            {
                mNextGenerateArmy = mGenerateArmyQueue.Dequeue();
                // The cost is looked up by the hero's first-level ID, so all levels of one hero
                // type share the same "needpoint" value.
                mNextGenerateHeroNeedPower = Common.Base.Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(((ArmyHeroData)(mNextGenerateArmy.hero)).GetfisrtLevelHeroID(), "needpoint");
            }
            else
            {
                mNextGenerateArmy = null;
            }
        }

        // Sent even when the queue is empty, so listeners can clear their display of the next
        // hero.
        Messenger.Broadcast("BRARRACK_GENERATE_HERO_CHANGE");
    }

    /// <summary>
    /// 在兵营周围寻找可放置兵的格子
    /// </summary>
    private bool FindGridsForProduceSoldier()
    {
        // Cells found in inner rings stay in this list while outer rings are searched. An army can
        // therefore be spread over several rings, with its cells taken in ring order.
        List<GridIndex> CanInstansGrids = new List<GridIndex>();
        int GridCount = Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath;
        // Ring count is the number of role-sized steps that fit between the 12-cell area and the
        // larger map side. Example: a 60-cell side with GridCount 3 gives (60 − 12) / 3 = 16
        // rings.
        int MaxLevel = (System.Math.Max(GridPlane.GetXGridCountForPath(), GridPlane.GetZGridCountForPath()) - 12) / GridCount;
        // Moves the origin so the barrack footprint sits centered in a 12-cell square. Example: a
        // size-6 barrack at (40, 40) shifts by (12 − 6) / 2 = 3 to (37, 37).
        GridIndex TempGridPosIndexForPath = new GridIndex(BarrackGridPosIndexForPath.XIndex - (12 - BarrackPathGridSize) / 2, BarrackGridPosIndexForPath.ZIndex - (12 - BarrackPathGridSize) / 2);
        GridIndex TempGrid = new GridIndex(-1, -1);
        /// 遍历格子放置
        for (int i = 1; i <= MaxLevel; i++)
        {
            // Each ring starts GridCount cells further out at its corner. The offsets place that
            // start at a role cell's center, matching the half-footprint shift in
            // GridCanPlaceSoldier.
            TempGrid.XIndex = TempGridPosIndexForPath.XIndex - (i - 1) * GridCount + (GridCount - 1) / 2;
            TempGrid.ZIndex = TempGridPosIndexForPath.ZIndex - (i - 1) * GridCount - (GridCount + 1) / 2;
            // Ring i walks 4 × (5 + 2(i − 1)) cells: 20 for ring 1, 28 for ring 2, each one role
            // footprint apart.
            int CircleGridCount = 5 + (i - 1) * 2;
            for (int j = 0; j < 4 * CircleGridCount; ++j)
            {
                if (GridCanPlaceSoldier(TempGrid))
                {
                    GridIndex TmpGrid = new GridIndex(TempGrid.XIndex, TempGrid.ZIndex);
                    CanInstansGrids.Add(TmpGrid);
                    // One cell is needed for the hero plus one per soldier. Example: 4 soldiers
                    // need 5 cells, and the search stops as soon as the fifth free cell is found.
                    if (CanInstansGrids.Count == (mNextGenerateArmy.soldiers.Length + 1))
                    {
                        break;
                    }
                }

                // The walk goes along +X first, then +Z, then −X, then −Z, stepping by a whole
                // role footprint so tested cells do not overlap each other.
                if (j < (CircleGridCount - 1))
                {
                    TempGrid.XIndex = TempGrid.XIndex + GridCount;
                    TempGrid.ZIndex = TempGrid.ZIndex;
                }
                else if (j < (2 * CircleGridCount - 1))
                {
                    TempGrid.XIndex = TempGrid.XIndex;
                    TempGrid.ZIndex = TempGrid.ZIndex + GridCount;
                }
                else if (j < (3 * CircleGridCount - 1))
                {
                    TempGrid.XIndex = TempGrid.XIndex - GridCount;
                    TempGrid.ZIndex = TempGrid.ZIndex;
                }
                else if (j < (4 * CircleGridCount))
                {
                    TempGrid.XIndex = TempGrid.XIndex;
                    TempGrid.ZIndex = TempGrid.ZIndex - GridCount;
                }
            }

            // This check stays after the inner loop because the break there exits only that loop;
            // reaching the target in any ring spawns at once.
            if (CanInstansGrids.Count == (mNextGenerateArmy.soldiers.Length + 1))
            {
                ProduceSoldier(CanInstansGrids);
                return true;
            }
        }
        // Returning false leaves the army queued and the power unspent, so Update tries again on
        // the next frame.
        return false;
    }

    /// <summary>
    /// 在指定格子生成兵
    /// </summary>
    /// <param name="Grids">生成用的格子</param>
    private void ProduceSoldier(List<GridIndex> Grids)
    {
        int soldierID = 0;
        if (mNextGenerateArmy.soldiers.Length > 0)
        {
            soldierID = mNextGenerateArmy.soldiers[0].LevelOneID;
        }
        // The fight manager receives the full cell list, whose first cells come from the innermost
        // rings searched.
        Common.Base.MonoSceneSingleton<FightManager>.GetInstance().CreateArmySpecifyGrid(mNextGenerateArmy, Grids);
    }

    /// <summary>
    /// 某个格子能否生成
    /// </summary>
    /// <param name="TempGrid">当前检测格子</param>
    private bool GridCanPlaceSoldier(GridIndex TempGrid)
    {
        // The walk tracks centers; this shifts to the footprint's lower corner. Example:
        // RoleGridCountForPath 3 moves by (3 − 1) / 2 = 1 on each axis.
        GridIndex pathIndex = new GridIndex(TempGrid.XIndex - (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2, TempGrid.ZIndex - (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2);
        if (AttachmentRender.IsOutOfRange(pathIndex, Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath, GridPlane.GetXGridCountForPath(), GridPlane.GetZGridCountForPath()))
        {
            return false;
        }

        /// 检测与建筑是否重叠
        Dictionary<int, WorldObject>.Enumerator tempEnumerator = Common.Base.MonoSceneSingleton<BuildingManager>.GetInstance().GetNormalBuildings().GetEnumerator();
        while (tempEnumerator.MoveNext())
        {
            if (tempEnumerator.Current.Value == null)
            {
                continue;
            }

            MapBuilding _mapBuilding = tempEnumerator.Current.Value.GetBuildingComponent().GetBuildingData();
            if (AttachmentRender.IsOverlap(pathIndex, Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath, _mapBuilding.GridPosIndexForPath, _mapBuilding.PathGridSize))
            {
                return false;
            }
        }

        Dictionary<int, GameObject>.Enumerator tempPitfallEnumerator = Common.Base.MonoSceneSingleton<BuildingManager>.GetInstance().GetPitfallAndTotem().GetEnumerator();
        while (tempPitfallEnumerator.MoveNext())
        {
            if (tempPitfallEnumerator.Current.Value == null)
            {
                continue;
            }
            MapBuilding _mapBuilding = tempPitfallEnumerator.Current.Value.GetComponent<Building>().GetBuildingData();
            if (AttachmentRender.IsOverlap(pathIndex, Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath, _mapBuilding.GridPosIndexForPath, _mapBuilding.PathGridSize))
            {
                return false;
            }
        }

        // Static objects are stored as plain MapBuilding data, so no null check is made here,
        // unlike the two loops above.
        Dictionary<int, MapBuilding>.Enumerator tempStaticObjectsEnumerator = Common.Base.MonoSceneSingleton<BuildingManager>.GetInstance().GetStaticGameObjectsInfo().GetEnumerator();
        while (tempStaticObjectsEnumerator.MoveNext())
        {
            if (AttachmentRender.IsOverlap(pathIndex, Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath,
                tempStaticObjectsEnumerator.Current.Value.GridPosIndexForPath, tempStaticObjectsEnumerator.Current.Value.PathGridSize))
            {
                return false;
            }
        }

        /// 检测与我方角色是否重叠
        if (!CheckArmys(pathIndex, Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetMyArmys()))
        {
            return false;
        }

        /// 检测与敌方角色是否重叠
        if (!CheckArmys(pathIndex, Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetDefendArmys()))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 检测格子是否与角色重叠
    /// </summary>
    private bool CheckArmys(GridIndex TempGrid, Dictionary<int, Army> TempArmys)
    {
        // Each unit is treated as a role-sized square around its current grid cell. A unit in
        // motion is checked only where it stands on this frame.
        Dictionary<int, Army>.Enumerator tempEnumerator = TempArmys.GetEnumerator();
        while (tempEnumerator.MoveNext())
        {
            if (tempEnumerator.Current.Value == null)
            {
                continue;
            }

            GameObject _hero = tempEnumerator.Current.Value.GetHero();
            if (_hero != null)
            {
                // World position is converted to a path cell, then shifted to the corner with the
                // same (G − 1) / 2 offset as the tested cell, so both squares use the same
                // reference.
                GridIndex _HeroGridIndex = GridPlane.GetPathGridIndex(_hero.transform.position);
                _HeroGridIndex.XIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                _HeroGridIndex.ZIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;

                if (AttachmentRender.IsOverlap(TempGrid, Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath,
                    _HeroGridIndex, Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath))
                {
                    return false;
                }
            }

            List<GameObject> _Soldiers = tempEnumerator.Current.Value.GetSoldiers();
            for (int i = 0; i < _Soldiers.Count; ++i)
            {
                if (_Soldiers[i] == null)
                {
                    continue;
                }

                GridIndex _SoldierGridIndex = GridPlane.GetPathGridIndex(_Soldiers[i].transform.position);
                _SoldierGridIndex.XIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;
                _SoldierGridIndex.ZIndex -= (Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath - 1) / 2;

                if (AttachmentRender.IsOverlap(TempGrid, Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath,
                    _SoldierGridIndex, Common.Base.Singleton<GlobalConfig>.GetInstance().RoleGridCountForPath))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Only stops Update from running; power, queue and the battle trigger state are kept, so
    /// Resume continues where production stopped.
    /// </summary>
    public void Pause()
    {
        mPausing = true;
    }

    public void Resume()
    {
        mPausing = false;
    }
    
    
    private void ActivityKingDefenseLevelSwitch()
    {
        // The old working queue is dropped and replaced with a deep copy of the backup. The backup
        // itself stays untouched, so each later level switch can restore it again.
        mGenerateArmyQueue.Clear();

        mGenerateArmyQueue  = Util.DeepCopy(mGenerateArmyQueueForKingDfense);

        // Picks the first army of the restored roster and resets its power cost; stored power is
        // not cleared.
        SetNextGenerateInfo();
    }

    public void SetBarrackIDByKingDefense(int dataId)
    {
        // Only takes effect on the next KingDefenseUpDataArmy, which passes this ID back into
        // InitBarrack.
        BarrackID = dataId;
    }

    private void KingDefenseUpDataArmy()
    {
        // Cleared first because InitBarrack refills the backup queue in king-defense modes;
        // without this, rosters would pile up across levels.
        mGenerateArmyQueueForKingDfense.Clear();
        
        // InitBarrack is rerun with the building's current grid position. In king-defense modes it
        // pauses the barrack and refills both queues.
        InitBarrack(BarrackID,gameObject.GetComponent<Building>().GetBuildingData().GridPosIndexForPath,BarrackPathGridSize);
        
        // Replaces the working queue InitBarrack just filled with a copy of the backup, then
        // Resume clears the pause InitBarrack set. Resume must come last or the barrack stays
        // paused.
        ActivityKingDefenseLevelSwitch();
        
        Resume();
    }
}
