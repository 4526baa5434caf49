/*
 * Main-city interface hub that maps each PanelName to a factory instantiating that panel's prefab,
 * and each main button to the panel it opens. Panels are built on first request, then cached and
 * reused. OpenPanel hides the main buttons behind full-screen base panels, and CLOSE_PANEL_HANDLER
 * brings them back. Start wires the clicks, asks for bag items, checks for a peerage change and
 * reopens a waiting rank panel. Messenger listeners live from OnSingletonAwake to
 * OnSingletonDestroy, and GET_UI_PANEL lets other code fetch or create panels through the same
 * cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Base;

/// <summary>
/// 主城主界面（MainCanvas）：主界面按钮，按 PanelName 打开各子界面
/// </summary>
public class UIMain : MonoSceneSingleton<UIMain>
{
    /// <summary>
    /// These buttons are assigned in the scene, and OnSingletonAwake maps HeroButton through
    /// ChancelButton to panels. If two fields hold the same GameObject, the later mapping wins.
    /// </summary>
    public GameObject HeroButton;
    public GameObject BuildButton;
    public GameObject WareHouseButton;
    public GameObject TaskButton;
    public GameObject SignButton;
    public GameObject NewSignButton;
    public GameObject ShopButton;
    public GameObject MailButton;
    public GameObject FrdButton;
    public GameObject RankButton;
    public GameObject SetButton;
    public GameObject FamilyButton;
    public GameObject ActivityButton;
    public GameObject PromotionButton;
    public GameObject FirstPunchButton;
    public GameObject SevenDaysButton;
    public GameObject SaveDragonButton;
    public GameObject ChatButton;
    public GameObject HandBookButton;
    public GameObject LegendBtn;
    public GameObject ChancelButton;
    public GameObject RechargeButton;
    public GameObject MapButton;

    public GameObject FunctionButton;       //功能按钮展开/收起
    public GameObject FunctionPanel;
    public GameObject[] ExcludeUITraceForBuildingDrag;   //拖动建筑时不算点到UI的控件

    /// <summary>
    /// Prefix joined with a prefab name, as in "Prefab/Canvas/HeroCanvas"; the peerage effect is
    /// loaded from the same folder.
    /// </summary>
    private const string PANEL_PATH = "Prefab/Canvas/";
    /// <summary>
    /// Panel cache filled by GetUiPanel and SetUIPanel. An entry can outlive its panel, and Unity's
    /// null check on a destroyed panel makes GetUiPanel load a new one.
    /// </summary>
    private Dictionary<PanelName, UIPanel> mPanels = new Dictionary<PanelName, UIPanel>();
    /// <summary>
    /// Factories set up in OnSingletonAwake; the cache falls back to these when it has no live
    /// panel for a name.
    /// </summary>
    private Dictionary<PanelName, Func<UIPanel>> mPanelLoaders;
    private Dictionary<GameObject, PanelName> mButtons = new Dictionary<GameObject, PanelName>();
    private BanneretChangedBackground mBanneretChanged;

    protected override void OnSingletonAwake()
    {
        // The lambdas delay each Instantiate until that panel is first requested, so nothing here
        // loads a prefab. Resource, Smithy, Barracks and several others have no button below and
        // open only through OpenPanel or GetUiPanel.
        mPanelLoaders = new Dictionary<PanelName, Func<UIPanel>>
        {
            { PanelName.Hero, () => LoadPanel<HerosListBasePanel>("HeroCanvas") },
            { PanelName.WareHouse, () => LoadPanel<WarehouseCanvas>("WarehouseCanvas") },
            { PanelName.Resource, () => LoadPanel<UIBuildingScience>("BuildingScienceCanvas") },
            { PanelName.Smithy, () => LoadPanel<UITechupgradeCanvas>("TechupgradeCanvas") },
            { PanelName.Building, () => LoadPanel<UIBuildingUpgradesList>("BuildingUpgradesCanvas") },
            { PanelName.Treasure, () => LoadPanel<TreasureCanvas>("TreasureCanvas") },
            { PanelName.Setting, () => LoadPanel<SetCanvas>("SetCanvas") },
            { PanelName.Task, () => LoadPanel<TasksCanvas>("TasksCanvas") },
            { PanelName.Signin, () => LoadPanel<UISignInList>("SignInCanvas") },
            { PanelName.Barracks, () => LoadPanel<UIBarracksList>("BarracksCanvas") },
            { PanelName.Pub, () => LoadPanel<UIPubShowHeroPanel>("PubCanvas") },
            { PanelName.Shop, () => LoadPanel<ShopCanvas>("ShopCanvas") },
            { PanelName.Commander, () => LoadPanel<CaptainInformationPanelLive>("CaptainCanvas") },
            { PanelName.Rank, () => LoadPanel<RankCanvas>("RankCanvas") },
            { PanelName.Mail, () => LoadPanel<MailCanvas>("MailCanvas") },
            { PanelName.Activity, () => LoadPanel<ActivityCanvas>("ActivityCanvas") },
            { PanelName.Friend, () => LoadPanel<FriendCanvas>("FriendCanvas") },
            { PanelName.BindAccountDone, () => LoadPanel<BindAccountSetDoneCanvas>("BindAccountSetDoneCanvas") },
            { PanelName.SevenDays, () => LoadPanel<SevenDaysCanvas>("SevenDaysCanvas") },
            { PanelName.SaveDragons, () => LoadPanel<SaveDragonCanvas>("SaveDragonCanvas") },
            { PanelName.FamilyCanvas, () => LoadPanel<FamilyCanvas>("FamilyCanvas") },
            { PanelName.Promotion, () => LoadPanel<PromotionCanvas>("PromotionCanvas") },
            { PanelName.HERO_HAND_BOOK, () => LoadPanel<HeroHandBookCanvas>("HeroHandBookCanvas") },
            { PanelName.WorldChat, () => LoadPanel<WorldChatCanvas>("WorldChatCanvas") },
            { PanelName.FamilyPveFight, () => LoadPanel<UIFamilyPveCanvas>("FamilyPveCanvas") },
            { PanelName.KingDefense, () => LoadPanel<KingDefensePanel>("KingDefensePanel") },
            { PanelName.Addresourse, () => LoadPanel<AddResourcePanel>("AddResourcePanel") },
            { PanelName.FirstPunch, () => LoadPanel<FirstPunchPanel>("FirstPunchPanel") },
            { PanelName.Chancel, () => LoadPanel<ChancelCanvas>("ChancelCanvas") },
            { PanelName.NewSign, () => LoadPanel<NewSignCanvas>("NewSignCanvas") },
            { PanelName.FamilyPVP, () => LoadPanel<UIFamilyPVPEntryCanvas>("FamilyPVPEntryCanvas") },
            { PanelName.FeedBack, () => LoadPanel<FeedBackCanvas>("FeedBackCanvas") },
            { PanelName.TimeLimitActivity, () => LoadPanel<TimeLimitActivityCanvas>("TimeLimitActivityCanvas") },
            { PanelName.Evaluate, () => LoadPanel<EvaluateCanvas>("EvaluateCanvas") },
        };
        mButtons[HeroButton] = PanelName.Hero;
        mButtons[BuildButton] = PanelName.Building;
        mButtons[WareHouseButton] = PanelName.WareHouse;
        mButtons[TaskButton] = PanelName.Task;
        mButtons[SignButton] = PanelName.Signin;
        mButtons[NewSignButton] = PanelName.NewSign;
        mButtons[ShopButton] = PanelName.Shop;
        mButtons[MailButton] = PanelName.Mail;
        mButtons[FrdButton] = PanelName.Friend;
        mButtons[RankButton] = PanelName.Rank;
        mButtons[SetButton] = PanelName.Setting;
        mButtons[FamilyButton] = PanelName.FamilyCanvas;
        mButtons[ActivityButton] = PanelName.Activity;
        mButtons[PromotionButton] = PanelName.Promotion;
        mButtons[FirstPunchButton] = PanelName.FirstPunch;
        mButtons[SevenDaysButton] = PanelName.SevenDays;
        mButtons[SaveDragonButton] = PanelName.SaveDragons;
        mButtons[ChatButton] = PanelName.WorldChat;
        mButtons[HandBookButton] = PanelName.HERO_HAND_BOOK;
        // PanelName.LEGEND has no loader, so this button opens something only after SetUIPanel
        // registers a LEGEND panel. Before that, GetUiPanel logs an error and returns null, and
        // OpenPanel does nothing.
        mButtons[LegendBtn] = PanelName.LEGEND;
        mButtons[ChancelButton] = PanelName.Chancel;

        // Listeners are added in Awake so that messages sent before Start already reach this
        // instance. Each has a matching RemoveListener in OnSingletonDestroy with the same name
        // and signature, and the two lists must be kept in step.
        Messenger.AddListener<PanelName>("GET_UI_PANEL", OnGetUiPanel);
        Messenger.AddListener("UNFOLD_FUNCTION_PANEL", OnUnfoldFunctionPanel);
        Messenger.AddListener<UIPanel>("CLOSE_PANEL_HANDLER", OnClosePanelHandler);
        Messenger.AddListener<int, int>(MessageEventType.CHANGE_PEERAGE, OnPeerageChange);
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);
    }

    void Start()
    {
        foreach (GameObject button in mButtons.Keys)
        {
            // Set in Start, after Awake has filled mButtons. Every key shares one handler, which
            // looks the clicked object up again.
            EventTriggerManager.SetClickHandler(button, OnPanelButtonClick);
        }
        EventTriggerManager.SetClickHandler(RechargeButton, OnRechargeClick);
        EventTriggerManager.SetClickHandler(MapButton, OnMapClick);
        EventTriggerManager.SetClickHandler(FunctionButton, OnFunctionClick);
        FunctionPanel.SetActive(false);
        //进入主城时取背包道具（回复 items_sync_info 由 ProtocolReceiveManager 在主城里处理）
        NetController.Send(10402, new NetProto.msg_c2g_items_request_info { guid = Singleton<PlayerManager>.GetInstance().Guid }, true);
        //进入主城时判断爵位变化（首次进入记下当前爵位）
        if (PeerageManager.GetInstance().lasttitle == -1)
        {
            PeerageManager.GetInstance().lasttitle = PeerageManager.GetInstance().PeerageLevel;
        }
        PeerageManager.GetInstance().JudgePeerageChange();
        //从排行榜查看玩家基地回来，重新打开排行榜
        if (MonoSingleton<MapDataManager>.GetInstance().OpenTheRankPanelDataList != null)
        {
            // The saved list is not cleared here, so every Start that finds it non-null opens the
            // rank panel again. It is passed as the panel's data through DialogData's params
            // constructor.
            OpenPanel(PanelName.Rank, new DialogData(MonoSingleton<MapDataManager>.GetInstance().OpenTheRankPanelDataList));
        }
    }

    protected override void OnSingletonDestroy()
    {
        Messenger.RemoveListener<PanelName>("GET_UI_PANEL", OnGetUiPanel);
        Messenger.RemoveListener("UNFOLD_FUNCTION_PANEL", OnUnfoldFunctionPanel);
        Messenger.RemoveListener<UIPanel>("CLOSE_PANEL_HANDLER", OnClosePanelHandler);
        Messenger.RemoveListener<int, int>(MessageEventType.CHANGE_PEERAGE, OnPeerageChange);
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);
    }

    //子界面预制体按需加载，关闭状态放在场景里
    private T LoadPanel<T>(string name) where T : UIPanel
    {
        // Instantiate throws on a null prefab, and GetUiPanel then caches nothing for that name.
        T panel = Instantiate(Util.LoadResource<T>(PANEL_PATH + name));
        // Drops the "(Clone)" suffix Unity adds, so the object is named "HeroCanvas" and not
        // "HeroCanvas(Clone)".
        panel.gameObject.name = name;
        panel.gameObject.SetActive(false);
        return panel;
    }

    public void SetUIPanel(PanelName name, UIPanel panel)
    {
        // Replaces any earlier entry without destroying its panel; later GetUiPanel and OpenPanel
        // calls use this one while it is alive.
        mPanels[name] = panel;
    }

    public UIPanel GetUiPanel(PanelName name)
    {
        UIPanel panel;
        // Trace for Hero: the first call finds no entry, runs the loader, caches the HeroCanvas
        // copy and returns it. Later calls return that copy until it is destroyed, after which a
        // fresh one is loaded and overwrites the entry.
        if (mPanels.TryGetValue(name, out panel) && panel != null)
        {
            return panel;
        }
        Func<UIPanel> loader;
        if (!mPanelLoaders.TryGetValue(name, out loader))
        {
            // Names with no loader and no live registered panel end here with null, so callers
            // such as OpenPanel must check for it.
            GLogger.LogErrInfo("UIMain", "no panel for " + name);
            return null;
        }
        panel = loader();
        mPanels[name] = panel;
        return panel;
    }

    public void OpenPanel(PanelName name, DialogData data = null, Callback closeCallBack = null)
    {
        // UIMain is not a loadable panel: asking for it closes every shown cached panel and
        // restores the main buttons.
        if (name == PanelName.UIMain)
        {
            foreach (UIPanel opened in mPanels.Values)
            {
                if (opened != null && opened.IsShow)
                {
                    opened.ClosePanel();
                }
            }
            ShowMainUI(true);
            return;
        }
        UIPanel panel = GetUiPanel(name);
        if (panel == null)
        {
            return;
        }
        // Always overwritten, so opening without a callback clears one left from an earlier open.
        panel.CloseCallBack = closeCallBack;
        panel.OpenPanel(data);
        // The main buttons hide only for panels flagged both BasePanel and FullScreen, and only
        // after OpenPanel has run on the panel.
        if (panel.BasePanel && panel.FullScreen)
        {
            ShowMainUI(false);
        }
    }

    public void ShowMainUI(bool show)
    {
        // FunctionPanel keeps its state; only the main buttons, RechargeButton, MapButton and
        // FunctionButton are toggled.
        foreach (GameObject button in mButtons.Keys)
        {
            button.SetActive(show);
        }
        RechargeButton.SetActive(show);
        MapButton.SetActive(show);
        FunctionButton.SetActive(show);
    }

    private object OnGetUiPanel(PanelName name)
    {
        // Returned through the messenger as object; like GetUiPanel, this builds the panel if it
        // is not cached yet.
        return GetUiPanel(name);
    }

    //展开功能按钮面板，返回展开动画时间
    private object OnUnfoldFunctionPanel()
    {
        FunctionPanel.SetActive(true);
        return 0f;
    }

    private void OnClosePanelHandler(UIPanel panel)
    {
        ShowMainUI(true);
    }

    private void OnPanelButtonClick(GameObject go, PointerEventData eventData)
    {
        OpenPanel(mButtons[go]);
    }

    private void OnRechargeClick(GameObject go, PointerEventData eventData)
    {
        UIHellper.GoToBuyDiamond();
    }

    private void OnMapClick(GameObject go, PointerEventData eventData)
    {
        Singleton<GSceneManager>.GetInstance().LoadScene("map");
    }

    private void OnFunctionClick(GameObject go, PointerEventData eventData)
    {
        FunctionPanel.SetActive(!FunctionPanel.activeSelf);
    }

    //奖杯变化（推送）时判断爵位变化
    private void OnPlayerDataChange()
    {
        PeerageManager.GetInstance().JudgePeerageChange();
    }

    //爵位晋升/贬谪特效，1代表降级，2代表升级
    private void OnPeerageChange(int changeType, int targetLevel)
    {
        if (mBanneretChanged == null)
        {
            // Loaded from the panel folder the first time and reused after that. Each change
            // re-activates it before passing on the change type and target level.
            mBanneretChanged = Instantiate(Util.LoadResource<BanneretChangedBackground>(PANEL_PATH + "BanneretChangedBackground"));
            mBanneretChanged.gameObject.name = "BanneretChangedBackground";
        }
        mBanneretChanged.gameObject.SetActive(true);
        mBanneretChanged.OnPeerageChange(changeType, targetLevel);
    }
}
