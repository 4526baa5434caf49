/*
 * Shows the upgrade state of one trap or totem passed to Init and drives its upgrade through the
 * server. The upgrade button either starts a timed upgrade, after building-level checks and a
 * diamond top-up prompt when resources are short, or offers a diamond speed-up while a timer runs.
 * The immediate button confirms a diamond-only upgrade. Each request locks the screen; the
 * matching response handler unlocks it, updates the server clock and re-runs Init. A started timed
 * upgrade schedules a TrapTotemLevelUPTimeTask, and Update refreshes the countdown about once a
 * second while LevelUPTime is positive.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Common.Tools;
using NetProto;
using Common.Utils;
using Common.Base;
using UnityEngine.EventSystems;
using Debug = UnityEngine.Debug;


/// <summary>
/// 陷阱图腾升级界面
/// </summary>
public class TechUpgradeItemSelectedEventAgrs : EventArgs {
    public int ItemID;
}
public class TranTotemResolveEventAgrs : EventArgs {
    public int ItemID;
}

public class UplevelPanel : UIPanel {
    public Button ButtonClose;

    public Text mitemNameText;
    public Text mItemLevelText;
    public Text mAfterItemLevelText;
    public GameObject mImmediateleBtn;
    public Text mImDiamondNumText;
    public Image mImDiamondImg;
    public Text ImmediatelyBtnText;
    public GameObject mUpLevelBtn;
    public GameObject mUplevelDiaImg;
    public Text mUplevelTimeText;
    public Text mUplevelDiamondNumText;
    public Text mUpLevelBtnText;
    public GameObject AttributeGrid;
    public Text mMaxLevelLabel;

    public GameObject mResCostObj;
    public Text mMaxLevelText;
    public Text[] mConsumeText;
    public AtlasImage[] mConsumeImg;
    public GameObject[] mConsumeObj;
    public  Text[] TextCostNames;

    private int effectLength;
    private TrapAndStatueBase mData;

    /// <summary>
    /// This value is sent as the request's way. It is set to 1 for a resource-paid upgrade and to 2
    /// for an immediate diamond upgrade, and it must be set before NetLevelUP runs.
    /// </summary>
    private int upleveltype = 1;   //检查资源是否充足的一个标志位
    /// <summary>
    /// NetLevelUP sets this for way 2, and Init clears it. The shared level-up response uses it to
    /// choose between finishing at once and starting a timer.
    /// </summary>
    private bool mIsImUpLevel = false;  //是否马上升级

    /// <summary>
    /// This is the realtime of the last countdown refresh, used to throttle Update.
    /// </summary>
    private float mLastRefreshTime = 0;

    private void Start() {
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(mImmediateleBtn.gameObject, OnImmediateleBtnClick);
        EventTriggerManager.SetClickHandler(mUpLevelBtn.gameObject, OnUplevelBtnClick);
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        // The network handlers and event listeners are only active between AddEventHandlers and
        // RemoveEventHandlers.
        NetMsgQueue.AddHandler(20801, OnLevelUpResponse);
        NetMsgQueue.AddHandler(20803, OnSpeedLevelUpResponse);
        Messenger.AddListener<int, MapBuilding>("TOTEM_TRAP_LEVELUP_COMPLETE", OnTotemTrapLevelUpComplete);
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", RefreshResoursNum);
    }


        protected override void OnOpenPanel() {
            if (Singleton<TaskGuideHandler>.GetInstance().CurGuidetype == TaskGuideType.Trap_LvUp ||
                Singleton<TaskGuideHandler>.GetInstance().CurGuidetype == TaskGuideType.Totem_LvUp) {
                // Invoking with Time.deltaTime delays the guide check by about one frame instead
                // of running it inside the open call.
                Invoke("OnTaskGuideCheck", Time.deltaTime);
            }
        }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(mImmediateleBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(mUpLevelBtn.gameObject, null);
        NetMsgQueue.RemoveHandler(20801, OnLevelUpResponse);
        NetMsgQueue.RemoveHandler(20803, OnSpeedLevelUpResponse);
        Messenger.RemoveListener<int, MapBuilding>("TOTEM_TRAP_LEVELUP_COMPLETE", OnTotemTrapLevelUpComplete);
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", RefreshResoursNum);
    }

    protected override void OnClosePanel()
    {
    }
        private void OnTaskGuideCheck()
        {
            // The upgrade button's transform is broadcast along with Complete_All for the task
            // guide's next-step check.
            Messenger.Broadcast( "CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Complete_All, mUpLevelBtn.transform);
    }
    void Update() {
        // Time.realtimeSinceStartup ignores timeScale. For example, if the last refresh was at
        // 10.2 s, a frame at 11.1 s is skipped and one at 11.25 s refreshes.
        if (mData != null && mData.LevelUPTime > 0 && Time.realtimeSinceStartup - mLastRefreshTime >= 1f) {
            RefreshRemainTime();
        }
    }

    #region
    //描述：用服务器信息预先传进来初始化界面
    public void Init(TrapAndStatueBase data)
    {

        // mData and the immediate flag are reset even for null, so after a null call Update stays
        // idle.
        mData = data;
        mIsImUpLevel = false;
        if (data == null)
        {
            return;
        }

        mitemNameText.gameObject.SetActive(true);
        mItemLevelText.gameObject.SetActive(true);
        mUplevelTimeText.gameObject.SetActive(true);
        mUplevelTimeText.gameObject.SetActive(true);
        mMaxLevelLabel.gameObject.SetActive(false);
        mResCostObj.SetActive(true);
        // At Max_Level_Express the timer text and cost block are hidden and the max-level label is
        // shown instead.
        if (data.IsMaxLevel == BuildLevelType.Max_Level_Express)
        {
            mUplevelTimeText.gameObject.SetActive(false);
            mMaxLevelLabel.gameObject.SetActive(true);
            mResCostObj.SetActive(false);
        }
        RefreshRemainTime();
        UpdataItemInfo();
    }

    /// <summary>
    /// 屏幕中心显示物品详情
    /// </summary>
    /// 
    void OnFrameClick(GameObject go, PointerEventData eventData)
    {
        // OPEN_TOTEM_LIST_PANEL is handled by UITechupgradeCanvas, which switches back to the list
        // view.
        Messenger.Broadcast( "OPEN_TOTEM_LIST_PANEL", OpenTrapListType.UPLEVELTRAP);
    }

    void OnImmediateleBtnClick(GameObject go, PointerEventData eventData)
    {
        if (mData == null)
        {
            return;
        }
        // The immediate upgrade compares UpDiamond with the diamond balance. If there are too few
        // diamonds, the buy-diamonds prompt is shown and nothing is sent.
        if (mData.UpDiamond > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            return;
        }
        // upleveltype is set before the confirmation box opens. NetLevelUP is the box's callback
        // and receives the player's choice as its bool.
        upleveltype = 2;
        string message = string.Format(Lang.GetUIString(211308), mData.UpDiamond);
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(message, NetLevelUP, string.Empty, string.Empty);
    }

    void OnUplevelBtnClick(GameObject go, PointerEventData eventData)
    {
        // The notification goes out before any check, so it fires even at max level.
        Messenger.Broadcast("NOTIFY_UpLevelTotemBtnClick");
        if (mData.IsMaxLevel == BuildLevelType.Max_Level_Express ||
            mData.IsMaxLevel == BuildLevelType.Max_Level_No_Express)
        {
            return;
        }
        if (mData.LevelUPTime > 0)  //如果是正在升级，但是关闭了面板，再次打开，需要显示继续升级状态
        {
            int leftTime = 0;
            // The remaining time is the needed time minus the server time since the start, clamped
            // at 0. For example, need 60000, start T and now T+44500 give 15500, and
            // CeilToInt(15.5) = 16 is priced as Time.
            leftTime = mData.NeedTimeForLevelUP - (int)(Singleton<ServerTimer>.GetInstance().GetServerTime() - mData.LevelUPTime);
            leftTime = leftTime < 0 ? 0 : leftTime;
            int diamonds = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt(leftTime / 1000.0f), SourceType.Time);
            string message = string.Format(Lang.GetUIString(211308), diamonds);
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(message, NetSpeedLevelUP, string.Empty, string.Empty);
        }
        else
        {
            // Funcbuildinglv[0] is the required base building level and Funcbuildinglv[1] the
            // required TieJiangPu level. Either shortfall shows a centred alert and stops.
            if (Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel() < mData.Funcbuildinglv[0])
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(212810), mData.Funcbuildinglv[0]), MessageAlertType.CENTRE);
                return;
            }
            if (Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingLevel() < mData.Funcbuildinglv[1])
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(212811), mData.Funcbuildinglv[1]), MessageAlertType.CENTRE);
                return;
            }

            int costDaimond = 0;
            // Each resource the player cannot fully cover adds the diamond price of just the
            // missing amount. For example, a cost of 500 with 300 owned prices 200.
            for (int i = 0; i < mData.UpCostresourceType.Length; i++)
            {
                if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mData.UpCostresourceType[i]) < mData.UpCostresourceAmount[i])
                {
                    costDaimond += Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(
                        mData.UpCostresourceAmount[i] - Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mData.UpCostresourceType[i])
                        , (SourceType)mData.UpCostresourceType[i]);
                }
            }
            // If anything is short, the player is asked to cover it with diamonds through
            // OnDiamondLevelUpCheck. Otherwise a way-1 request is sent directly.
            if (costDaimond > 0)
            {
                string message = string.Format(Lang.GetUIString(214104), costDaimond);
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(message, OnDiamondLevelUpCheck, string.Empty, string.Empty);
                return;
            }
            upleveltype = 1;
            NetLevelUP();
        }
    }

    void OnDiamondLevelUpCheck(bool tempb)
    {
        if (!tempb)
        {
            return;
        }
        // The shortfall is recomputed when the player confirms, so the balances at that moment
        // decide it, and the total is checked against the current diamond balance.
        int costDaimond = 0;
        for (int i = 0; i < mData.UpCostresourceType.Length; i++)
        {
            if (Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mData.UpCostresourceType[i]) < mData.UpCostresourceAmount[i])
            {
                costDaimond += Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(
                    mData.UpCostresourceAmount[i] - Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mData.UpCostresourceType[i])
                    , (SourceType)mData.UpCostresourceType[i]);
            }
        }
        if (costDaimond > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            return;
        }
        upleveltype = 1;

        NetLevelUP();
    }

    /// <summary>
    /// b defaults to true so direct calls send. A false from a confirmation box aborts. The item is
    /// identified by mData.OnlyId.
    /// </summary>
    void NetLevelUP(bool b = true)
    {
        if (!b)
        {
            return;
        }
        msg_c2g_trap_totem_level_up v = new msg_c2g_trap_totem_level_up();
        v.guid = Singleton<PlayerManager>.GetInstance().Guid;
        v.id = (uint)mData.OnlyId;
        v.way = (uint)upleveltype;
        if (upleveltype == 2)
        {
            mIsImUpLevel = true;
        }
        NetController.Send(10801, v, true);

        // The screen stays locked until OnLevelUpResponse unlocks it.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    void OnLevelUpResponse(object Sender, EventArgs Pack)
    {
        msg_g2c_trap_totem_level_up pack = new msg_g2c_trap_totem_level_up();
        pack = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_trap_totem_level_up>();
        // A non-zero result skips the data changes, but the clock update, unlock and Init below
        // still run.
        if ((int)pack.result == 0)
        {
            if (mIsImUpLevel)
            {
                // An immediate upgrade finishes locally at once. TrapTotemLevelUpComplete's
                // broadcast also reaches OnTotemTrapLevelUpComplete.
                UITechupgradeCanvas.TrapTotemLevelUpComplete((int)pack.id);
            } 
            else
            {
                // For a timed upgrade, the server timestamp becomes the start time, and the task
                // fires after NeedTimeForLevelUP from that same start.
                mData.LevelUPTime = pack.server_timestamps;      //开始升级的时间，不是服务器发回来的次标志位
                RefreshRemainTime();
                TrapTotemLevelUPTimeTask task = new TrapTotemLevelUPTimeTask(mData.NeedTimeForLevelUP, pack.server_timestamps, (int)pack.id);
                MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(task);
            }
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_tt_up");
            // The balance is taken as the server reports it, instead of being reduced locally.
            Singleton<PlayerManager>.GetInstance().SetMoney(pack.money, FirebaseAnalytics.Param.trap_totem_lvup, (int)pack.id);


        }
        // This runs for any result, so the screen is never left locked after a response.
        Singleton<ServerTimer>.GetInstance().UpdateTime(pack.server_timestamps);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        // Re-running Init redraws the panel and clears mIsImUpLevel for the next request.
        Init(mData);

        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BLACKSMITH_SHOP_QUEUE);
    }

    void RefreshRemainTime()
    {
        // The timestamp is updated before the null check, so the Update throttle restarts even
        // when there is no item.
        mLastRefreshTime = Time.realtimeSinceStartup;
        if (mData == null)
        {
            return;
        }
        if (mData.LevelUPTime > 0)
        {
            int leftTime = 0;
            leftTime = mData.NeedTimeForLevelUP - (int)(Singleton<ServerTimer>.GetInstance().GetServerTime() - mData.LevelUPTime);
            leftTime = leftTime < 0 ? 0 : leftTime;
            mUplevelTimeText.text = string.Format(Lang.GetUIString(212812), AttachmentRender.FormatTimeStr(leftTime));
            // While upgrading, the button shows the speed-up price, worked out the same way as in
            // OnUplevelBtnClick.
            mUplevelDiamondNumText.text = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt(leftTime / 1000.0f), SourceType.Time).ToString();
            mImmediateleBtn.SetActive(false);
            mUpLevelBtnText.text = Lang.GetUIString(212813);
        }
        else
        {
            // When not upgrading, the immediate button is shown and the speed-up price is hidden.
            mImmediateleBtn.SetActive(true);
            mUplevelDiaImg.SetActive(false);
            mUplevelDiamondNumText.gameObject.SetActive(false);
            mUpLevelBtnText.gameObject.SetActive(true);
            mUpLevelBtnText.text = Lang.GetUIString(11363);
        }
    }

    //处理监听事件
    void OnTotemTrapLevelUpComplete(int args, MapBuilding mapBuilding)
    {
        // Events for other items are ignored. The passed building is the same instance that
        // TrapTotemLevelUpComplete changed in place.
        if (mData.OnlyId != args)
        {
            return;
        }
        Init((TrapAndStatueBase)mapBuilding);

        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BLACKSMITH_SHOP_QUEUE);
    }


    /// <summary>
    /// Sends the speed-up request only when the player confirmed, and locks the screen until
    /// OnSpeedLevelUpResponse.
    /// </summary>
    void NetSpeedLevelUP(bool b)
    {
        if (!b)
        {
            return;
        }
        msg_c2g_trap_totem_speed_levelup v = new msg_c2g_trap_totem_speed_levelup();
        v.guid = Singleton<PlayerManager>.GetInstance().Guid;
        v.id = (uint)mData.OnlyId;
        NetController.Send(10803, v, true);

        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    void OnSpeedLevelUpResponse(object Sender, EventArgs Pack)
    {
        msg_g2c_trap_totem_speed_levelup pack = new msg_g2c_trap_totem_speed_levelup();
        pack = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_trap_totem_speed_levelup>();
        // On success the upgrade is finished locally. Any other result still unlocks and re-inits
        // below.
        if ((int)pack.result == 0)
        {
            UITechupgradeCanvas.TrapTotemLevelUpComplete((int)pack.id);
        }
        Singleton<ServerTimer>.GetInstance().UpdateTime(pack.server_timestamps);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        Init(mData);

       Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BLACKSMITH_SHOP_QUEUE);
    }

    /// <summary>
    /// 清除属性列表
    /// </summary> 
    void ClearAttGrid()
    {
        // Unity defers Destroy to the end of the frame, so the removed rows still count as
        // children until then, and rows added in the same frame come after them.
        for (int j = AttributeGrid.transform.childCount - 1; j >= 0; j--)
        {
            Destroy(AttributeGrid.transform.GetChild(j).gameObject);
        }
    }

    //更新物品信息
    void UpdataItemInfo()
    {
        // There is one attribute row for each type from CreateableType. At Max_Level_Express a row
        // shows only the current value; below it, a row shows current and next-level values.
        TrapAndStatueBase item = mData;
        mitemNameText.text = item.Name;
        string temps = "Lv.{0}";
        mItemLevelText.text = string.Format(temps, item.LevelNum);
        ClearAttGrid();
        //满级
        if (item.IsMaxLevel == BuildLevelType.Max_Level_Express)
        {
            mConsumeObj[0].SetActive(true);
            mConsumeObj[1].gameObject.SetActive(true);
            mConsumeObj[2].gameObject.SetActive(true);
            mAfterItemLevelText.gameObject.SetActive(false);
            mMaxLevelText.gameObject.SetActive(true);
            mMaxLevelText.text = Lang.GetUIString(212814);
            int[] attType = UIHellper.GetTypeArr(mData.CreateableType);
            GameObject attrItem = Util.LoadResource<GameObject>("Prefab/Control/TrapAttributeItem");
            for (int i = 0; i < attType.Length; i++)
            {
                GameObject obj = GameObject.Instantiate(attrItem) as GameObject;
                obj.transform.SetParent(AttributeGrid.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localPosition = Vector3.zero;
                TrapAttributeItem tai = obj.GetComponent<TrapAttributeItem>();

                string name = UIHellper.GetShowNameByType((BuildAttributeType)attType[i], mData);
                string spriteName = UIHellper.GetShowIconByType((BuildAttributeType)attType[i], mData);
                string currentValues = UIHellper.GetShowValuesByBuildData((BuildAttributeType)attType[i], mData);
                string oldCurrentValues = string.Empty;

                // At max level the current value goes in InitInfo's second argument and the third
                // is left empty.
                tai.InitInfo(name, currentValues, oldCurrentValues, spriteName);
            }
        }
        // 未满级
        else if (item.IsMaxLevel == BuildLevelType.MaxLevel_Not_Express || item.IsMaxLevel == BuildLevelType.Max_Level_No_Express)
        {
            mAfterItemLevelText.gameObject.SetActive(true);
            // This preview object is never registered anywhere. Quality is copied before InitById
            // and type after it, and the entry at dataId + 100 supplies the next level's values.
            TrapAndStatueBase data = new TrapAndStatueBase();
            data.Quality = mData.Quality;                                                                           //告知当前物品品阶
            data.InitById(mData.id, mData.dataId+100);       //返回一个升级之后的物品
            data.type = mData.type;
            mAfterItemLevelText.text = string.Format(temps, data.LevelNum);
            int[] attType = UIHellper.GetTypeArr(mData.CreateableType);
            GameObject attrItem = Util.LoadResource<GameObject>("Prefab/Control/TrapAttributeItem");
            for (int i = 0; i < attType.Length; i++)
            {
                GameObject obj = GameObject.Instantiate(attrItem) as GameObject;
                obj.transform.SetParent(AttributeGrid.transform);
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localPosition = Vector3.zero;
                TrapAttributeItem tai = obj.GetComponent<TrapAttributeItem>();

                string name = UIHellper.GetShowNameByType((BuildAttributeType)attType[i], mData);
                string spriteName = UIHellper.GetShowIconByType((BuildAttributeType)attType[i], mData);
                string oldCurrentValues = UIHellper.GetShowValuesByBuildData((BuildAttributeType)attType[i], mData);
                string currentValues = UIHellper.GetShowValuesByBuildData((BuildAttributeType)attType[i], data);

                // The order here is current value, then next-level value, matching the max-level
                // branch's use of the second argument.
                tai.InitInfo(name, oldCurrentValues, currentValues, spriteName);
            }
            //未达到最高等级
            if (item.IsMaxLevel == BuildLevelType.MaxLevel_Not_Express)
            {
                mResCostObj.SetActive(true);
                mMaxLevelText.gameObject.SetActive(false);
                RefreshResoursNum();
                //更新蓝图升级到下一阶需要花费时间
                int timec = item.NeedTimeForLevelUP;
                mUplevelTimeText.text = string.Format(Lang.GetUIString(212812), AttachmentRender.FormatTimeStr(timec));
            }
            else
            {
                mResCostObj.SetActive(false);
                mMaxLevelText.gameObject.SetActive(true);
                mMaxLevelText.text = Lang.GetUIString(212815);
            }
        }
    }

    void RefreshResoursNum()
    {
        // Fills three cost slots, and also runs on ON_PLAYER_DATA_CHANGE. Slots beyond
        // UpCostresourceType's length show "0" and keep their old icon and name. For example, two
        // cost types leave slot 2 at "0".
        TableInfo resourceTable = Singleton<TableDataManager>.GetInstance().resource;
        for (int j = 0; j < 3; j++)
        {
            if (j < mData.UpCostresourceType.Length)
            {
                if (mData.UpCostresourceAmount[j] <= Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)mData.UpCostresourceType[j]))
                {
                    mConsumeText[j].text = mData.UpCostresourceAmount[j].ToString();
                }
                else
                {
                    // Unity UI rich text colours an unaffordable amount red.
                    mConsumeText[j].text = string.Format("<color=#DC0A0AFF>{0}</color>", mData.UpCostresourceAmount[j]);
                }
            }
            else
            {
                mConsumeText[j].text = "0";
            }
            // Every slot is activated, including unused ones.
            mConsumeObj[j].SetActive(true);
            if (j < mData.UpCostresourceType.Length)
            {
                mConsumeImg[j].spriteName = resourceTable.GetString(mData.UpCostresourceType[j], "icon_bg");
                TextCostNames[j].text= resourceTable.GetString(mData.UpCostresourceType[j], "name");
            }
        }
    }

    #endregion
}
