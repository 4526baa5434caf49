/*
 * Runs the map log window. It rebuilds one Log item per stored map log and opens the detail panel
 * that fits whichever log was clicked. The panel listens to the same CLICK_MAP_LOG and
 * SHOW_LOG_RAMDOM_EVENT broadcasts as the items, so one click both highlights an item and drives
 * the choice of panel here. It also sells extra fight-back attempts for diamonds: a confirmation
 * box comes first, then a local balance check, then a server request whose reply updates
 * MapDataManager, the player's money and the counter text.
 */
using System;
using Common.Base;
using NetProto;
using Battle;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Common.Utils;
using UnityEngine.EventSystems;

public class LogPanel : MonoBehaviour {
    
    /// <summary>
    /// Parent of the Log items; RefreshMapLogs empties and refills it.
    /// </summary>
    public GameObject MapLogContainer;

    /// <summary>
    /// Shows the remaining fight-back count, refreshed after a rebuild and after a successful
    /// purchase.
    /// </summary>
    public Text mVengeanceNum;

    public GameObject mAddNum;

    private msg_LogInfos mCurLogInfos;

    public PvpGroudFaildOrWin mPvpGroudFaildOrWinPanel;

    public PvpPointFaild mPvpPointFaildPanel;

    public PvpPointWin mPvpPointWinPanel;

    public RamdomEventPanel mRamdomEventPanel;
	// Use this for initialization
	void Start ()
    {
        // Builds the list once on first start; afterwards the UPDATA_LOG broadcast rebuilds it,
        // but only while the panel is enabled.
        RefreshMapLogs();
    }
    
    /// <summary>
    /// Hides the window together with three of the detail panels.
    /// </summary>
    public void CloseUI()
    {
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_button_click");
        gameObject.SetActive(false);
        mPvpPointFaildPanel.gameObject.SetActive(false);
        mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
        mPvpPointWinPanel.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        Messenger.AddListener<msg_LogInfos>("CLICK_MAP_LOG", SetCurLogItem);
        Messenger.AddListener("UPDATA_LOG", RefreshMapLogs);
        Messenger.AddListener<MapLogStruct>("SHOW_LOG_RAMDOM_EVENT", SetCurLogItem);
        EventTriggerManager.SetClickHandler(mAddNum,AddBtnClick);
        Messenger.AddListener("NOTIFY_MapGuideStart", OnMapGuideStart);
    }

