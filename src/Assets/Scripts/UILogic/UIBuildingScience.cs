/*
 * Drives a panel that lists the player's resource buildings, filters them by produce type,
 * previews an upgrade of the selected building, and shows the building at the head of the upgrade
 * queue with a countdown. Opening the panel calls SelectType, which fills the totals header and
 * the queue line at once and rebuilds the list in a coroutine; that coroutine auto-selects the
 * first matching building and fills the preview through InitSelectRsBuilding. Upgrade and speed-up
 * clicks check home hall level and currency, may pass through a confirmation message box callback,
 * then send a request and lock the screen. The matching network responses unlock it, update
 * ResourceBuildingManager and PlayerManager, and broadcast events that this panel also listens to,
 * which re-run InitUpLevelLine and InitSelectRsBuilding. The state these paths share is the filter
 * type in cacheCurType and the selected building in mRsSelectBuildingData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using NetProto;
using Common.Utils;
using Common.Tools;
using Common.Base;

public class UIBuildingScience : UIPanel
{
    public Button ButtonClose;

    /// <summary>
    /// Header totals for the filtered produce type: stored amount over storage limit, and
    /// production per hour. ShowAssets clears both when the filter is 0 (all types).
    /// </summary>
    public Text TextTotalSavetValue;
    public Text TextTotalProductValue;

    /// <summary>
    /// Filled in OnOpenPanel from a UI string formatted with the home hall level.
    /// </summary>
    public Text TextRsBuildingTitle;
    public AtlasImage ImageTotalSaveIcon;
    public AtlasImage ImageTotalProductIcon;
    /// <summary>
    /// Holds the header totals; ShowAssets hides it when the filter is 0.
    /// </summary>
    public GameObject ResValuePanel;
    /// <summary>
    /// Filter buttons; the ButtonEvent handlers map them to types 0 (all) and 1 to 4 in the order
    /// listed.
    /// </summary>
    public GameObject BtAll;
    public GameObject BtCreateGold;
    public GameObject BtCreateWood;
    public GameObject BtCreateStone;
    public GameObject BtCreateObsidian;

    /// <summary>
    /// Parent of the instantiated BuildingListItem rows; RefreshList empties it and IELoadListData
    /// refills it.
    /// </summary>
    public GameObject ListContainer;

    /// <summary>
    /// Queue line: the empty prompt is shown when the upgrade queue has no entries, otherwise the
    /// container with icon, progress slider and remaining time. Update refreshes the slider and
    /// time once a second.
    /// </summary>
    public Text TextUpLevelLineEmptyPmt;
    public GameObject UpLevelLineContainer;
    public AtlasImage ImageUpLevelLineIconBg;
    public AtlasImage ImageUpLevelLineIcon;
    public Slider SliderUpLevelLineUpLevel;
    public Text TextUpLevelLineLeftTime;
    public Button ButtonUpLevelLineSpeedUp;

    /// <summary>
    /// Whole preview area; InitSelectRsBuilding hides it when nothing is selected.
    /// </summary>
    public GameObject SelectInfosContainer;

    //选择预览

    public AtlasImage ImageSelectRsBuildingIconBg;
    public AtlasImage ImageSelectRsBuildingIcon;
    public Text TextSelectRsBuildingName;
    public Text TextSelectRsBuildingNowLevel;
    public Text TextSelectRsBuildingAfterLevel;
    public Text TextSelectRsBuildingSaveValue;
    public Text TextSelectRsBuildingSaveAdd;
    public Text TextSelectRsBuildingProductValue;
    public Text TextSelectRsBuildingProductAdd;
    public AtlasImage ImageSelectRsBuildingCostSourceIcon;
    public Text ImageSelectRsBuildingCostSourceName;
    public Text TextSelectRsBuildingCostSourceNum;
    public Text TextSelectRsBuildingUpLevelTimePmt;
    public Text TextSelectRsBuildingUpLevelTime;
    /// <summary>
    /// Starts an immediate upgrade paid in diamonds (diamondcost), through
    /// OnButtonSelectRsBuildingUpLevelSpeedClick and then SendUpLevelPackage(true).
    /// </summary>
    public Button ButtonSelectRsBuildingUpLevelSpeed;
    /// <summary>
    /// Starts a normal upgrade paid in resources, through OnButtonSelectRsBuildingUpLevelTimeClick
    /// and then SendUpLevelPackage(false).
    /// </summary>
    public Button ButtonSelectRsBuildingUpLevelTime;
    /// <summary>
    /// Shown instead of the upgrade time when the home hall level is below the next level's
    /// requirement.
    /// </summary>
    public Text TextNeedUplevelRsBuildingPmt;
    public Text TextMaxLimitLevelPmt;

    /// <summary>
    /// Current filter type: 0 shows every building, 1 to 4 one produce type. The value is compared
    /// with each building's producetype and is also used as the row key into the resource table for
    /// the header icons. OnClosePanel resets it to 0, so each opening starts on all types.
    /// </summary>
    int cacheCurType;

    /// <summary>
    /// Building shown in the preview and targeted by the upgrade requests. IELoadListData sets it
    /// to null before each list load, and OnClosePanel clears it.
    /// </summary>
    ResourceBuildingData mRsSelectBuildingData;
    /// <summary>
    /// 时间间隔计时器
    /// </summary>
    float timer;
    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        // These listeners and network handlers are added in Start and removed in OnDestroy. They
        // therefore stay live while the panel is closed, unlike the click handlers, which are
        // bound per open through AddEventHandlers.
        Messenger.AddListener<ResourceBuildingData>("RSBUILDING_ITEM_CLICK", OnOneRsBuildingClick);

        //单棒升级提速
        NetMsgQueue.AddHandler(20622, OnSpeedUpLevelResponse);
        //建筑物升级
        NetMsgQueue.AddHandler(20620, OnStrengtheningResponse);
        // All four events route to OnRsBuildingDataChange. This class broadcasts the SPEED_UP and
        // BACK_PACK events itself from its response handlers, so its own views refresh after those
        // replies.
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_TIME_OVER", OnRsBuildingDataChange);
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_COMPETE_DONE", OnRsBuildingDataChange);
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_TIME_SPEED_UP", OnRsBuildingDataChange);
        Messenger.AddListener<int>("RSBUILDING_UPLEVEL_TIME_BACK_PACK", OnRsBuildingDataChange);
    }

    /// <summary>
    /// Binds the close button, the five filter buttons and the three upgrade buttons.
    /// RemoveEventHandlers must unbind the same nine objects.
    /// </summary>
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);

        EventTriggerManager.SetClickHandler(BtAll, OnBtAll);
        
        EventTriggerManager.SetClickHandler(BtCreateGold, OnBtCreateGold);
        
        EventTriggerManager.SetClickHandler(BtCreateWood, OnBtCreateWood);
        
        EventTriggerManager.SetClickHandler(BtCreateStone, OnBtCreateStone);
        
        EventTriggerManager.SetClickHandler(BtCreateObsidian, OnBtCreateObsidian);

        EventTriggerManager.SetClickHandler(ButtonUpLevelLineSpeedUp.gameObject, OnButtonUpLevelLineSpeedUpClick);
        EventTriggerManager.SetClickHandler(ButtonSelectRsBuildingUpLevelSpeed.gameObject,OnButtonSelectRsBuildingUpLevelSpeedClick);
        EventTriggerManager.SetClickHandler(ButtonSelectRsBuildingUpLevelTime.gameObject,OnButtonSelectRsBuildingUpLevelTimeClick);
    }

    /// <summary>
    /// Sets a null handler on exactly the objects bound in AddEventHandlers.
    /// </summary>
    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtAll, null);
        EventTriggerManager.SetClickHandler(BtCreateGold, null);
        EventTriggerManager.SetClickHandler(BtCreateWood, null);
        EventTriggerManager.SetClickHandler(BtCreateStone, null);
        EventTriggerManager.SetClickHandler(BtCreateObsidian, null);

        EventTriggerManager.SetClickHandler(ButtonUpLevelLineSpeedUp.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSelectRsBuildingUpLevelSpeed.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSelectRsBuildingUpLevelTime.gameObject, null);
    }

    /// <summary>
    /// Mirrors Start, removing every listener and handler with the same delegate it was added with.
    /// This stops callbacks from reaching a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener<ResourceBuildingData>("RSBUILDING_ITEM_CLICK", OnOneRsBuildingClick);

        NetMsgQueue.RemoveHandler(20622, OnSpeedUpLevelResponse);
        NetMsgQueue.RemoveHandler(20620, OnStrengtheningResponse);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_TIME_OVER", OnRsBuildingDataChange);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_COMPETE_DONE", OnRsBuildingDataChange);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_TIME_SPEED_UP", OnRsBuildingDataChange);
        Messenger.RemoveListener<int>("RSBUILDING_UPLEVEL_TIME_BACK_PACK", OnRsBuildingDataChange);
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        // timer holds a realtimeSinceStartup deadline, so this body runs at most once per real
        // second. It is unaffected by Time.timeScale.
        if(Time.realtimeSinceStartup >timer)
        {
            // Only the first queue entry is displayed, matching InitUpLevelLine.
            if (ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue().Count >0)
            {
                ResourceBuildingData tempData = ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue()[0];
                
                if (gameObject.activeSelf)
                {
                    if (tempData != null)
                    {
                        // Finish time is levelTM plus requiretime, in the same millisecond scale
                        // as the server time. Example: levelTM 1,000,000, requiretime 60,000,
                        // server time 1,030,000 gives 30,000 ms left.
                        ulong tempSerTimeMS = ServerTimer.GetInstance().GetServerTime();
                        ulong finishTimeMS = (tempData.levelTM + (ulong)tempData.requiretime);
                        uint tempLeftTime = 0;
                        // Clamps to 0 once the finish time has passed, because subtracting the
                        // larger server time from finishTimeMS would wrap around as ulong.
                        if(finishTimeMS >= tempSerTimeMS)
                        {
                            tempLeftTime = (uint)(finishTimeMS - tempSerTimeMS);
                        }
                        else
                        {
                            tempLeftTime = 0;
                        }

                        // Anything under one second counts as finished, so the slider reaches 1
                        // and the text shows zero instead of a sub-second remainder.
                        if (tempLeftTime < 1000)
                        {
                            tempLeftTime = 0;
                        }
                        // Progress is the elapsed fraction of requiretime. Example: 15,000 ms left
                        // of 60,000 gives 1 - 0.25 = 0.75.
                        SliderUpLevelLineUpLevel.value = 1 - ((float)tempLeftTime * 1 / tempData.requiretime);

                        TextUpLevelLineLeftTime.text = TimerManager.FormatTimeByMS(tempLeftTime);
                    }
                }
                
            }

            // With the filter on all types the product text is blanked. Otherwise the stored/limit
            // text is recomputed every tick, so it follows ongoing production between refreshes.
            if(cacheCurType == 0)
            {
                TextTotalProductValue.text = string.Empty;
            }
            else
            {
                TextTotalSavetValue.text = ResourceBuildingManager.GetInstance().GetTotalProduct(cacheCurType) + "/" + ResourceBuildingManager.GetInstance().GetTotalStorelimit(cacheCurType);
            }
            

            // Schedules the next tick one real second ahead.
            timer = Time.realtimeSinceStartup + 1.0f;
        }
    }


    protected override void OnOpenPanel()
    {
        // The title is rebuilt on every open because the home hall level can change while the
        // panel is closed.
        TextRsBuildingTitle.text = string.Format(Common.Base.Lang.GetUIString(212101), PlayerData.GetInstance().GetHomeHallLevel());
        // Reuses cacheCurType. After OnClosePanel that value is 0, so the list opens on all types.
        SelectType(cacheCurType);
        Messenger.Broadcast("NOTIFY_RESOURCEBUILDING_CANVAS_OPEN");

    }

    void Delay01()
    {
        
    }

    protected override void OnClosePanel()
    {
        // Tells other listeners the panel closed, then requests a tip refresh for resource
        // buildings.
        Messenger.Broadcast("NOTIFY_RESOURCEBUILDING_CANVAS_CLOSE");

        Messenger.Broadcast<ShowCanClickType>("ShowTipChange", ShowCanClickType.RsBuilding);

        // Clearing the selection and the filter means a late callback on a closed panel finds no
        // stale building.
        mRsSelectBuildingData = null;
        cacheCurType = 0;
    }

    #region ButtonEvent

    /// <summary>
    /// Each filter handler passes a fixed type to SelectType and marks the clicked button through
    /// its UIButtonSignal. The numbers must match the producetype values and the resource table
    /// rows used by ShowAssets.
    /// </summary>
    void OnBtAll(GameObject go, PointerEventData eventData)
    {
        SelectType(0);

        go.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }
    
    void OnBtCreateGold(GameObject go, PointerEventData eventData)
    {
        SelectType(1);

        go.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }
    
    void OnBtCreateWood(GameObject go, PointerEventData eventData)
    {
        SelectType(2);

        go.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }
    
    void OnBtCreateStone(GameObject go, PointerEventData eventData)
    {
        SelectType(3);

        go.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }
    
    void OnBtCreateObsidian(GameObject go, PointerEventData eventData)
    {
        SelectType(4);

        go.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }
    #endregion

    #region 按钮响应处理

    /// <summary>
    /// cacheCurType is set first so Update uses the new filter at once. RefreshList only starts a
    /// coroutine, so the preview is filled on later frames. ShowAssets and InitUpLevelLine finish
    /// before this method returns.
    /// </summary>
    void SelectType(int type)
    {
        cacheCurType = type;
        RefreshList(type);
        ShowAssets(type);
        InitUpLevelLine();
    }

    /// <summary>
    /// Fills the queue line at once with the same remaining-time math as Update, so it is correct
    /// before the first one-second tick.
    /// </summary>
    void InitUpLevelLine()
    {
        List<ResourceBuildingData> mUpLevelQueueResourceBuildingDatas = ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue();
        if (mUpLevelQueueResourceBuildingDatas.Count == 0)
        {
            TextUpLevelLineEmptyPmt.gameObject.SetActive(true);
            UpLevelLineContainer.gameObject.SetActive(false);
        }
        else
        {
            ResourceBuildingData tempUpLevelResBuilding = mUpLevelQueueResourceBuildingDatas[0];
            TextUpLevelLineEmptyPmt.gameObject.SetActive(false);
            UpLevelLineContainer.gameObject.SetActive(true);

            // The background sprite depends on produce type, and the icon sprite comes from the
            // Bigmap atlas by the building's icon name.
            ImageUpLevelLineIconBg.spriteName = UIHellper.GetStrRsBuildingBgNameOnType(tempUpLevelResBuilding.producetype);
            ImageUpLevelLineIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Bigmap);
            ImageUpLevelLineIcon.spriteName = tempUpLevelResBuilding.icon;

            ulong tempSerTimeMS = ServerTimer.GetInstance().GetServerTime();
            ulong finishTimeMS = (tempUpLevelResBuilding.levelTM + (ulong)tempUpLevelResBuilding.requiretime);
            uint tempLeftTime = (uint)(finishTimeMS - tempSerTimeMS);
            // Keeps the result at 0 when the finish time has already passed. Otherwise the value
            // holds the remaining milliseconds.
            if (finishTimeMS >= tempSerTimeMS)
            {
                tempLeftTime = (uint)(finishTimeMS - tempSerTimeMS);
            }
            else
            {
                tempLeftTime = 0;
            }

            // Sub-second remainders are shown as finished, as in Update.
            if(tempLeftTime <1000)
            {
                tempLeftTime = 0;
            }
            SliderUpLevelLineUpLevel.value = 1 - ((float)tempLeftTime * 1 / tempUpLevelResBuilding.requiretime);

            TextUpLevelLineLeftTime.text = TimerManager.FormatTimeByMS(tempLeftTime);
        }
    }

    /// <summary>
    /// Type 0 hides the totals panel and icons. Types 1 to 4 show the summed production speed per
    /// hour and the stored amount over the storage limit for that produce type.
    /// </summary>
    void ShowAssets(int type)
    {
        if (type == 0)
        {
            ResValuePanel.gameObject.SetActive(false);
            TextTotalSavetValue.text = string.Empty; ;
            ImageTotalSaveIcon.gameObject.SetActive(false);
            ImageTotalProductIcon.gameObject.SetActive(false);
            TextTotalProductValue.text = string.Empty;

        }
        else
        {
            ResValuePanel.gameObject.SetActive(true);
            ImageTotalSaveIcon.gameObject.SetActive(true);
            ImageTotalProductIcon.gameObject.SetActive(true);
            TextTotalProductValue.text = ResourceBuildingManager.GetInstance().GetTotalProductSpeed(type).ToString() + "/h"; ;
            TextTotalSavetValue.text = ResourceBuildingManager.GetInstance().GetTotalProduct(type) + "/" + ResourceBuildingManager.GetInstance().GetTotalStorelimit(type);
        }

        // For types 1 to 4 both header icons take the icon column of the resource table row keyed
        // by the type. Type 0 leaves the icons unchanged, since they are hidden, and any other
        // value falls through with no change.
        switch (type)
        {
            case 0:
                break;
            case 1:
                ImageTotalProductIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                ImageTotalSaveIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                break;
            case 2:
                ImageTotalProductIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                ImageTotalSaveIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                break;
            case 3:
                ImageTotalProductIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                ImageTotalSaveIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                break;
            case 4:
                ImageTotalProductIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                ImageTotalSaveIcon.spriteName = TableDataManager.GetInstance().resource.GetString(type, "icon");
                break;
        }
    }

	void RefreshList(int type)
    {
        // Stops an earlier list load that may still be yielding, so two loads cannot add rows to
        // the same container. This stops every coroutine running on this behaviour.
        StopAllCoroutines();

        // Destroys rows back to front. Destroy takes effect at the end of the frame, so the
        // children are still counted during this loop.
        for (int i = ListContainer.transform.childCount - 1; i >= 0; --i)
        {
            Destroy(ListContainer.transform.GetChild(i).gameObject);
        }

        GameObject temps = Util.LoadResource<GameObject>("Prefab/Control/BuildingListItem");

        List<ResourceBuildingData> mListBuildings = new List<ResourceBuildingData>();

        Dictionary<int, ResourceBuildingData> mResBuildingList = ResourceBuildingManager.GetInstance().GetBuildings();
        // Copies the manager's dictionary values into a new list, so sorting does not reorder the
        // manager's own collection.
        mListBuildings.AddRange(mResBuildingList.Values);
        // Sorted first by producetype and then by level, with the flags passed to Util.AutoSort.
        List<ResourceBuildingData> mListBuildingsSorted = Util.AutoSort(mListBuildings,
            new MemberInfoStringBool("producetype", false),
            new MemberInfoStringBool("level", true));

        StartCoroutine(IELoadListData(type, mListBuildingsSorted, temps));

    }

    /// <summary>
    /// Loads rows gradually, with a yield before each matching building, so a long list is spread
    /// over several frames. The first matching building becomes the selection.
    /// </summary>
    IEnumerator IELoadListData(int type, List<ResourceBuildingData> List, GameObject temps)
    {
        mRsSelectBuildingData = null;
        // Starts after a short delay, by which time the deferred destroys from RefreshList have
        // run.
        yield return new WaitForSeconds(0.01f);

        // Hands the task guide the normal-upgrade button as the target for its resource upgrade
        // step.
        Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Resource_Upgrade, ButtonSelectRsBuildingUpLevelTime.transform);
        foreach (var pair in List)
        {
            // Filter 0 accepts every building; other values accept only buildings whose
            // producetype equals the filter.
            if (type == 0 || pair.producetype == type)
            {
                yield return new WaitForSeconds(0f);

                GameObject BuildListItem = Instantiate(temps);
                BuildListItem.transform.SetParent(ListContainer.transform);
                BuildListItem.transform.localScale = Vector3.one;
                BuildListItem.transform.localRotation = new Quaternion(0, 0, 0, 0);
                BuildListItem.transform.localPosition = Vector3.zero;

                BuildingListItem itemScripts = BuildListItem.GetComponent<BuildingListItem>();

                // Each new row starts unhighlighted; only the row that becomes the selection below
                // is highlighted.
                BuildListItem.GetComponent<BuildingListItem>().ImageBeenSelected.gameObject.SetActive(false);

                itemScripts.InitBuildinglistItem(pair);

                // The first matching row wins because the selection was set to null at the start
                // of this coroutine.
                if (mRsSelectBuildingData == null)
                {
                    mRsSelectBuildingData = pair;
                    InitSelectRsBuilding();
                    BuildListItem.GetComponent<BuildingListItem>().ImageBeenSelected.gameObject.SetActive(true);
                }
            }
        }

        // When no building matched the filter, the preview is reset to its empty state.
        if (mRsSelectBuildingData == null)
        {
            mRsSelectBuildingData = null;
            InitSelectRsBuilding();
        }

        yield return null;
    }

    /// <summary>
    /// Buildings are identified by pos. Clicking the building that is already selected returns
    /// without rebuilding the preview.
    /// </summary>
    void OnOneRsBuildingClick(ResourceBuildingData pBuildingData)
    {
        if (pBuildingData == null)
        {
            GLogger.LogErrInfo("dev", "所选取为空");
            return;
        }
        if (pBuildingData.pos == mRsSelectBuildingData.pos)
        {
            return;
        }

        mRsSelectBuildingData = pBuildingData;
        InitSelectRsBuilding();

    }

    /// <summary>
    /// Refills the preview from mRsSelectBuildingData. With no selection it hides the preview and
    /// greys both upgrade buttons. Otherwise the buttons start disabled and grey, and are enabled
    /// only when the building is below max level, the home hall level is high enough, and the
    /// upgrade queue has room.
    /// </summary>
    void InitSelectRsBuilding()
    {
        if (mRsSelectBuildingData == null)
        {
            TextSelectRsBuildingUpLevelTimePmt.gameObject.SetActive(false);
            TextSelectRsBuildingCostSourceNum.text = "0";
            ButtonSelectRsBuildingUpLevelSpeed.interactable = false;
            ButtonSelectRsBuildingUpLevelTime.interactable = false;
            // The ImageGray material marks disabled buttons; a null material restores the default
            // look.
            ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;
            ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;
            SelectInfosContainer.gameObject.SetActive(false);
            TextUpLevelLineEmptyPmt.gameObject.SetActive(true);
            TextMaxLimitLevelPmt.gameObject.SetActive(false);
            TextNeedUplevelRsBuildingPmt.gameObject.SetActive(false);
        }
        else
        {
            SelectInfosContainer.gameObject.SetActive(true);
            ImageSelectRsBuildingIconBg.spriteName = UIHellper.GetStrRsBuildingBgNameOnType(mRsSelectBuildingData.producetype);
            ImageSelectRsBuildingIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Bigmap);
            ImageSelectRsBuildingIcon.spriteName =  mRsSelectBuildingData.icon;
            TextSelectRsBuildingName.text = mRsSelectBuildingData.name;
            TextSelectRsBuildingNowLevel.text ="Lv."+ mRsSelectBuildingData.level;
            // The production field is displayed as the stored amount against storelimitation. The
            // hourly rate comes from productSpeed.
            TextSelectRsBuildingSaveValue.text = string.Format("{0}/{1}", mRsSelectBuildingData.production, mRsSelectBuildingData.storelimitation);
            TextSelectRsBuildingProductValue.text = string.Format("{0}/h", mRsSelectBuildingData.productSpeed);

            TableInfo resourceTable = TableDataManager.GetInstance().resource;
            // The preview shows only the first cost entry, although
            // OnButtonSelectRsBuildingUpLevelTimeClick checks every entry.
            ImageSelectRsBuildingCostSourceIcon.spriteName = resourceTable.GetString(mRsSelectBuildingData.upgradecosttype[0], "icon_bg");
            ImageSelectRsBuildingCostSourceName.text = resourceTable.GetString(mRsSelectBuildingData.upgradecosttype[0], "name");

            // The cost is wrapped in a rich-text color tag when the player holds less of that
            // resource than the first cost.
            if (mRsSelectBuildingData.upgradecostnumber[0] <= PlayerManager.GetInstance().GetMoney((SourceType)mRsSelectBuildingData.upgradecosttype[0]))
            {
                TextSelectRsBuildingCostSourceNum.text = mRsSelectBuildingData.upgradecostnumber[0].ToString();
            }
            else
            {
                TextSelectRsBuildingCostSourceNum.text = string.Format("<color=#DC0A0AFF>{0}</color>", mRsSelectBuildingData.upgradecostnumber[0]);
            }

            TextSelectRsBuildingUpLevelTimePmt.gameObject.SetActive(true);
            TextSelectRsBuildingUpLevelTime.text = Util.GetNeedTimeStr((ulong)mRsSelectBuildingData.requiretime);
            ButtonSelectRsBuildingUpLevelSpeed.interactable = false;
            ButtonSelectRsBuildingUpLevelTime.interactable = false;
            ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;
            ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;

            // At max level the max prompt replaces the next-level values, and the buttons stay
            // disabled from the lines above.
            if (mRsSelectBuildingData.IsMaxLevel)
            {
                TextMaxLimitLevelPmt.gameObject.SetActive(true);
                TextNeedUplevelRsBuildingPmt.gameObject.SetActive(false);
                TextSelectRsBuildingAfterLevel.gameObject.SetActive(false);
                TextSelectRsBuildingSaveAdd.gameObject.SetActive(false);
                TextSelectRsBuildingProductAdd.gameObject.SetActive(false);
            }
            else
            {
                TextSelectRsBuildingAfterLevel.gameObject.SetActive(true);
                TextSelectRsBuildingAfterLevel.text ="Lv."+ (mRsSelectBuildingData.level + 1);

                TextSelectRsBuildingSaveAdd.gameObject.SetActive(true);
                TextSelectRsBuildingProductAdd.gameObject.SetActive(true);

                // The next level's values are read from resourseBuildingTable at dataID + 1, so
                // consecutive levels of a building sit in consecutive rows. Example:
                // storelimitation 5000 now and 8000 in the next row shows "+3000".
                int tempAfterStoreLimit = TableDataManager.GetInstance().resourseBuildingTable.GetInt(mRsSelectBuildingData.dataID+1, "storelimitation");
                int tempAfterProudLimit = TableDataManager.GetInstance().resourseBuildingTable.GetInt(mRsSelectBuildingData.dataID + 1, "production");

                // The production gain compares two table rows, not the instance's production
                // field, which holds the stored amount.
                int tempNowProudLimit = TableDataManager.GetInstance().resourseBuildingTable.GetInt(mRsSelectBuildingData.dataID, "production");

                TextSelectRsBuildingSaveAdd.text = string.Format("+{0}", tempAfterStoreLimit - mRsSelectBuildingData.storelimitation); ;
                TextSelectRsBuildingProductAdd.text = string.Format("+{0}", tempAfterProudLimit - tempNowProudLimit);

                ButtonSelectRsBuildingUpLevelSpeed.interactable = true;
                ButtonSelectRsBuildingUpLevelTime.interactable = true;
                ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = null;
                ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = null;

                
                // The home hall level needed for the next upgrade is the first element of
                // resourcemanagerlvl in the next level's row.
                int tempNeedHomeLevel;
                if (!mRsSelectBuildingData.IsMaxLevel)
                {
                    tempNeedHomeLevel = TableDataManager.GetInstance().resourseBuildingTable.GetIntArray(mRsSelectBuildingData.dataID + 1, "resourcemanagerlvl")[0];
                }
                else
                {
                    tempNeedHomeLevel = mRsSelectBuildingData.resourcemanagerlvl[0];
                }
                
                // Below the required level the requirement prompt replaces the upgrade time
                // prompt, and both buttons are greyed again.
                if (PlayerData.GetInstance().GetHomeHallLevel() < tempNeedHomeLevel)
                {
                    TextMaxLimitLevelPmt.gameObject.SetActive(false);
                    TextNeedUplevelRsBuildingPmt.gameObject.SetActive(true);
                    TextSelectRsBuildingUpLevelTimePmt.gameObject.SetActive(false);
                    ButtonSelectRsBuildingUpLevelSpeed.interactable = false;
                    ButtonSelectRsBuildingUpLevelTime.interactable = false;
                    ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;
                    ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;
                    
                }
                else
                {
                    TextMaxLimitLevelPmt.gameObject.SetActive(false);
                    TextNeedUplevelRsBuildingPmt.gameObject.SetActive(false);

                    // Upgrading is allowed only while the queue holds fewer entries than
                    // upLevelQueueNumLimit. Example: with a limit of 1 and one building already
                    // upgrading, both buttons stay grey.
                    if (ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue().Count < ResourceBuildingManager.GetInstance().upLevelQueueNumLimit)
                    {
                        ButtonSelectRsBuildingUpLevelSpeed.interactable = true;
                        ButtonSelectRsBuildingUpLevelTime.interactable = true;
                        ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = null;
                        ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = null;
                      
                    }
                    else
                    {
                        ButtonSelectRsBuildingUpLevelSpeed.interactable = false;
                        ButtonSelectRsBuildingUpLevelTime.interactable = false;
                        ButtonSelectRsBuildingUpLevelSpeed.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;
                        ButtonSelectRsBuildingUpLevelTime.GetComponent<Image>().material = Resources.Load("Materials/ImageGray") as Material;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Repeats the level requirement check before spending. If the level is too low, it shows an
    /// alert instead of sending.
    /// </summary>
    void OnButtonSelectRsBuildingUpLevelTimeClick(GameObject go, PointerEventData eventData)
    {
        int tempNeedHomeLevel;
        if (!mRsSelectBuildingData.IsMaxLevel)
        {
            tempNeedHomeLevel = TableDataManager.GetInstance().resourseBuildingTable.GetIntArray(mRsSelectBuildingData.dataID + 1, "resourcemanagerlvl")[0];
        }
        else
        {
            tempNeedHomeLevel = mRsSelectBuildingData.resourcemanagerlvl[0];
        }

        if (PlayerData.GetInstance().GetHomeHallLevel() >= tempNeedHomeLevel)
        {
            bool hasMoneyLeft = true;
            // upgradecosttype and upgradecostnumber are parallel arrays, and each pair is checked.
            // The first shortfall stops the loop.
            for (int i = 0; i < mRsSelectBuildingData.upgradecosttype.Length; i++)
            {
                if (PlayerManager.GetInstance().GetMoney((SourceType)mRsSelectBuildingData.upgradecosttype[i]) < mRsSelectBuildingData.upgradecostnumber[i])
                {
                    hasMoneyLeft = false;
                    break;
                }
            }
            //已经拥有的资源
            if (hasMoneyLeft)
            {
                GLogger.LogInformation(LogLevel.ALL, "DEV", "资源充足发包");
                SendUpLevelPackage(false);
            }
            else
            {
                // When resources are short, a message box lists the costs. Its answer comes back
                // in OnSourcesNotEnoughFeedback.
                Common.Base.Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxResources(OnSourcesNotEnoughFeedback, mRsSelectBuildingData.upgradecosttype, mRsSelectBuildingData.upgradecostnumber);
            }
        }
        else
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Common.Base.Lang.GetUIString(212104), MessageAlertType.CENTRE);
        }
    }

    /// <summary>
    /// On confirmation it computes the diamonds needed to cover the listed costs. If the player
    /// holds that many it sends a normal upgrade; otherwise it offers the diamond purchase dialog.
    /// A declined box does nothing.
    /// </summary>
    void OnSourcesNotEnoughFeedback(bool pk)
    {
        if (pk)
        {

            int temDiamond = Common.Base.Singleton<DiamondManeger>.GetInstance().GetNeedDiamondMultipleSources(mRsSelectBuildingData.upgradecosttype, mRsSelectBuildingData.upgradecostnumber, 1);
            if (temDiamond <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
            {
                SendUpLevelPackage(false);
            }
            else
            {
                //这边是钻石也不够
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            }
        }
    }

    /// <summary>
    /// An immediate upgrade is priced at the building's diamondcost. Enough diamonds leads to a
    /// confirmation box naming the amount, whose yes answer reaches OnIfImmediateCheck; too few
    /// opens the diamond purchase dialog.
    /// </summary>
    void OnButtonSelectRsBuildingUpLevelSpeedClick(GameObject go, PointerEventData eventData)
    {
        bool isEough = true;
        int neededDiamond = mRsSelectBuildingData.diamondcost;

        if (PlayerManager.GetInstance().GetMoney(SourceType.Diamond) < neededDiamond)
        {
            isEough = false;
        }

        if (isEough)
        {
            string message = string.Format(Lang.GetUIString(211308), neededDiamond);
            Common.Base.Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(message, OnIfImmediateCheck, SourceType.Diamond, neededDiamond);
        }
        else
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
        }
    }

    void OnIfImmediateCheck(bool arg1)
    {
        if (arg1)
        {
            SendUpLevelPackage(true);
        }
    }

    /// <summary>
    /// The request carries the player's guid and the building's pos as boss_id; the flag chooses
    /// the immediate or normal option.
    /// </summary>
    void SendUpLevelPackage(bool pbool)
    {
        msg_c2g_map_res_levelup tmpValue = new msg_c2g_map_res_levelup();
        tmpValue.guid = PlayerManager.GetInstance().Guid;
        tmpValue.boss_id =(uint) mRsSelectBuildingData.pos;
        if(pbool)
        {
            tmpValue.is_immediately = msg_c2g_map_res_levelup.opt.immediately;
        }
        else
        {
            tmpValue.is_immediately = msg_c2g_map_res_levelup.opt.normal;
        }
        NetController.Send<msg_c2g_map_res_levelup>(10620, tmpValue);
        // The screen stays locked until OnStrengtheningResponse unlocks it.
        LockCanvasManager.GetInstance().LockScreen();
        Messenger.Broadcast("NOTIFY_RB_UPLEVEL_DONE");

    }
    /// <summary>
    /// Handles the level up response.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="pk">Pk.</param>
    public void OnStrengtheningResponse(object sender, EventArgs pk)
    {
        // Unlocks before checking the result, so a failed reply does not leave the screen locked.
        LockCanvasManager.GetInstance().UnlockScreen();

        msg_g2c_map_res_levelup locmsg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_map_res_levelup>();
        // Only a successful reply updates state; other results are ignored after the unlock.
        if (locmsg.result == ErrorCode.OK)
        {
            ResourceBuildingManager.GetInstance().SendMapData(locmsg.res_info);


            //FirebaseAnalytics 日志
            PlayerManager.GetInstance().SetMoney(locmsg.money, FirebaseAnalytics.Param.map_res_lvup_res, (int)locmsg.boss_id);
            // Applies the updated money caps and player level from the reply along with the money.
            PlayerManager.GetInstance().SetMoneyMax(locmsg.money_bound);
            PlayerManager.GetInstance().SetPlayerLevel((int)locmsg.user_level);

            ResourceBuildingManager.GetInstance().SendMapData(locmsg.res_info);
            ResourceBuildingManager.GetInstance().ReSetResourceBuildingData(locmsg.res_info);


            // A zero levelTM means the upgrade finished at once and a completion event is
            // broadcast. Otherwise the upgrade is timed: the list from GetResourceUpLevelQueue is
            // replaced by the selected building, and a ResLevelUpTimeTask is queued with its
            // requiretime, the reply's levelTM, pos and level.
            if(locmsg.levelTM ==0)
            {
                Messenger.Broadcast<int>("RSBUILDING_UPLEVEL_COMPETE_DONE", (int)locmsg.res_info.boss_id);
            }
            else
            { 
                List<ResourceBuildingData> mTempResourceBuildingData =ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue();
                mTempResourceBuildingData.Clear();
                // Relies on mRsSelectBuildingData still being the building the request was sent
                // for.
                mTempResourceBuildingData.Add(mRsSelectBuildingData);
                ResLevelUpTimeTask temTimeTask =new ResLevelUpTimeTask(mRsSelectBuildingData.requiretime,locmsg.levelTM,(uint)mRsSelectBuildingData.pos,mRsSelectBuildingData.level);
                TimeTaskManager.GetInstance().AddCommand(temTimeTask);
                // This event reaches OnRsBuildingDataChange here, which redraws the queue line and
                // preview.
                Messenger.Broadcast<int>("RSBUILDING_UPLEVEL_TIME_BACK_PACK", (int)locmsg.res_info.boss_id);
            }
            Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.INTERIOR_QUEUE);
         
        }
    }

    /// <summary>
    /// Prices a speed-up of the building at the head of the queue. Its remaining milliseconds are
    /// rounded up to whole seconds and passed to DiamondManeger as a Time cost. Example: 61,500 ms
    /// becomes 62 seconds.
    /// </summary>
    void OnButtonUpLevelLineSpeedUpClick(GameObject go, PointerEventData eventData)
    {
        bool isEough = true;
        List<ResourceBuildingData> mUpLevelQueueResourceBuildingDatas = ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue();

        ResourceBuildingData tempUpLevelResBuilding = mUpLevelQueueResourceBuildingDatas[0];

        ulong tempSerTimeMS = ServerTimer.GetInstance().GetServerTime();
        ulong finishTimeMS = (tempUpLevelResBuilding.levelTM + (ulong)tempUpLevelResBuilding.requiretime);
        // Past the finish time the remaining time is 0 instead of a wrapped unsigned value.
        uint tempLeftTime = finishTimeMS > tempSerTimeMS ? (uint)(finishTimeMS - tempSerTimeMS) : 0;

        int neededDiamond = DiamondManeger.GetInstance().GetNeedDiamondOneSource(Mathf.CeilToInt((float)tempLeftTime / 1000), SourceType.Time);

        if (PlayerManager.GetInstance().GetMoney(SourceType.Diamond) < neededDiamond)
        {
            isEough = false;
        }

        if (isEough)
        {
            string message = string.Format(Lang.GetUIString(211308), neededDiamond);
            Common.Base.Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(message, OnIfSpeedUpCheck, SourceType.Diamond, neededDiamond);
        }
        else
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
        }
    }

    /// <summary>
    /// Reads the queue head again when the player confirms, and sends the speed-up for that
    /// building.
    /// </summary>
    void OnIfSpeedUpCheck(bool arg1)
    {
        if (arg1)
        {
            List<ResourceBuildingData> mUpLevelQueueResourceBuildingDatas = ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue();

            ResourceBuildingData tempUpLevelResBuilding = mUpLevelQueueResourceBuildingDatas[0];
            SendSpeedupMsg(tempUpLevelResBuilding);
        }
    }

    /// <summary>
    /// Sends the speed-up request with the building's pos as boss_id, then locks the screen until
    /// OnSpeedUpLevelResponse.
    /// </summary>
    static void SendSpeedupMsg(ResourceBuildingData tempBuildingData)
    {
        NetProto.msg_c2g_map_res_speed_levelup tmpValue = new msg_c2g_map_res_speed_levelup();
        tmpValue.guid = PlayerManager.GetInstance().Guid;
        tmpValue.boss_id = (uint)tempBuildingData.pos;
        NetController.Send<msg_c2g_map_res_speed_levelup>(10622, tmpValue);
        //升级加速
        LockCanvasManager.GetInstance().LockScreen();
    }

    public void OnSpeedUpLevelResponse(object sender, EventArgs pk)
    {

        // Unlocks first, whatever the result, as in OnStrengtheningResponse.
        LockCanvasManager.GetInstance().UnlockScreen();

        List<ResourceBuildingData> mUpLevelQueueResourceBuildingDatas = ResourceBuildingManager.GetInstance().GetResourceUpLevelQueue();
        ResourceBuildingData tempUpLevelResBuilding = mUpLevelQueueResourceBuildingDatas[0];

        msg_g2c_map_res_speed_levelup locmsg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_map_res_speed_levelup>();
        if (locmsg.result == ErrorCode.OK)
        {
            ResourceBuildingManager.GetInstance().SendMapData(locmsg.res_info);
            ResourceBuildingManager.GetInstance().ReSetResourceBuildingData(locmsg.res_info);


            //FirebaseAnalytics
            PlayerManager.GetInstance().SetMoney(locmsg.money, FirebaseAnalytics.Param.map_res_lvup_res_speed, (int)locmsg.boss_id);
            PlayerManager.GetInstance().SetMoneyMax(locmsg.money_bound);
            PlayerManager.GetInstance().SetPlayerLevel((int)locmsg.user_level);

            // On success the displayed queue is emptied. The following broadcast then makes
            // InitUpLevelLine show the empty prompt.
            mUpLevelQueueResourceBuildingDatas.Clear();

            Messenger.Broadcast<int>("RSBUILDING_UPLEVEL_TIME_SPEED_UP", (int)locmsg.res_info.boss_id);
            Messenger.Broadcast<MainQueueType>("MAIN_QUEUE", MainQueueType.INTERIOR_QUEUE);

        }
    }
   
    /// <summary>
    /// The building id argument is not used. Both views are rebuilt only while the panel is active,
    /// and OnOpenPanel rebuilds them on the next open.
    /// </summary>
    void OnRsBuildingDataChange(int arg1)
    {
        if (gameObject.activeSelf)
        {
            InitUpLevelLine();
            InitSelectRsBuilding();
        }
    }
    #endregion
}
