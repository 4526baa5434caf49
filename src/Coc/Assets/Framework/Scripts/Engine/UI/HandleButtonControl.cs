/*
 * Wires a building's action buttons to handlers; most of them forward the click to a
 * BuildingTipUIController method. Every button is optional and is wired only when assigned. The
 * Facebook and Google bind entries are hidden in Start. Their confirm callbacks store a platform
 * code, lock the screen and wait for SDK_LOGIN_RESULT, and a bind-uid request with the player's
 * guid and uid is sent after that. Attack-self opens the squad picker, whose callback fills
 * MapDataManager with commander, hero and enter-map data and then loads the scene that data names.
 */
using UnityEngine;
using UnityEngine.UI;


using Common.Base;
using Common.Utils;
using NetProto;

using Common.Tools;

public class HandleButtonControl : MonoBehaviour
{
    public Button LevelUPButton;
    public Button ConnectButton;
    public Button InfoButton;
    public Button CancelButton;

    public Button SpeedUpButton;

    public Button EnterButton;
    public AtlasImage EnterButtonImage;
    public Text EnterButtonText;
    public Button RemoveButton;
    public Button RetrieveButton;  

    public Text DiamondText;

    public Button mKingDefBarracksBtn = null;

    public AtlasImage ObstacleRemoveImg;

    public GameObject goFacebook;
    public GameObject goGoogle;

    public GameObject AttackSelf;
    public AtlasImage AttackSelfImg;

