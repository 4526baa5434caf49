/*
 * Drives a settings screen with two tabs, player data and basic options, opened through the
 * UIPanel OnOpenPanel/OnClosePanel hooks. Start wires each click and scrollbar listener, and
 * OnDestroy removes the same set, so a control added to one must be added to the other. Opening
 * fills both tabs from PlayerManager, AudioPlayer, FeedBackManager and the "language" PlayerPrefs
 * key, then starts a once-per-second server clock that closing cancels. Scrollbar changes are
 * written straight into the AudioPlayer singleton. Language changes, logout and third-party
 * account binding go through confirm dialogs whose callbacks call VersionManager.ZhuXiaoHandler or
 * send a bind request to the server.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using UnityEngine.EventSystems;
using NetProto;
using System;
using System.Text;

public class SetCanvas : UIPanel {

    public Button CloseUIBtn;

    public Button BtPlayerData;
    public Button BtBasic;

    public GameObject PlayerDataPanel;
    public AtlasImage ImagePlayerPhoto;
    public Button ButtonChangePhoto;
    public Button ButtonFacebook;
    /// <summary>
    /// Gate for the Facebook click handler; while it is false, clicks on ButtonFacebook do nothing.
    /// </summary>
    private bool FaceBookBtnTogghle;
    public LabelText TextFacebook;
    public Button ButtonGoogle;
    public LabelText TextGoogle;
    public Text TextName;
    public Button ButtonNameChange;
    public Text TextGuid;
    public Text TextLevel;
    public Text TextVipLevel;
    public Button ButtonVipRight;

    public GameObject BasicPanel;
    public Scrollbar ScrollbarMusicToggle;
    public Image ScrollbarMusicToggleHandle;
    public Scrollbar ScrollbarMusicVolume;
    public Button ButtonMusicPlus;
    public Button ButtonMusicReduce;
    public Scrollbar ScrollbarAudioToggle;
    public Image ScrollbarAudioToggleHandle;
    public Scrollbar ScrollbarAudioVolume;
    public Button ButtonAudioplus;
    public Button ButtonAudioReduce;
    public Scrollbar ScrollbarPushToggle;
    public Image ScrollbarPushToggleHandle;
    public Button BtGiftBagFor;
    public Button BtHelp;
    public Button BtLogOut;
    public GameObject BtAnnouncement;

    public GiftBagForPanel MGiftBagForPanel;
    public ChangNamePanel MChangNamePanel;
    public SetHelpView MSetHelpView;
    public ChangePhotoPanel MChangePhotoPanel;

    public Text TextWeiXin;
    public Text TextNPhone;
    public Text TextVphone;

    public Button ChangeLanguage;
    public GameObject LanguageSelectPanel;
    public Button SimplifiedChinese;
    public Button TraditionalChineseBtn;    //繁體中文按鈕
    public Button EnglishBtn;
    public Text CurLanguage;
    public Text TextServerTime;

    /// <summary>
    /// Platform code recorded when a bind dialog is confirmed: "100" from the Facebook path and
    /// "101" from the Google path.
    /// </summary>
    private string mPlatformCode;
    /// <summary>
    /// Language picked in the selection panel and awaiting confirmation; it stays NONE until one of
    /// the three language buttons is clicked.
    /// </summary>
    private ELanguage mLanguageForChangeTo = ELanguage.NONE;

    #region monobehaviour functions

    /// <summary>
    /// Unity calls this once before the first frame; handlers registered here stay in place until
    /// OnDestroy removes them.
    /// </summary>
    void Start()
    {
        // Hides the third-party account buttons before any click handlers are attached.
        BindBtnHandler();

        EventTriggerManager.SetClickHandler(SimplifiedChinese.gameObject, OnSimplifiedChineseClick);
        EventTriggerManager.SetClickHandler(TraditionalChineseBtn.gameObject, OnTraditionalChineseBtnClick);
        EventTriggerManager.SetClickHandler(EnglishBtn.gameObject, OnEnglishBtnClick);
        EventTriggerManager.SetClickHandler(LanguageSelectPanel, OnLanguageSelectPanelClick);
        EventTriggerManager.SetClickHandler(ChangeLanguage.gameObject, OnChangeLanguageBtnClick);
        EventTriggerManager.SetClickHandler(CloseUIBtn.gameObject, ClosePanel);

        EventTriggerManager.SetClickHandler(BtPlayerData.gameObject, OnBtPlayerDataClick);
        EventTriggerManager.SetClickHandler(BtBasic.gameObject, OnBtBasicClick);
        EventTriggerManager.SetClickHandler(ButtonFacebook.gameObject, OnButtonFacebookClick);
        EventTriggerManager.SetClickHandler(ButtonChangePhoto.gameObject, OnButtonChangePhotoClick);
        EventTriggerManager.SetClickHandler(ButtonNameChange.gameObject, OnButtonNameChangeClick);
        EventTriggerManager.SetClickHandler(ButtonVipRight.gameObject, OnButtonVipRightClick);

        EventTriggerManager.SetClickHandler(ButtonMusicPlus.gameObject, OnButtonMusicPlusClick);
        EventTriggerManager.SetClickHandler(ButtonMusicReduce.gameObject, OnButtonMusicReduceClick);
        EventTriggerManager.SetClickHandler(ButtonAudioplus.gameObject, OnButtonAudioplusClick);
        EventTriggerManager.SetClickHandler(ButtonAudioReduce.gameObject, OnButtonAudioReduceClick);

        EventTriggerManager.SetClickHandler(BtGiftBagFor.gameObject, OnBtGiftBagForClick);
        EventTriggerManager.SetClickHandler(BtHelp.gameObject, OnBtHelpClick);
        EventTriggerManager.SetClickHandler(BtLogOut.gameObject, OnBtLogOutClick);

        EventTriggerManager.SetClickHandler(ScrollbarMusicToggle.gameObject, OnScrollbarMusicToggleClick);
        EventTriggerManager.SetClickHandler(ScrollbarMusicToggleHandle.gameObject, OnScrollbarMusicToggleHandleClick);
        EventTriggerManager.SetClickHandler(ScrollbarAudioToggle.gameObject, OnScrollbarAudioToggleClick);
        EventTriggerManager.SetClickHandler(ScrollbarAudioToggleHandle.gameObject, OnScrollbarAudioToggleHandleClick);
        EventTriggerManager.SetClickHandler(ScrollbarPushToggle.gameObject, OnScrollbarPushToggleClick);
        EventTriggerManager.SetClickHandler(ScrollbarPushToggleHandle.gameObject, OnScrollbarPushToggleHandleClick);

        // Refreshes the player data tab whenever the rename or photo panels broadcast this event,
        // so it can run while the panel is already open.
        Messenger.AddListener("CHANGE_NAME_OR_PHOTO", InitPlayerData);

        // The toggle scrollbars act as on/off switches: only a value of exactly 1 means enabled
        // (see the ValueChange handlers below).
        ScrollbarMusicToggle.onValueChanged.AddListener(MusicToggleScrollBarValueChange);
        ScrollbarMusicVolume.onValueChanged.AddListener(MusicVolumeScrollBarValueChange);
        ScrollbarAudioToggle.onValueChanged.AddListener(AudioToggleScrollBarValueChange);
        ScrollbarAudioVolume.onValueChanged.AddListener(AudioVolumeScrollBarValueChange);
        ScrollbarPushToggle.onValueChanged.AddListener(PushToggleScrollBarValueChange);

        // Registers for server message id 20007; the handler's body is empty, so that message
        // changes nothing here.
        NetMsgQueue.AddHandler(20007, OnBindThirdPartyUid);
    }

    /// <summary>
    /// Clicking the track flips the switch: a value below 0.5 snaps to 1, otherwise it snaps to 0.
    /// For example 0.3 becomes 1 and 0.5 becomes 0. The assignment raises onValueChanged, which
    /// updates EnableMusic.
    /// </summary>
    void OnScrollbarMusicToggleClick(GameObject go, PointerEventData eventData)
    {
        if (ScrollbarMusicToggle.value < 0.5f)
        {
            ScrollbarMusicToggle.value = 1f;
        }
        else
        {
            ScrollbarMusicToggle.value = 0f;
        }
    }

    /// <summary>
    /// Registered in Start, but the empty body means a click on the handle itself does nothing
    /// here.
    /// </summary>
    void OnScrollbarMusicToggleHandleClick(GameObject go, PointerEventData eventData)
    {
    }

    /// <summary>
    /// Uses the same 0.5 threshold flip as the music switch, driving EnableAudio through
    /// AudioToggleScrollBarValueChange.
    /// </summary>
    void OnScrollbarAudioToggleClick(GameObject go, PointerEventData eventData)
    {
        if (ScrollbarAudioToggle.value < 0.5f)
        {
            ScrollbarAudioToggle.value = 1f;
        }
        else
        {
            ScrollbarAudioToggle.value = 0f;
        }
    }

    void OnScrollbarAudioToggleHandleClick(GameObject go, PointerEventData eventData)
    {
    }

    /// <summary>
    /// Uses the same flip for the push switch; its value-change listener has an empty body, so the
    /// flip only moves the scrollbar.
    /// </summary>
    void OnScrollbarPushToggleClick(GameObject go, PointerEventData eventData)
    {
        if (ScrollbarPushToggle.value < 0.5f)
        {
            ScrollbarPushToggle.value = 1f;
        }
        else
        {
            ScrollbarPushToggle.value = 0f;
        }
    }

    void OnScrollbarPushToggleHandleClick(GameObject go, PointerEventData eventData)
    {
    }

    /// <summary>
    /// Clears each click handler set in Start and removes the Messenger, scrollbar and network
    /// subscriptions, so no callback reaches this destroyed object.
    /// </summary>
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(SimplifiedChinese.gameObject, null);
        EventTriggerManager.SetClickHandler(TraditionalChineseBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(EnglishBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(LanguageSelectPanel, null);
        EventTriggerManager.SetClickHandler(ChangeLanguage.gameObject, null);
        EventTriggerManager.SetClickHandler(CloseUIBtn.gameObject, null);

        EventTriggerManager.SetClickHandler(BtPlayerData.gameObject, null);
        EventTriggerManager.SetClickHandler(BtBasic.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonChangePhoto.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonFacebook.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonNameChange.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonVipRight.gameObject, null);

        EventTriggerManager.SetClickHandler(ButtonMusicPlus.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonMusicReduce.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonAudioplus.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonAudioReduce.gameObject, null);

        EventTriggerManager.SetClickHandler(BtGiftBagFor.gameObject, null);
        EventTriggerManager.SetClickHandler(BtHelp.gameObject, null);
        EventTriggerManager.SetClickHandler(BtLogOut.gameObject, null);

        EventTriggerManager.SetClickHandler(ScrollbarMusicToggle.gameObject, null);
        EventTriggerManager.SetClickHandler(ScrollbarMusicToggleHandle.gameObject, null);
        EventTriggerManager.SetClickHandler(ScrollbarAudioToggle.gameObject, null);
        EventTriggerManager.SetClickHandler(ScrollbarAudioToggleHandle.gameObject, null);
        EventTriggerManager.SetClickHandler(ScrollbarPushToggle.gameObject, null);
        EventTriggerManager.SetClickHandler(ScrollbarPushToggleHandle.gameObject, null);

        Messenger.RemoveListener("CHANGE_NAME_OR_PHOTO", InitPlayerData);

        ScrollbarMusicToggle.onValueChanged.RemoveListener(MusicToggleScrollBarValueChange);
        ScrollbarMusicVolume.onValueChanged.RemoveListener(MusicVolumeScrollBarValueChange);
        ScrollbarAudioToggle.onValueChanged.RemoveListener(AudioToggleScrollBarValueChange);
        ScrollbarAudioVolume.onValueChanged.RemoveListener(AudioVolumeScrollBarValueChange);
        ScrollbarPushToggle.onValueChanged.RemoveListener(PushToggleScrollBarValueChange);

        NetMsgQueue.RemoveHandler(20007, OnBindThirdPartyUid);
    }

    //玩家绑定fb,google登陆账号回调
    private void OnBindThirdPartyUid(object sender, EventArgs pk)
    {
       
    }

    /// <summary>
    /// Both account buttons start hidden; the null checks let the panel work when either reference
    /// is left unassigned in the Inspector.
    /// </summary>
    private void BindBtnHandler()
    {

		//默认Facebook按钮为未绑定状态并隐藏
		if (ButtonFacebook != null) {
			ButtonFacebook.gameObject.SetActive (false);
		}
		if (ButtonGoogle != null) {
			ButtonGoogle.gameObject.SetActive (false);
		}
    }

    /// <summary>
    /// Runs on each opening: it refreshes both tabs and shows the player data tab, then chooses
    /// between a normal opening and a forced rename.
    /// </summary>
    protected override void OnOpenPanel()
    {
        InitBasic();
        InitPlayerData();
        // The tab handler ignores its parameters, so null is passed to select the player data tab
        // by default.
        OnBtPlayerDataClick(null, null);
        // A name containing "#" sends the player straight into the rename panel. Guide arrows and
        // the click whitelist are cleared first, and NOTIFY_OPEN_SET_CANVAS is not broadcast in
        // that case.
        if (!(PlayerManager.GetInstance().Name.Contains("#")))
        {
            Messenger.Broadcast("NOTIFY_OPEN_SET_CANVAS");
        }
        else
        {
            MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
            EventTriggerManager.ClearWhiteList();
            MChangNamePanel.OpenPanel(null);
        }     
    }

    protected override void OnClosePanel()
    {
        // Stops the once-per-second clock started by InitPlayerData; CancelInvoke by name cancels
        // every pending repeat of that method.
        CancelInvoke("CountServerTime");
        Messenger.Broadcast("NOTIFY_CLOSE_SET_CANVAS");
    }

    private void InitBasic()
    {
        // The booleans map to the switch ends 1 and 0, so they match the exact-1 rule in the
        // toggle handlers.
        ScrollbarMusicToggle.value = MonoSingleton<AudioPlayer>.GetInstance().EnableMusic ? 1 : 0;
        ScrollbarAudioToggle.value = MonoSingleton<AudioPlayer>.GetInstance().EnableAudio ? 1 : 0;
        ScrollbarMusicVolume.value = MonoSingleton<AudioPlayer>.GetInstance().MusicVolume;
        ScrollbarAudioVolume.value = MonoSingleton<AudioPlayer>.GetInstance().AudioVolume;

        // Each contact line is blanked when FeedBackManager returns an empty string; otherwise the
        // value is inserted into a localized format string.
        if (FeedBackManager.GetInstance().GetContectByType(ContectType.wexin) == string.Empty)
        {
            TextWeiXin.text = string.Empty;
        }
        else
        {
            TextWeiXin.text = string.Format(Lang.GetUIString(19630), FeedBackManager.GetInstance().GetContectByType(ContectType.wexin));
        }

        if (FeedBackManager.GetInstance().GetContectByType(ContectType.n_kefu) == string.Empty)
        {
            TextNPhone.text = string.Empty;
        }
        else
        {
            TextNPhone.text = string.Format(Lang.GetUIString(19631), FeedBackManager.GetInstance().GetContectByType(ContectType.n_kefu));
        }

        if (FeedBackManager.GetInstance().GetContectByType(ContectType.v_kefu) == string.Empty)
        {
            TextVphone.text = string.Empty;
        }
        else
        {
            TextVphone.text = string.Format(Lang.GetUIString(19632), FeedBackManager.GetInstance().GetContectByType(ContectType.v_kefu));
        }

        #region    设置当前语言
        string CurLanguageTxt = null;
        // The "language" key must hold the name of an ELanguage member. An empty or unknown value
        // makes Enum.Parse throw, and the rest of InitBasic does not run.
        ELanguage curlag = (ELanguage)Enum.Parse(typeof(ELanguage), PlayerPrefs.GetString("language"));
        switch (curlag)
        {
            case ELanguage.CHINESE:
                CurLanguageTxt = Lang.GetUIString(11151);
                break;
            case ELanguage.CHINESE_TW:
                CurLanguageTxt = Lang.GetUIString(11152);
                break;
            case ELanguage.ENGLISH:
                CurLanguageTxt = Lang.GetUIString(11153);
                break;
            // Any other value, such as NONE, leaves the text null, so the current-language label
            // ends up empty.
            default:
                break;
        }
        #endregion

        // The exchange button is shown only when PlayerManager allows it.
        BtGiftBagFor.gameObject.SetActive(PlayerManager.GetInstance().ifShowExchangePanel);

        CurLanguage.text = CurLanguageTxt;
    }

    private void InitPlayerData()
    {
        ImagePlayerPhoto.atlas = AtlasManager.GetInstance().GetAtlas("Herohead");
        // PhotosDic maps the photo id to a sprite name in the Herohead atlas; an id missing from
        // the dictionary throws.
        ImagePlayerPhoto.spriteName = PlayerManager.GetInstance().PhotosDic[PlayerManager.GetInstance().PhotoID];
        TextName.text = PlayerManager.GetInstance().Name;
        TextLevel.text = PlayerManager.GetInstance().GetPlayerLevel().ToString();
        TextGuid.text = PlayerManager.GetInstance().GetShortGuid();
        TextVipLevel.text = PlayerManager.GetInstance().vipLevel.ToString();
        // Called once directly so the clock shows a value at once. InvokeRepeating then refreshes
        // it every second until OnClosePanel cancels it.
        CountServerTime();
        InvokeRepeating("CountServerTime", 0f, 1f);
    }

    /// <summary>
    /// Builds a DateTime from ticks, which are 100 ns units. The server time is multiplied by
    /// 10000, so it is treated as milliseconds. The time difference is multiplied by 1000 * 10000,
    /// so it is treated as seconds. For example, a difference of 8 adds 80,000,000 ticks, which is
    /// 8 seconds. Only the time of day is shown, through ToLongTimeString in the device culture.
    /// </summary>
    private void CountServerTime()
    {
        DateTime dateTime = new DateTime((long)ServerTimer.GetInstance().GetServerTime() * 10000L + ServerTimer.GetInstance().GetTimeDiff() * 1000L * 10000L);
        TextServerTime.text = dateTime.ToLongTimeString();
    }

    /// <summary>
    /// Tab switch: exactly one of the two panels is active at a time.
    /// </summary>
    private void OnBtPlayerDataClick(GameObject go, PointerEventData eventData)
    {
        PlayerDataPanel.gameObject.SetActive(true);
        BasicPanel.gameObject.SetActive(false);
    }

    private void OnBtBasicClick(GameObject go, PointerEventData eventData)
    {
        PlayerDataPanel.gameObject.SetActive(false);
        BasicPanel.gameObject.SetActive(true);
    }

    private void OnButtonChangePhotoClick(GameObject go, PointerEventData eventData)
    {
        MChangePhotoPanel.OpenPanel(null);
    }

    /// <summary>
    /// Does nothing unless FaceBookBtnTogghle is true. The tip is the formatted "Facebook" message
    /// when the platform type is "101" or no SDK-login key is stored, and a different message
    /// otherwise. Confirming runs OnBindLoginSdk.
    /// </summary>
    private void OnButtonFacebookClick(GameObject go, PointerEventData eventData)
    {
        if (FaceBookBtnTogghle)
        {
            string tips = string.Empty;
            if (PlayerManager.GetInstance().CurPlatfromType == "101")
            {
                tips = string.Format(Lang.GetUIString(211110), "Facebook");
            }
            else if (PlayerPrefs.HasKey(UILogin.MEMORY_IS_SDK_LOGIN))
            {
                tips = Lang.GetUIString(211104);
            }
            else
            {
                tips = string.Format(Lang.GetUIString(211110), "Facebook");
            }

            MessageBoxManager.GetInstance().ShowMessageBox(tips, OnBindLoginSdk, "OK", "NO", true);
        }
    }

    /// <summary>
    /// Picks the tip the same way as the Facebook handler, with "100" as the matching platform
    /// type; confirming runs OnBindGoogleLoginSdk.
    /// </summary>
    private void OnButtonGoogleClick(GameObject go, PointerEventData eventData)
    {
        string tips = string.Empty;
        if (PlayerManager.GetInstance().CurPlatfromType == "100")
        {
            tips = string.Format(Lang.GetUIString(211110), "Google");
        }
        else if (PlayerPrefs.HasKey(UILogin.MEMORY_IS_SDK_LOGIN))
        {
            tips = Lang.GetUIString(211105);
        }
        else
        {
            tips = string.Format(Lang.GetUIString(211110), "Google");
        }

        MessageBoxManager.GetInstance().ShowMessageBox(tips, OnBindGoogleLoginSdk, "OK", "NO", true);
    }

    /// <summary>
    /// On confirm it records "101", subscribes to SDK_LOGIN_RESULT and locks the screen until that
    /// result arrives; cancelling does nothing.
    /// </summary>
    void OnBindGoogleLoginSdk(bool ok)
    {
        if (ok)
        {
            mPlatformCode = "101";
			Messenger.AddListener<bool> ("SDK_LOGIN_RESULT", OnSDKLoginResult);
            LockCanvasManager.GetInstance().LockScreen();
        }
    }

    /// <summary>
    /// Facebook counterpart: same steps with platform code "100", but it locks the screen before
    /// subscribing.
    /// </summary>
    void OnBindLoginSdk(bool ok)
    {
        if (ok)
        {
            LockCanvasManager.GetInstance().LockScreen();
            mPlatformCode = "100";
			Messenger.AddListener<bool> ("SDK_LOGIN_RESULT", OnSDKLoginResult);
        }
    }

	/// <summary>
	/// On success the screen stays locked, the player's guid and uid are sent with message id
	/// 10007, the subscription is removed and DranoNexRestApi.FacebookConnect is called. On failure
	/// the screen unlocks and an alert shows. The subscription is removed only on success, so a
	/// later result still arrives here.
	/// </summary>
	void OnSDKLoginResult(bool result)
	{
		if (result)
		{
			LockCanvasManager.GetInstance().LockScreen(); 
			NetProto.msg_c2g_bind_uid param = new NetProto.msg_c2g_bind_uid();
			param.guid = PlayerManager.GetInstance().Guid;
			param.uid = PlayerManager.GetInstance().Uid;
			NetController.Send<msg_c2g_bind_uid>(10007, param, true);
			Messenger.RemoveListener<bool> ("SDK_LOGIN_RESULT", OnSDKLoginResult);
			DranoNexRestApi.FacebookConnect ();
		}
		else
		{
			LockCanvasManager.GetInstance().UnlockScreen();
			MyAlert.Instance.Show(Lang.GetUIString(210037), MessageAlertType.CENTRE);
		}
	}

    /// <summary>
    /// Confirm callback shared by the three language buttons. Cancelling, or choosing the language
    /// already stored, returns without changes. Otherwise the new name is saved to the "language"
    /// key and ZhuXiaoHandler(true) is called.
    /// </summary>
    private void OnLanguageChange(bool b)
    {
        if (!b)
        {
            return;
        }
        ELanguage curlag = (ELanguage)Enum.Parse(typeof(ELanguage), PlayerPrefs.GetString("language"));
        if (curlag == mLanguageForChangeTo)
        {
            return;
        }
        PlayerPrefs.SetString("language", mLanguageForChangeTo.ToString());
		MonoSingleton<VersionManager>.GetInstance().ZhuXiaoHandler (true);
    }

    private void OnButtonNameChangeClick(GameObject go, PointerEventData eventData)
    {
        MChangNamePanel.OpenPanel(null);
    }

    /// <summary>
    /// Each language button hides the selection panel, records its target language and asks for
    /// confirmation; OnLanguageChange applies the choice.
    /// </summary>
    private void OnSimplifiedChineseClick(GameObject go, PointerEventData eventData)
    {
        LanguageSelectPanel.SetActive(false);
        mLanguageForChangeTo = ELanguage.CHINESE;
        MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(11142), OnLanguageChange, Lang.GetUIString(11144), Lang.GetUIString(11143));
    }

    //繁體中文
    private void OnTraditionalChineseBtnClick(GameObject go, PointerEventData eventData)
    {
        LanguageSelectPanel.SetActive(false);
        mLanguageForChangeTo = ELanguage.CHINESE_TW;
        MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(11142), OnLanguageChange, Lang.GetUIString(11144), Lang.GetUIString(11143));
    }

    private void OnEnglishBtnClick(GameObject go, PointerEventData eventData)
    {
        LanguageSelectPanel.SetActive(false);
        mLanguageForChangeTo = ELanguage.ENGLISH;
        MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(11142), OnLanguageChange, Lang.GetUIString(11144), Lang.GetUIString(11143));
    }

    /// <summary>
    /// Clicking the panel background closes the list without choosing a language.
    /// </summary>
    private void OnLanguageSelectPanelClick(GameObject go, PointerEventData eventData)
    {
        LanguageSelectPanel.SetActive(false);
    }

    private void OnChangeLanguageBtnClick(GameObject go, PointerEventData eventData)
    {
        LanguageSelectPanel.SetActive(true);
    }
    private void OnButtonVipRightClick(GameObject go, PointerEventData eventData)
    {
    }

    #region BasicPanel相关
    /// <summary>
    /// Only an exact 1 enables music. A drag that stops at, say, 0.7 disables it, just like 0.
    /// </summary>
    private void MusicToggleScrollBarValueChange(float arg0)
    {
        bool enable = arg0 == 1;
        MonoSingleton<AudioPlayer>.GetInstance().EnableMusic = enable;
    }

    /// <summary>
    /// The volume scrollbar's 0..1 range maps directly onto MusicVolume.
    /// </summary>
    private void MusicVolumeScrollBarValueChange(float arg0)
    {
        MonoSingleton<AudioPlayer>.GetInstance().MusicVolume = arg0;
    }

    /// <summary>
    /// Steps up by 0.1 and clamps at 1, so 0.95 becomes 1.05 and then 1.0. AudioPlayer is written
    /// again after the scrollbar, so it receives the scrollbar's stored value.
    /// </summary>
    private void OnButtonMusicPlusClick(GameObject go, PointerEventData eventData)
    {
        float value = ScrollbarMusicVolume.value;
        value += 0.1f;
        if (value >= 1.0f)
        {
            value = 1.0f;
        }
        ScrollbarMusicVolume.value = value;
        MonoSingleton<AudioPlayer>.GetInstance().MusicVolume = ScrollbarMusicVolume.value;
    }

    /// <summary>
    /// Steps down by 0.1 and clamps at 0, so 0.05 becomes -0.05 and then 0.
    /// </summary>
    private void OnButtonMusicReduceClick(GameObject go, PointerEventData eventData)
    {
        float value = ScrollbarMusicVolume.value;
        value -= 0.1f;
        if (value <= 0.0f)
        {
            value = 0.0f;
        }
        ScrollbarMusicVolume.value = value;
        MonoSingleton<AudioPlayer>.GetInstance().MusicVolume = ScrollbarMusicVolume.value;
    }

    /// <summary>
    /// Uses the same exact-1 rule as music, for EnableAudio.
    /// </summary>
    private void AudioToggleScrollBarValueChange(float arg0)
    {
        bool enable = arg0 == 1;
        MonoSingleton<AudioPlayer>.GetInstance().EnableAudio = enable;
    }

    private void AudioVolumeScrollBarValueChange(float arg0)
    {
        MonoSingleton<AudioPlayer>.GetInstance().AudioVolume = arg0;
    }

    /// <summary>
    /// Uses the same 0.1 step and upper clamp as the music plus button, for AudioVolume.
    /// </summary>
    private void OnButtonAudioplusClick(GameObject go, PointerEventData eventData)
    {
        float value = ScrollbarAudioVolume.value;
        value += 0.1f;
        if (value >= 1.0f)
        {
            value = 1.0f;
        }
        ScrollbarAudioVolume.value = value;
        MonoSingleton<AudioPlayer>.GetInstance().AudioVolume = ScrollbarAudioVolume.value;
    }

    /// <summary>
    /// Steps down by 0.1 with a clamp at 0, for AudioVolume.
    /// </summary>
    private void OnButtonAudioReduceClick(GameObject go, PointerEventData eventData)
    {
        float value = ScrollbarAudioVolume.value;
        value -= 0.1f;
        if (value <= 0.0f)
        {
            value = 0.0f;
        }
        ScrollbarAudioVolume.value = value;
        MonoSingleton<AudioPlayer>.GetInstance().AudioVolume = ScrollbarAudioVolume.value;
    }

    private void OnBtGiftBagForClick(GameObject go, PointerEventData eventData)
    {
        MGiftBagForPanel.OpenPanel(null);
    }

    private void OnBtHelpClick(GameObject go, PointerEventData eventData)
    {
    }

    /// <summary>
    /// Asks for confirmation before logging out; OnLogOutHandler acts only when the confirm button
    /// is chosen.
    /// </summary>
    private void OnBtLogOutClick(GameObject go, PointerEventData eventData)
    {
        MessageBoxManager.GetInstance().ShowMessageBox(Lang.GetUIString(211106), OnLogOutHandler, Lang.GetUIString(10521), Lang.GetUIString(17104), true);
    }

    private void OnBtAnnouncementClick(GameObject go, PointerEventData ed)
    {
    }


    /// <summary>
    /// Calls ZhuXiaoHandler with false, unlike the language change path, which passes true.
    /// </summary>
    void OnLogOutHandler(bool ok)
    {
        if (! ok)
        {
            return;
        }
        MonoSingleton<VersionManager>.GetInstance().ZhuXiaoHandler(false);
    }

    /// <summary>
    /// Push switch listener; its empty body means flipping that switch changes no setting.
    /// </summary>
    void PushToggleScrollBarValueChange(float arg0)
    {
        
    }
    #endregion
    #endregion
}
