/*
 * Drives a hero roster screen with five modes (base, level-up, reborn, repatriate, compose). Each
 * mode method turns on its matching part object, hides the other four and rebuilds the list
 * through RefreshList. RefreshList stores the job filter and mode in mCacheJobType and
 * mCacheHeroItemType, sorts the heroes from ArmyHeroManager, destroys the old items and starts
 * IEHeroListLoadForBase. That coroutine adds filtered HeroListItem prefabs one at a time with
 * short delays, then pads the grid with empty slots. Item clicks arrive through Messenger and go
 * to subpanels or to the level-up flow, which sends request 10211 and waits for response 20211
 * with the screen locked.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using DG.Tweening;
using LitJson;
using NetProto;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HerosListBasePanel : UIPanel
{
    public Button CloseBtn;
    public GameObject ListContainer;
    /// <summary>
    /// Shows "owned/total" hero counts; it is rewritten by every RefreshList call.
    /// </summary>
    public Text CurOwnAndTotalHerosCount;

    /// <summary>
    /// Job filter buttons: btAll passes job type 0 (no filter) and the others pass 1 to 5, compared
    /// with ArmyHeroData.type, while keeping the current mode.
    /// </summary>
    public Button btAll;
    public Button btBubing;
    public Button btGongjianshou;
    public Button btZhongjiabing;
    public Button btQibing;
    public Button btFashi;
    /// <summary>
    /// Shown in the base, level-up and repatriate modes and hidden in the reborn and compose modes.
    /// </summary>
    public GameObject TextHeroLimitPomt;

    /// <summary>
    /// Subpanels opened from item clicks; the reborn, compose and repatriate subpanels get a
    /// callback (RefleshUI or RefleshRepatrite) that rebuilds this list after they finish.
    /// </summary>
    public HeroRebornPanel MHeroRebornPanel;
    public HeroComposePanel MComposePanel;
    public HeroUpSkillPanel MHeroUpSkillPanel;
    public HeroInformationTopPanel MHeroInformationTopPanel;
    public HeroRepatriatePanel MHeroRepatriatePanel;

    /// <summary>
    /// Each of the five mode methods turns exactly one of these part objects on and the other four
    /// off.
    /// </summary>
    public GameObject goHeroPart;
    /// <summary>
    /// Shown in ReturnToBase only when ArmyHeroManager reports at least one hero that can be
    /// upgraded.
    /// </summary>
    public Image ImageUpLevelRedPoint;
    public Button ButtonUpLevel;
    public Button ButtonReborn;
    public Button ButtonRepatrite;
    public Button ButtonCompose;
    public Button ButtonGoPub;

    public GameObject goUplevelPart;
    public AtlasImage ImageUplevelCostBg;
    public AtlasImage ImageUpLevelCostIcon;
    public Text TextUplevelCostNum;
    public Button ButtonGoBackUpLevel;
    public Button ButtonUplevelReduce;
    public Button ButtonUplevelAdd;
    public Text TextUseCount;
    /// <summary>
    /// Count picked on the level-up stepper, taken from the '|' separated list in config row
    /// 100239; it stays 0 until SetDefalutUpLevelUseNum first runs.
    /// </summary>
    private int mCurSelectNum = 0;
    /// <summary>
    /// Count actually sent with the level-up request; it equals mCurSelectNum unless UpLevelAHero
    /// lowers it to cut surplus experience, and a cancelled confirm dialog puts it back.
    /// </summary>
    private int mCurUseNum = 0;

    public GameObject goRebornPart;
    public Button ButtonRebornGoBack;

    public GameObject goRepatriatePart;
    public Button ButtonSureRepatrite;
    public Button ButtonSureCancel;
    public Text TextRepatriatePartPmt;

    public GameObject goComposePart;
    public Button ButtonComposeGoBack;

    //缓存页面切换后回来的页面数据
    int mCacheJobType;
    /// <summary>
    /// Mode restored by OnOpenPanel and kept by the job filter buttons; OnClosePanel resets it to
    /// Base, and SetCacheHeroItemType lets a caller preset it before opening.
    /// </summary>
    HeroListItemType mCacheHeroItemType;

    // 武将最小限制行数
    int minLimitShowItemNum = 10;
    /// <summary>
    /// Set by OnHeroListItemSelect and cleared at the start of every RefreshList.
    /// </summary>
    ArmyHeroData mSelectArmyHeroData;

    private void Start()
    {
    }

    void OnDestroy()
    {
        // Unregisters the click, network and Messenger handlers so none of them is called on this
        // object after it is destroyed.
        RemoveEventHandlers();
    }

    /// <summary>
    /// Restores the cached mode: Base rebuilds through ReturnToBase and Reborn through the reborn
    /// handler; for any other cached mode no list is built here. When mFrontPanel is 1, everything,
    /// the scroll setting included, is skipped.
    /// </summary>
    protected override void OnOpenPanel()
    {
        //如果点击红点武将升级按钮特殊处理
        if (this.mFrontPanel == 1)
        {
            return;
        }

        if (mCacheHeroItemType == HeroListItemType.Base)
        {
            ReturnToBase();
        }
        else if (mCacheHeroItemType == HeroListItemType.Reborn)
        {
            // The handler ignores its arguments, so null is passed for both.
            On0ButtonRebornClick(null, null);
        }
        // Vertical scrolling on the ScrollRect that holds ListContainer is enabled only while no
        // user guide is running.
        if(UserGuideManager.GetInstance().IfNotInGuide())
        {
            ListContainer.transform.parent.GetComponent<ScrollRect>().vertical = true;
        }
        else
        {
            ListContainer.transform.parent.GetComponent<ScrollRect>().vertical = false;
        }
        
    }

    protected override void OnClosePanel()
    {

        // Reset so the next OnOpenPanel is not skipped by the mFrontPanel check.
        mFrontPanel = 0;

        // Stopping the loader first keeps it from adding items after CleanGrid has removed them.
        StopAllCoroutines();

        CleanGrid();

        // The next open then starts in the base view with all jobs shown.
        mCacheHeroItemType = HeroListItemType.Base;
        mCacheJobType = 0;

        Messenger.Broadcast("NOTIFY_CLOSE_HERO_PANEL");
        Messenger.Broadcast("RED_POINT_HERO_CHANGE");
    }

    /// <summary>
    /// DestroyImmediate removes the items at once instead of at the end of the frame.
    /// GetComponentsInChildren without includeInactive returns only active items.
    /// </summary>
    private void CleanGrid()
    {
        HeroListItem[] items = ListContainer.GetComponentsInChildren<HeroListItem>();
        for (int i = 0; i < items.Length; i++)
        {
            GameObject.DestroyImmediate(items[i].gameObject);
        }
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(btAll.gameObject, OnBtAllClick);
        EventTriggerManager.SetClickHandler(btBubing.gameObject, OnbtBubingClick);
        EventTriggerManager.SetClickHandler(btGongjianshou.gameObject, OnbtGongjianshouClick);
        EventTriggerManager.SetClickHandler(btQibing.gameObject, OnbtQibingClick);
        EventTriggerManager.SetClickHandler(btZhongjiabing.gameObject, OnbtZhongjiabingClick);
        EventTriggerManager.SetClickHandler(btFashi.gameObject, OnbtFashiClick);
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ButtonUpLevel.gameObject, On0ButtonUpLevelClick);
        EventTriggerManager.SetClickHandler(ButtonReborn.gameObject, On0ButtonRebornClick);
        EventTriggerManager.SetClickHandler(ButtonRepatrite.gameObject, On0ButtonRepatriteClick);
        EventTriggerManager.SetClickHandler(ButtonCompose.gameObject, On0ButtonComposeClick);

        // All three go-back buttons share one handler that returns to the base view.
        EventTriggerManager.SetClickHandler(ButtonGoBackUpLevel.gameObject, On0ButtonGoBackClick);
        EventTriggerManager.SetClickHandler(ButtonComposeGoBack.gameObject, On0ButtonGoBackClick);
        EventTriggerManager.SetClickHandler(ButtonRebornGoBack.gameObject, On0ButtonGoBackClick);
        EventTriggerManager.SetClickHandler(ButtonGoPub.gameObject, On0ButtonGoToPubClick);
        
        EventTriggerManager.SetClickHandler(ButtonSureRepatrite.gameObject, OnButtonSureRepatriteClick);
        EventTriggerManager.SetClickHandler(ButtonSureCancel.gameObject, OnButtonSureCancelClick);
        EventTriggerManager.SetClickHandler(ButtonUplevelAdd.gameObject, OnButtonUplevelAddClick);
        EventTriggerManager.SetClickHandler(ButtonUplevelReduce.gameObject, OnButtonUplevelReduceClick);

        // Handles the server reply to the add-experience request sent with id 10211 in TempFucn
        // and OnSureClick.
        NetMsgQueue.AddHandler(20211, OnUpLevelResponse);
        
        Messenger.AddListener<ArmyHeroData, HeroListItemType>("HERO_ON_HERO_LIST_ITEM_CLICK", OnListItemClick);
        Messenger.AddListener<ArmyHeroData, HeroListItemType>("HERO_Base_Select", OnHeroListItemSelect);
        Messenger.AddListener<int>("HERO_Repatriate_Select", OnHeroRepatriateSelect);

        
        Messenger.AddListener("HERO_UPGRADE_DONE", OnHeroUpgradeDone);
        Messenger.AddListener("HERO_REPATRIATE_DONE", OnRepatriateDone);
        Messenger.AddListener<ArmyHeroData>("HERO_DETAIL_BTN_CLICK_FROM_HAND_BOOK", OnHeroDetailBtnClickFromHandBook);
        Messenger.AddListener<ArmyHeroData>("HERO_DETAIL_BTN_CLICK_FROM_Activity", OnHeroDetailBtnClickActivity);
    }

    /// <summary>
    /// Mirrors AddEventHandlers; passing null to SetClickHandler clears each button's click
    /// handler.
    /// </summary>
    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(btAll.gameObject, null);
        EventTriggerManager.SetClickHandler(btBubing.gameObject, null);
        EventTriggerManager.SetClickHandler(btGongjianshou.gameObject, null);
        EventTriggerManager.SetClickHandler(btQibing.gameObject, null);
        EventTriggerManager.SetClickHandler(btZhongjiabing.gameObject, null);
        EventTriggerManager.SetClickHandler(btFashi.gameObject, null);
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSureRepatrite.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonUpLevel.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonRepatrite.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonGoBackUpLevel.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSureCancel.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonReborn.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonCompose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonComposeGoBack.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonRebornGoBack.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonGoPub.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonUplevelAdd.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonUplevelReduce.gameObject, null);

        NetMsgQueue.RemoveHandler(20211, OnUpLevelResponse);

        Messenger.RemoveListener<ArmyHeroData, HeroListItemType>("HERO_Base_Select", OnHeroListItemSelect);
        Messenger.RemoveListener<int>("HERO_Repatriate_Select", OnHeroRepatriateSelect);
        Messenger.RemoveListener<ArmyHeroData, HeroListItemType>("HERO_ON_HERO_LIST_ITEM_CLICK", OnListItemClick);
        Messenger.RemoveListener("HERO_UPGRADE_DONE", OnHeroUpgradeDone);
        Messenger.RemoveListener("HERO_REPATRIATE_DONE", OnRepatriateDone);
        Messenger.RemoveListener<ArmyHeroData>("HERO_DETAIL_BTN_CLICK_FROM_HAND_BOOK", OnHeroDetailBtnClickFromHandBook);
        Messenger.RemoveListener<ArmyHeroData>("HERO_DETAIL_BTN_CLICK_FROM_Activity", OnHeroDetailBtnClickActivity);
    }

    /// <summary>
    /// Base view, shown with job filter 0, which matches the highlight put on btAll below.
    /// </summary>
    private void ReturnToBase()
    {
        goHeroPart.gameObject.SetActive(true);
        goUplevelPart.gameObject.SetActive(false);
        goComposePart.gameObject.SetActive(false);
        goRebornPart.gameObject.SetActive(false);
        goRepatriatePart.gameObject.SetActive(false);

        RefreshList(0, HeroListItemType.Base);

        TextHeroLimitPomt.gameObject.SetActive(true);

        // Red point is on only while at least one hero can be upgraded.
        ImageUpLevelRedPoint.gameObject.SetActive(ArmyHeroManager.GetInstance().GetAllCanUpGradeCount() > 0);

        // Highlights btAll so the filter buttons agree with job type 0 passed to RefreshList.
        btAll.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    /// <summary>
    /// Enters level-up mode; RefreshItemsNum shows the cost item and its count, and the stepper is
    /// reset to the first configured count.
    /// </summary>
    void On0ButtonUpLevelClick(GameObject go, PointerEventData eventData)
    {
        goHeroPart.gameObject.SetActive(false);
        goUplevelPart.gameObject.SetActive(true);
        goComposePart.gameObject.SetActive(false);
        goRebornPart.gameObject.SetActive(false);
        goRepatriatePart.gameObject.SetActive(false);

        TextHeroLimitPomt.gameObject.SetActive(true);

        RefreshList(0, HeroListItemType.Uplevel);

        this.RefreshItemsNum();

        btAll.GetComponent<UIButtonSignal>().OnSelectThisOne();

        SetDefalutUpLevelUseNum();
    }

    void SetDefalutUpLevelUseNum()
    {
        // Config row 100239 holds a '|' separated list of counts; for a value such as "1|5|10" the
        // default becomes 1, and int.Parse throws if the first entry is not an integer.
        string str = TableDataManager.GetInstance().shareconfigTable.GetString(100239, "value");
        string[] arr = str.Split('|');

        mCurSelectNum = int.Parse(arr[0]);
        mCurUseNum = mCurSelectNum;
        TextUseCount.text = mCurSelectNum.ToString();
    }

    //刷新升级武将选择的数字
    void RefreshItemsNum()
    {
        // The cost item comes from GetUpLevelUseItemID; its frame sprite follows its quality and
        // its icon follows item.icon.
        int itemID = ArmyHeroManager.GetInstance().GetUpLevelUseItemID();
        ItemData item = ItemManager.GetInstance().GetSpecialItem(itemID);
        ImageUplevelCostBg.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
        ImageUplevelCostBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)(item.quality));
        ImageUpLevelCostIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
        ImageUpLevelCostIcon.spriteName = item.icon;
        // The owned count is wrapped in rich-text color tags: red when none are owned, white
        // otherwise.
        if (item.GetItemCount() == 0)
        {
            TextUplevelCostNum.text = string.Format("<color=red>{0}</color>", item.GetItemCount());
        }
        else
        {
            TextUplevelCostNum.text = string.Format("<color=white>{0}</color>", item.GetItemCount());
        }
    }

    void On0ButtonRebornClick(GameObject go, PointerEventData eventData)
    {
        goHeroPart.gameObject.SetActive(false);
        goUplevelPart.gameObject.SetActive(false);
        goComposePart.gameObject.SetActive(false);
        goRebornPart.gameObject.SetActive(true);
        goRepatriatePart.gameObject.SetActive(false);

        // The limit prompt is hidden in reborn mode, as it is in compose mode.
        TextHeroLimitPomt.gameObject.SetActive(false);

        RefreshList(0, HeroListItemType.Reborn);

        btAll.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    void On0ButtonRepatriteClick(GameObject go, PointerEventData eventData)
    {
        goHeroPart.gameObject.SetActive(false);
        goUplevelPart.gameObject.SetActive(false);
        goComposePart.gameObject.SetActive(false);
        goRebornPart.gameObject.SetActive(false);
        goRepatriatePart.gameObject.SetActive(true);

        RefreshList(0, HeroListItemType.Repatriate);

        TextHeroLimitPomt.gameObject.SetActive(true);

        btAll.GetComponent<UIButtonSignal>().OnSelectThisOne();

        // Lang text 211608 is used as a format template, filled with the free repatriate count
        // from ArmyHeroManager.
        TextRepatriatePartPmt.text = string.Format(Lang.GetUIString(211608), ArmyHeroManager.GetInstance().GetFreeRepatriateTimes());
    }

    void On0ButtonComposeClick(GameObject go, PointerEventData eventData)
    {
        goHeroPart.gameObject.SetActive(false);
        goUplevelPart.gameObject.SetActive(false);
        goComposePart.gameObject.SetActive(true);
        goRebornPart.gameObject.SetActive(false);
        goRepatriatePart.gameObject.SetActive(false);

        RefreshList(0, HeroListItemType.Compose);

        TextHeroLimitPomt.gameObject.SetActive(false);

        btAll.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    /// <summary>
    /// GotoPub(true) opens the pub panel and then closes this one.
    /// </summary>
    void On0ButtonGoToPubClick(GameObject go, PointerEventData eventData)
    {
        GotoPub(true);
    }

    void On0ButtonGoBackClick(GameObject go, PointerEventData eventData)
    {
        ReturnToBase();
    }

    void OnButtonSureCancelClick(GameObject go, PointerEventData eventData)
    {
        ReturnToBase();
    }

    void OnButtonSureRepatriteClick(GameObject go, PointerEventData eventData)
    {
        if (curSelectHeroIDsForRepatrite.Count > 0)
        {
        }
    }

    /// <summary>
    /// Holds at most one hero id, since OnHeroRepatriateSelect clears it before adding; the
    /// repatriate, compose and reborn loaders clear it too.
    /// </summary>
    List<int> curSelectHeroIDsForRepatrite = new List<int>();

    /// <summary>
    /// Replaces the selection with the single chosen id, opens the repatriate subpanel and gives it
    /// RefleshRepatrite so it can rebuild the repatriate list when done.
    /// </summary>
    void OnHeroRepatriateSelect(int arg1)
    {
        curSelectHeroIDsForRepatrite.Clear();
        curSelectHeroIDsForRepatrite.Add(arg1);
        this.MHeroRepatriatePanel.OpenPanel();
        this.MHeroRepatriatePanel.InitHeroRepatriatePanel(this.curSelectHeroIDsForRepatrite, RefleshRepatrite);

        

    }

    void RefleshRepatrite()
    {
        On0ButtonRepatriteClick(null, null);
    }

    /// <summary>
    /// Null data is ignored; otherwise the hero is remembered and its id is broadcast back on
    /// "HERO_Base_Seclet_For_Sure".
    /// </summary>
    void OnHeroListItemSelect(ArmyHeroData arg1, HeroListItemType arg2)
    {
       
        if (arg1 != null)
        {
            mSelectArmyHeroData = arg1;
            Messenger.Broadcast<int>("HERO_Base_Seclet_For_Sure", arg1.id);
        }
    }

    void OnBtAllClick(GameObject go, PointerEventData eventData)
    {
        // Each filter button keeps the current mode and changes only the job type; 0 turns the
        // filter off.
        RefreshList(0, mCacheHeroItemType);
    }

    void OnbtBubingClick(GameObject go, PointerEventData eventData)
    {
        RefreshList(1, mCacheHeroItemType);
    }

    void OnbtGongjianshouClick(GameObject go, PointerEventData eventData)
    {
        RefreshList(2, mCacheHeroItemType);
    }

    void OnbtZhongjiabingClick(GameObject go, PointerEventData eventData)
    {
        RefreshList(3, mCacheHeroItemType);
    }

    void OnbtQibingClick(GameObject go, PointerEventData eventData)
    {
        RefreshList(4, mCacheHeroItemType);
    }

    void OnbtFashiClick(GameObject go, PointerEventData eventData)
    {
        RefreshList(5, mCacheHeroItemType);
    }

    /// <summary>
    /// Callback for the compose and reborn subpanels: rebuilds the list with the same job filter
    /// and mode.
    /// </summary>
    void RefleshUI()
    {
        RefreshList(this.mCacheJobType, this.mCacheHeroItemType);
    }

    void RefreshList(int type, HeroListItemType itemType)
    {

        // Cached before the list is built so the job buttons, RefleshUI and the loader coroutine
        // all read the same filter and mode.
        mCacheJobType = type;
        mCacheHeroItemType = itemType;
        mSelectArmyHeroData = null;
        List<ArmyHeroData> heros = ArmyHeroManager.GetInstance().GetHeros();
        List<ArmyHeroData> newlist;

        // 引导武将排序第一
        if (UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.UpHeroSkill
            || UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.UpHeroLevel 
            || UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.UpHeroCompose)
        {
            ArmyHeroData guideHeroData = null;
            // The guide hero id is the first mission value minus 100000; for 100123 that gives
            // hero 123, while values of 100000 or less give an id of 0 or less, and then no hero
            // is marked.
            if(UserGuideWhiteList.mission_data != null && UserGuideWhiteList.mission_data.Count > 0)
            {
                int id = ((int)UserGuideWhiteList.mission_data[0] - 100000);
                if (id > 0 && ArmyHeroManager.GetInstance().GetHerosDic().ContainsKey(id))
                {
                    guideHeroData = ArmyHeroManager.GetInstance().GetHerosDic()[id];
                }
                
            }
            if (guideHeroData != null)
            {
                // The flag is set only for the sort and cleared right after it, so the hero data
                // keeps ifUseInGuide at 0 outside this call.
                guideHeroData.ifUseInGuide = 1;
            }
            
            // Sort keys are applied in this order, each with the bool passed to Util.AutoSort; the
            // guide key leads so the marked hero is placed ahead of the grade, level and type
            // ordering.
            newlist = Util.AutoSort<ArmyHeroData>(heros, new MemberInfoStringBool[]
            {
                new MemberInfoStringBool("ifUseInGuide",true), 
                new MemberInfoStringBool("grade",true), 
                new MemberInfoStringBool("level", true), 
                new MemberInfoStringBool("type", false)
            });
            if (guideHeroData != null)
            {
                guideHeroData.ifUseInGuide = 0;
            }
        }
        else
        {
            newlist = Util.AutoSort<ArmyHeroData>(heros, new MemberInfoStringBool[]
            {
                new MemberInfoStringBool("grade",true), 
                new MemberInfoStringBool("level", true), 
                new MemberInfoStringBool("type", false)
            });
        }

        // The prefab is loaded once here and passed to the coroutine, which clones it for every
        // item and empty slot.
        GameObject pCloneTarget = Util.LoadResource<GameObject>("Prefab/Control/HeroListItem");

        //数量显示更新
        this.CurOwnAndTotalHerosCount.text = string.Format("{0}/{1}", ArmyHeroManager.GetInstance().CurHerosCount, ArmyHeroManager.GetInstance().GetTotalHeroCount());

        //武将列表没有武将直接跳转到酒馆
        if (ArmyHeroManager.GetInstance().CurHerosCount == 0)
        {
            // GotoPub is the callback: a true answer opens the pub first, and it closes this panel
            // in either case.
            MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(211801), GotoPub, Lang.GetUIString(211802), string.Empty);
        }

        HeroListItem[] items = ListContainer.GetComponentsInChildren<HeroListItem>();

        // Stopping any earlier loader before destroying the items keeps a previous build from
        // adding items to this one; this runs even when the hero count is 0.
        StopAllCoroutines();
        for (int i = 0; i < items.Length; i++)
        {
            GameObject.DestroyImmediate(items[i].gameObject);
        }


        // Sent with true before loading starts; the coroutine sends the same message with false
        // when it finishes.
        Messenger.Broadcast<HeroListItemType,bool>("NOTIFY_OPEN_HEROLIST_PANEL", mCacheHeroItemType, true);

        // Reset so the padding step counts only the real heroes added by this build.
        curShowTrueNum = 0;
        // The info subpanel receives the whole sorted list, not filtered by job or mode.
        this.MHeroInformationTopPanel.mBackList = newlist;
        StartCoroutine(IEHeroListLoadForBase(newlist, pCloneTarget));

    }

    int curShowTrueNum=0;
    /// <summary>
    /// Set from outside; a value of 1 makes OnOpenPanel skip its rebuild, and OnClosePanel sets it
    /// back to 0.
    /// </summary>
    public int mFrontPanel;

    /// <summary>
    /// Adds one item per step with 0.01 s waits, so the list fills over many frames; each mode
    /// block applies its own filter on top of the job filter.
    /// </summary>
    IEnumerator IEHeroListLoadForBase(List<ArmyHeroData> newlist, GameObject pCloneTarget)
    {

        yield return new WaitForSeconds(0.01f);
        Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Hero, transform);
        // 武将基地
        if (mCacheHeroItemType == HeroListItemType.Base)
        {
            int length = newlist.Count;
            if (length == 0)
            {
                // With no heroes at all, the guide check is sent a second time with a null
                // transform.
                Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Hero, null);
            }

            for (int i = 0; i < newlist.Count; i++)
            {
                if (newlist[i].type == mCacheJobType || mCacheJobType == 0)
                {
                    GameObject heroListItem = GameObject.Instantiate<GameObject>(pCloneTarget);
                    heroListItem.GetComponent<HeroListItem>().InitHaveData(newlist[i], mCacheHeroItemType);
                    heroListItem.transform.SetParent(ListContainer.transform);
                    heroListItem.transform.localScale = Vector3.one;
                    heroListItem.transform.localPosition = Vector3.zero;
                    heroListItem.transform.localRotation = Quaternion.identity;
                    this.curShowTrueNum++;
                    yield return new WaitForSeconds(0.01f);
                    // Sent only when the first hero in sort order passes the job filter; with a
                    // filter that skips index 0, no item is reported for Hero_SkillUp.
                    if (i == 0)
                    {
                        Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Hero_SkillUp, heroListItem.transform);
                    }
                }
            }
        }

        if (mCacheHeroItemType == HeroListItemType.Uplevel)
        {
            for (int i = 0; i < newlist.Count; i++)
            {
                if (newlist[i].type == mCacheJobType || mCacheJobType == 0)
                {
                    // Only heroes below their level cap are listed for level-up.
                    if (newlist[i].level < newlist[i].GetUpLevelLimitLv())
                    {
                        yield return new WaitForSeconds(0.01f);
                        GameObject heroListItem = GameObject.Instantiate<GameObject>(pCloneTarget);
                        heroListItem.GetComponent<HeroListItem>().InitHaveData(newlist[i],
                            mCacheHeroItemType);
                        heroListItem.transform.SetParent(ListContainer.transform);
                        heroListItem.transform.localScale = Vector3.one;
                        heroListItem.transform.localPosition = Vector3.zero;
                        heroListItem.transform.localRotation = Quaternion.identity;
                        this.curShowTrueNum += 1;
                    }
                }
            }
        }

        if (mCacheHeroItemType == HeroListItemType.Repatriate)
        {
            curSelectHeroIDsForRepatrite.Clear();
            //重排
            for (int i = newlist.Count - 1; i >= 0; i--)
            {
                if (newlist[i].type == mCacheJobType || mCacheJobType == 0)
                {
                    // Listed only when the hero is in neither defence nor battle and both its
                    // level and talent level are 1.
                    if (newlist[i].ifInDefence == false
                        && newlist[i].ifInBattle == false
                        && newlist[i].level == 1
                        && newlist[i].talentCurrentLv == 1)
                    {
                        yield return new WaitForSeconds(0.01f);
                        GameObject heroListItem = GameObject.Instantiate<GameObject>(pCloneTarget);
                        heroListItem.GetComponent<HeroListItem>().InitHaveData(newlist[i],
                            mCacheHeroItemType);
                        heroListItem.transform.SetParent(ListContainer.transform);
                        heroListItem.transform.localScale = Vector3.one;
                        heroListItem.transform.localPosition = Vector3.zero;
                        heroListItem.transform.localRotation = Quaternion.identity;
                        this.curShowTrueNum += 1;
                    }
                }
            }
        }

        if (mCacheHeroItemType == HeroListItemType.Compose)
        {
            curSelectHeroIDsForRepatrite.Clear();
            for (int i = newlist.Count - 1; i >= 0; i--)
            {
                if (newlist[i].type == mCacheJobType || mCacheJobType == 0)
                {
                    // Listed only when the hero is at its level cap, its talent is at the skill
                    // limit and its grade is below maxHeroGrade.
                    if (newlist[i].level == newlist[i].GetUpLevelLimitLv()
                        && newlist[i].talentCurrentLv == newlist[i].GetUpSkillLimit()
                        && newlist[i].grade < ArmyHeroManager.GetInstance().maxHeroGrade)
                    {
                        yield return new WaitForSeconds(0.01f);
                        GameObject heroListItem = GameObject.Instantiate<GameObject>(pCloneTarget);
                        heroListItem.GetComponent<HeroListItem>().InitHaveData(newlist[i],
                            mCacheHeroItemType);
                        heroListItem.transform.SetParent(ListContainer.transform);
                        heroListItem.transform.localScale = Vector3.one;
                        heroListItem.transform.localPosition = Vector3.zero;
                        heroListItem.transform.localRotation = Quaternion.identity;
                        this.curShowTrueNum += 1;
                    }
                }
            }
        }

        if (mCacheHeroItemType == HeroListItemType.Reborn)
        {
            curSelectHeroIDsForRepatrite.Clear();
            for (int i = newlist.Count - 1; i >= 0; i--)
            {
                if (newlist[i].type == mCacheJobType || mCacheJobType == 0)
                {
                    // Listed only when the grade is at least the reborn grade from
                    // ArmyHeroManager.
                    if (newlist[i].grade >= ArmyHeroManager.GetInstance().GetHeroCanRebornGrade())
                    {
                        yield return new WaitForSeconds(0.01f);
                        GameObject heroListItem = GameObject.Instantiate<GameObject>(pCloneTarget);
                        heroListItem.GetComponent<HeroListItem>().InitHaveData(newlist[i],
                            mCacheHeroItemType);
                        heroListItem.transform.SetParent(ListContainer.transform);
                        heroListItem.transform.localScale = Vector3.one;
                        heroListItem.transform.localPosition = Vector3.zero;
                        heroListItem.transform.localRotation = Quaternion.identity;
                        this.curShowTrueNum += 1;
                    }
                }
            }
        }
        
        //补空格位数 
        int addEmptyNum = 0;
        // With a minimum of 10 and a row of 5: 3 real items get 7 empty slots (10 in all); 12 get
        // (5 - 2) % 5 = 3 (15 in all); 15 get 0. So the grid shows at least 10 slots, and beyond
        // that a multiple of 5.
        if (curShowTrueNum <= minLimitShowItemNum)
        {
            addEmptyNum = minLimitShowItemNum - curShowTrueNum;
        }
        else
        {
            addEmptyNum = (minLimitShowItemNum/2 - (curShowTrueNum % (minLimitShowItemNum/2))) %(minLimitShowItemNum/2);
        }
        for(int i =0; i < addEmptyNum; i++)
        {
            yield return new WaitForSeconds(0.01f);
            GameObject heroListItem = GameObject.Instantiate<GameObject>(pCloneTarget);
            // Null data makes an empty slot; these are not counted in curShowTrueNum.
            heroListItem.GetComponent<HeroListItem>().InitHaveData(null,
                mCacheHeroItemType);
            heroListItem.transform.SetParent(ListContainer.transform);
            heroListItem.transform.localScale = Vector3.one;
            heroListItem.transform.localPosition = Vector3.zero;
            heroListItem.transform.localRotation = Quaternion.identity;
            
        }

        // Not sent if the coroutine is stopped early by RefreshList or OnClosePanel.
        Messenger.Broadcast<HeroListItemType,bool>("NOTIFY_OPEN_HEROLIST_PANEL", mCacheHeroItemType,false);
    }

    /// <summary>
    /// Closes this panel whatever the answer; the pub is opened only when ok is true.
    /// </summary>
    void GotoPub(bool ok)
    {
        if (ok)
        {
            MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Pub);
            
        }
        ClosePanel(null, null);
    }

    /// <summary>
    /// Routes by the mode passed with the click message, not by the cached mode: base opens the
    /// hero details with the current job filter, level-up starts UpLevelAHero, and compose and
    /// reborn open their subpanels with RefleshUI.
    /// </summary>
    void OnListItemClick(ArmyHeroData arg1, HeroListItemType itemType)
    {
        if (itemType == HeroListItemType.Base)
        {

        }
        if (itemType == HeroListItemType.Uplevel)
        {
        }
        switch (itemType)
        {
            case HeroListItemType.Base:
                this.MHeroInformationTopPanel.OpenPanel();
                this.MHeroInformationTopPanel.BackJobType = mCacheJobType;
                this.MHeroInformationTopPanel.InitHeroData(arg1);
                break;
            case HeroListItemType.Uplevel:
                curSelectArmyHeroDataForUpLevel = arg1;
                UpLevelAHero();
                break;
            case HeroListItemType.Compose:
                this.MComposePanel.OpenPanel();
                this.MComposePanel.InitAllPanel(arg1,RefleshUI);
                break;
            case HeroListItemType.Reborn:
                this.MHeroRebornPanel.OpenPanel();
                this.MHeroRebornPanel.InitHeroRebornPanel(arg1, RefleshUI);
                break;
            case HeroListItemType.Repatriate:
            break;
        }
    }

    /// <summary>
    /// Steps the count back through the configured list and wraps from the first entry to the last:
    /// for "1|5|10", 5 becomes 1 and 1 becomes 10. A count not found in the list, such as 0 before
    /// the default is set, is left unchanged.
    /// </summary>
    void OnButtonUplevelReduceClick(GameObject go, PointerEventData eventdata)
    {
        string str = TableDataManager.GetInstance().shareconfigTable.GetString(100239, "value");
        string[] arr = str.Split('|');




        for (int i = 0; i < arr.Length; i++)
        {
           
            // Matching compares text, so the config entry must match the number's ToString form
            // exactly.
            if (arr[i] == mCurSelectNum.ToString())
            {

                if (i == 0)
                {
                    mCurSelectNum = int.Parse(arr[arr.Length - 1]);
                }
                else
                {
                    mCurSelectNum = int.Parse(arr[i - 1]);
                }
                

                

                break;
            }
        }

        // Any earlier reduced count from an overflow check is dropped in favour of the new choice.
        mCurUseNum = mCurSelectNum;
        TextUseCount.text = mCurSelectNum.ToString();
    }

    /// <summary>
    /// Steps the count forward and wraps from the last entry to the first: for "1|5|10", 5 becomes
    /// 10 and 10 becomes 1.
    /// </summary>
    void OnButtonUplevelAddClick(GameObject go, PointerEventData eventdata)
    {
        string str = TableDataManager.GetInstance().shareconfigTable.GetString(100239, "value");
        string[] arr = str.Split('|');

        

        for (int i = 0; i < arr.Length; i++)
        {
            
            if (arr[i] == mCurSelectNum.ToString())
            {
                
                
                if (i == arr.Length - 1)
                {
                    mCurSelectNum = int.Parse(arr[0]);
                }
                else
                {
                    mCurSelectNum = int.Parse(arr[i + 1]);
                }
                

                break;
            }
        }

        mCurUseNum = mCurSelectNum;
        TextUseCount.text = mCurSelectNum.ToString();
    }

    /// <summary>
    /// Runs the level-up checks in order: the hero at its cap, no items owned, more items picked
    /// than owned; each of these shows an alert and sends nothing. A single item, or a count that
    /// passes the overflow test, goes on to TempFucn.
    /// </summary>
    void UpLevelAHero()
    {
       
        if (curSelectArmyHeroDataForUpLevel.level == curSelectArmyHeroDataForUpLevel.GetUpLevelLimitLv())
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211803), MessageAlertType.CENTRE);
            return;
        }

        ItemData item = ItemManager.GetInstance().GetSpecialItem(ArmyHeroManager.GetInstance().GetUpLevelUseItemID());
        if (item.GetItemCount() == 0)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(211910), item.name), MessageAlertType.CENTRE);
            return;
        }

        if (mCurSelectNum > 1)
        {
            if (mCurSelectNum > item.GetItemCount())
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(211821), item.name), MessageAlertType.CENTRE);
            }
            else
            {
                // The 1.0f factor makes the division floating point: a = (heroExp * count - needed
                // exp) / heroExp is how many items' worth of experience would pass the cap. With
                // need 250, heroExp 100 and count 10, a = 7.5.
                float a = (-curSelectArmyHeroDataForUpLevel.GetUpLevelToLimitNeedExp()
                    + item.heroExp * mCurSelectNum) * 1.0f / item.heroExp;

                if (a > 1.0f)
                {
                    int desNum = mCurSelectNum;
                    // Lowers the count until less than one item's worth passes the cap: in the
                    // example 9 gives 6.5, down to 3, which gives 0.5. Each step lowers sure by
                    // exactly 1, so the loop ends.
                    while (true)
                    {
                        desNum--;

                        float sure = (-curSelectArmyHeroDataForUpLevel.GetUpLevelToLimitNeedExp()
                            + item.heroExp * desNum) * 1.0f / item.heroExp;
                        if (sure < 1.0f)
                        {
                            break;
                        }

                    }

                    mCurUseNum = desNum;
                    // The confirm dialog names the reduced count; confirming sends it through
                    // OnSureClick, without the TempFucn throttle or its experience check.
                    MessageBoxManager.GetInstance().ShowMessageBox(
                        string.Format(Lang.GetUIString(211822), desNum),
                        OnSureClick, string.Empty, string.Empty, true);
                }
                else
                {

                    TempFucn();
                }
            }
        }
        else
        {
            TempFucn();
        }
    }

    /// <summary>
    /// Time of the last accepted TempFucn call, in realtimeSinceStartup seconds, so Time.timeScale
    /// does not affect it.
    /// </summary>
    private float lastUplevelTimer;
    

    /// <summary>
    /// Calls within 0.5 s of the last accepted one are ignored. The request is sent directly only
    /// when no experience would pass the cap: with need 250 and heroExp 100, a count of 1 sends,
    /// while 3 (300 &gt; 250) shows confirm text 211911 instead.
    /// </summary>
    void TempFucn()
    {
        ItemData item = ItemManager.GetInstance().GetSpecialItem(ArmyHeroManager.GetInstance().GetUpLevelUseItemID());
        if ((lastUplevelTimer + 0.5f) < Time.realtimeSinceStartup)
        {
            if (curSelectArmyHeroDataForUpLevel.GetUpLevelToLimitNeedExp() >= item.heroExp * mCurUseNum)
            {
                msg_c2g_heroes_add_exp msgData = new msg_c2g_heroes_add_exp();
                msgData.guid = PlayerManager.GetInstance().Guid;
                msgData.heroid = (uint)curSelectArmyHeroDataForUpLevel.id;
                msgData.num = (uint)mCurUseNum;
                NetController.Send<msg_c2g_heroes_add_exp>(10211, msgData,true);
                // The screen stays locked until OnUpLevelResponse unlocks it.
                LockCanvasManager.GetInstance().LockScreen();
            }
            else
            {
                MessageBoxManager.GetInstance().ShowMessageBox(
                    string.Format(Lang.GetUIString(211911), item.name),
                    OnSureClick, string.Empty, string.Empty, true);
            }
            // The timer is updated whether the request was sent or the dialog was shown.
            lastUplevelTimer = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Confirm sends the current mCurUseNum; cancel restores it to the stepper choice so a reduced
    /// count is not reused.
    /// </summary>
    void OnSureClick(bool arg1)
    {
        if (arg1)
        {
            msg_c2g_heroes_add_exp msgData = new msg_c2g_heroes_add_exp();
            msgData.guid = PlayerManager.GetInstance().Guid;
            msgData.heroid = (uint)curSelectArmyHeroDataForUpLevel.id;
            msgData.num = (uint)mCurUseNum;
            NetController.Send<msg_c2g_heroes_add_exp>(10211, msgData, true);
            LockCanvasManager.GetInstance().LockScreen();
        }
        else
        {
            mCurUseNum = mCurSelectNum;
        }
    }

    int curBeforeUplevelHaveExp;
    /// <summary>
    /// Hero chosen in level-up mode; both request builders read its id, and a successful response
    /// clears it.
    /// </summary>
    ArmyHeroData curSelectArmyHeroDataForUpLevel;
    ArmyHeroData curSelectArmyHeroDataForrepatriatePanel;

    public void OnUpLevelResponse(object sender, EventArgs pk)
    {
        // Unlocked first, whatever the result, so the lock set when the request was sent is always
        // released.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_heroes_add_exp data = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_heroes_add_exp>();
       
        if (data.result == msg_g2c_heroes_add_exp.status.success)
        {
            //升级成功声音
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_hero_up");
            //刷新图鉴数据
            if (ArmyHeroManager.GetInstance().GetHandBookHeroDatas().ContainsKey((int)(data.hero[0].dataid/10000)))
            {
                // The handbook key is dataid / 10000 and the reached level is dataid % 100; for
                // dataid 3012045 that is key 301 and level 45, and the maxlv lookup uses row
                // 3012001 (dataid / 100 * 100 + 1).
                HandBookHeroData temp = ArmyHeroManager.GetInstance().GetHandBookHeroDatas()[(int)(data.hero[0].dataid/10000)];
                int beforNowReachLevel = temp.NowReachLevel;
                //更新本角色升级记录
                if (beforNowReachLevel < (int) data.hero[0].dataid%100)
                    {
                        // NowReachLevel only rises; a lower level from the server leaves it as it
                        // is.
                        temp.NowReachLevel = (int) data.hero[0].dataid%100;
                    }
                //如果达到满级并且没领取转生奖励图鉴红点；
                if (temp.NowReachLevel ==
                    TableDataManager.GetInstance().heroesTable.GetInt((int)data.hero[0].dataid / 100 * 100 + 1, "maxlv") &&
                    temp.state == 0)
                    {
                        // State moves from 0 to 1 only once, when the reached level equals maxlv,
                        // and the main screen is told to refresh its handbook red point.
                        temp.state = 1;
                        Messenger.Broadcast("REFRESH_HAND_BOOK_RED_POINT_IN_MAIN");
                    }
                
            }
            // The hero is refreshed from the reply before the level-up broadcasts, so listeners
            // read the new values.
            curSelectArmyHeroDataForUpLevel.InitByMsg(data.hero[0]);

            Messenger.Broadcast<int>("HERO_UPLEVEL_DONE", curSelectArmyHeroDataForUpLevel.id);
            Messenger.Broadcast("NOTIFY_HERO_UPLEVEL_DONE");
            curSelectArmyHeroDataForUpLevel = null;
            
            // After a success, both counts go back to the first configured value.
            SetDefalutUpLevelUseNum();
        }

        if (data.result == msg_g2c_heroes_add_exp.status.failed)
        {
            
        }

        // Items listed as deleted are subtracted from local counts whatever the result, and the
        // cost display is then refreshed.
        for (int i = 0; i < data.del_item.Count; i++)
        {
            ItemData itemData = ItemManager.GetInstance().GetSpecialItem(data.del_item[i].itemid);
            itemData.ReduceItemCount((int)data.del_item[i].count);
        }

        RefreshItemsNum();

        // The reply's millisecond timestamp is passed to ServerTimer.
        ServerTimer.GetInstance().UpdateTime(data.server_timestampms);
    }

    //升级完成刷新武将
    void OnHeroUpgradeDone()
    {
        RefreshList(this.mCacheJobType, this.mCacheHeroItemType);
    }

    /// <summary>
    /// Reopens the repatriate view, which also resets the job filter to 0 and rewrites the free
    /// repatriate prompt.
    /// </summary>
    void OnRepatriateDone()
    {
        On0ButtonRepatriteClick(null, null);
    }

    void OnHeroDetailBtnClickFromHandBook(ArmyHeroData data)
    {
        // Opens the hero details in hand book mode; unlike a base item click, BackJobType is not
        // set here.
        this.MHeroInformationTopPanel.OpenPanel();
        this.MHeroInformationTopPanel.SetOpenType(HeroInformationTopPanelOpenType.HAND_BOOK);
        this.MHeroInformationTopPanel.InitHeroData(data);

    }

    void OnHeroDetailBtnClickActivity(ArmyHeroData data)
    {
        this.MHeroInformationTopPanel.OpenPanel();
        this.MHeroInformationTopPanel.SetOpenType(HeroInformationTopPanelOpenType.Activity);
        this.MHeroInformationTopPanel.InitHeroData(data);
    }

    /// <summary>
    /// Sets the mode read by the next OnOpenPanel and by the job filter buttons; despite its name,
    /// the parameter accepts any mode, though OnOpenPanel rebuilds only for Base and Reborn.
    /// </summary>
    public void SetCacheHeroItemType(HeroListItemType reborn )
    {
        this.mCacheHeroItemType = reborn;
    }
}
