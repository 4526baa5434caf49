/*
 * Drives the ranking dialog with three tabs: a paged single-player list fetched from the server, a
 * family list paged locally from data held by FamilyManager, and a peerage view handed to
 * PeeragePanel. Server replies arrive through NetMsgQueue handlers. Single-player pages are
 * wrapped in RankCanvasItemVo, cached by page index and drawn as RankCanvasItem clones into
 * tfGrid, while family pages are drawn as FamilyRankItem clones. Tapping a player row asks for
 * confirmation and requests that player's data. On success it saves the scroll position and page
 * in MapDataManager, closes the panel and loads the viewing scene. Reopening with dialog data
 * restores that page and scroll position.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using NetProto;
using Common.Tools;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RankCanvas : UIPanel
{
    public EventTriggerListener btnClose;
    public Button[] togs; //0.单人1.家族
    public Text mPageNum;
    public Transform tfGrid;
    public GameObject goMyRankList;
    public Text txtMyRank;
    public GameObject goUnopened;
    public ScrollRect scrollRect;
    public GameObject ListBg;
    public PeeragePanel mPeeragePanel;
    public GameObject goRight;
    public GameObject goLeft;
    public GameObject goChangeTab;

    /// <summary>
    /// Template row instantiated in OnOpenPanel; ShowList clones it for every entry, and it is
    /// destroyed and replaced on each open.
    /// </summary>
    private RankCanvasItem mRankCanvasItem;
    /// <summary>
    /// Single-player rows currently in tfGrid; DoRemoveItem disposes and empties it and
    /// OnClosePanel sets it to null, so OnOpenPanel must run before anything that draws or clears
    /// rows.
    /// </summary>
    private List<RankCanvasItem> mPoolList;

    private TabType mCurTabType; //当前选中的tab
    /// <summary>
    /// Zero-based page of the single-player list, kept within 0..9 by the page buttons and restored
    /// from MapDataManager when the panel reopens after viewing a player.
    /// </summary>
    private uint mCurSingleIndex;
    private bool mIsHandler;
    /// <summary>
    /// Single-player pages keyed by page index; DisposalData fills it only while the SINGLE tab is
    /// selected.
    /// </summary>
    private Dictionary<uint, List<RankCanvasItemVo>> mSingleCacheDic;
    /// <summary>
    /// Page cache the page buttons consult when neither SINGLE nor FAMLIY is the current tab.
    /// </summary>
    private Dictionary<uint, List<RankCanvasItemVo>> mFamilyCacheDic;
    /// <summary>
    /// True when the panel was opened with dialog data: it selects the saved page in OnOpenPanel
    /// and pauses scroll tracking until SetScroolRect restores the saved scrollbar value and clears
    /// it.
    /// </summary>
    private bool mIsAotuMove;

    /// <summary>
    /// Last vertical scrollbar value seen while not auto-moving; saved with the page index when the
    /// user leaves to view another player.
    /// </summary>
    private float mJiLuWeiZhi;
    /// <summary>
    /// Family page index and page size: page p shows entries p*10 to p*10+9 of FamilyManager's rank
    /// data.
    /// </summary>
    private int mCurShowFamilyPage;
    private int mCurShowFamilyPageCount = 10;

    public enum TabType
    {
        SINGLE = 0,
        FAMLIY,
        PEERAGE,
    }

    /// <summary>
    /// Any non-null dialog data marks a return from viewing a player, so OnOpenPanel reads the
    /// saved page from MapDataManager instead of starting at page 0.
    /// </summary>
    protected override void InitData(DialogData data)
    {
        if (data == null)
        {
            mIsAotuMove = false;
        }
        else
        {
            mIsAotuMove = true;        
        }
    }

    protected override void OnOpenPanel()
    {
        // Loads the row prefab and keeps one instance as the clone template; a template left from
        // an earlier open is destroyed first.
        GameObject go = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/RankCanvasItem")) as GameObject;
        if (mRankCanvasItem != null)
        {
            GameObject.Destroy(mRankCanvasItem.gameObject);
            mRankCanvasItem = null;
        }
        mRankCanvasItem = go.GetComponent<RankCanvasItem>();
        go = null;

        // A pool left from an earlier open is emptied of its rows; otherwise a new one is created.
        if (mPoolList != null)
        {
            DoRemoveItem();
        }
        else
        {
            mPoolList = new List<RankCanvasItem>();
        }

        // The tab must still be SINGLE when RequestRankList runs, because it only sends a request
        // for that tab. The switch to PEERAGE comes after, so the panel opens on the peerage view
        // while the first single page loads behind it.
        mCurTabType = TabType.SINGLE;
        if (mIsAotuMove)
        {
            // Element 1 is the page index stored by OnRankCheckPlayerResponse; element 0, the
            // scroll value, is used later by SetScroolRect.
            mCurSingleIndex = (uint)MonoSingleton<MapDataManager>.GetInstance().OpenTheRankPanelDataList[1];
        }
        else
        {
            mCurSingleIndex = 0;
        }
        mIsHandler = true;
        // Both caches start empty on every open, so pages seen before closing are fetched again.
        mSingleCacheDic = new Dictionary<uint, List<RankCanvasItemVo>>();
        mFamilyCacheDic = new Dictionary<uint, List<RankCanvasItemVo>>();
        RequestRankList(mCurSingleIndex);
        OnTabChangePeerage(null, null);
        // The reply to this request only hands the data to FamilyManager, which InitFamilyPart
        // reads whenever the family tab is drawn.
        SendRequestFamilyRanks();
    }

    /// <summary>
    /// On the SINGLE tab, locks the screen and sends request 11200 for the given page;
    /// OnRankSingleListResponse unlocks it. On the family tab it only hides the own-rank row, and
    /// on the peerage tab it does nothing.
    /// </summary>
    private void RequestRankList(uint page)
    {
        if (mCurTabType == TabType.SINGLE)
        {
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
            msg_c2g_ranking_single tmpSend = new msg_c2g_ranking_single();
            tmpSend.guid = Singleton<PlayerManager>.GetInstance().Guid;
            tmpSend.page = page;
            NetController.Send(11200, tmpSend, true);
        }
        else if (mCurTabType == TabType.FAMLIY)
        {
            if (goMyRankList.activeSelf)
            {
                goMyRankList.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Requests the whole family ranking (12318) under a screen lock that
    /// OnFamilyRankLiskLoadResponse releases.
    /// </summary>
    private static void SendRequestFamilyRanks()
    {
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        msg_c2g_coc_rank_list pkg = new msg_c2g_coc_rank_list();
        pkg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send(12318, pkg, true);
    }

    /// <summary>
    /// Each reply id registered here is its request id plus 10000 (11200/21200, 10010/20010,
    /// 12318/22318); RemoveEventHandlers must undo every registration made here.
    /// </summary>
    protected override void AddEventHandlers()
    {
        NetMsgQueue.AddHandler(21200, OnRankSingleListResponse);
        NetMsgQueue.AddHandler(20010, OnRankCheckPlayerResponse);
        NetMsgQueue.AddHandler(22318, OnFamilyRankLiskLoadResponse);

        EventTriggerManager.SetClickHandler(btnClose.gameObject, ClosePanel);
        scrollRect.verticalScrollbar.onValueChanged.AddListener(OnScrollRectChange);

        EventTriggerManager.SetClickHandler(togs[0].gameObject, OnTabChangeSingle);
        EventTriggerManager.SetClickHandler(togs[1].gameObject, OnTabChangeFamily);
        EventTriggerManager.SetClickHandler(togs[2].gameObject, OnTabChangePeerage);
        EventTriggerManager.SetClickHandler(goRight, OnShowNextPag);
        EventTriggerManager.SetClickHandler(goLeft, OnShowPrePag);
    }

    protected override void RemoveEventHandlers()
    {
        NetMsgQueue.RemoveHandler(21200, OnRankSingleListResponse);
        NetMsgQueue.RemoveHandler(20010, OnRankCheckPlayerResponse);
        NetMsgQueue.RemoveHandler(22318, OnFamilyRankLiskLoadResponse);

        EventTriggerManager.SetClickHandler(btnClose.gameObject, null);
        EventTriggerManager.SetClickHandler(togs[0].gameObject, null);
        EventTriggerManager.SetClickHandler(togs[1].gameObject, null);
        EventTriggerManager.SetClickHandler(togs[2].gameObject, null);
        scrollRect.verticalScrollbar.onValueChanged.RemoveListener(OnScrollRectChange);

        EventTriggerManager.SetClickHandler(goRight, null);
        EventTriggerManager.SetClickHandler(goLeft, null);
    }

    /// <summary>
    /// Steps one page back. Outside the family tab the page index stops at 0, and the page is drawn
    /// from cache when present or requested otherwise; the family tab pages through locally held
    /// data.
    /// </summary>
    private void OnShowPrePag(GameObject obj, PointerEventData eventData)
    {
        if (mCurTabType != TabType.FAMLIY)
        {
            if (mCurSingleIndex == 0)
            {
                return;
            }
            --mCurSingleIndex;
            List<RankCanvasItemVo> tmpList = null;
            if (mCurTabType == TabType.SINGLE)
            {
                if (mSingleCacheDic.TryGetValue(mCurSingleIndex, out tmpList))
                {
                    DoRemoveItem();
                    ShowList(tmpList);
                }
                else
                {
                    mIsHandler = true;
                    RequestRankList(mCurSingleIndex);
                }
            }
            else
            {
                if (mFamilyCacheDic.TryGetValue(mCurSingleIndex, out tmpList))
                {
                    DoRemoveItem();
                    ShowList(tmpList);
                }
                else
                {
                    mIsHandler = true;
                    RequestRankList(mCurSingleIndex);
                }
            }
        }
        else
        {
            //家族排行榜
            if (mCurShowFamilyPage == 0)
                return;
            --mCurShowFamilyPage;
            InitFamilyPart();
        }
    }

    /// <summary>
    /// Steps one page forward. Server pages stop at index 9, matching the fixed "/10" page label
    /// set in ShowList.
    /// </summary>
    private void OnShowNextPag(GameObject obj, PointerEventData eventData)
    {
        if (mCurTabType != TabType.FAMLIY)
        {
            if (mCurSingleIndex >= 9)
            {
                return;
            }
            ++mCurSingleIndex;
            List<RankCanvasItemVo> tmpList = null;
            if (mCurTabType == TabType.SINGLE)
            {
                if (mSingleCacheDic.TryGetValue(mCurSingleIndex, out tmpList))
                {
                    DoRemoveItem();
                    ShowList(tmpList);
                }
                else
                {
                    mIsHandler = true;
                    RequestRankList(mCurSingleIndex);
                }
            }
            else
            {
                if (mFamilyCacheDic.TryGetValue(mCurSingleIndex, out tmpList))
                {
                    DoRemoveItem();
                    ShowList(tmpList);
                }
                else
                {
                    mIsHandler = true;
                    RequestRankList(mCurSingleIndex);
                }
            }
        }
        else
        {
            //家族排行榜
            if ((mCurShowFamilyPage + 1)*mCurShowFamilyPageCount >=
                Singleton<FamilyManager>.GetInstance().GetFamilyRankDatas().Count)
            {
                // Reached when the next page would start past the data. With 25 entries, pages 0
                // and 1 may advance, but on page 2 (2+1)*10 = 30 >= 25, so the pages hold 10, 10
                // and 5 rows.
                return;
            }
            ++mCurShowFamilyPage;
            InitFamilyPart();
        }
    }

    /// <summary>
    /// Records the scrollbar value for later restoration, except while mIsAotuMove is set.
    /// </summary>
    private void OnScrollRectChange(float v)
    {
        if (!mIsAotuMove)
        {
            mJiLuWeiZhi = v;
        }
    }

    /// <summary>
    /// Grid visibility is reset even if the tab is already selected. Switching in always restarts
    /// at page 0 and draws it from cache or asks the server.
    /// </summary>
    private void OnTabChangeSingle(GameObject go, PointerEventData eventData)
    {
        tfGrid.gameObject.SetActive(true);
        ListBg.SetActive(true);
        mPeeragePanel.gameObject.SetActive(false);
        if (mCurTabType == TabType.SINGLE)
        {
            return;
        }
        mCurTabType = TabType.SINGLE;
        goMyRankList.SetActive(true);
        goChangeTab.SetActive(true);
        mCurSingleIndex = 0;
        List<RankCanvasItemVo> cacheList;
        if (mSingleCacheDic.TryGetValue(mCurSingleIndex, out cacheList))
        {
            DoRemoveItem();
            ShowList(cacheList);
        }
        else
        {
            RequestRankList(mCurSingleIndex);
        }
        goUnopened.SetActive(false);
    }

    /// <summary>
    /// Clears every row before switching to the family tab and redraws its first page from
    /// FamilyManager data; clicking the tab while it is active only re-shows the grid.
    /// </summary>
    private void OnTabChangeFamily(GameObject go, PointerEventData eventData)
    {
        tfGrid.gameObject.SetActive(true);
        ListBg.SetActive(true);
        mPeeragePanel.gameObject.SetActive(false);
        if (mCurTabType == TabType.FAMLIY)
        {
            return;
        }
        mCurTabType = TabType.FAMLIY;
        DoRemoveItem();
        goUnopened.SetActive(false);
        goMyRankList.SetActive(true);
        goChangeTab.SetActive(true);
        mCurShowFamilyPage = 0;
        InitFamilyPart();
    }

    /// <summary>
    /// Rebuilds the current family page. It drops existing family rows, loads the FamilyRankItem
    /// prefab and instantiates it once as a template. It then clones that for each index page*10+i
    /// below the data count, wiring row clicks to VistFamily.
    /// </summary>
    private void InitFamilyPart()
    {
        CleanFamilyRankItems();
        var rankdatas = Singleton<FamilyManager>.GetInstance().GetFamilyRankDatas();
        GameObject prefab = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/FamilyRankItem")) as GameObject;

        for (int i = 0; i < mCurShowFamilyPageCount; ++i)
        {
            if (mCurShowFamilyPage*mCurShowFamilyPageCount + i < rankdatas.Count)
            {
                GameObject instance = GameObject.Instantiate(prefab) as GameObject;
                instance.transform.SetParent(tfGrid);
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localRotation = Quaternion.identity;

                instance.GetComponent<FamilyRankItem>().InitRankData(
                    rankdatas[mCurShowFamilyPage*mCurShowFamilyPageCount + i], VistFamily);
            }
        }

        // The own-rank text is blank for family members and shows UI string 10970 for everyone
        // else.
        bool iIsInFamily = Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily;
        if (iIsInFamily)
        {
            txtMyRank.text = string.Empty;
        }
        else
        {
            txtMyRank.text = Lang.GetUIString(10970);
        }
    }

    /// <summary>
    ///     访问家族信息
    /// </summary>
    private void VistFamily(uint pCocId)
    {
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        msg_c2g_coc_search_by_id sbid = new msg_c2g_coc_search_by_id();
        sbid.guid = Singleton<PlayerManager>.GetInstance().Guid;
        sbid.coc_id = pCocId;
        // The reply handler is added per request and removes itself when the 22307 reply arrives.
        NetMsgQueue.AddHandler(22307, OnThisItemClickResponse);
        NetController.Send(12307, sbid, true);
    }

    /// <summary>
    ///     点击指定家族item返回
    /// </summary>
    private void OnThisItemClickResponse(object sender, System.EventArgs pk)
    {
        // Unregisters first so later 22307 replies do not reach this panel; on failure the screen
        // is only unlocked and the panel stays open.
        NetMsgQueue.RemoveHandler(22307, OnThisItemClickResponse);
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetPackage package = (pk as EventArgsNetPackage).package;
        msg_g2c_coc_search_by_id data = package.GetProtoData<msg_g2c_coc_search_by_id>();        
        if (data.result == (int)ErrorCode.ERROR_SUCCESS)
        {            
            // On success opens the family panel on the searched family's base info, then closes
            // this panel.
            FamilyData fData = new FamilyData();
            fData.Init(data.base_info, false);
            MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.FamilyCanvas);
            FamilyCanvas.SetShowFamily(eFamilyShow.BaseInfo, fData);//显示家族信息
            Messenger.Broadcast("UpdateFmlBasePanel");

            this.ClosePanel(null, null);
        }
    }

    /// <summary>
    /// Hides the list grid in favour of PeeragePanel. Its InitData runs only when switching in from
    /// another tab, which includes the first call from OnOpenPanel.
    /// </summary>
    private void OnTabChangePeerage(GameObject go, PointerEventData eventData)
    {
        tfGrid.gameObject.SetActive(false);
        ListBg.SetActive(false);
        mPeeragePanel.gameObject.SetActive(true);
        if (mCurTabType == TabType.PEERAGE)
        {
            return;
        }
        mCurTabType = TabType.PEERAGE;
        mPeeragePanel.InitData();
        goUnopened.SetActive(false);
        goMyRankList.SetActive(false);
        goChangeTab.SetActive(false);
    }

    /// <summary>
    /// Unlocks the screen whatever the result; on success redraws the page and shows UI string
    /// 10921 followed by the player's own position.
    /// </summary>
    private void OnRankSingleListResponse(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetPackage package = (pk as EventArgsNetPackage).package;
        msg_g2c_ranking_single data = package.GetProtoData<msg_g2c_ranking_single>();
        if (data.result == (int)ErrorCode.ERROR_SUCCESS)
        {
            DisposalData(data.rank_array);

            if (goMyRankList.activeSelf == false)
            {
                goMyRankList.SetActive(true);
            }

            txtMyRank.text = Lang.GetUIString(10921) + data.self_pos;
        }
        mIsHandler = false;
        // Invoke finds the method by its name string, so SetScroolRect must keep that name; it
        // runs 0.1 seconds later, after the rows above have been added.
        Invoke("SetScroolRect", 0.1f);
    }

    /// <summary>
    /// Acts once after a reopen from a player view: clears mIsAotuMove, sets the scrollbar to saved
    /// element 0, then nulls the saved list.
    /// </summary>
    private void SetScroolRect()
    {
        if (mIsAotuMove)
        {
            mIsAotuMove = false;
            scrollRect.verticalScrollbar.value = (float)(MonoSingleton<MapDataManager>.GetInstance().OpenTheRankPanelDataList[0]);
            MonoSingleton<MapDataManager>.GetInstance().OpenTheRankPanelDataList = null;
        }
    }

    /// <summary>
    /// Turns a server page into view objects that call OnClickItemHandler when tapped. An empty
    /// page leaves the grid cleared and caches nothing. A non-empty page is cached under the
    /// current index only while SINGLE is selected, so a reply that lands on another tab is drawn
    /// but not kept.
    /// </summary>
    private void DisposalData(List<msg_Ranking> list)
    {
        this.DoRemoveItem();
        int length = list.Count;

        if (length == 0)
        {
            return;
        }

        List<RankCanvasItemVo> tmpList = new List<RankCanvasItemVo>();
        for (int i = 0; i < length; i++)
        {
            RankCanvasItemVo tmpItem = new RankCanvasItemVo();
            tmpItem.CallBack = OnClickItemHandler;
            tmpItem.Data = list[i];
            tmpList.Add(tmpItem);
        }

        if (mCurTabType == TabType.SINGLE)
        {
            mSingleCacheDic[mCurSingleIndex] = tmpList;
        }
        ShowList(tmpList);
    }

    /// <summary>
    /// Adds one template clone per entry to tfGrid and to the pool, sets the page label (index 2
    /// shows "3/10"), and moves the grid's anchored position back to zero.
    /// </summary>
    private void ShowList(List<RankCanvasItemVo> list)
    {
        int length = list.Count;
        for (int i = 0; i < length; ++i)
        {
            RankCanvasItem go = GameObject.Instantiate(mRankCanvasItem) as RankCanvasItem;
            go.transform.SetParent(tfGrid);
            go.transform.localPosition = Vector3.one;
            go.transform.localScale = Vector3.one;
            go.Init(list[i]);
            go.transform.SetAsLastSibling();
            mPoolList.Add(go);
        }

        mPageNum.text = string.Format("{0}/10", mCurSingleIndex + 1);
        RectTransform rect = (tfGrid.GetComponent<RectTransform>());
        rect.anchoredPosition3D = Vector3.zero;
    }

    /// <summary>
    /// Asks for confirmation using UI strings 210902, 210903 and 210904. Only a confirmed answer
    /// sends request 10010 for the tapped player's guid; cancelling sends nothing.
    /// </summary>
    private void OnClickItemHandler(RankCanvasItemVo vo)
    {
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(
            Lang.GetUIString(210902),
            (bool isOk) =>
            {
                if (isOk)
                {
                    Singleton<LockCanvasManager>.GetInstance().LockScreen();
                    msg_c2g_check_other_by_guid pkg = new msg_c2g_check_other_by_guid();
                    pkg.guid = Singleton<PlayerManager>.GetInstance().Guid;
                    pkg.check_guid = vo.Data.guid;
                    NetController.Send(10010, pkg, true);
                }
            },
            Lang.GetUIString(210903),
            Lang.GetUIString(210904), true);
    }

    /// <summary>
    /// Disposes and destroys pooled single-player rows, then destroys every remaining child of
    /// tfGrid. That sweep runs only when the pool is non-empty, while family rows are cleared in
    /// every case.
    /// </summary>
    private void DoRemoveItem()
    {
        if (mPoolList.Count > 0)
        {
            int length = mPoolList.Count;
            for (int i = 0; i < length; ++i)
            {
                mPoolList[i].OnDispose();
                if (mPoolList[i].gameObject.activeInHierarchy)
                {
                    GameObject.Destroy(mPoolList[i].gameObject);
                }
            }
            mPoolList.Clear();
            Clear();
        }
        CleanFamilyRankItems();
    }

    /// <summary>
    /// On success it stores what the viewing scene needs in MapDataManager: entry mode
    /// DETECT_FROM_RANK, a deep copy of the player info and the building info. It also stores
    /// {scroll value, page index} so this panel can be restored on return, then closes the panel
    /// and loads the scene.
    /// </summary>
    private void OnRankCheckPlayerResponse(object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetPackage package = (pk as EventArgsNetPackage).package;
        msg_g2c_check_other_by_guid data = package.GetProtoData<msg_g2c_check_other_by_guid>();
        if (data.result == (int)ErrorCode.ERROR_SUCCESS)
        {
            MonoSingleton<MapDataManager>.GetInstance()
                .SetEnterMapInfo(0, 0, EnterMapModle.DETECT_FROM_RANK, 0, false);
            MonoSingleton<MapDataManager>.GetInstance()
                .SetRankingCheckPlayerBaseInfo(Util.DeepCopy<msg_PlayerInfo>(data.check_player));
            MonoSingleton<MapDataManager>.GetInstance()
                .SetTargetPlayerBuildingInfoForRanking(data.check_player_build);
            MonoSingleton<MapDataManager>.GetInstance()
                .OpenTheRankPanelDataList = new object[2] {mJiLuWeiZhi, mCurSingleIndex};
            Singleton<ServerTimer>.GetInstance().UpdateTime(data.server_timestamps);

            this.ClosePanel(null, null);
            Singleton<GSceneManager>.GetInstance()
                .LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
            MonoSingleton<MapDataManager>.GetInstance().SetEnemyBattlesStatus(data);
        }
        else
        {
            // On failure the panel stays open and the server clock is still updated.
            Singleton<ServerTimer>.GetInstance().UpdateTime(data.server_timestamps);
            Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        }
    }

    /// <summary>
    /// Releases rows, the template and the single-page cache; the next OnOpenPanel recreates all of
    /// them.
    /// </summary>
    protected override void OnClosePanel()
    {
        if (mPoolList != null)
        {
            DoRemoveItem();
            mPoolList = null;
        }
        mRankCanvasItem = null;
        if (mSingleCacheDic != null)
        {
            mSingleCacheDic.Clear();
            mSingleCacheDic = null;
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so children keep their indices while this loop
    /// walks down from the last one.
    /// </summary>
    private void Clear()
    {
        for (int length = tfGrid.childCount - 1; length >= 0; length--)
        {
            GameObject.Destroy(tfGrid.GetChild(length).gameObject);
        }
    }

    /// <summary>
    /// GetComponentsInChildren skips inactive objects by default, so only active family rows under
    /// tfGrid are destroyed.
    /// </summary>
    private void CleanFamilyRankItems()
    {
        var items = tfGrid.GetComponentsInChildren<FamilyRankItem>();
        foreach (var familyRankItem in items)
        {
            GameObject.Destroy(familyRankItem.gameObject);
        }
    }

    //回复服务器发送的家族排行榜数据
    private void OnFamilyRankLiskLoadResponse(object sender, System.EventArgs pk)
    {
        // Only a successful reply reaches FamilyManager; the family tab shows it the next time
        // InitFamilyPart runs.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetPackage package = (pk as EventArgsNetPackage).package;
        msg_g2c_coc_rank_list data = package.GetProtoData<msg_g2c_coc_rank_list>();
        if (data.result == (int)ErrorCode.ERROR_SUCCESS) {
            Singleton<FamilyManager>.GetInstance().OnSendRankListMsgResponse(data);
        }
    }
}
