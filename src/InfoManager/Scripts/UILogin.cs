/*
 * Runs the login screen, from SDK sign-in to loading the first scene. Start logs in automatically
 * with the platform saved in PlayerPrefs, or else shows the login buttons. SdkLogin locks the
 * screen, and the SDK_LOGIN_RESULT message unlocks it; on success the handler saves the platform
 * and shows the start panel and notices. The chosen server arrives through SETSELECT_SERVER, and
 * entering the game opens the announcement. After G2CLOGIN_CHECK_OK the guide loads, and
 * OnGuideLoaded picks either the first-fight scene or the main scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

/// <summary>
/// 登录界面：SDK登录（游客/Google/Facebook），公告和服务器列表，进入游戏
/// </summary>
public class UILogin : MonoBehaviour
{
    /// <summary>
    /// When this key exists, Start skips the buttons and logs in again with the saved platform.
    /// </summary>
    public const string IS_SDK_LOGIN = "IS_SDK_LOGIN";                 //自动登录用的平台号
    /// <summary>
    /// Written only for non-guest platforms and never removed in this class.
    /// </summary>
    public const string MEMORY_IS_SDK_LOGIN = "MEMORY_IS_SDK_LOGIN";   //本机登录过第三方账号
    public const string GUEST_PLATFORM = "103";
    public const string FACEBOOK_PLATFORM = "100";
    public const string GOOGLE_PLATFORM = "101";

    public GameObject LoginPanel;       //GuestBtn, GoogleBtn, FacebookBtn
    public GameObject StartPanel;       //EnterGameBtn, ServerBtn, ServerNameText
    public NoticePanel NoticePanel;

    private GameObject GuestBtn;
    private GameObject GoogleBtn;
    private GameObject FacebookBtn;
    private GameObject EnterGameBtn;
    private GameObject ServerBtn;
    private Text ServerNameText;

    void Awake()
    {
        GuestBtn = LoginPanel.transform.Find("GuestBtn").gameObject;
        GoogleBtn = LoginPanel.transform.Find("GoogleBtn").gameObject;
        FacebookBtn = LoginPanel.transform.Find("FacebookBtn").gameObject;
        EnterGameBtn = StartPanel.transform.Find("EnterGameBtn").gameObject;
        ServerBtn = StartPanel.transform.Find("ServerBtn").gameObject;
        ServerNameText = StartPanel.transform.Find("ServerNameText").GetComponent<Text>();
    }

    void Start()
    {
        // Configs are loaded before any handler or SDK call below runs.
        Singleton<GlobalConfig>.GetInstance().InitGlobalConfigs();     //登录服地址、主城场景名等
        EventTriggerManager.SetClickHandler(GuestBtn, OnGuestClick);
        EventTriggerManager.SetClickHandler(GoogleBtn, OnGoogleClick);
        EventTriggerManager.SetClickHandler(FacebookBtn, OnFacebookClick);
        EventTriggerManager.SetClickHandler(EnterGameBtn, OnEnterGameClick);
        EventTriggerManager.SetClickHandler(ServerBtn, OnServerClick);
        Messenger.AddListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
        Messenger.AddListener<ServerInfo>("SETSELECT_SERVER", OnSelectServer);
        Messenger.AddListener("G2CLOGIN_CHECK_OK", OnLoginCheckOk);

        NoticePanel.gameObject.SetActive(false);
        // Both panels start hidden; either the login panel or an automatic login follows.
        StartPanel.SetActive(false);
        if (PlayerPrefs.HasKey(IS_SDK_LOGIN))
        {
            LoginPanel.SetActive(false);
            SdkLogin(PlayerPrefs.GetString(IS_SDK_LOGIN));
        }
        else
        {
            LoginPanel.SetActive(true);
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
        Messenger.RemoveListener<ServerInfo>("SETSELECT_SERVER", OnSelectServer);
        Messenger.RemoveListener("G2CLOGIN_CHECK_OK", OnLoginCheckOk);
    }

    void SdkLogin(string platform)
    {
        // Stored so the result handler knows which platform was used.
        PlayerManager.GetInstance().CurPlatfromType = platform;
        LockCanvasManager.GetInstance().LockScreen();
        if (platform == GUEST_PLATFORM)
        {
            // Guest login has its own SDK call; other platforms pass their code.
            SDKFactory.GetInterface.GuestLogin();
        }
        else
        {
            SDKFactory.GetInterface.Login(platform);
        }
    }

    void OnGuestClick(GameObject go, PointerEventData eventData)
    {
        SdkLogin(GUEST_PLATFORM);
    }

    void OnGoogleClick(GameObject go, PointerEventData eventData)
    {
        SdkLogin(GOOGLE_PLATFORM);
    }

    void OnFacebookClick(GameObject go, PointerEventData eventData)
    {
        SdkLogin(FACEBOOK_PLATFORM);
    }

    void OnSDKLoginResult(bool result)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        if (!result)
        {
            // A failed login forgets the saved platform, so the next start shows the buttons
            // again.
            PlayerPrefs.DeleteKey(IS_SDK_LOGIN);
            LoginPanel.SetActive(true);
            return;
        }
        string platform = PlayerManager.GetInstance().CurPlatfromType;
        PlayerPrefs.SetString(IS_SDK_LOGIN, platform);
        // A guest login is saved for automatic login but is not remembered as a third-party
        // account.
        if (platform != GUEST_PLATFORM)
        {
            PlayerPrefs.SetString(MEMORY_IS_SDK_LOGIN, platform);
        }
        LoginPanel.SetActive(false);
        StartPanel.SetActive(true);
        // The notice panel is initialized with the player's uid only after the login succeeds.
        NoticePanel.Init(PlayerManager.GetInstance().Uid);
    }

    void OnSelectServer(ServerInfo info)
    {
        PlayerManager.GetInstance().CurSeverName = info;
        // The chosen server id is saved locally under "lastServerID".
        LocalStorage.SetInt("lastServerID", info.ID);
        ServerNameText.text = info.Name;
    }

    void OnServerClick(GameObject go, PointerEventData eventData)
    {
        NoticePanel.ShowPanel(ENoticePanelShowType.SERVER_LIST);
    }

    //先看公告，关闭公告后连接登录服进入游戏（NoticePanel.CloseClick）
    void OnEnterGameClick(GameObject go, PointerEventData eventData)
    {
        // With no server chosen yet, the server list opens instead of the announcement.
        if (PlayerManager.GetInstance().CurSeverName == null)
        {
            NoticePanel.ShowPanel(ENoticePanelShowType.SERVER_LIST);
            return;
        }
        NoticePanel.ShowPanel(ENoticePanelShowType.ANNOUNCEMENT);
    }

    //网关登录成功：先要已完成的引导组
    void OnLoginCheckOk()
    {
        Singleton<UserGuideManager>.GetInstance().LoadGuide(OnGuideLoaded);
    }

    //加载主城和地图；新玩家（首战引导未完成）用引导的假英雄进首战（战后回主城）；否则加载英雄和领主，进入主城
    void OnGuideLoaded()
    {
        // Town and map loading both start before the guide check, so they run on either path.
        Singleton<PlayerData>.GetInstance().LoadTownFromServer();
        MonoSingleton<MapDataManager>.GetInstance().LoadMapFromServer();
        // Until the FirstFight guide group is complete, guide data is set on the hero, commander,
        // treasure and map managers and the defense fight scene loads. The return then skips the
        // main-scene path.
        if (!Singleton<UserGuideManager>.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight))
        {
            Singleton<ArmyHeroManager>.GetInstance().SetGuideFaleData();
            Singleton<CommanderHeroManager>.GetInstance().SetGuideFaleData();
            Singleton<TreasureManager>.GetInstance().SetGuideFaleData();
            // The map's guide data takes the current battle hero ids, so the hero manager's guide
            // data must be set first.
            MonoSingleton<MapDataManager>.GetInstance().SetFaleDataForGuide(Singleton<ArmyHeroManager>.GetInstance().GetCurBattleHeroIds());
            MonoSingleton<MapDataManager>.GetInstance().SetGuideFaleDataForCommander();
            Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainBaseDefenseFigntSceneName);
            return;
        }
        // Guide data is cleared from these managers before the main scene loads.
        Singleton<ArmyHeroManager>.GetInstance().CleanGuideFaleData();
        Singleton<CommanderHeroManager>.GetInstance().CleanGuideFaleData();
        Singleton<TreasureManager>.GetInstance().CleanGuideFaleData();
        Singleton<GSceneManager>.GetInstance().LoadScene(Singleton<GlobalConfig>.GetInstance().MainSceneName);
    }
}
