/*
 * Drives the family PVP battle screen, which shows both families' names, levels, scores and flags,
 * a countdown to the close of the fight stage, and a "war situation" list of enemy buildings.
 * Start registers network, click, toggle and messenger handlers only while the player is in a
 * family and the stage is FIGHT; otherwise it shows a message box that returns to the main scene.
 * The level toggles rebuild the building list through a coroutine, and each list item reports the
 * selected building and defender slot through the messenger. Those two stored values then drive
 * the gray-out of the detect and attack buttons and the requests those buttons send.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Base;
using UnityEngine.UI;
using NetProto;
using System;
using LitJson;
using Common.Tools;

/// <summary>
/// UI界联盟PVP
/// </summary>
public class UIFamilyPVPCanvas : UIPanel
{
    public Text AttackNumText;
    public Text MyFamilyName;
    public Text MyLevelText;
    public Text MyCupNum;
    public FmlFlagItem MyFlag;
    public Text EnemyFamilyName;
    public Text EnemyLevelText;
    public Text EnemyCupNum;
    public FmlFlagItem EnemyFlag;
    public Text TimeText;
    public GameObject WarSituationButton;
    public GameObject HomeButton;
    public GameObject WarSituationArea;
    public GameObject CloseBtnForWarSituation;
    public Toggle AllBuildingBtn;
    public Toggle OneLevelBuildingBtn;
    public Toggle TwoLevelBuildingBtn;
    public Toggle ThreeLevelBuildingBtn;
    public AtlasImage AllBuildingBtnImage;
    public AtlasImage OneLevelBuildingBtnImage;
    public AtlasImage TwoLevelBuildingBtnImage;
    public AtlasImage ThreeLevelBuildingBtnImage;
    public GameObject NotHaveBuildingText;
    public GameObject DetectBtn;
    public Image DetectBtnImage;
    public GameObject AttackBtn;
    public Image AttackBtnImage;
    public Text AttackBtnText;

    /// <summary>
    /// Defender slot picked in the war situation list; -1 means nothing is selected, and the detect
    /// and attack handlers treat any negative value as no target.
    /// </summary>
    private int mCurSelectedPosForWarSituation = -1;
    private uint mCurSelectedBuildingForWarSituation = 0;
    /// <summary>
    /// Active filter: -1 none, 0 all buildings, 1 to 3 a single building type; the toggle handlers
    /// compare against it to skip a rebuild when the same filter is switched on again.
    /// </summary>
    private int mCurSelectedToggle = -1;
    /// <summary>
    /// Set only when the war situation area opens during a fight cooldown, so Update redraws the
    /// attack button countdown each second until RefreshAttackText finds the cooldown over.
    /// </summary>
    private bool mFightCDUpdate = false;

    public Transform BuildingsParent;
    private Coroutine mGenerateBuildingsCoroutine;

    private float mLastRefreshTime = 0f;

    /// <summary>
    /// Keeps the stage-ended message box to a single showing; Start sets it too, so Update does not
    /// open a second box on top of the first.
    /// </summary>
    private bool mShowFightStageEndMessageBox = false;    

    void Start()
    {
        if (!Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily)
        {   
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(217807), OnReturnMainScene, null);
            return;
        }

        // Leaving early skips all handler registration and InitPanelInfo, so in this case the
        // panel only waits for the message box callback.
        if (UIFamilyPVPEntryCanvas.GetPVPCurStage() != FamilyPVPStage.FIGHT)
        {
            mShowFightStageEndMessageBox = true;
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(217875), OnReturnMainScene, null);
            return;
        }        

        NetMsgQueue.AddHandler(20010, OnDetectPlayerResponse);

        AllBuildingBtn.onValueChanged.AddListener(OnToggleForAllBuildingChange);
        OneLevelBuildingBtn.onValueChanged.AddListener(OnToggleForOneLevelBuildingChange);
        TwoLevelBuildingBtn.onValueChanged.AddListener(OnToggleForTwoLevelBuildingChange);
        ThreeLevelBuildingBtn.onValueChanged.AddListener(OnToggleForThreeLevelBuildingChange);
        NetMsgQueue.AddHandler(22401, OnFamilyKickedPush);
        EventTriggerManager.SetClickHandler(HomeButton, OnHomeBtnClick);
        EventTriggerManager.SetClickHandler(WarSituationButton, OnWarSituationBtnClick);
        EventTriggerManager.SetClickHandler(CloseBtnForWarSituation, OnCloseBtnForWarSituationClick);
        EventTriggerManager.SetClickHandler(DetectBtn, OnWarSituationDetectBtnClick);
        EventTriggerManager.SetClickHandler(AttackBtn, OnWarSituationAttackBtnClick);
        Messenger.AddListener<UInt32,int>("FAMILY_PVP_WAR_SITUATION_ITEM_SELECTED", OnWarSituationItemSelected);

        // Runs after the handlers are in place, filling the header from data already held by
        // FamilyManager and FamilyMapDataManager.
        InitPanelInfo();
    }

    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(20010, OnDetectPlayerResponse);
        NetMsgQueue.RemoveHandler(22401, OnFamilyKickedPush);
        EventTriggerManager.SetClickHandler(HomeButton, null);
        EventTriggerManager.SetClickHandler(WarSituationButton, null);
        EventTriggerManager.SetClickHandler(CloseBtnForWarSituation, null);
        EventTriggerManager.SetClickHandler(DetectBtn, null);
        EventTriggerManager.SetClickHandler(AttackBtn, null);
        AllBuildingBtn.onValueChanged.RemoveListener(OnToggleForAllBuildingChange);
        OneLevelBuildingBtn.onValueChanged.RemoveListener(OnToggleForOneLevelBuildingChange);
        TwoLevelBuildingBtn.onValueChanged.RemoveListener(OnToggleForTwoLevelBuildingChange);
        ThreeLevelBuildingBtn.onValueChanged.RemoveListener(OnToggleForThreeLevelBuildingChange);
        Messenger.RemoveListener<UInt32,int>("FAMILY_PVP_WAR_SITUATION_ITEM_SELECTED", OnWarSituationItemSelected);
    }

    void Update()
    {
        // Time.realtimeSinceStartup ignores Time.timeScale, so this block runs about once per real
        // second even if game time is scaled or paused.
        if (Time.realtimeSinceStartup - mLastRefreshTime >= 1f)
        {
            mLastRefreshTime = Time.realtimeSinceStartup;
            if (WarSituationArea.activeSelf && mFightCDUpdate)
            {
                RefreshAttackText();
            }
            if (UIFamilyPVPEntryCanvas.GetPVPCurStage() != FamilyPVPStage.FIGHT)
            {
                if (!mShowFightStageEndMessageBox)
                {
                    mShowFightStageEndMessageBox = true;
                    Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(217875), OnReturnMainScene, null);
                }
            }
            else
            {
                // The countdown comes from the server clock, not the device clock, together with
                // the close day and close time in row 3 of family_warTable; GetRemainTime turns
                // these into the value that FormatTimeStr displays.
                DateTime curTime = Util.GetUTCFromServerTimeStamps((long)Singleton<ServerTimer>.GetInstance().GetServerTime());
                int closeDay = Singleton<TableDataManager>.GetInstance().family_warTable.GetInt(3, "close_day");
                int closeTime = Singleton<TableDataManager>.GetInstance().family_warTable.GetInt(3, "close_time");
                int t = Util.GetRemainTime(curTime, closeDay, closeTime);
                TimeText.text = AttachmentRender.FormatTimeStr(t);
            }
        }
    }

    /// <summary>
    /// Receives the FAMILY_PVP_WAR_SITUATION_ITEM_SELECTED message from a list item, stores the
    /// selection for the button handlers, and grays the buttons to match what those handlers will
    /// accept.
    /// </summary>
    void OnWarSituationItemSelected(UInt32 buildingID, int pos)
    {
        mCurSelectedBuildingForWarSituation = buildingID;
        mCurSelectedPosForWarSituation = pos;
        Dictionary<uint, FamilyPVPBuilding> buildings = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();
        // Detect is grayed for a building with IsLose above zero or when no slot is chosen; these
        // are the same two checks OnWarSituationDetectBtnClick uses to ignore the click.
        if (buildings[buildingID].IsLose > 0 || pos < 0)
        {
            DetectBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            DetectBtnImage.material = null;
        }
        // Attack adds two more conditions, that the point can be attacked and that attacks remain;
        // this matches the first guard in OnWarSituationAttackBtnClick.
        if (!Map_FamilyPVPPoint.IsPVPPointCanAttack(buildingID) || buildings[buildingID].IsLose > 0 || pos < 0 || MonoSingleton<FamilyMapDataManager>.GetInstance().MyRemainAttackCount <= 0)
        {
            AttackBtnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            AttackBtnImage.material = null;
        }
    }

    /// <summary>
    /// The four toggle handlers differ only in their filter value; "btn_blue" marks the active
    /// toggle and "btn_hero02" the inactive ones.
    /// </summary>
    void OnToggleForAllBuildingChange(bool isOn)
    {
        if (isOn)
        {
            if (mCurSelectedToggle == 0)
            {
                return;
            }
            // The old list is cleared, and any running generation stopped, before the new
            // coroutine starts, so items from two filters never mix.
            ClearBuildingsForWarSituation();
            mCurSelectedToggle = 0;
            AllBuildingBtnImage.spriteName = "btn_blue";
            mGenerateBuildingsCoroutine = StartCoroutine(IEGenerateBuildingsForWarSituation(0));
        }
        else
        {
            AllBuildingBtnImage.spriteName = "btn_hero02";
        }
    }

    void OnToggleForOneLevelBuildingChange(bool isOn)
    {
        if (isOn)
        {
            if (mCurSelectedToggle == 1)
            {
                return;
            }
            ClearBuildingsForWarSituation();
            mCurSelectedToggle = 1;
            OneLevelBuildingBtnImage.spriteName = "btn_blue";
            mGenerateBuildingsCoroutine = StartCoroutine(IEGenerateBuildingsForWarSituation(1));
        }
        else
        {
            OneLevelBuildingBtnImage.spriteName = "btn_hero02";
        }
    }

    void OnToggleForTwoLevelBuildingChange(bool isOn)
    {
        if (isOn)
        {
            if (mCurSelectedToggle == 2)
            {
                return;
            }
            ClearBuildingsForWarSituation();
            mCurSelectedToggle = 2;
            TwoLevelBuildingBtnImage.spriteName = "btn_blue";
            mGenerateBuildingsCoroutine = StartCoroutine(IEGenerateBuildingsForWarSituation(2));
        }
        else
        {
            TwoLevelBuildingBtnImage.spriteName = "btn_hero02";
        }
    }

    void OnToggleForThreeLevelBuildingChange(bool isOn)
    {
        if (isOn)
        {
            if (mCurSelectedToggle == 3)
            {
                return;
            }
            ClearBuildingsForWarSituation();          
            mCurSelectedToggle = 3;
            ThreeLevelBuildingBtnImage.spriteName = "btn_blue";
            mGenerateBuildingsCoroutine = StartCoroutine(IEGenerateBuildingsForWarSituation(3));
        }
        else
        {
            ThreeLevelBuildingBtnImage.spriteName = "btn_hero02";
        }
    }

    /// <summary>
    /// Collects the buildings that match showType, where 0 accepts every building; for example,
    /// with buildings of type 1, 2 and 2 and showType 2, two items are built. An empty result shows
    /// the "no building" text and creates nothing.
    /// </summary>
    IEnumerator IEGenerateBuildingsForWarSituation(int showType)
    {
        Dictionary<uint, FamilyPVPBuilding> buildings = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();
        List<FamilyPVPBuilding> tempBuildings = new List<FamilyPVPBuilding>();
        var enumerator = buildings.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (showType != enumerator.Current.Value.BuildingType && showType != 0)
            {
                continue;
            }
            tempBuildings.Add(enumerator.Current.Value);
        }
        if (tempBuildings.Count == 0)
        {
            NotHaveBuildingText.SetActive(true);
            yield break;
        }
        NotHaveBuildingText.SetActive(false);
        List<FamilyPVPBuilding> showBuildins;
        // AutoSort orders by IsLose, then BuildingType, then BuildingID, so buildings with IsLose
        // 0 come before lost ones within the list.
        MemberInfoStringBool isLose = new MemberInfoStringBool("IsLose", false);
        MemberInfoStringBool buildingType = new MemberInfoStringBool("BuildingType", false);
        MemberInfoStringBool buildingId = new MemberInfoStringBool("BuildingID", false);
        showBuildins = Util.AutoSort(tempBuildings, isLose, buildingType, buildingId);
        FamilyWarSituation tempBuilding = Util.LoadResource<FamilyWarSituation>("Prefab/Control/FamilyWarSituation");
        for (int i = 0; i < showBuildins.Count; i++)
        {
            FamilyWarSituation building = Instantiate<FamilyWarSituation>(tempBuilding);
            building.Init(showBuildins[i]);
            // After reparenting under BuildingsParent, scale, position and rotation are reset to
            // identity values so that the parent layout decides where the item is placed.
            building.transform.SetParent(BuildingsParent);
            building.transform.localScale = Vector3.one;
            building.transform.localPosition = Vector3.zero;
            building.transform.localRotation = Quaternion.identity;
            if (i == 0)
            {
                // Only the first item auto-selects a defender, which sends the selection message
                // and sets the initial button state.
                building.SelectFirstNotDestroyPlayer();
            }
            // One item is created per frame, so a long list is spread over several frames; a
            // filter change or close during this is stopped by ClearBuildingsForWarSituation.
            yield return null;//显示第一项的玩家信息
        }
        yield return null;
    }

    void InitPanelInfo()
    {
        if (MonoSingleton<FamilyMapDataManager>.GetInstance().battle_Flag == 0)
        {
            // With battle_Flag 0 the text shows the remaining attacks and a maximum read as an int
            // from the "value" column of shareconfig row 100201; int.Parse throws if that cell is
            // not an integer.
            AttackNumText.text = string.Format(Lang.GetUIString(218031), MonoSingleton<FamilyMapDataManager>.GetInstance().MyRemainAttackCount,int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100201, "value")));
        }
        else
        {
            AttackNumText.text = Lang.GetUIString(218030);            
        } 
        MyFamilyName.text = Singleton<FamilyManager>.GetInstance().GetFamilyData().name;
        MyLevelText.text = "Lv." + Singleton<FamilyManager>.GetInstance().GetFamilyData().lv;
        MyCupNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().MyFamilyScore.ToString();
        MyFlag.Init(Singleton<FamilyManager>.GetInstance().GetFamilyData().photo_id);
        EnemyFamilyName.text = MonoSingleton<FamilyMapDataManager>.GetInstance().TargetFamilyName;
        EnemyLevelText.text = "Lv." + MonoSingleton<FamilyMapDataManager>.GetInstance().TargetFamilyLevel;
        EnemyCupNum.text = MonoSingleton<FamilyMapDataManager>.GetInstance().EnemyFamilyScore.ToString();
        EnemyFlag.Init(MonoSingleton<FamilyMapDataManager>.GetInstance().TargetFamilyFlag);

    }

    /// <summary>
    /// Stops generation before destroying items; otherwise the coroutine would keep adding items to
    /// a list that has just been emptied.
    /// </summary>
    void ClearBuildingsForWarSituation()
    {
        if (mGenerateBuildingsCoroutine != null)
        {
            StopCoroutine(mGenerateBuildingsCoroutine);
        }
        // DestroyImmediate removes each child at once and lowers childCount, so the loop runs from
        // the last index down to keep the remaining indices valid.
        for (int i = BuildingsParent.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(BuildingsParent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// The checks run in order: target validity and remaining attacks, then fight cooldown, then
    /// whether the building is already in a fight. Only when all pass does the squad screen open,
    /// and it calls DoAttack when confirmed.
    /// </summary>
    void OnWarSituationAttackBtnClick(GameObject go, PointerEventData eventData)
    {
        Dictionary<uint, FamilyPVPBuilding> buildings = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();
        if (!Map_FamilyPVPPoint.IsPVPPointCanAttack(mCurSelectedBuildingForWarSituation) || buildings[mCurSelectedBuildingForWarSituation].IsLose > 0 || mCurSelectedPosForWarSituation < 0 || MonoSingleton<FamilyMapDataManager>.GetInstance().MyRemainAttackCount <= 0)
        {
            return;
        }
        // While a fight cooldown is running, the click goes to PlayerData's clear-cooldown flow
        // and the attack is not started.
        if (0 != Singleton<PlayerData>.GetInstance().GetCurFightCDTime())
        {
            Singleton<PlayerData>.GetInstance().OnClearFightCDClick();
            return;
        }
        
        var curBuilding = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo()[mCurSelectedBuildingForWarSituation];
        if (curBuilding.IsFighting > 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217880), MessageAlertType.CENTRE);
            return;
        }
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.FAMILY_PVP, DoAttack, null);
    }

    void OnContinueCheck(bool tempb)
    {
        if (!tempb)
            return;
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.FAMILY_PVP, DoAttack, null);
    }

    /// <summary>
    /// Stores the building and slot in MapDataManager first, so the later map entry knows its
    /// target, then sends the attack request for the same pair.
    /// </summary>
    void DoAttack()
    {
        MonoSingleton<MapDataManager>.GetInstance().SetFamilyPVPEnterMapInfo(mCurSelectedBuildingForWarSituation, mCurSelectedPosForWarSituation);
        MonoSingleton<FamilyMapDataManager>.GetInstance().NetFamilyPVPAttack(mCurSelectedBuildingForWarSituation, mCurSelectedPosForWarSituation);
    }

    /// <summary>
    /// Reports whether winning this building's fight would push any resource above the player's
    /// cap. The reward row is picked by family level and then by building_type - 1, so type 2 uses
    /// index 1. For example, a held 900, a reward of 200 and a cap of 1000 give 1100 &gt; 1000, so
    /// the method returns true.
    /// </summary>
    public static bool IsResourceOverproof(uint buildingID)
    {
        int level = (int)Singleton<FamilyManager>.GetInstance().GetFamilyData().lv;
        int buildingType = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((int)buildingID, "building_type");
        int[] level_rewardId = Singleton<TableDataManager>.GetInstance().familyTable.GetIntArray(level, "pvp_fightrewardid");
        int rewardId = level_rewardId[buildingType - 1];
        int[] resourceTypes = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(rewardId, "familypve_resourcetype");
        int[] addResourceNums = Singleton<TableDataManager>.GetInstance().family_pvereward.GetIntArray(rewardId, "familypve_resourcenum");
        // resourceTypes and addResourceNums are read as parallel arrays of the same index; entries
        // with a type of 0 or less are skipped as empty slots.
        for (int i = 0; i < resourceTypes.Length; i++)
        {
            int rType = resourceTypes[i];
            int addNum = addResourceNums[i];
            if (rType <= 0)
            {
                continue;
            }
            if (addNum + Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)rType) > Singleton<PlayerManager>.GetInstance().GetMoneyMax((SourceType)rType))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks up the defender in the selected slot of the selected building, sends the detect
    /// request for its Guid, and records detect mode so that the later scene load knows the target.
    /// </summary>
    void OnWarSituationDetectBtnClick(GameObject go, PointerEventData eventData)
    {
        var buildings = MonoSingleton<FamilyMapDataManager>.GetInstance().GetPVPBuildingsInfo();
        if (buildings[mCurSelectedBuildingForWarSituation].IsLose > 0)
        {
            return;
        }
        if (mCurSelectedPosForWarSituation < 0)
        {
            return;
        }
        FamilyPVPholdPanelShort.NetFamilyPVPDetect(buildings[mCurSelectedBuildingForWarSituation].DefenseUsers[mCurSelectedPosForWarSituation].Guid);
        MonoSingleton<MapDataManager>.GetInstance().SetFamilyPVPEnterMapInfo(EnterMapModle.FAMILY_PVP_DETECT, mCurSelectedBuildingForWarSituation, mCurSelectedPosForWarSituation, false);
        // The screen stays locked until OnDetectPlayerResponse unlocks it, whatever the response
        // result.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    /// <summary>
    /// Resetting mCurSelectedToggle to -1 makes the next opening pass the same-filter guard and
    /// rebuild the list.
    /// </summary>
    void OnCloseBtnForWarSituationClick(GameObject go, PointerEventData eventData)
    {
        ClearBuildingsForWarSituation();
        mCurSelectedToggle = -1;
        WarSituationArea.SetActive(false);
    }

    void OnWarSituationBtnClick(GameObject go, PointerEventData eventData)
    {
        // If the toggle is already on, setting isOn raises no event, so the direct call does the
        // rebuild. If it was off, the event rebuilds first and the direct call returns at the
        // mCurSelectedToggle == 0 guard, so the list is built once either way.
        AllBuildingBtn.isOn = true;
        OnToggleForAllBuildingChange(true);
        OneLevelBuildingBtn.isOn = false;
        TwoLevelBuildingBtn.isOn = false;
        ThreeLevelBuildingBtn.isOn = false;
        WarSituationArea.SetActive(true);
        if (Singleton<PlayerData>.GetInstance().GetCurFightCDTime() > 0)
        {
            mFightCDUpdate = true;
        }
        RefreshAttackText();
    }

    void RefreshAttackText()
    {
        if (Singleton<PlayerData>.GetInstance().GetCurFightCDTime() > 0)
        {
            // The cooldown value is multiplied by 1000 before GetNeedTimeStr formats it; for
            // example, 30 becomes 30000.
            AttackBtnText.text = Util.GetNeedTimeStr((ulong)Singleton<PlayerData>.GetInstance().GetCurFightCDTime() * 1000);
        }
        else
        {
            // Clearing the flag stops Update from calling this again until the area is reopened
            // during a new cooldown.
            mFightCDUpdate = false;
            AttackBtnText.text = Lang.GetUIString(13008);
        }
    }

    void OnHomeBtnClick(GameObject go, PointerEventData eventData)
    {
        Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
    }

    void OnReturnMainScene(bool ok)
    {
        Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
    }

    void Awake()
    {
        
    }

    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();
    }

    /// <summary>
    /// 处理被踢出家族的情况
    /// </summary>
    void OnFamilyKickedPush(object sender, EventArgs pk)
    {
        // Only a result of 0 sends the player back through the message box to the main scene;
        // other results are ignored here.
        msg_g2c_coc_kicked_push msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_kicked_push>();
        if (msg.result == 0)//被踢出联盟了
        {        
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(217807), OnReturnMainScene, null);
        }
    }
    
    /// <summary>
    /// Stores the target's buildings and trap and totem data, sets detect mode, and loads the
    /// defense fight scene only on result 0; the server clock is updated from the response in every
    /// case.
    /// </summary>
    void OnDetectPlayerResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_check_other_by_guid msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_check_other_by_guid>();
        if (msg.result == 0)
        {
            MonoSingleton<MapDataManager>.GetInstance().SetTargetPlayerNormalBuildingInfoForPVP(msg.check_player_build);
            MonoSingleton<MapDataManager>.GetInstance().SetTargetPlayerOitfallTotemInfoForPVP(msg.traptotemInfo);
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(EnterMapModle.FAMILY_PVP_DETECT);
            Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainBaseDefenseFigntSceneName);
        }
        Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestamps);
    }
}