    /// <summary>
    /// Closes the window and its detail panels when the map guide starts, but only if the window is
    /// currently shown.
    /// </summary>
    void OnMapGuideStart()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            mPvpPointFaildPanel.gameObject.SetActive(false);
            mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
            mPvpPointWinPanel.gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        Messenger.RemoveListener<msg_LogInfos>("CLICK_MAP_LOG", SetCurLogItem);
        Messenger.RemoveListener("UPDATA_LOG", RefreshMapLogs);
        Messenger.RemoveListener<MapLogStruct>("SHOW_LOG_RAMDOM_EVENT", SetCurLogItem);
        EventTriggerManager.SetClickHandler(mAddNum, null);
        Messenger.RemoveListener("NOTIFY_MapGuideStart", OnMapGuideStart);
    }

    /// <summary>
    /// The price comes from shared config entry 100129 and is parsed with int.Parse, so a
    /// non-integer value throws. The confirmation box calls OnAddNumCheck with the player's answer.
    /// </summary>
    public void AddBtnClick(GameObject go, PointerEventData eventData)
    {
        int money = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100129, "value"));
        string msg = string.Format(Common.Base.Lang.GetUIString(13521),money);
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(msg, OnAddNumCheck, SourceType.Diamond, money);
    }

    /// <summary>
    /// The price is read again at confirm time and compared with the current diamond balance. If
    /// the balance is short, the buy-diamond prompt appears and no request is sent.
    /// </summary>
    public void OnAddNumCheck(bool b)
    {
        if (b)
        {
            int money = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100129, "value"));
            if (money > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Common.Base.Lang.GetUIString(214102), Common.Base.Lang.GetUIString(14103), string.Empty);
                return;
            }
            SendAddNum();
        }
    }

    /// <summary>
    /// The reply handler is registered before sending, so the response with id 20636 is handled
    /// when it arrives.
    /// </summary>
    private void SendAddNum()
    {
        msg_c2g_map_log_buy_fight_back_times buyNum = new msg_c2g_map_log_buy_fight_back_times();
        buyNum.guid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;
        NetMsgQueue.AddHandler(20636, BuyNumResponse);
        NetController.Send<msg_c2g_map_log_buy_fight_back_times>(10636, buyNum, true);
    }

    /// <summary>
    /// Unlocks the screen and unregisters itself before reading the reply, so each purchase is
    /// handled once and the screen is released even when result is nonzero. Only result 0 updates
    /// the count, the money and the counter text.
    /// </summary>
    private void BuyNumResponse(object sender,EventArgs pk)
    {
        Common.Base.Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(20636, BuyNumResponse);
        msg_g2c_map_log_buy_fight_back_times buyNum = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_map_log_buy_fight_back_times>();
        if (buyNum.result == 0)
        {
            MonoSingleton<MapDataManager>.GetInstance().SetFightBackNum((int)buyNum.fight_back_remain_n);
            Singleton<PlayerManager>.GetInstance().SetMoney(buyNum.money, FirebaseAnalytics.Param.buy_fight_back_times, 0);
            mVengeanceNum.text = string.Format(Common.Base.Lang.GetUIString(13502),MonoSingleton<MapDataManager>.GetInstance().GetFightBackNum());
        }
    }

    /// <summary>
    /// Destroys the existing items and creates one per log returned by MapDataManager, sorted in
    /// place by the elements' default ordering. It then refreshes the counter, clears the new-log
    /// flag and scrolls the container back to its origin.
    /// </summary>
    public void RefreshMapLogs()
    {
        // Unity's Destroy takes effect at the end of the frame, so the old items are still present
        // while the new ones are appended.
        foreach (Log log in MapLogContainer.GetComponentsInChildren<Log>())
        {
            GameObject.Destroy(log.gameObject);
        }
        var logs = MonoSingleton<MapDataManager>.GetInstance().GetMapLogs();
        logs.Sort();
        for (int i = 0; i < logs.Count; i++)
        {
            GameObject logitem = Instantiate(Util.LoadResource<GameObject>("Prefab/Control/Log"), Vector3.zero, Quaternion.identity) as GameObject;
            var log = logitem.GetComponent<Log>();
            // An item is created for every log, but only PvP-point logs are given their data
            // through Init.
            if (log != null && logs[i].Type == MapLogType.PVP_POINT_LOG)
            {
                log.Init(logs[i].MapLogInfo, logs[i]);
            }
            logitem.transform.SetParent(MapLogContainer.transform);
            logitem.transform.localScale = Vector3.one;
            logitem.transform.localPosition = Vector3.zero;
        }
        mVengeanceNum.text = string.Format(Common.Base.Lang.GetUIString(13502), MonoSingleton<MapDataManager>.GetInstance().GetFightBackNum());
        MonoSingleton<MapDataManager>.GetInstance().SetHasNewLogFlag(0);
        MapLogContainer.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
    }
    /// <summary>
    /// Shows the random-event panel for an event log and hides the PvP panels; a null struct is
    /// ignored.
    /// </summary>
    public void SetCurLogItem(MapLogStruct data)
    {
        if (data == null)
        {
            return;
        }
        mPvpPointFaildPanel.gameObject.SetActive(false);
        mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
        mPvpPointWinPanel.gameObject.SetActive(false);
        mRamdomEventPanel.gameObject.SetActive(true);
        mRamdomEventPanel.Init(data);
    }
    /// <summary>
    /// Picks the detail view from the result. Result 0 opens the point-failed panel, main_defended
    /// opens the point-win panel, and the two throne results open the ground panel. pvp_refresh and
    /// pvp_point_defend hide every panel. A result outside these leaves the panels as they were.
    /// </summary>
    public void SetCurLogItem(msg_LogInfos data)
    {
        if (data == null)
        {
            return;
        }
        if (data.result == 0)
        {
            mPvpPointFaildPanel.gameObject.SetActive(true);
            mPvpPointFaildPanel.Init(data);
            mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
            mPvpPointWinPanel.gameObject.SetActive(false);
            mRamdomEventPanel.gameObject.SetActive(false);
        }
        else if (data.result == msg_LogInfos.status.main_defended)
        {

            mPvpPointWinPanel.gameObject.SetActive(true);
            mPvpPointWinPanel.Init(data);
            mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
            mPvpPointFaildPanel.gameObject.SetActive(false);
            mRamdomEventPanel.gameObject.SetActive(false);
        }
        else if (data.result == msg_LogInfos.status.pvp_refresh)
        {
            mPvpPointWinPanel.gameObject.SetActive(false);
            mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
            mPvpPointFaildPanel.gameObject.SetActive(false);
            mRamdomEventPanel.gameObject.SetActive(false);
            // For pvp_refresh, the camera moves to the PvP point whose id is boss_id; if no such
            // point is on the map, a centred alert is shown instead.
            GameObject go = MonoSingleton<MapDataManager>.GetInstance().GetPvPPointGameObjectByID((int)data.boss_id);
            if (go != null)
            {
                Camera.main.GetComponent<MapCameraController>().BeginCameraAutoMoveForLog(go, 30f);
            }
            else
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Common.Base.Lang.GetUIString(13522), MessageAlertType.CENTRE);
            }
        }
        else if (data.result == msg_LogInfos.status.pvp_point_defend)
        {
            mPvpPointWinPanel.gameObject.SetActive(false);
            mPvpGroudFaildOrWinPanel.gameObject.SetActive(false);
            mPvpPointFaildPanel.gameObject.SetActive(false);
            mRamdomEventPanel.gameObject.SetActive(false);
        }
        else if (data.result == msg_LogInfos.status.throne_raided || 
           data.result == msg_LogInfos.status.throne_defended)
        {
            mPvpGroudFaildOrWinPanel.gameObject.SetActive(true);
            mPvpGroudFaildOrWinPanel.Init(data);
            mPvpPointWinPanel.gameObject.SetActive(false);
            mPvpPointFaildPanel.gameObject.SetActive(false);
            mRamdomEventPanel.gameObject.SetActive(false);
        }
    }
}