    /// <summary>
    /// Set by the bind-confirm callbacks before the SDK login result arrives.
    /// </summary>
    string mPlatformCode;
    // Use this for initialization
    void Start()
    {
        // Each button is null-checked, so the same component can serve bars that lack some of
        // these buttons.
        if (LevelUPButton != null)
        {
            EventTriggerManager.SetClickHandler(LevelUPButton.gameObject, OnLevelUp);
        }
        if (ConnectButton != null)
        {
            EventTriggerManager.SetClickHandler(ConnectButton.gameObject, OnConnect);
        }
        if (AttackSelf != null)
        {
            EventTriggerManager.SetClickHandler(AttackSelf, OnAttackSelf);
        }
        if (InfoButton != null)
        {
            EventTriggerManager.SetClickHandler(InfoButton.gameObject, OnInfo);
        }
        if (CancelButton != null)
        {
            EventTriggerManager.SetClickHandler(CancelButton.gameObject, OnCancel);
        }
        if (SpeedUpButton != null)
        {
            EventTriggerManager.SetClickHandler(SpeedUpButton.gameObject, OnSpeedUp);
        }
        if (EnterButton != null)
        {
            EventTriggerManager.SetClickHandler(EnterButton.gameObject, OnEnterBuilding);
        }
        if (RemoveButton != null)
        {
            EventTriggerManager.SetClickHandler(RemoveButton.gameObject, OnRemove);
        }
        if (RetrieveButton != null)
        {
            EventTriggerManager.SetClickHandler(RetrieveButton.gameObject, OnRetrieve);
        }
        if (mKingDefBarracksBtn != null)
        {
            EventTriggerManager.SetClickHandler(mKingDefBarracksBtn.gameObject, OnKingDefBarracks);
        }

        // Runs after the click wiring and hides both third-party bind objects when they are
        // assigned.
        BindBtnHandler();

        if (AttackSelfImg != null)
        {
            // Gives the attack-self icon the UIMain atlas and a fixed sprite name from that atlas.
            AttackSelfImg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.UIMain);
            AttackSelfImg.spriteName = "button_bigmap_fsz02";
        }
    }

    void OnBindThirdPartyUid(object sender, System.EventArgs pk)
    {
    }
    void BindBtnHandler()
    {
        if (goFacebook != null)
        {
            goFacebook.SetActive(false);
        }
        if (goGoogle != null)
        {
            goGoogle.SetActive(false);
        }
    }
    void OnDestroy()
    {
    }
    /// <summary>
    /// Picks the confirmation text by UI string id. When the platform type is "100", or no
    /// SDK-login key is stored in PlayerPrefs, the text is the format string with "Google"
    /// inserted; otherwise it is a separate text. Accepting goes to OnBindGoogleLoginSdk.
    /// </summary>
    void OnBindGoogle(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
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
    /// Same choice as OnBindGoogle, checked against platform type "101" and with "Facebook"
    /// inserted; accepting goes to OnBindLoginSdk.
    /// </summary>
    void OnBindFacebook(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        string tips = string.Empty;
        if (PlayerManager.GetInstance().CurPlatfromType == "101")
        {
            tips = string.Format(Lang.GetUIString(211110), "Facebook");
        }
        else if(PlayerPrefs.HasKey(UILogin.MEMORY_IS_SDK_LOGIN))
        {
            tips = Lang.GetUIString(211104);
        }
        else
        {
            tips = string.Format(Lang.GetUIString(211110), "Facebook");
        }

        MessageBoxManager.GetInstance().ShowMessageBox(tips, OnBindLoginSdk, "OK", "NO", true);
    }

    /// <summary>
    /// On accept it stores the platform code, subscribes to SDK_LOGIN_RESULT and locks the screen;
    /// declining changes nothing.
    /// </summary>
    void OnBindGoogleLoginSdk(bool ok)
    {
        if (ok)
        {
            mPlatformCode = "101";
            Messenger.AddListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
            LockCanvasManager.GetInstance().LockScreen();
        }
    }

    void OnBindLoginSdk(bool ok)
    {
        if (ok)
        {
            LockCanvasManager.GetInstance().LockScreen();
            mPlatformCode = "100";
            Messenger.AddListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
        }
    }
    /// <summary>
    /// On success the screen lock is applied again, the bind-uid reply handler is registered, the
    /// request is sent and this listener is removed. On failure the screen is unlocked and a
    /// centred alert is shown.
    /// </summary>
    void OnSDKLoginResult(bool result)
    {
        if (result)
        {
            LockCanvasManager.GetInstance().LockScreen();
            NetMsgQueue.AddHandler((int)NET_MESSAGE_TO_SERVER_SC.NMTSS_BIND_UID, OnBindThirdPartyUid);
            msg_c2g_bind_uid msg = new msg_c2g_bind_uid();
            msg.guid = PlayerManager.GetInstance().Guid;
            // The bind request carries the guid and uid as PlayerManager holds them at the moment
            // the SDK result arrives.
            msg.uid = PlayerManager.GetInstance().Uid;
            NetController.Send((int)NET_MESSAGE_TO_SERVER_CS.NMTSC_BIND_UID, msg, true);
            Messenger.RemoveListener<bool>("SDK_LOGIN_RESULT", OnSDKLoginResult);
        }
        else
        {
            LockCanvasManager.GetInstance().UnlockScreen();
            MyAlert.Instance.Show(Lang.GetUIString(210037), MessageAlertType.CENTRE);
        }
    }

    void OnLevelUp(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectLevelUP();
    }

    void OnConnect(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {   
        MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.FeedBack, null, null);
    }

    /// <summary>
    /// Opens the squad selector in ATTACK_SELF mode and passes the parameterless OnAttackSelf
    /// overload as its callback.
    /// </summary>
    void OnAttackSelf(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.ATTACK_SELF, OnAttackSelf, null);
    }

    void OnInfo(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectInfoDetail();
    }
    void OnCancel(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectLevelUPCancel();
    }
    void OnSpeedUp(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectSpeedUP();
    }
    void OnEnterBuilding(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectEnter();
    }
    void OnRemove(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OnGameObjectRemove();
    }
    void OnRetrieve(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().PitfallOrTotemRetrieve();
    }
    void OnKingDefBarracks(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        MonoSceneSingleton<BuildingTipUIController>.GetInstance().OpenBarracksByKingDef();
    }

    public void UpdateLevelUpButtonState()
    {
        if (LevelUPButton == null)
        {
            return;
        }
        if (PlayerData.GetInstance().HaveIdleWorker())
        {
            
        }
    }

    /// <summary>
    /// Copies the battle commander into a msg_Captain: state is 1 when ifBattle is true, else 0. If
    /// there is no battle commander or it is not alive, null is stored instead.
    /// </summary>
    void SetCommanderInfoForAttackSelf()
    {
        msg_Captain captain = new msg_Captain();
        CommanderHeroData curBattle = CommanderHeroManager.GetInstance().GetIsBattleCommander();
        if (curBattle != null && curBattle.ifAlive)
        {
            captain.dataid = (uint)curBattle.heroID;
            captain.skill_step = (uint)curBattle.curSkill;
            captain.exp = (uint)curBattle.curExp;
            captain.recover_tm = (ulong)curBattle.diedTime;
            captain.state = (uint)(curBattle.ifBattle ? 1 : 0);

            MapDataManager.GetInstance().SetAttendCommanderInfo(captain);
        }
        else
        {
            MapDataManager.GetInstance().SetAttendCommanderInfo(null);
        }
    }

    /// <summary>
    /// MapDataManager must hold the commander, hero and enter-map data before LoadScene, because
    /// the scene name comes from GetEnterSceneName after SetEnterMapInfo.
    /// </summary>
    void OnAttackSelf()
    {
        SetCommanderInfoForAttackSelf();
        MapDataManager.GetInstance().SetHerosFaleDataForAttackSelf();
        MapDataManager.GetInstance().SetEnterMapInfo(0, 0, EnterMapModle.ATTACK_SELF, 0, true);
        GSceneManager.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
    }

    /// <summary>
    /// Writes the number to DiamondText when that text is assigned, and does nothing otherwise.
    /// </summary>
    public void UpdateDiamont(int number)
    {
        if (DiamondText != null)
        {
            DiamondText.text = number.ToString();
        }
    }
}
