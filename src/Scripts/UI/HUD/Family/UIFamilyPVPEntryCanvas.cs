/*
 * Runs the family domain map's HUD. It fills the player header and, when a building is selected on
 * the map, shows a one- or two-button handle panel that follows the camera. From there it opens
 * the defense setup, domain defense list, player selection and family battle record panels. Map
 * and panel events arrive as Messenger string events registered in Awake and Start, network
 * replies arrive through NetMsgQueue handlers, and OnDestroy removes both. List panels are rebuilt
 * by coroutines that instantiate one prefab per frame under a parent transform, and two int fields
 * hold the selected toggle, with -1 meaning none, so repeated toggle events can return early.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using NetProto;

/// <summary>
/// Map listeners are registered in Awake and run even when the membership check in Start fails,
/// whereas toggle, click and network handlers are wired in Start only for family members; OnDestroy
/// unregisters both sets.
/// </summary>
public class UIFamilyDomainCanvas : UIPanel {
    /// <summary>
    /// Its value is passed unchanged to the FAMILY_DOMAIN_SHOW_PLAYERS broadcast by
    /// OnShowDefenseToggleChange.
    /// </summary>
    public Toggle ShowDefenseInfo;

    /// <summary>
    /// 头像框
    /// </summary>
    public AtlasImage Head;

    /// <summary>
    /// Filled in OnOpenPanel with the player level after the Lv. prefix, so level 12 shows Lv.12.
    /// </summary>
    public Text LevelText;

    public Text PlayerName;

    /// <summary>
    /// Shows the player's Coc_Donate money amount and is set only in OnOpenPanel, so it keeps that
    /// value while the panel stays open.
    /// </summary>
    public Text ContributeValueText;

    /// <summary>
    /// 战斗按钮
    /// </summary>
    public GameObject PVPButton;

    /// <summary>
    /// 我的战绩按钮
    /// </summary>
    public GameObject ScoreButton;

    /// <summary>
    /// 返回按钮
    /// </summary>
    public GameObject HomeButton;

    /// <summary>
    /// 1个按钮的建筑交互面板
    /// </summary>
    public FamilyBuildingHandleButtonControl OneButtonPanel;

    /// <summary>
    /// 2个按钮的建筑交互面板
    /// </summary>
    public FamilyBuildingHandleButtonControl TwoButtonPanel;

    /// <summary>
    /// 防守设定面板
    /// </summary>
    public GameObject DefenseSetPanel;
    /// <summary>
    /// 关闭防守设定面板按钮
    /// </summary>
    public GameObject CloseBtnForDefenseSetPanel;

    /// <summary>
    /// Resized in InitDefenseSetPanel by the selected building's point type: 200x150 for type 1 and
    /// 367x270 for any other type.
    /// </summary>
    public AtlasImage BuildingIcon;
    /// <summary>
    /// Its text is built from format string 18365 with the building name and type text, and its
    /// local y is set to 86 for point type 1 and 55 otherwise.
    /// </summary>
    public Text BuildingName;
    /// <summary>
    /// Shows the localized prefix 18362 followed by the names of the selected building's
    /// front_building entries.
    /// </summary>
    public Text PreposeBuildingText;

    /// <summary>
    /// InitDefenseSetPanel indexes slots 0 to 2, so the array needs at least three entries; each
    /// slot is initialised as LOCK, ADD or PLAYER.
    /// </summary>
    public DomainDefenseSetPlayerInfo[] Player;

    /// <summary>
    /// 领地防守玩家选择面板
    /// </summary>
    public GameObject PlayerSelectPanel;
    /// <summary>
    /// 玩家选择物体的父物体
    /// </summary>
    public Transform PlayerSelectItemParent;
    /// <summary>
    /// 关闭玩家选择面板按钮
    /// </summary>
    public GameObject CloseBtnForPlayerSelectPanel;
    /// <summary>
    /// 领地防守设定面板
    /// </summary>
    public GameObject DomainDefensePanel;
    /// <summary>
    /// 领地防守设定面板关闭按钮
    /// </summary>
    public GameObject CloseBtnForDomainDefensePanel;


    /// <summary>
    /// 建筑信息列表按钮
    /// </summary>
    public AtlasImage BuildingListBtn;
    /// <summary>
    /// 玩家列表按钮
    /// </summary>
    public AtlasImage PlayerListBtn;
    /// <summary>
    /// 建筑信息层
    /// </summary>
    public GameObject BuildingsInfoArea;
    /// <summary>
    /// 玩家列表层
    /// </summary>
    public GameObject PlayersInfoArea;
    /// <summary>
    /// 建筑信息父物体
    /// </summary>
    public Transform BuildingsInfoParent;
    /// <summary>
    /// 玩家列表信息Parent
    /// </summary>
    public Transform PlayersInfoParent;
    /// <summary>
    /// 查看所有建筑信息Toggle
    /// </summary>
    public Toggle ToggleForAllBuilding;
    /// <summary>
    /// 查看1级建筑Toggle
    /// </summary>
    public Toggle ToggleForOneLevel;
    /// <summary>
    /// 查看2级建筑Toggle
    /// </summary>
    public Toggle ToggleForTowLevel;
    /// <summary>
    /// 查看3级建筑Toggle
    /// </summary>
    public Toggle ToggleForThreeLevel;

    /// <summary>
    /// 家族战绩面板
    /// </summary>
    public GameObject FamilyScorePanel;
    /// <summary>
    /// 家族战绩面板关闭按钮
    /// </summary>
    public GameObject CloseBtnForFamilyScorePanel;
    /// <summary>
    /// 全部战斗次数Text
    /// </summary>
    public Text AllFightNumText;
    /// <summary>
    /// 胜利次数Text
    /// </summary>
    public Text WinFightNumText;
    /// <summary>
    /// 失败次数Text
    /// </summary>
    public Text LoseFightNumText;
    /// <summary>
    /// 平局次数Text
    /// </summary>
    public Text DrawFightNumText;

    /// <summary>
    /// 显示所有战绩Toggle
    /// </summary>
    public Toggle ToggleForAllScore;
    /// <summary>
    /// 显示胜利战绩Toggle
    /// </summary>
    public Toggle ToggleForWinScore;
    /// <summary>
    /// 显示失败战绩Toggle
    /// </summary>
    public Toggle ToggleForLoseScore;
    /// <summary>
    /// 显示平局战绩Toggle
    /// </summary>
    public Toggle ToggleForDrawScore;

    /// <summary>
    /// These four images mirror the score toggles: each gets btn_hero01 when its toggle turns on
    /// and btn_hero02 when it turns off.
    /// </summary>
    public AtlasImage ToggleImageForAllScore;
    public AtlasImage ToggleImageForWinScore;
    public AtlasImage ToggleImageForLoseScore;
    public AtlasImage ToggleImageForDrawScore;

    /// <summary>
    /// 暂无战绩Text
    /// </summary>
    public GameObject NoScoreText;
    /// <summary>
    /// 战绩物体父物体
    /// </summary>
    public Transform ScoreItemParent;
    /// <summary>
    /// 当前生成的建筑协程
    /// </summary>
    private Coroutine mCurGenerateBuildingCoroutine = null;
    /// <summary>
    /// 当前生成的玩家协程
    /// </summary>
    private Coroutine mCurGeneratePlayersCoroutine = null;
    /// <summary>
    /// 当前生成的战绩协程
    /// </summary>
    private Coroutine mCurGenerateScoresCoroutine = null;
    /// <summary>
    /// 防守设定界面当前选中的设定选项
    /// -1 为没有选
    /// 0 为显示所有建筑
    /// 1 为显示1级建筑
    /// 2 为显示2级建筑
    /// 3 为显示3级建筑
    /// </summary>
    private int mCurSelectedDefenseToggleType = -1;
    /// <summary>
    /// 战绩选中类型
    /// -1 为没有选
    /// 0 为显示所有战绩
    /// 1 为显示胜利战绩
    /// 2 为显示失败战绩
    /// 3 为显示平局战绩
    /// </summary>
    private int mCurSelectedScoreToggleType = -1;
    /// <summary>
    /// 当前选中的按钮组
    /// </summary>
    private FamilyBuildingHandleButtonControl mCurShowHandleButtonControl = null;
    /// <summary>
    /// 成功次数
    /// </summary>
    private int mFamilyScoreWinCount = 0;
    /// <summary>
    /// 平局次数
    /// </summary>
    private int mFamilyScoreDrawCount = 0;
    /// <summary>
    /// 失败次数
    /// </summary>
    private int mFamilyScoreLoseCount = 0;
    /// <summary>
    /// 成功战绩列表
    /// </summary>
    private List<msg_manor_gvgrd> mFamilyScoreForWin = new List<msg_manor_gvgrd>();
    /// <summary>
    /// 失败战绩列表
    /// </summary>
    private List<msg_manor_gvgrd> mFamilyScoreForLose = new List<msg_manor_gvgrd>();
    /// <summary>
    /// 平局战绩列表
    /// </summary>
    private List<msg_manor_gvgrd> mFamilyScoreForDraw = new List<msg_manor_gvgrd>();

    /// <summary>
    /// Resets the map's selected building to none, then checks membership. Outside a family it
    /// shows message 217807, whose callback loads the main scene, and returns before any handler is
    /// wired, so none of the panel buttons respond.
    /// </summary>
    private void Start() {
        MonoSingleton<FamilyMapDataManager>.GetInstance().SetCurSelectedBuildingID(0, Vector3.zero);
        if (!Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily) {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(217807), OnReturnMainScene);
            return;
        } else {
            // Network message 22392 is routed to the record reply parser and 22401 to the kicked
            // handler; both are removed again in OnDestroy.
            NetMsgQueue.AddHandler(22392, OnFamilyScoreLoadResponse);
            NetMsgQueue.AddHandler(22401, OnFamilyKickedPush);

            ShowDefenseInfo.onValueChanged.AddListener(OnShowDefenseToggleChange);
            ToggleForAllBuilding.onValueChanged.AddListener(OnToggleForAllBuildingChange);
            ToggleForOneLevel.onValueChanged.AddListener(OnToggleForOneLevelChange);
            ToggleForTowLevel.onValueChanged.AddListener(OnToggleForTwoLevelChange);
            ToggleForThreeLevel.onValueChanged.AddListener(OnToggleForThreeLevelChange);

            ToggleForAllScore.onValueChanged.AddListener(OnToggleForAllScoreChange);
            ToggleForWinScore.onValueChanged.AddListener(OnToggleForWinScoreChange);
            ToggleForLoseScore.onValueChanged.AddListener(OnToggleForLoseScoreChange);
            ToggleForDrawScore.onValueChanged.AddListener(OnToggleForDrawScoreChange);

            EventTriggerManager.SetClickHandler(HomeButton, OnHomeBtnClick);
            EventTriggerManager.SetClickHandler(ScoreButton, OnScoreButtonClick);
            EventTriggerManager.SetClickHandler(PVPButton, OnPVPButtonClick);
            EventTriggerManager.SetClickHandler(CloseBtnForDefenseSetPanel, OnCloseBtnForDefenseSetPanelClick);
            EventTriggerManager.SetClickHandler(CloseBtnForPlayerSelectPanel, OnCloseBtnForPlayerSelectPanelClick);
            EventTriggerManager.SetClickHandler(CloseBtnForDomainDefensePanel, OnCloseBtnForDomainDefensePanelClick);
            EventTriggerManager.SetClickHandler(CloseBtnForFamilyScorePanel, OnCloseBtnForFamilyScorePanelClick);
            EventTriggerManager.SetClickHandler(BuildingListBtn.gameObject, OnBuildingListBtnClick);
            EventTriggerManager.SetClickHandler(PlayerListBtn.gameObject, OnPlayerListBtnClick);

            // The PVP entry panel opens only from this event, not directly from the PVP button
            // click.
            Messenger.AddListener("FAMILY_PVP_INFO_LOAD_RESPONSE", OnFamilyPVPInfoLoadResponse);
        }
    }

    /// <summary>
    /// Registered in Awake so that building selection, camera movement and panel requests from the
    /// map are received before Start runs, whatever the membership outcome.
    /// </summary>
    private void Awake() {
        Messenger.AddListener<uint, Vector3>("FAMILY_DOMAIN_BUILDING_SELECTED", OnDomainBuildingSelected);
        Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.AddListener("FAMILY_DOMAIN_LAND_CLICK", OnDomainLandClick);
        Messenger.AddListener("FAMILY_UNSELECT_CUR_SELECTED_DOMAIN_BUILDING", OnUnSelectCurSelectedBuilding);
        Messenger.AddListener("FAMILY_DOMAIN_BUILDING_DEFENSE_BTN_CLICK", OnDomainBuildingDefenseBtnClick);
        Messenger.AddListener<int, int>("FAMILY_DOMAIN_OPEN_PLAYER_SELECT_PANEL", OnOpenPlayerSelectPanel);
    }

    /// <summary>
    /// Removes every listener added in Awake and Start, including the network handlers, and clears
    /// each click handler by passing null.
    /// </summary>
    private void OnDestroy() {
        ShowDefenseInfo.onValueChanged.RemoveListener(OnShowDefenseToggleChange);
        ToggleForAllBuilding.onValueChanged.RemoveListener(OnToggleForAllBuildingChange);
        ToggleForOneLevel.onValueChanged.RemoveListener(OnToggleForOneLevelChange);
        ToggleForTowLevel.onValueChanged.RemoveListener(OnToggleForTwoLevelChange);
        ToggleForThreeLevel.onValueChanged.RemoveListener(OnToggleForThreeLevelChange);
        ToggleForAllScore.onValueChanged.RemoveListener(OnToggleForAllScoreChange);
        ToggleForWinScore.onValueChanged.RemoveListener(OnToggleForWinScoreChange);
        ToggleForLoseScore.onValueChanged.RemoveListener(OnToggleForLoseScoreChange);
        ToggleForDrawScore.onValueChanged.RemoveListener(OnToggleForDrawScoreChange);

        NetMsgQueue.RemoveHandler(22392, OnFamilyScoreLoadResponse);
        NetMsgQueue.RemoveHandler(22401, OnFamilyKickedPush);

        EventTriggerManager.SetClickHandler(HomeButton, null);
        EventTriggerManager.SetClickHandler(ScoreButton, null);
        EventTriggerManager.SetClickHandler(PVPButton, null);
        EventTriggerManager.SetClickHandler(CloseBtnForDefenseSetPanel, null);
        EventTriggerManager.SetClickHandler(CloseBtnForPlayerSelectPanel, null);
        EventTriggerManager.SetClickHandler(CloseBtnForDomainDefensePanel, null);
        EventTriggerManager.SetClickHandler(CloseBtnForFamilyScorePanel, null);
        EventTriggerManager.SetClickHandler(BuildingListBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(PlayerListBtn.gameObject, null);

        Messenger.RemoveListener<uint, Vector3>("FAMILY_DOMAIN_BUILDING_SELECTED", OnDomainBuildingSelected);
        Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
        Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
        Messenger.RemoveListener("FAMILY_DOMAIN_LAND_CLICK", OnDomainLandClick);
        Messenger.RemoveListener("FAMILY_UNSELECT_CUR_SELECTED_DOMAIN_BUILDING", OnUnSelectCurSelectedBuilding);
        Messenger.RemoveListener("FAMILY_DOMAIN_BUILDING_DEFENSE_BTN_CLICK", OnDomainBuildingDefenseBtnClick);
        Messenger.RemoveListener<int, int>("FAMILY_DOMAIN_OPEN_PLAYER_SELECT_PANEL", OnOpenPlayerSelectPanel);
        Messenger.RemoveListener("FAMILY_PVP_INFO_LOAD_RESPONSE", OnFamilyPVPInfoLoadResponse);
    }

    /// <summary>
    /// Refreshes the header each time the panel opens. PhotoID is used as a dictionary key into
    /// PhotosDic, so an ID that is not a key throws KeyNotFoundException.
    /// </summary>
    protected override void OnOpenPanel() {
        base.OnOpenPanel();
        LevelText.text = "Lv." + Singleton<PlayerManager>.GetInstance().GetPlayerLevel().ToString();
        PlayerName.text = Singleton<PlayerManager>.GetInstance().Name;
        Head.spriteName = Singleton<PlayerManager>.GetInstance().PhotosDic[Singleton<PlayerManager>.GetInstance().PhotoID];
        ContributeValueText.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Coc_Donate).ToString();
    }

    private void Update() {
    }

    private void OnEnable() {
    }

    private void OnDisable() {
    }

    /// <summary>
    /// 打开PVP基础面板
    /// </summary>
    private void OnFamilyPVPInfoLoadResponse() {
        // Opens the entry canvas through UIFamilyMapRoot when FAMILY_PVP_INFO_LOAD_RESPONSE is
        // broadcast.
        MonoSceneSingleton<UIFamilyMapRoot>.GetInstance().OpenPanel(FamilyPanelName.UIFamilyPVPEntryCanvas);
    }

    /// <summary>
    /// 战绩返回
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="pk"></param>
    private void OnFamilyScoreLoadResponse(object sender, EventArgs pk) {
        // Unlocks the screen locked in OnScoreButtonClick before parsing, so the lock is released
        // whatever the result code.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        // The three lists are emptied first so that a reply replaces the records rather than
        // appending to them. On a nonzero result they stay empty while the count fields keep their
        // previous values.
        mFamilyScoreForWin.Clear();
        mFamilyScoreForLose.Clear();
        mFamilyScoreForDraw.Clear();
        msg_g2c_coc_manor_gvgrd_load data = new msg_g2c_coc_manor_gvgrd_load();
        data = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_manor_gvgrd_load>();
        if (data.result == 0) {
            // Header counts come from the reply's win_n, tie_n and lose_n totals, which are
            // separate fields from the record list the rows are built from.
            mFamilyScoreWinCount = (int)data.win_n;
            mFamilyScoreDrawCount = (int)data.tie_n;
            mFamilyScoreLoseCount = (int)data.lose_n;
            // Each record is classified by comparing src_coc_score with tar_coc_score: 3 vs 1 is a
            // win, 2 vs 2 a draw and 1 vs 3 a loss. A record whose is_tar_valid is 0 goes to the
            // win list without comparing scores.
            for (int i = 0; i < data.gvgrd_list.Count; i++) {
                if (data.gvgrd_list[i].is_tar_valid == 0) {
                    mFamilyScoreForWin.Add(data.gvgrd_list[i]);
                } else {
                    if (data.gvgrd_list[i].src_coc_score > data.gvgrd_list[i].tar_coc_score) {
                        mFamilyScoreForWin.Add(data.gvgrd_list[i]);
                    } else {
                        if (data.gvgrd_list[i].src_coc_score == data.gvgrd_list[i].tar_coc_score) {
                            mFamilyScoreForDraw.Add(data.gvgrd_list[i]);
                        } else {
                            if (data.gvgrd_list[i].src_coc_score < data.gvgrd_list[i].tar_coc_score) {
                                mFamilyScoreForLose.Add(data.gvgrd_list[i]);
                            }
                        }
                    }
                }
            }
            // The record panel opens only for result 0.
            ShowFamilyScorePanel();
        }
        // Server time is synced from every reply, successful or not.
        Singleton<ServerTimer>.GetInstance().UpdateTime(data.server_timestamps);
    }

    /// <summary>
    /// 显示家族战绩面板
    /// </summary>
    private void ShowFamilyScorePanel() {
        // Fills the header and starts the All list, then forces the All toggle on. If that toggle
        // changes to on while the stored type is not 0, its handler starts the list again, and
        // ShowScoreItems stops and clears the first run.
        SetFamilyScorePanelInfo();
        ToggleForAllScore.isOn = true;
        ToggleForWinScore.isOn = false;
        ToggleForLoseScore.isOn = false;
        ToggleForDrawScore.isOn = false;
        FamilyScorePanel.SetActive(true);
    }

    /// <summary>
    /// 设置战绩面板显示信息
    /// </summary>
    private void SetFamilyScorePanelInfo() {
        // Each line is a localized label, the separator string 18366 and a count; the All total is
        // win plus draw plus lose, so 5 + 1 + 2 shows 8.
        AllFightNumText.text = Lang.GetUIString(18471) + Lang.GetUIString(18366) + (mFamilyScoreWinCount + mFamilyScoreDrawCount + mFamilyScoreLoseCount).ToString();
        WinFightNumText.text = Lang.GetUIString(18472) + Lang.GetUIString(18366) + mFamilyScoreWinCount.ToString();
        LoseFightNumText.text = Lang.GetUIString(18473) + Lang.GetUIString(18366) + mFamilyScoreLoseCount.ToString();
        DrawFightNumText.text = Lang.GetUIString(18474) + Lang.GetUIString(18366) + mFamilyScoreDrawCount.ToString();
        ShowScoreItems(0);
    }

    /// <summary>
    /// 显示战绩列表
    /// </summary>
    /// <param name="type"></param>
    public void ShowScoreItems(int type) {
        // Stopping before clearing keeps an old coroutine from adding items into the freshly
        // cleared parent.
        if (mCurGenerateScoresCoroutine != null)
            StopCoroutine(mCurGenerateScoresCoroutine);
        ClearScoreItems();
        mCurGenerateScoresCoroutine = StartCoroutine(IEShowFamilyScoreItems(type));
    }

    /// <summary>
    /// 清除战绩对象
    /// </summary>
    private void ClearScoreItems() {
        // Walks children from last to first because DestroyImmediate detaches each child at once,
        // which would shift the indices of a forward loop.
        for (int i = ScoreItemParent.transform.childCount - 1; i >= 0; i--) {
            GameObject.DestroyImmediate(ScoreItemParent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 生成战绩列表
    /// </summary>
    /// <param name="showType"></param>
    /// <returns></returns>
    private IEnumerator IEShowFamilyScoreItems(int showType) {
        // showType 0 joins the win, lose and draw records in that order. 1, 2 and 3 use the
        // matching list itself rather than a copy, and any other value leaves the list empty so
        // only the no-record text shows.
        FamilyScoreItem tempItem = Util.LoadResource<FamilyScoreItem>("Prefab/Control/FamilyScoreItem");
        List<msg_manor_gvgrd> data = new List<msg_manor_gvgrd>();
        if (showType == 0) {
            data.AddRange(mFamilyScoreForWin);
            data.AddRange(mFamilyScoreForLose);
            data.AddRange(mFamilyScoreForDraw);
        } else {
            if (showType == 1) {
                data = mFamilyScoreForWin;
            } else {
                if (showType == 2) {
                    data = mFamilyScoreForLose;
                } else {
                    if (showType == 3) {
                        data = mFamilyScoreForDraw;
                    }
                }
            }
        }
        if (data.Count > 0) {
            NoScoreText.SetActive(false);
        } else {
            NoScoreText.SetActive(true);
        }
        // One item is created per frame. SetParent keeps world position by default, so local
        // scale, position and rotation are reset afterwards.
        for (int i = 0; i < data.Count; i++) {
            FamilyScoreItem building = GameObject.Instantiate<FamilyScoreItem>(tempItem);
            building.Init(data[i]);
            building.transform.SetParent(ScoreItemParent);
            building.transform.localScale = Vector3.one;
            building.transform.localPosition = Vector3.zero;
            building.transform.localRotation = Quaternion.identity;
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// 被踢出家族
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="pk"></param>
    private void OnFamilyKickedPush(object sender, EventArgs pk) {
        // Only a push with result 0 shows message 217807; its callback loads the main scene, the
        // same path Start uses for non-members.
        msg_g2c_coc_kicked_push data = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_kicked_push>();
        if (data.result == 0) {
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(Lang.GetUIString(217807), OnReturnMainScene);
        }
    }

    /// <summary>
    /// 回到主场景
    /// </summary>
    /// <param name="ok"></param>
    private void OnReturnMainScene(bool ok) {
        // The bool from the message box is ignored, so any answer loads the main scene.
        Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
    }

    /// <summary>
    /// 建筑列表点击后操作
    /// </summary>
    private void BuildingListBtnClick() {
        // Returns when the building area is already showing, so repeated clicks on the tab do not
        // rebuild the list.
        if (BuildingsInfoArea.activeSelf) {
            return;
        }
        // btn_hero01 marks the active tab and btn_hero02 the inactive one; PlayerListBtnClick
        // applies the same pair in reverse.
        BuildingListBtn.spriteName = "btn_hero01";
        PlayerListBtn.spriteName = "btn_hero02";
        StopGenerateBuildingCoroutine();
        ClearBuildingsInfoOnDomainDefensePanel();
        ClearPlayersInfoOnDomainDefensePanel();
        // Setting the type to 0 before turning the All toggle on makes
        // OnToggleForAllBuildingChange return early, so the list is generated once, by the
        // coroutine started below.
        mCurSelectedDefenseToggleType = 0;
        ToggleForAllBuilding.isOn = true;
        ToggleForOneLevel.isOn = false;
        ToggleForTowLevel.isOn = false;
        ToggleForThreeLevel.isOn = false;
        mCurGenerateBuildingCoroutine = StartCoroutine(IEShowBuildingsInfo(0));
        BuildingsInfoArea.SetActive(true);
        PlayersInfoArea.SetActive(false);
    }

    /// <summary>
    /// 家族建筑列表点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnBuildingListBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
        BuildingListBtnClick();
    }

    /// <summary>
    /// 玩家列表点击后操作
    /// </summary>
    private void PlayerListBtnClick() {
        // Returns when the player area is already showing, so repeated clicks do not rebuild the
        // list.
        if (PlayersInfoArea.activeSelf) {
            return;
        }
        BuildingListBtn.spriteName = "btn_hero02";
        PlayerListBtn.spriteName = "btn_hero01";
        StopCurGeneratePlayersCoroutine();
        ClearBuildingsInfoOnDomainDefensePanel();
        ClearPlayersInfoOnDomainDefensePanel();
        mCurGeneratePlayersCoroutine = StartCoroutine(IEShowPlayersInfo());
        BuildingsInfoArea.SetActive(false);
        // With the type at -1, any building toggle that turns on afterwards passes its same-type
        // check and rebuilds the building list.
        mCurSelectedDefenseToggleType = -1;
        PlayersInfoArea.SetActive(true);
    }

    /// <summary>
    /// 停止生成玩家协程
    /// </summary>
    private void StopCurGeneratePlayersCoroutine() {
        // Returns when no players coroutine has been started; the field is not reset after
        // stopping, so later calls stop the same handle again.
        if (mCurGeneratePlayersCoroutine == null) {
            return;
        }
        StopCoroutine(mCurGeneratePlayersCoroutine);
    }

    /// <summary>
    /// 显示指定类型的建筑信息
    /// </summary>
    /// <param name="showType"></param>
    /// <returns></returns>
    private IEnumerator IEShowBuildingsInfo(int showType) {
        // Buildings whose open_lv in family_buildingTable exceeds the family level are skipped;
        // for example, family level 2 hides a building with open_lv 3 but shows one with open_lv
        // 2.
        int level = (int)Singleton<FamilyManager>.GetInstance().GetFamilyData().lv;
        List<FamilyDomainBuilding> showList = new List<FamilyDomainBuilding>();
        DomainDefenseBuilding tempBuilding = Util.LoadResource<DomainDefenseBuilding>("Prefab/Control/DomainDefenseBuilding");
        Dictionary<uint, FamilyDomainBuilding> buildings = MonoSingleton<FamilyMapDataManager>.GetInstance().GetFamilyDomainBuildingInfo();
        foreach (var item in buildings) {
            if (level < Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((Int32)item.Key, "open_lv")) {
                continue;
            }

            // For showType 1 to 3 the toggle index is compared with the building_type column, so
            // the one-, two- and three-level toggles filter by that column; 0 keeps every opened
            // building.
            if (showType > 0) {
                if (showType != Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt((Int32)item.Key, "building_type")) {
                    continue;
                }
            }
            showList.Add(item.Value);
        }
        // The order comes from Util.AutoSort with BuildingType first and BuildingID second, each
        // passed with the flag false.
        List<FamilyDomainBuilding> sortList = Util.AutoSort(showList,
            new MemberInfoStringBool("BuildingType", false),
            new MemberInfoStringBool("BuildingID", false));
        // Instantiates one DomainDefenseBuilding per frame under BuildingsInfoParent and resets
        // its local transform after SetParent.
        for (int i = 0; i < sortList.Count; i++) {
            DomainDefenseBuilding building = GameObject.Instantiate<DomainDefenseBuilding>(tempBuilding);
            building.Init(sortList[i]);
            building.transform.SetParent(BuildingsInfoParent);
            building.transform.localScale = Vector3.one;
            building.transform.localPosition = Vector3.zero;
            building.transform.localRotation = Quaternion.identity;
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// 显示玩家信息
    /// </summary>
    /// <returns></returns>
    private IEnumerator IEShowPlayersInfo() {
        // Lists only defenders that still appear in the family member data; a guid in
        // GetDefensePlayers with no member entry is dropped, and the dictionary's UInt32 values
        // are not read.
        List<FamilyMemberData> tempList = new List<FamilyMemberData>();
        Dictionary<UInt64, UInt32> players = MonoSingleton<FamilyMapDataManager>.GetInstance().GetDefensePlayers();
        foreach (var item in players) {
            if (!Singleton<FamilyManager>.GetInstance().GetFamilyMemberDatas().ContainsKey(item.Key)) {
                continue;
            }
            tempList.Add(Singleton<FamilyManager>.GetInstance().GetFamilyMemberDatas()[item.Key]);
        }

        // Sorted through Util.AutoSort by offline_tm with flag false, then by lv and cup with flag
        // true.
        List<FamilyMemberData> sortList = Util.AutoSort(tempList,
            new MemberInfoStringBool("offline_tm", false),
            new MemberInfoStringBool("lv", true),
            new MemberInfoStringBool("cup", true));

        DomainPlayerListItem tempPlayer = Util.LoadResource<DomainPlayerListItem>("Prefab/Control/DomainPlayerListItem");
        for (int i = 0; i < sortList.Count; i++) {
            DomainPlayerListItem building = GameObject.Instantiate<DomainPlayerListItem>(tempPlayer);
            building.Init(sortList[i]);
            building.transform.SetParent(PlayersInfoParent);
            building.transform.localScale = Vector3.one;
            building.transform.localPosition = Vector3.zero;
            building.transform.localRotation = Quaternion.identity;
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// 玩家列表被点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnPlayerListBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
        PlayerListBtnClick();
    }

    /// <summary>
    /// 战绩界面关闭按钮点击后操作
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnCloseBtnForFamilyScorePanelClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
        // Resetting the type to -1 lets the All toggle handler pass its same-type check when
        // ShowFamilyScorePanel turns the toggle on again.
        FamilyScorePanel.SetActive(false);
        mCurSelectedScoreToggleType = -1;
        ClearScoreItems();
    }

    /// <summary>
    /// 关闭领地防守设定界面按钮被点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnCloseBtnForDomainDefensePanelClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
        // Also hides both areas, so the activeSelf guards in BuildingListBtnClick and
        // PlayerListBtnClick pass the next time the panel opens.
        ClearBuildingsInfoOnDomainDefensePanel();
        ClearPlayersInfoOnDomainDefensePanel();
        DomainDefensePanel.SetActive(false);
        BuildingsInfoArea.SetActive(false);
        PlayersInfoArea.SetActive(false);
        mCurSelectedDefenseToggleType = -1;
    }

    /// <summary>
    /// 关闭玩家选择界面按钮被点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnCloseBtnForPlayerSelectPanelClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
        // Destroys the generated candidates so the next OnOpenPlayerSelectPanel starts from an
        // empty parent.
        ClearPlayerOnSelectPanel();
        PlayerSelectPanel.SetActive(false);
    }

    /// <summary>
    /// 关闭防守设定界面按钮被点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnCloseBtnForDefenseSetPanelClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
        DefenseSetPanel.SetActive(false);
    }

    /// <summary>
    /// 回主城按钮被点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnHomeBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
        // Loads the configured main scene directly, with no confirmation step.
        Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
    }

    /// <summary>
    /// PVP按钮被点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnPVPButtonClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
        // Only requests the data; the entry panel opens later, in OnFamilyPVPInfoLoadResponse.
        MonoSingleton<FamilyMapDataManager>.GetInstance().NetFamilyPVPInfoLoad();
    }

    /// <summary>
    /// 家族战绩被点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnScoreButtonClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
        // Sends message 12392 with the current player's guid and locks the screen; the only unlock
        // shown is in OnFamilyScoreLoadResponse.
        msg_c2g_coc_manor_gvgrd_load msg = new msg_c2g_coc_manor_gvgrd_load();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send(12392, msg, true);
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    /// <summary>
    /// 防守设定建筑显示类型变更
    /// </summary>
    /// <param name="isOn"></param>
    private void OnToggleForOneLevelChange(bool isOn) {
        // Turning a toggle off does nothing here. Only the toggle that turns on rebuilds the list,
        // and choosing the filter that is already selected returns early.
        if (isOn) {
            if (mCurSelectedDefenseToggleType == 1) {
                return;
            }
            mCurSelectedDefenseToggleType = 1;
            // Clears the old items and stops the old coroutine before the new one starts, so no
            // stale item is left in the parent.
            ClearBuildingsInfoOnDomainDefensePanel();
            StopGenerateBuildingCoroutine();
            mCurGenerateBuildingCoroutine = StartCoroutine(IEShowBuildingsInfo(1));
        }
    }

    /// <summary>
    /// 防守设定建筑显示类型变更
    /// </summary>
    /// <param name="isOn"></param>
    private void OnToggleForTwoLevelChange(bool isOn) {
        // Same flow as the one-level handler, with building_type filter 2.
        if (isOn) {
            if (mCurSelectedDefenseToggleType == 2) {
                return;
            }
            mCurSelectedDefenseToggleType = 2;
            ClearBuildingsInfoOnDomainDefensePanel();
            StopGenerateBuildingCoroutine();
            mCurGenerateBuildingCoroutine = StartCoroutine(IEShowBuildingsInfo(2));
        }
    }

    /// <summary>
    /// 停止生成建筑协程
    /// </summary>
    private void StopGenerateBuildingCoroutine() {
        // Returns when no building coroutine has been started; the handle is kept after stopping.
        if (mCurGenerateBuildingCoroutine == null) {
            return;
        }
        StopCoroutine(mCurGenerateBuildingCoroutine);
    }

    /// <summary>
    /// 战绩显示类型变更
    /// </summary>
    /// <param name="isOn"></param>
    private void OnToggleForAllScoreChange(bool isOn) {
        // Switches the All image sprite and shows every record; the off branch only swaps the
        // sprite back.
        if (isOn) {
            if (mCurSelectedScoreToggleType == 0) {
                return;
            }
            mCurSelectedScoreToggleType = 0;
            ToggleImageForAllScore.spriteName = "btn_hero01";
            ShowScoreItems(0);
        } else {
            ToggleImageForAllScore.spriteName = "btn_hero02";
        }
    }

    /// <summary>
    /// 战绩显示类型变更
    /// </summary>
    /// <param name="isOn"></param>
    private void OnToggleForWinScoreChange(bool isOn) {
        // Filter 1 shows the win list.
        if (isOn) {
            if (mCurSelectedScoreToggleType == 1) {
                return;
            }
            mCurSelectedScoreToggleType = 1;
            ToggleImageForWinScore.spriteName = "btn_hero01";
            ShowScoreItems(1);
        } else {
            ToggleImageForWinScore.spriteName = "btn_hero02";
        }
    }

    /// <summary>
    /// 战绩显示类型变更
    /// </summary>
    /// <param name="isOn"></param>
    private void OnToggleForLoseScoreChange(bool isOn) {
        // Filter 2 shows the loss list.
        if (isOn) {
            if (mCurSelectedScoreToggleType == 2) {
                return;
            }
            mCurSelectedScoreToggleType = 2;
            ToggleImageForLoseScore.spriteName = "btn_hero01";
            ShowScoreItems(2);
        } else {
            ToggleImageForLoseScore.spriteName = "btn_hero02";
        }
    }

    /// <summary>
    /// 战绩显示类型变更
    /// </summary>
    /// <param name="isOn"></param>
    private void OnToggleForDrawScoreChange(bool isOn) {
        // Filter 3 shows the draw list.
        if (isOn) {
            if (mCurSelectedScoreToggleType == 3) {
                return;
            }
            mCurSelectedScoreToggleType = 3;
            ToggleImageForDrawScore.spriteName = "btn_hero01";
            ShowScoreItems(3);
        } else {
            ToggleImageForDrawScore.spriteName = "btn_hero02";
        }
    }

    /// <summary>
    /// 防守设定建筑显示类型变更
    /// </summary>
    /// <param name="isOn"></param>
    private void OnToggleForThreeLevelChange(bool isOn) {
        // Same flow as the other building filters, with building_type filter 3.
        if (isOn) {
            if (mCurSelectedDefenseToggleType == 3) {
                return;
            }
            mCurSelectedDefenseToggleType = 3;
            ClearBuildingsInfoOnDomainDefensePanel();
            StopGenerateBuildingCoroutine();
            mCurGenerateBuildingCoroutine = StartCoroutine(IEShowBuildingsInfo(3));
        }
    }

    /// <summary>
    /// 防守设定建筑显示类型变更
    /// </summary>
    /// <param name="isOn"></param>
    private void OnToggleForAllBuildingChange(bool isOn) {
        // Filter 0 shows every opened building. BuildingListBtnClick sets the type to 0
        // beforehand, so this handler returns early on that path.
        if (isOn) {
            if (mCurSelectedDefenseToggleType == 0) {
                return;
            }
            mCurSelectedDefenseToggleType = 0;
            ClearBuildingsInfoOnDomainDefensePanel();
            StopGenerateBuildingCoroutine();
            mCurGenerateBuildingCoroutine = StartCoroutine(IEShowBuildingsInfo(0));
        }
    }

    /// <summary>
    /// 显示/隐藏防守队伍状态
    /// </summary>
    /// <param name="isOn"></param>
    private void OnShowDefenseToggleChange(bool isOn) {
        // Passes the toggle state on to map listeners and keeps no copy of it here.
        Messenger.Broadcast<bool>("FAMILY_DOMAIN_SHOW_PLAYERS", isOn);
    }

    /// <summary>
    /// 关闭按钮点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnCloseBtnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData) {
        Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
    }

    /// <summary>
    /// 生成可选的防守玩家列表
    /// </summary>
    /// <param name="buildingID"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    private IEnumerator IEHeroListLoadForBase(int buildingID, int pos) {
        // Candidates are all family members, sorted by lv, post and contribution.
        List<FamilyMemberData> tempList = new List<FamilyMemberData>();
        tempList.AddRange(Singleton<FamilyManager>.GetInstance().GetFamilyMemberDatas().Values);

        List<FamilyMemberData> sortList = Util.AutoSort(tempList,
            new MemberInfoStringBool("lv", true),
            new MemberInfoStringBool("post", false),
            new MemberInfoStringBool("contribution", true));

        DomainPlayerSelect tempItem = Util.LoadResource<DomainPlayerSelect>("Prefab/Control/DomainPlayerSelect");
        for (int i = 0; i < sortList.Count; i++) {
            // Members for whom IsInRecruitTime on join_tm is true, and members already in
            // GetDefensePlayers, are skipped. The continue comes before the yield, so skipped
            // members cost no frame.
            if (Singleton<FamilyManager>.GetInstance().IsInRecruitTime(sortList[i].join_tm)) {
                continue;
            }
            if (MonoSingleton<FamilyMapDataManager>.GetInstance().GetDefensePlayers().ContainsKey(sortList[i].guid)) {
                continue;
            }
            DomainPlayerSelect item = GameObject.Instantiate<DomainPlayerSelect>(tempItem);
            // Each candidate is initialised with the building ID and slot index that were passed
            // in.
            item.Init(sortList[i], buildingID, pos);
            item.transform.SetParent(PlayerSelectItemParent);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.identity;
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// 清除防守界面的建筑对象
    /// </summary>
    private void ClearBuildingsInfoOnDomainDefensePanel() {
        // Loops backward for the same DestroyImmediate index reason as ClearScoreItems.
        for (int i = BuildingsInfoParent.transform.childCount - 1; i >= 0; i--) {
            GameObject.DestroyImmediate(BuildingsInfoParent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 清除防守界面的玩家对象
    /// </summary>
    private void ClearPlayersInfoOnDomainDefensePanel() {
        // Loops backward so that each DestroyImmediate leaves the remaining indices valid.
        for (int i = PlayersInfoParent.transform.childCount - 1; i >= 0; i--) {
            GameObject.DestroyImmediate(PlayersInfoParent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 清除防守玩家选择界面的玩家对象
    /// </summary>
    private void ClearPlayerOnSelectPanel() {
        // Loops backward so that each DestroyImmediate leaves the remaining indices valid.
        for (int i = PlayerSelectItemParent.transform.childCount - 1; i >= 0; i--) {
            GameObject.DestroyImmediate(PlayerSelectItemParent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 打开防守玩家选择界面
    /// </summary>
    /// <param name="buildingID"></param>
    /// <param name="pos"></param>
    private void OnOpenPlayerSelectPanel(int buildingID, int pos) {
        // The coroutine handle is not stored, and the panel is shown before its first item exists;
        // items then appear one per frame.
        StartCoroutine(IEHeroListLoadForBase(buildingID, pos));
        PlayerSelectPanel.SetActive(true);
    }

    /// <summary>
    /// 领地建筑防守按钮被点击
    /// </summary>
    private void OnDomainBuildingDefenseBtnClick() {
        // Building 10001 opens the domain-wide defense list, and every other ID opens the
        // per-building slot panel.
        uint curBuildingID = MonoSingleton<FamilyMapDataManager>.GetInstance().GetCurSelectedBuildingID();
        if (curBuildingID == 10001) {
            OpenDomainDefensePanel();
        } else {
            InitDefenseSetPanel();
        }
    }

    /// <summary>
    /// 打开领地防守设定界面
    /// </summary>
    private void OpenDomainDefensePanel() {
        // BuildingListBtnClick returns early while the building area is still active;
        // OnCloseBtnForDomainDefensePanelClick prevents that by hiding the area when the panel
        // closes.
        BuildingListBtnClick();
        DomainDefensePanel.SetActive(true);
    }

    /// <summary>
    /// 打开防守设定界面
    /// </summary>
    private void InitDefenseSetPanel() {
        // The building's pointed column selects a row in family_pvepointTable, and that row's
        // pointtype decides the icon size and the name height.
        int curBuildingID = (Int32)MonoSingleton<FamilyMapDataManager>.GetInstance().GetCurSelectedBuildingID();
        int pointID = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt(curBuildingID, "pointed");
        int pointType = Singleton<TableDataManager>.GetInstance().family_pvepointTable.GetInt(pointID, "pointtype");
        Vector3 textPos = BuildingName.transform.localPosition;
        if (pointType == 1) {
            BuildingIcon.rectTransform.sizeDelta = new Vector2(200, 150);
            textPos.y = 86;
        } else {
            textPos.y = 55;
            BuildingIcon.rectTransform.sizeDelta = new Vector2(367, 270);
        }
        BuildingName.transform.localPosition = textPos;
        BuildingIcon.spriteName = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString(curBuildingID, "building_picture");
        string name = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString(curBuildingID, "name");
        string typeText = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString(curBuildingID, "building_typerepresent");
        BuildingName.text = string.Format(Lang.GetUIString(18365), name, typeText);
        string buildingText = Lang.GetUIString(18362);
        // Negative front_building entries are skipped. The separator string 18367 follows each
        // entry that is not last in the array, so [5, 6] gives name5, the separator, then name6.
        int[] frontBuildings = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetIntArray(curBuildingID, "front_building");
        for (int i = 0; i < frontBuildings.Length; i++) {
            if (frontBuildings[i] < 0) {
                continue;
            }
            buildingText += Singleton<TableDataManager>.GetInstance().family_buildingTable.GetString(frontBuildings[i], "name");
            if (i + 1 < frontBuildings.Length) {
                buildingText += Lang.GetUIString(18367);
            }
        }
        PreposeBuildingText.text = buildingText;
      
        Dictionary<UInt64, FamilyMemberData> allFamilyMemberDatas = Singleton<FamilyManager>.GetInstance().GetFamilyMemberDatas();
        Dictionary<uint, FamilyDomainBuilding> familyBuildingInfo = MonoSingleton<FamilyMapDataManager>.GetInstance().GetFamilyDomainBuildingInfo();
        // Slot guids for the selected building. The dictionary indexer throws if the building is
        // missing, and the loop below reads players only at indices below playerCount, so players
        // must hold at least that many entries.
        List<UInt64> players = familyBuildingInfo[(uint)curBuildingID].Players;       // 防守队伍
        int playerCount = Singleton<TableDataManager>.GetInstance().family_buildingTable.GetInt(curBuildingID, "player_defense");   // 防守队伍开启个数
        
        // Always fills three slots. With player_defense 2, slots 0 and 1 are open and slot 2 is
        // LOCK; an open slot holding guid 0, or a guid no longer in the family, shows ADD, and
        // otherwise shows PLAYER with that member's data.
        for (int i = 0; i < 3; i++) {
            if (i >= playerCount) {
                Player[i].Init(curBuildingID, i, DomainDefenseSetPlayerInfoShowType.LOCK);
            } else {
                if (players[i] == 0 || !allFamilyMemberDatas.ContainsKey(players[i])) {
                    Player[i].Init(curBuildingID, i, DomainDefenseSetPlayerInfoShowType.ADD);
                } else {
                    Player[i].Init(curBuildingID, i, DomainDefenseSetPlayerInfoShowType.PLAYER, allFamilyMemberDatas[players[i]]);
                }
            }
        }

        DefenseSetPanel.SetActive(true);
    }

    /// <summary>
    /// 未选中当前建筑
    /// </summary>
    private void OnUnSelectCurSelectedBuilding() {
        // Returns when there is no current panel or it is already hidden. Unlike
        // OnDomainLandClick, this keeps the reference and the selected building ID.
        if (mCurShowHandleButtonControl == null ||
                mCurShowHandleButtonControl.gameObject == null ||
                !mCurShowHandleButtonControl.gameObject.activeSelf) {
            return;
        }
        mCurShowHandleButtonControl.gameObject.SetActive(false);
    }

    /// <summary>
    /// 选中了领地建筑
    /// </summary>
    /// <param name="buildingID"></param>
    /// <param name="buildingPos"></param>
    private void OnDomainBuildingSelected(UInt32 buildingID, Vector3 buildingPos) {
        // IDs 20001, 20101 and 20201 get the two-button panel; every other ID gets the one-button
        // panel.
        switch (buildingID) {
            case 20001:
            case 20101:
            case 20201:
                mCurShowHandleButtonControl = TwoButtonPanel;
                break;
            default:
                mCurShowHandleButtonControl = OneButtonPanel;
                break;
        }
        // The panel is activated before RefreshHandleButtonControl because that method returns
        // early for an inactive panel.
        mCurShowHandleButtonControl.gameObject.SetActive(true);
        RefreshHandleButtonControl();
    }

    /// <summary>
    /// 相机拖动
    /// </summary>
    /// <param name="obj"></param>
    private void OnCameraDrag(System.Object obj) {
        // Repositions the open handle panel on each drag so it stays with the selected building's
        // anchor.
        RefreshHandleButtonControl();
    }

    /// <summary>
    /// 点击到家族地产面板时
    /// </summary>
    private void OnDomainLandClick() {
        // Hides the panel, clears the reference and resets the selected building to 0, the same
        // reset Start performs.
        if (mCurShowHandleButtonControl == null) {
            return;
        }
        mCurShowHandleButtonControl.gameObject.SetActive(false);
        mCurShowHandleButtonControl = null;
        MonoSingleton<FamilyMapDataManager>.GetInstance().SetCurSelectedBuildingID(0, Vector3.zero);
    }

    /// <summary>
    /// 相机缩放
    /// </summary>
    private void OnCameraStretch() {
        // Repositions the open handle panel after a zoom.
        RefreshHandleButtonControl();
    }

    /// <summary>
    /// 刷新交互面板
    /// </summary>
    private void RefreshHandleButtonControl() {
        // Nothing is placed when no panel is selected or the panel is hidden.
        if (mCurShowHandleButtonControl == null || !mCurShowHandleButtonControl.gameObject.activeSelf) {
            return;
        }
        // The anchor comes from FamilyMapDataManager's handle panel center and is applied through
        // Util.SetAttachmentUIPosition with type FAMILY_DOMAIN, then 0 and this canvas object as
        // the last arguments.
        Vector3 pos = MonoSingleton<FamilyMapDataManager>.GetInstance().GetHandlePanelCenterPos();
        Util.SetAttachmentUIPosition(AttachmentUIType.FAMILY_DOMAIN, mCurShowHandleButtonControl.gameObject, pos, 0, gameObject);
    }
}
