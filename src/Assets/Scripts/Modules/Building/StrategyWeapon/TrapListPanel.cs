/*
 * Shows the player's traps and totems in a grid with one upgrade-queue timer, and runs batch
 * decomposition of selected entries. ShowList is the entry point: it stores the static mType,
 * updates the guide flag, clears the grid, refreshes the queue row and, except for the All type,
 * calls RefreshPitfall, which sorts the entries and starts a coroutine that adds one item every
 * 0.01 seconds plus empty padding cells. Recovery mode toggles ids into mSelectedIntsForRecovery
 * through the "OnTrapTotemItemSelect" message, shows a reward summary, sends the decompose request
 * and, on success, removes those ids from PlayerData and rebuilds the list. A speed-up request
 * locks the screen, and the response handler unlocks it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using System.Collections;
using NetProto;
using UnityEngine.EventSystems;
/// <summary>
/// 陷阱和图腾纪念碑
/// </summary>
public class TrapListPanel : UIPanel
{
    [HideInInspector]
    public Button mTotemBtn;
    [HideInInspector]
    public Button mTrapBtn;
    [HideInInspector]
    public Text mHaveNumText;
    [HideInInspector]
    public GameObject mCloseBtn;
    [HideInInspector]
    public GameObject mGrid;
    [HideInInspector]
    public GameObject AccelerateBtn;
    [HideInInspector]
    public AtlasImage mItemFream;  //正在进行中的升级队列
    [HideInInspector]
    public AtlasImage mItemIcon;
    [HideInInspector]
    public Slider mQueueSlider;
    [HideInInspector]
    public Text mQueueTimeText;
    [HideInInspector]
    public Text mQueueLabel;
    [HideInInspector]
    public GameObject RecoveryInfoObj;
    [HideInInspector]
    public GameObject RecoveryOkBtn;
    [HideInInspector]
    public GameObject RecoveryCloseBtn;
    [HideInInspector]
    public Text mInfoText;
    [HideInInspector]
    public Text mHonorNum;
    [HideInInspector]
    public AtlasImage mHonorIconImg;
    [HideInInspector]
    public AtlasImage mHonorFreamImg;
    [HideInInspector]
    public UIButtonsTopParent mUIButtonsTopParent;

    /// <summary>
    /// Static, so the last shown list type is shared by every instance and is reused by
    /// OnShowThisPanel and RefreshPanel.
    /// </summary>
    [HideInInspector]
    public static OpenTrapListType mType;
    /// <summary>
    /// Holds the OnlyId of the last entry handled in the OnRecovery loop.
    /// </summary>
    private int delid;
    /// <summary>
    /// Load generation counter. RefreshPitfall increments it and passes the new value to
    /// IELoadPitfall, which skips items whose id no longer matches.
    /// </summary>
    private int mid;
    private int honornum;//荣誉点
    [HideInInspector]
    public Button mRecoveryBtn; //回收选择按钮
    [HideInInspector]
    public Button ButtonRecoverySure;
    [HideInInspector]
    public Button ButtonRecoveryCancel;

    /// <summary>
    /// Item mode passed to every list item on creation. It is set to Decompose while recovery
    /// selection is active and back to None on cancel or when the panel opens.
    /// </summary>
    private TrapTotemItemType mCurTrapTotemItemType = TrapTotemItemType.None;
    /// <summary>
    /// First entry of the player's upgrade queue, set by RefreshQueue. Update and RefreshTime read
    /// it, and so does the accelerate button.
    /// </summary>
    private TrapAndStatueBase mQueueData;
    private bool mRun = false;
    /// <summary>
    /// Realtime stamp of the last RefreshTime call, used by Update to throttle refreshes to about
    /// once per second.
    /// </summary>
    private float mLastRefreshTime;
    //批量回收选中的ID列表
    private List<int> mSelectedIntsForRecovery = new List<int>();
    /// <summary>
    /// The grid is padded to at least this many cells, and beyond that to a multiple of half of it.
    /// </summary>
    private int minLimitShowItemNum = 12;
    /// <summary>
    /// Count of real items instantiated by the current load. It is reset in RefreshPitfall before
    /// the coroutine starts.
    /// </summary>
    private int curShowTrueNum = 0;
    /// <summary>
    /// Set by OnTaskGuide1 when the active guide step matches the list being shown. IELoadPitfall
    /// then reports the first item, or null for an empty list, to the guide system.
    /// </summary>
    private bool needSendTaskGuide = false;
    void Start()
    {
    }
    void OnDestroy()
    {
        // Detaches the Messenger listeners, click handlers and network handlers so no callback
        // reaches a destroyed panel.
        RemoveEventHandlers();
    }
    protected override void OnOpenPanel()
    {
        // Opening always starts in normal mode and on the trap list, so recovery selection from an
        // earlier session is not carried over into item initialisation.
        mCurTrapTotemItemType = TrapTotemItemType.None;
        OnTrapBtnClick(null, null);
        mTrapBtn.GetComponent<UIButtonSignal>().OnSelectThisOne();
        // Delays the guide check by the length of the current frame, which gives the list setup a
        // moment to run before the guide targets a button.
        Invoke("OnTaskGuide", Time.deltaTime);
    }
    protected override void OnClosePanel()
    {
    }
    protected override void AddEventHandlers()
    {
        Messenger.AddListener<MapBuilding>("TRAP_ITEM_SELECTED", OnGameObjectInfoDetail);
        Messenger.AddListener<TrapAndStatueBase>("SHOW_TE_JIANGPU_LIST", OnShowThisPanel);
        EventTriggerManager.SetClickHandler(mTotemBtn.gameObject, OnTotemBtnClick);
        EventTriggerManager.SetClickHandler(mTrapBtn.gameObject, OnTrapBtnClick);
        EventTriggerManager.SetClickHandler(mRecoveryBtn.gameObject, OnRecoveryBtnClick);
        EventTriggerManager.SetClickHandler(AccelerateBtn, OnAccelerateBtnClick);
        EventTriggerManager.SetClickHandler(RecoveryOkBtn, OnRecoveryOkBtnClick);
        EventTriggerManager.SetClickHandler(RecoveryCloseBtn, OnCloseRecoveryClick);
        EventTriggerManager.SetClickHandler(ButtonRecoverySure.gameObject, OnButtonRecoverySureClick);
        EventTriggerManager.SetClickHandler(ButtonRecoveryCancel.gameObject, OnButtonRecoveryCancelClick);
        // Server responses for decomposition and speed-up. These handlers pair with the requests
        // sent as 10807 and 10803 further down.
        NetMsgQueue.AddHandler(20807, OnDecomposeResponse);
        NetMsgQueue.AddHandler(20803, OnSpeedLevelUpResponse);
        Messenger.AddListener<int>("OnTrapTotemItemSelect", OnRecoveryItemClick);
    }
    protected override void RemoveEventHandlers()
    {
        Messenger.RemoveListener<MapBuilding>("TRAP_ITEM_SELECTED", OnGameObjectInfoDetail);
        Messenger.RemoveListener<TrapAndStatueBase>("SHOW_TE_JIANGPU_LIST", OnShowThisPanel);
        EventTriggerManager.SetClickHandler(mTotemBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(mTrapBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(mRecoveryBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(AccelerateBtn, null);
        EventTriggerManager.SetClickHandler(RecoveryOkBtn, null);
        EventTriggerManager.SetClickHandler(RecoveryCloseBtn, null);
        EventTriggerManager.SetClickHandler(ButtonRecoverySure.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonRecoveryCancel.gameObject, null);
        NetMsgQueue.RemoveHandler(20807, OnDecomposeResponse);
        NetMsgQueue.RemoveHandler(20803, OnSpeedLevelUpResponse);
        Messenger.RemoveListener<int>("OnTrapTotemItemSelect", OnRecoveryItemClick);
    }
    private void OnShowThisPanel(TrapAndStatueBase dat)
    {
        gameObject.SetActive(true);
        // Rebuilds using the stored static mType rather than anything taken from the broadcast
        // data.
        ShowList(mType);
    }

    void OnDisable()
    {
    }
    //显示图腾
    private void OnTotemBtnClick(GameObject go, PointerEventData eventdata)
    {
        mQueueLabel.gameObject.SetActive(true);
        mTotemBtn.GetComponent<UIButtonSignal>().OnSelectThisOne();
        ShowList(OpenTrapListType.TOTEM);
    }
    //显示陷阱
    private void OnTrapBtnClick(GameObject go, PointerEventData eventdata)
    {
        mQueueLabel.gameObject.SetActive(true);
        mTrapBtn.GetComponent<UIButtonSignal>().OnSelectThisOne();
        ShowList(OpenTrapListType.TRAP);
    }
    //显示全部
    private void OnAllBtnClick(GameObject go, PointerEventData eventdata)
    {
        mQueueLabel.gameObject.SetActive(true);
        ShowList(OpenTrapListType.All);
    }
    //回收选中的陷阱和图腾
    private void OnRecoveryBtnClick(GameObject go,PointerEventData eventdata)
    {
        // Enters recovery mode: the queue label and recovery button are hidden, the confirm and
        // cancel buttons are shown, and the empty selection list is broadcast so items can reset
        // their checked state.
        mQueueLabel.gameObject.SetActive(false);
        ButtonRecoveryCancel.gameObject.SetActive(true);
        ButtonRecoverySure.gameObject.SetActive(true);
        mRecoveryBtn.gameObject.SetActive(false);
        mCurTrapTotemItemType = TrapTotemItemType.Decompose;
        mSelectedIntsForRecovery.Clear();//清空容器
        Messenger.Broadcast<TrapTotemItemType>("ChangeTrapTotemItemType", mCurTrapTotemItemType);
        Messenger.Broadcast<List<int>>("OnTrapTotemItemSelectForSure", mSelectedIntsForRecovery);
    }
    private void OnButtonRecoverySureClick(GameObject go,PointerEventData eventData)
    {
        // An empty selection only raises an alert. Otherwise OnRecovery fills the summary dialog.
        if(mSelectedIntsForRecovery.Count==0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(12640), MessageAlertType.CENTRE);
            return;
        }
        RecoveryInfoObj.SetActive(true);
        OnRecovery();
    }
    private void OnButtonRecoveryCancelClick (GameObject go, PointerEventData eventData)
    {
        // Leaves recovery mode and tells items to return to the None mode. The empty selection
        // itself is not rebroadcast.
        mCurTrapTotemItemType = TrapTotemItemType.None;
        ButtonRecoveryCancel.gameObject.SetActive(false);
        ButtonRecoverySure.gameObject.SetActive(false);
        mRecoveryBtn.gameObject.SetActive(true);
        mSelectedIntsForRecovery.Clear();
        Messenger.Broadcast<TrapTotemItemType>("ChangeTrapTotemItemType", mCurTrapTotemItemType);
    }
    void OnRecoveryItemClick(int arg1)
    {
        // Toggles the id: a second click on the same item deselects it, so the list never holds
        // duplicates. The full list is broadcast after every change.
        if (mSelectedIntsForRecovery.Contains(arg1))
        {
            mSelectedIntsForRecovery.Remove(arg1);
        }
        else
        {
            mSelectedIntsForRecovery.Add(arg1);
        }
        Messenger.Broadcast<List<int>>("OnTrapTotemItemSelectForSure", mSelectedIntsForRecovery);
    }

    /// <summary>
    /// 清除容器信息
    /// </summary>
    private void ClearContainer()
    {
        // Destroys every existing list item under the grid, including empty padding cells, which
        // are the same prefab.
        foreach(TrapAndTotemListItem info in mGrid.GetComponentsInChildren<TrapAndTotemListItem>())
        {
            Destroy(info.gameObject);
        }
 
    }

    void Update()
    {
        // mRun is turned off by RefreshTime once the countdown ends, which stops the per-second
        // refresh.
        if(mQueueData != null && mRun){
            if(Time.realtimeSinceStartup - mLastRefreshTime >= 1.0f){
                RefreshTime();
            }            
        }        
    }
    private void RefreshQueue()
    {
        // The recovery view leaves the queue row as it was.
        if (mType == OpenTrapListType.Recovery)
        {
            return;
        }
        List<TrapAndStatueBase> datas = PlayerData.GetInstance().GetQueueTrapAndTotem();
        // Only the first queued entry is shown. With an empty queue the icon is hidden, but mRun
        // and mQueueData keep their previous values.
        if (datas.Count == 0)
        {
            mItemIcon.gameObject.SetActive(false);
            mQueueLabel.text = Lang.GetUIString(212601);
        }
        else
        {
            mRun = true;
            mQueueData = datas[0];
            mItemIcon.gameObject.SetActive(true);
            mQueueLabel.text = Lang.GetUIString(12611);
            mItemIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);
            mItemIcon.spriteName = datas[0].Icon;
            mItemFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)(datas[0].Quality));
            // Drawn immediately, so the timer text is correct before Update's first one-second
            // tick.
            RefreshTime();
        }
    }

    //刷新时间
    void RefreshTime()
    {
        mLastRefreshTime = Time.realtimeSinceStartup;
        // Remaining time in milliseconds, with an extra 1000 subtracted. Example:
        // NeedTimeForLevelUP 60000 and 20000 elapsed since LevelUPTime give 39000, and the slider
        // shows 1 - 39000/60000 = 0.35.
        int leftMilsec = mQueueData.NeedTimeForLevelUP - (int)(ServerTimer.GetInstance().GetServerTime() - mQueueData.LevelUPTime) - 1000;
        leftMilsec = System.Math.Max(leftMilsec, 0);
        // Below 500 ms the countdown ends: the refresh stops, the icon is hidden and the label
        // switches back to the idle text.
        if (leftMilsec >= 500){
            mQueueTimeText.text = AttachmentRender.FormatTimeStr(leftMilsec);
            mQueueSlider.value = 1.0f - (float)leftMilsec / (float)mQueueData.NeedTimeForLevelUP;

        }else{
            mRun = false;
            mItemIcon.gameObject.SetActive(false);
            mQueueLabel.text = Lang.GetUIString(212601); 
        }        
    }
    //刷新已有陷阱和图腾
    private void RefreshPitfall(OpenTrapListType type)
    {
        GameObject temps = Util.LoadResource<GameObject>("Prefab/Control/TrapAndTotemListItem");
        Dictionary<int, TrapAndStatueBase> dic = PlayerData.GetInstance().GetMyAllPitfall ();
        Dictionary<int, TrapAndStatueBase> dic2 = PlayerData.GetInstance().GetMyAllTotem();
        List<TrapAndStatueBase> msortList = new List<TrapAndStatueBase>();
        // Two limits are read from the "heroamounts" column of the first building returned for
        // that data id. Index 0 is shown as the trap limit and index 1 as the totem limit, and
        // their sum is used for All and Recovery.
        int[] numdata = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(PlayerData.GetInstance().GetBuildingByDataId(60201)[0].dataId, "heroamounts");
        if(type == OpenTrapListType.All){
            msortList.AddRange(dic.Values);
            msortList.AddRange(dic2.Values);
            mHaveNumText.text = string.Format(Lang.GetUIString(212602), msortList.Count.ToString(), (numdata[0] + numdata[1]).ToString());
        }
        else if(type == OpenTrapListType.TOTEM){
            msortList.AddRange(dic2.Values);
            mHaveNumText.text = string.Format(Lang.GetUIString(212602), msortList.Count.ToString(), numdata[1].ToString());
        }else if(type == OpenTrapListType.TRAP){
            msortList.AddRange(dic.Values);
            // The trap count comes from the dictionary size, which equals msortList.Count here
            // because only traps were added.
            mHaveNumText.text = string.Format(Lang.GetUIString(212602), dic.Count.ToString(), (numdata[0]).ToString());

        }else if (type == OpenTrapListType.Recovery){
            msortList.AddRange(dic.Values);
            msortList.AddRange(dic2.Values);
            mHaveNumText.text = string.Format(Lang.GetUIString(212602), msortList.Count.ToString(), (numdata[0] + numdata[1]).ToString());
        }
       
        // The final order comes from _sortTotemBuildingList. The Quality sort only decides the
        // order the entries start in before that pass.
        msortList = Util.AutoSort<TrapAndStatueBase>(msortList, new MemberInfoStringBool("Quality", true));
        _sortTotemBuildingList(msortList);

        ++mid;

        ClearContainer();
        // Stops any earlier load coroutine so two loads never add items to the grid at the same
        // time. The mid check inside the coroutine guards the same case.
        StopAllCoroutines();
        curShowTrueNum = 0;
        StartCoroutine(IELoadPitfall(type, msortList, temps, mid));
    }
    //渐加载建筑陷阱和图腾
    private IEnumerator IELoadPitfall(OpenTrapListType type,List<TrapAndStatueBase> msortList, GameObject temps, int id)
    {
        // Clears the selection whenever the list reloads, including after a successful decompose,
        // so stale ids are never resent.
        mSelectedIntsForRecovery.Clear();
        int length = msortList.Count;
        // For an empty list the guide is still advanced, with a null target, after a short wait.
        if (length == 0 && needSendTaskGuide)
        {
            //新手引导
            yield return new WaitForSeconds(0.01f);
            Messenger.Broadcast("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Trap_Totem, null as Transform);
        }

        for (int i = 0; i < length; i++)
        {
            // A load started before the latest RefreshPitfall adds no items, so the grid is not
            // mixed with stale entries.
            if (id != mid)//校验id值，解决异步加载造成的滚动栏错乱问题
            {
                continue;
            }
            GameObject item = GameObject.Instantiate(temps) as GameObject;
            item.transform.SetParent(this.mGrid.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localRotation = Quaternion.identity;
            item.transform.localPosition = Vector3.zero;
            TrapAndTotemListItem itemScripts = item.GetComponent<TrapAndTotemListItem>();
            // Passing null as the third argument and the current item mode means items built
            // during recovery show in selection mode.
            itemScripts.Init(msortList[i], type, null, mCurTrapTotemItemType);
            curShowTrueNum ++;

            yield return new WaitForSeconds(0.01f);
            //新手引导
            if (needSendTaskGuide && i == 0)
            {
                Messenger.Broadcast("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Trap_Totem, item.transform as Transform);
            }
        }

        // Padding examples: 5 real items give 12 - 5 = 7 empties; 14 give (6 - 14 % 6) % 6 = 4,
        // for 18 cells; 18 give (6 - 0) % 6 = 0.
        int addEmptyNum = 0;
        if (curShowTrueNum <= minLimitShowItemNum)
        {
            addEmptyNum = minLimitShowItemNum - curShowTrueNum;
        }
        else
        {
            addEmptyNum = (minLimitShowItemNum/2 - curShowTrueNum % (minLimitShowItemNum/2)) % (minLimitShowItemNum / 2);
        }

        for (int i = 0; i < addEmptyNum; i++)
        {
            yield return new WaitForSeconds(0.01f);
            GameObject empty = GameObject.Instantiate(temps) as GameObject;
            TrapAndTotemListItem itemScripts = empty.GetComponent<TrapAndTotemListItem>();
            // Empty cells are initialised with null data, and only after all real items, so they
            // always come last in the grid.
            itemScripts.Init(null, type, null, mCurTrapTotemItemType);
            empty.transform.SetParent(this.mGrid.transform);
            empty.transform.localScale = Vector3.one;
            empty.transform.localPosition = Vector3.zero;
            empty.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// 升级队列上的信息
    /// </summary>
    /// <param name="item"></param>
    private void SetUplevelQueueInfo(TrapAndStatueBase item)
    {
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    /// <param name="type"></param>
    public void RefreshPanel(OpenTrapListType type)
    {
        // Rebuilds from the stored mType. ShowList clears the grid again itself.
        ClearContainer();
        ShowList(mType);
    }
    //新手引导
    private void OnTaskGuide()
    {
        TaskGuideType curtype = TaskGuideHandler.GetInstance().CurGuidetype;
        // Points the guide at the tab button that fits the active trap or totem guide step. Other
        // guide types do nothing.
        switch ((int)curtype)
        {
            case (int)TaskGuideType.Trap_LvUp:
            case (int)TaskGuideType.Trap_Evolution:
                Messenger.Broadcast("CHECK_NEXT_TASK_GUIDE_STEP", curtype, mTrapBtn.transform as Transform);
              break;
            case (int)TaskGuideType.Totem_LvUp:
            case (int)TaskGuideType.Totem_Evolution:
                Messenger.Broadcast("CHECK_NEXT_TASK_GUIDE_STEP", curtype, mTotemBtn.transform as Transform);
                break;
        }
    }
    //新手引导
    private void OnTaskGuide1()
    {
        TaskGuideType curtype = TaskGuideHandler.GetInstance().CurGuidetype;
        switch ((int)curtype)
        {
            case (int)TaskGuideType.Trap_LvUp:
            case (int)TaskGuideType.Trap_Evolution:
                needSendTaskGuide = (mType == OpenTrapListType.TRAP);
                break;
            case (int)TaskGuideType.Totem_LvUp:
            case (int)TaskGuideType.Totem_Evolution:
                needSendTaskGuide = (mType == OpenTrapListType.TOTEM);
                break;
        }
    }
    /// <summary>
    /// 列表展示
    /// </summary>
    /// <param name="type"></param>
    public void ShowList(OpenTrapListType type)
    {
       
        mType = type;
        // The guide flag is set before RefreshPitfall starts the coroutine that reads it.
        OnTaskGuide1();
        ClearContainer();
        RefreshQueue();
        // For All the grid stays empty after ClearContainer. Only the queue row is refreshed.
        if (mType == OpenTrapListType.All)
        {
            return;
        }
        RefreshPitfall (type);
    }
    /// <summary>
    /// 点击某个建筑或者装饰品
    /// </summary>
    /// <param name="info"></param>
    public void OnSetCurBuilding(OpenTrapListType type, TrapAndStatueBase info)
    {
        ClosePanel(null, null);
    }

    public void OnGameObjectInfoDetail(MapBuilding info)
    {
        // Gets the building panel through a Messenger request and gives up if it is not available.
        UIBuildingUpgradesList buildingUpgradePanel = (UIBuildingUpgradesList)Messenger.RequireValue<PanelName>("GET_UI_PANEL", PanelName.Building);
        if (buildingUpgradePanel == null)
        {
            return;
        }
        var buildingNamePanel = buildingUpgradePanel.BuildingNamePanel;
        buildingNamePanel.GetComponent<BuildingNamePanel>().InitBuildingNamePanel(info);
        buildingUpgradePanel.OpenPanel();
        // Only the building name panel is left visible inside the building panel, and this list is
        // hidden.
        buildingUpgradePanel.BtRoot.SetActive(false);
        buildingUpgradePanel.ListContainerPanel.SetActive(false);
        buildingUpgradePanel.TrapTotemContainerPanel.SetActive(false);
        buildingNamePanel.SetActive(true);
        gameObject.SetActive(false);
        // Closing either the name panel or the building panel calls _callback, which shows this
        // list again.
        buildingNamePanel.GetComponent<BuildingNamePanel>().CloseCallBack =  new Callback(_callback);
        buildingUpgradePanel.CloseCallBack = new Callback(_callback);
    }
    void _callback()
    {
        gameObject.SetActive(true);
    }
    //按照优先级排序陷阱和图腾列表
    private void _sortTotemBuildingList(List<TrapAndStatueBase> listvalue)
    {
        // Exchange sort: each later element that the current element is not GreaterThan is swapped
        // forward. After pass i, position i holds an element for which GreaterThan is true against
        // every later one, provided that comparison is consistent. It runs in O(n²) and works in
        // place.
        if (listvalue.Count <= 1)
        {
            return;
        }

        for(int i =0; i < listvalue.Count - 1; i ++)
        {
            for(int j = i + 1; j < listvalue.Count; j ++)
            {
                if(!listvalue[i].GreaterThan(listvalue[j]))
                {
                    TrapAndStatueBase temp = listvalue[i];
                    listvalue[i] = listvalue[j];
                    listvalue[j] = temp;
                }
            }
        }
    }
    //加速
    void OnAccelerateBtnClick(GameObject go, PointerEventData eventdata)
    {
        int cost = 0;
        // Remaining time here has no 1000 ms offset. The confirmation text uses
        // mQueueData.UpDiamond.
        int leftMilsec = mQueueData.NeedTimeForLevelUP - (int)(ServerTimer.GetInstance().GetServerTime() - mQueueData.LevelUPTime);
        leftMilsec = System.Math.Max(leftMilsec, 0);
        cost = DiamondManeger.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt(leftMilsec/ 1000.0f), SourceType.Time);
        string str = string.Format(Lang.GetUIString(212603), mQueueData.UpDiamond);
        // The request is sent only when the player confirms. NetSpeedLevelUP returns early on a
        // refusal.
        MessageBoxManager.GetInstance().ShowMessageBoxSelect(str, NetSpeedLevelUP);

    }
    void NetSpeedLevelUP(bool b)
    {
        if (!b)
        {
            return;
        }
        msg_c2g_trap_totem_speed_levelup body = new msg_c2g_trap_totem_speed_levelup();
        body.guid = PlayerManager.GetInstance().Guid;
        body.id = (uint)mQueueData.OnlyId;
        NetController.Send(10803, body, true);
        // The screen stays locked until OnSpeedLevelUpResponse unlocks it.
        LockCanvasManager.GetInstance().LockScreen();
    }
    void OnSpeedLevelUpResponse(System.Object Sender, System.EventArgs Pack)
    {
        msg_g2c_trap_totem_speed_levelup body = new msg_g2c_trap_totem_speed_levelup();
        body = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_trap_totem_speed_levelup>();
        // A result of 0 completes the level-up. Time sync, unlock, queue refresh and the
        // MAIN_QUEUE broadcast run for any result.
        if (body.result == 0)
        {
            UITechupgradeCanvas.TrapTotemLevelUpComplete((int)body.id);
        }
        // The server time is updated before RefreshQueue, so the new remaining time uses the fresh
        // timestamp.
        ServerTimer.GetInstance().UpdateTime(body.server_timestamps);
        LockCanvasManager.GetInstance().UnlockScreen();   
        RefreshQueue();
        Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.BLACKSMITH_SHOP_QUEUE);
    }
    private void OnRecovery()
    {
        RecoveryInfoObj.SetActive(true);
        Dictionary<int,TrapAndStatueBase> dic = PlayerData.GetInstance().GetMyAllPitfall();
        Dictionary<int,TrapAndStatueBase> dic2 = PlayerData.GetInstance().GetMyAllTotem();
        honornum = 0;
        // Sums the reward for every selected id, indexing Delgetnum and Delgettype by the entry's
        // Quality. If an id is in both dictionaries, the totem entry wins. The info text and honor
        // icon are overwritten on each pass, so they end up showing the last selected entry.
        for (int i = 0; i < mSelectedIntsForRecovery.Count; i++) 
        {
            TrapAndStatueBase info = new TrapAndStatueBase();
            if (dic.ContainsKey(mSelectedIntsForRecovery[i]))
            {
                info = dic[mSelectedIntsForRecovery[i]];
            }
            if (dic2.ContainsKey(mSelectedIntsForRecovery[i]))
            {
                info = dic2[mSelectedIntsForRecovery[i]];
            }
            delid = info.OnlyId;
            mInfoText.text = string.Format(Lang.GetUIString(212604),UIHellper.GetStrQualityNameOnGrade((QualityEnum)info.Quality),info.Name);
            this.mHonorIconImg.spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(info.Delgettype[info.Quality],"icon_bg");
            honornum += info.Delgetnum[info.Quality]; 
        }

        mHonorNum.text = honornum.ToString();
    
    }
    private void OnCloseRecoveryClick(GameObject go,PointerEventData eventdata)
    {
        RecoveryInfoObj.SetActive(false);

    }

    private void OnRecoveryOkBtnClick(GameObject go,PointerEventData eventdata)
    {
        RecoveryInfoObj.SetActive(false);
        // If adding honornum to the current gold would exceed the gold maximum, a confirmation box
        // is shown first. OnContinueCheck sends the request only when the player accepts.
        if ( honornum + PlayerManager.GetInstance().GetMoney(SourceType.Gold) > PlayerManager.GetInstance().GetMoneyMax(SourceType.Gold))
        {
            MessageBoxManager.GetInstance().ShowMessageBox(Lang.GetUIString(212612), OnContinueCheck, Lang.GetUIString(10521), Lang.GetUIString(10520), true);
        }
        else
        {
            SendRecoveryTrapAndTotem();
        }
    }
    private void OnContinueCheck(bool tempb)
    { 
        if(tempb)
        {
            SendRecoveryTrapAndTotem();
        }
    }
    private void SendRecoveryTrapAndTotem()
    {
        msg_c2g_trap_totem_decompose body = new msg_c2g_trap_totem_decompose();
        body.guid  = PlayerManager.GetInstance().Guid;
        for(int i = 0;i<mSelectedIntsForRecovery.Count;i++)
        {
            // Ids are sent in selection order, cast to uint.
            body.ids.Add((uint)mSelectedIntsForRecovery[i]);
        }
        NetController.Send(10807, body, true);
    }
    void OnDecomposeResponse(System.Object Sender, System.EventArgs Pack)
    {
        msg_g2c_trap_totem_decompose body = new msg_g2c_trap_totem_decompose();
        body = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_trap_totem_decompose>();
        if (body.result == 0)
        {
            PlayerManager.GetInstance().SetMoney(body.money, FirebaseAnalytics.Param.trap_totem_decompose);
            // Each confirmed id is removed from both the trap and totem dictionaries in PlayerData
            // before the list is rebuilt.
            for (int i = 0; i < body.dec_ids.Count; i++)
            {
                if (PlayerData.GetInstance().GetMyAllPitfall().ContainsKey((int)body.dec_ids[i]))
                {
                    PlayerData.GetInstance().GetMyAllPitfall().Remove((int)body.dec_ids[i]);
                }
                if (PlayerData.GetInstance().GetMyAllTotem().ContainsKey((int)body.dec_ids[i]))
                {
                    PlayerData.GetInstance().GetMyAllTotem().Remove((int)body.dec_ids[i]);
                }
            }
            mSelectedIntsForRecovery.Clear();
            // The rebuild keeps the current item mode, so after a decompose the list stays in
            // recovery selection with an empty selection.
            RefreshPitfall (mType);
        }
    }

}
