/*
 * Runs a friends panel with three tabs: my friends, incoming requests, and an add page that shows
 * either "may know" suggestions or search results. Every tab draws FriendListItem rows into the
 * one shared FrdContainerGrid from dictionaries held by the FriendsManager singleton, and showType
 * records which list is currently drawn. Server replies and Messenger pushes update those
 * dictionaries, or read them, and then add, remove or rebuild rows, but only when the matching tab
 * is on screen. Clicking a row stores it in mCurShowFrd and, after a short delay, opens the
 * MoreContainer action popup beside it; the delete and fight actions act on that stored friend.
 * Handlers are registered in Start and removed in OnDestroy, so they stay live while the panel is
 * closed.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using NetProto;

using Common.Base;

using DG.Tweening;

using UnityEngine.EventSystems;

public class FriendCanvas : UIPanel {

    #region UI
    /// <summary>
    /// Opened by OnItemStartChatClick, which passes the chosen FriendData as the only element of
    /// DialogData.Data.
    /// </summary>
    public FriendChatsPanel mFriendChatsPanel;

    /// <summary>
    /// InitFriendsData always shows exactly one of HaveFrdContainer and NoneFrdBg: the list when
    /// there is at least one friend, the empty background otherwise.
    /// </summary>
    public GameObject HaveFrdContainer;
    public GameObject NoneFrdBg;

    public Button ButtonClose;
    public Text TextFriendNum;
    public Button ButtonFriendAll;//我的好友
    public Image ImageFriendAllPoint;
    public Button ButtonFriendRequest;//好友请求
    public Image ImageReqRedPoint;
    public Button ButtonFriendAdd;//好友搜索
    public GameObject btnInvite;
    /// <summary>
    /// Besides the values listed, 3 means search results are drawn; OnSearchResultCome sets it.
    /// Push handlers compare against it, so -1 while closed makes them skip all row updates.
    /// </summary>
    private int showType = -1;//-1未显示，0好友，1请求，2搜索

    public GameObject FrdBaseContainer;
    public Button ButtonFriendOneKeySupplyEnergy;
    public Text TextTodayGetEnergyPerAll;
    /// <summary>
    /// Shared parent for the rows of every tab; each rebuild first clears it with CleanContainer,
    /// so only one tab's rows exist at a time.
    /// </summary>
    public Transform FrdContainerGrid;
    /// <summary>
    /// Action popup for a single row, placed at the clicked row's height by Delay01 and hidden by
    /// OnEmptyPlaceClick.
    /// </summary>
    public GameObject MoreContainer;

    /// <summary>
    /// Row whose popup is open, or null when no popup is shown; delete and fight read the target
    /// guid from here.
    /// </summary>
    private FriendData mCurShowFrd;
    #endregion UI

    /// <summary>
    /// Start runs once for the component's lifetime, not on each open, so these handlers keep
    /// firing while the panel is hidden; that is why the push handlers check activeSelf and
    /// showType.
    /// </summary>
    private void Start() {
        //===========================================================================
        //  Register.
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ButtonFriendAll.gameObject, OnButtonFriendAllClick);//我的好友
        EventTriggerManager.SetClickHandler(ButtonFriendRequest.gameObject, OnBtnFrdReqClick);//好友请求
        EventTriggerManager.SetClickHandler(ButtonFriendAdd.gameObject, OnBtnFrdAddClick);//添加好友

        EventTriggerManager.SetClickHandler(ButtonFriendOneKeySupplyEnergy.gameObject, OnButtonOneKeyGiveEnergyClick);//一键赠送体力
        EventTriggerManager.SetClickHandler(ButtonDeleteFriend.gameObject, OnBtnDeleteFriendClick);//删除好友
        EventTriggerManager.SetClickHandler(ButtonFightFriend.gameObject, OnBtnFightFriendClick);//好友切磋

        // A click on the panel's own background closes the row popup.
        EventTriggerManager.SetClickHandler(gameObject, OnEmptyPlaceClick);//点击空白处取消显示

        // Pointer-up anywhere on the grid, such as at the end of a drag, also closes the popup.
        EventTriggerManager.SetUpHandler(FrdContainerGrid.gameObject, OnEmptyPlaceClick);//滑动取消取消显示

        // Net handlers receive an EventArgsNetPackage and read the protobuf body with
        // GetProtoData.
        NetMsgQueue.AddHandler(22104, OnGivePowerRespongse);//赠送体力

        NetMsgQueue.AddHandler(22103, OnFriendDeleteRespongse);//删除好友

        NetMsgQueue.AddHandler(22107, OnGetMayKnowResponse);//获取可能认真的人

        // Messenger pushes carry the other player's guid as a ulong.
        Messenger.AddListener<ulong>("FRIEND_DEAL_REQ_PUSH_COME", OnFriendDealMyReqCome);//同意请求
        Messenger.AddListener<ulong>("FRIEND_DELETE_ME_PUSH_COME", OnFriendDeleteMeCome);//被删除
        Messenger.AddListener<ulong>("FRIEND_SEND_POWER_PUSH_COME", OnFriendSendPowerCome);//推送赠送体力

        //===========================================================================
        //  搜索界面
        EventTriggerManager.SetClickHandler(ButtonFriendSearch.gameObject, OnBtnFrdSearchClick);//搜索按钮
        NetMsgQueue.AddHandler(20005, OnSearchResultCome);//ID搜索结果接受

        //===========================================================================
        //  好友请求协议
        //被我同意
        Messenger.AddListener<ulong>("FRIEND_REQ_ADD_PUSH_COME", OnFriendReaAddCome);//被请求
        Messenger.AddListener<ulong>("FRIEND_I_AGREE_OTHER", OnIAgreeOther);//我同意或拒绝
        Messenger.AddListener<ulong>("FRIEND_I_DISAGREE_OTHER", OnIDisAgreeOther);//我同意或拒绝

        Messenger.AddListener<ulong>("FRIEND_I_ADD_OTHER_BY_SEARCH", OnIAddBySearch);//搜索页面添加

        Messenger.AddListener<ulong>("FRIEND_I_ADD_OTHER_BY_MAYKNOW", OnIAddByMayKnow);//搜索页面添加

        EventTriggerManager.SetClickHandler(btnInvite, OnInviteHandler);//邀请好友

        Messenger.AddListener("RED_POINT_FRD_REQ_CHANGE", OnFrdReqRedPointChange);
    }

    /// <summary>
    /// Recomputes both red dots from FriendsManager: the request dot when any request is pending,
    /// the friends dot when any friend has an unread chat.
    /// </summary>
    void OnFrdReqRedPointChange() {
        ImageReqRedPoint.gameObject.SetActive(FriendsManager.GetInstance().GetRequestFrdDic().Count > 0);
        ImageFriendAllPoint.gameObject.SetActive(FriendsManager.GetInstance().IfAnyFriendHaveNewChatNotRead());
    }

    private void OnDestroy() {
        //===========================================================================
        //  Remove
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonFriendAll.gameObject, null);//我的好友
        EventTriggerManager.SetClickHandler(ButtonFriendRequest.gameObject, null);//好友请求
        EventTriggerManager.SetClickHandler(ButtonFriendAdd.gameObject, null);//好友搜索

        EventTriggerManager.SetClickHandler(ButtonFriendOneKeySupplyEnergy.gameObject, null);//一键赠送体力
        EventTriggerManager.SetClickHandler(ButtonDeleteFriend.gameObject, null);//删除好友
        EventTriggerManager.SetClickHandler(ButtonFightFriend.gameObject, null);//好友切磋
        EventTriggerManager.SetClickHandler(btnInvite, null);//好友分享

        NetMsgQueue.RemoveHandler(22104, OnGivePowerRespongse);//赠送体力
        NetMsgQueue.RemoveHandler(22103, OnFriendDeleteRespongse);//删除好友
        NetMsgQueue.RemoveHandler(22107, OnGetMayKnowResponse);//获取可能认真的人
        Messenger.RemoveListener<ulong>("FRIEND_DEAL_REQ_PUSH_COME", OnFriendDealMyReqCome);//同意请求
        Messenger.RemoveListener<ulong>("FRIEND_DELETE_ME_PUSH_COME", OnFriendDeleteMeCome);//被删除
        Messenger.RemoveListener<ulong>("FRIEND_SEND_POWER_PUSH_COME", OnFriendSendPowerCome);//推送赠送体力

        //===========================================================================
        //  搜索界面
        EventTriggerManager.SetClickHandler(ButtonFriendSearch.gameObject, null);//搜索按钮
        NetMsgQueue.RemoveHandler(20005, OnSearchResultCome);//ID搜索结果接受

        //===========================================================================
        //  好友请求协议
        //被我同意
        Messenger.RemoveListener<ulong>("FRIEND_REQ_ADD_PUSH_COME", OnFriendReaAddCome);//被请求
        Messenger.RemoveListener<ulong>("FRIEND_I_AGREE_OTHER", OnIAgreeOther);//我同意或拒绝
        Messenger.RemoveListener<ulong>("FRIEND_I_DISAGREE_OTHER", OnIDisAgreeOther);//我同意或拒绝
        Messenger.RemoveListener<ulong>("FRIEND_I_ADD_OTHER_BY_SEARCH", OnIAddBySearch);//搜索页面添加
        Messenger.RemoveListener<ulong>("FRIEND_I_ADD_OTHER_BY_MAYKNOW", OnIAddByMayKnow);//搜索页面添加

        Messenger.RemoveListener("RED_POINT_FRD_REQ_CHANGE", OnFrdReqRedPointChange);
    }

    /// <summary>
    /// Each open lands on the friends tab and asks the server for suggestions. The reply only
    /// refills the cached dictionary; it is drawn once the add tab is opened.
    /// </summary>
    protected override void OnOpenPanel() {
        OnButtonFriendAllClick();
        SendGetMayKnowToServer();
        ImageReqRedPoint.gameObject.SetActive(FriendsManager.GetInstance().GetRequestFrdDic().Count > 0);

        ImageFriendAllPoint.gameObject.SetActive(FriendsManager.GetInstance().IfAnyFriendHaveNewChatNotRead());

        // Invoke calls the method by its string name, so renaming OnTaskGuideCheck would silently
        // stop the guide check.
        Invoke("OnTaskGuideCheck", 0.1f);
    }

    void OnTaskGuideCheck() {
        Messenger.Broadcast<TaskGuideType,Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Add_Friend, ButtonFriendAdd.transform);
    }

    /// <summary>
    /// Setting showType to -1 before anything else makes the push handlers ignore events while
    /// closed. The broadcast also reaches this panel's own OnFrdReqRedPointChange listener.
    /// </summary>
    protected override void OnClosePanel() {
        showType = -1;
        OnEmptyPlaceClick();
        Messenger.Broadcast("RED_POINT_FRD_REQ_CHANGE");
    }

    /// <summary>
    /// Row key used to look up the share texts in shareTable.
    /// </summary>
    public int InviteID = 100005;
    /// <summary>
    /// Only when the platform type string is "100" are the link, title, content and url read from
    /// the share table; on every other platform an alert with UI string 11115 is shown instead.
    /// </summary>
    void OnInviteHandler(GameObject go, PointerEventData eventData) {
        var platformType = PlayerManager.GetInstance().CurPlatfromType;
        if (platformType == "100") {
            TableInfo table = TableDataManager.GetInstance().shareTable;
            string link = table.GetString(InviteID, "link1");

            string textTitle = table.GetString(InviteID, "title");

            string textContent = table.GetString(InviteID, "content");

            string textUrl = table.GetString(InviteID, "url");

        } else {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(11115), MessageAlertType.CENTRE);
        }
    }

    //===========================================================================
    //  基础界面实现
    //  1.我的好友界面实现
    private void OnButtonFriendAllClick(GameObject go = null, PointerEventData eventData = null) {
        FrdBaseContainer.gameObject.SetActive(true);
        RequsetContainer.gameObject.SetActive(false);
        FrdAddContainer.gameObject.SetActive(false);

        showType = 0;

        InitFriendsData();

        OnEmptyPlaceClick();
    }

    private void OnBtnFrdReqClick(GameObject go = null, PointerEventData eventData = null) {
        FrdBaseContainer.gameObject.SetActive(false);
        RequsetContainer.gameObject.SetActive(true);
        FrdAddContainer.gameObject.SetActive(false);

        showType = 1;

        InitReqFrds();

        OnEmptyPlaceClick();
    }

    private void OnBtnFrdAddClick(GameObject go = null, PointerEventData eventData = null) {
        FrdBaseContainer.gameObject.SetActive(false);
        RequsetContainer.gameObject.SetActive(false);
        FrdAddContainer.gameObject.SetActive(true);

        showType = 2;

        InitAddFrds();

        OnEmptyPlaceClick();
    }

    /// <summary>
    /// The header shows counts as current/limit; for example 3 friends with a limit of 50 gives
    /// "3/50". Only friend rows get the chat callback; the other lists pass just the item click.
    /// </summary>
    private void InitFriendsData() {
        var tempFrdDic = FriendsManager.GetInstance().GetFriendsDic();

        TextFriendNum.text = string.Format("{0}/{1}", tempFrdDic.Count, FriendsManager.GetInstance().friendNumLimit);
        TextTodayGetEnergyPerAll.text = string.Format("{0}/{1}", FriendsManager.GetInstance().HaveGiveMePowerNum, FriendsManager.GetInstance().GiveMePowerLimit);

        CleanContainer();

        if (tempFrdDic.Count > 0) {
            HaveFrdContainer.gameObject.SetActive(true);
            NoneFrdBg.gameObject.SetActive(false);
            // The prefab is loaded once per rebuild and instantiated once per dictionary entry.
            var tInstantiateObj = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
            foreach (var item in tempFrdDic) {
                GameObject obj = GameObject.Instantiate(tInstantiateObj);
                // SetParent keeps the world transform by default, so scale and local position are
                // reset right after to fit the grid.
                obj.transform.SetParent(FrdContainerGrid);

                obj.GetComponent<FriendListItem>().InitFriendData(item.Value, OnItemClick, OnItemStartChatClick);

                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
            }
        } else {
            HaveFrdContainer.gameObject.SetActive(false);
            NoneFrdBg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same flow as InitFriendsData, but reads the request dictionary and toggles the request
    /// containers instead.
    /// </summary>
    private void InitReqFrds() {
        var tempFrdDic = FriendsManager.GetInstance().GetRequestFrdDic();

        CleanContainer();

        if (tempFrdDic.Count > 0) {
            HaveRequestContainer.gameObject.SetActive(true);
            NoneRequestBg.gameObject.SetActive(false);
            var tInstantiateObj = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
            foreach (var item in tempFrdDic) {
                var obj = GameObject.Instantiate(tInstantiateObj);
                obj.transform.SetParent(FrdContainerGrid);
                obj.GetComponent<FriendListItem>().InitFriendData(item.Value, OnItemClick);

                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
            }
        } else {
            HaveRequestContainer.gameObject.SetActive(false);
            NoneRequestBg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// DestroyImmediate removes rows at once, so rows added in the same frame and later
    /// GetComponentsInChildren lookups never see the old ones.
    /// </summary>
    private void CleanContainer() {
        var tempFrds = FrdContainerGrid.GetComponentsInChildren<FriendListItem>();
        foreach (var item in tempFrds) {
            GameObject.DestroyImmediate(item.gameObject);
        }
    }

    //===========================================================================
    //  3.首页添加朋友
    public GameObject FrdAddContainer;
    /// <summary>
    /// Only OnBtnFrdAddClick calls this, and it sets showType to 2 first, so from there the
    /// suggestions are drawn.
    /// </summary>
    private void InitAddFrds() {
        if (showType == 2) {
            InitMayKnows();
        }
        if (showType == 3) {
            InitSearchResult();
        }
    }

    public InputField InputFieldFriendName;
    public Button ButtonFriendSearch;
    #region 大家可能认识的人
    /// <summary>
    /// Draws mMayKnowFrdDic as filled by OnGetMayKnowResponse; unlike the friend and request tabs,
    /// no empty-state background is toggled.
    /// </summary>
    private void InitMayKnows() {
        var tempFrdDic = FriendsManager.GetInstance().mMayKnowFrdDic;

        CleanContainer();

        if (tempFrdDic.Count >= 0) {
            var tInstantiateObj = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
            foreach (var item in tempFrdDic) {
                var obj = GameObject.Instantiate(tInstantiateObj);
                obj.transform.SetParent(FrdContainerGrid);
                obj.GetComponent<FriendListItem>().InitFriendData(item.Value, OnItemClick);

                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Sends only the player's own guid with id 12107; the reply arrives through the 22107 handler
    /// registered in Start.
    /// </summary>
    private void SendGetMayKnowToServer() {
        msg_c2g_friend_maybe proto = new msg_c2g_friend_maybe();
        proto.guid = PlayerManager.GetInstance().Guid;
        NetController.Send<msg_c2g_friend_maybe>(12107, proto);
    }

    /// <summary>
    /// The cache is cleared before the result is checked, so a non-zero result leaves no
    /// suggestions. isMayKnowDataNew is set either way. The ContainsKey guard keeps the first entry
    /// for a repeated guid. Nothing is redrawn here.
    /// </summary>
    private void OnGetMayKnowResponse(object sender, System.EventArgs pk) {
        msg_g2c_friend_maybe message = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_maybe>();

        var tempMayKnowFrd = FriendsManager.GetInstance().mMayKnowFrdDic;

        FriendsManager.GetInstance().isMayKnowDataNew = true;

        tempMayKnowFrd.Clear();

        if (message.result == 0) {
            foreach (var item in message.user_info) {
                FriendData tFriendData = new FriendData();
                tFriendData.guid = item.guid;
                tFriendData.State = FriendState.MayKnow;
                tFriendData.name = item.name;
                // Server level, photo id and cup count are cast to int for FriendData.
                tFriendData.level = (int)item.level;
                tFriendData.headID = (int)item.photo_id;
                tFriendData.unionID = item.partyid;
                tFriendData.unionName = item.partyname;
                tFriendData.honorNum = (int)item.cupnum;
                tFriendData.unionFlagID = item.party_photo;
                tFriendData.ifGiveMePower = false;
                tFriendData.ifIGivePower = false;

                if (!tempMayKnowFrd.ContainsKey(tFriendData.guid))
                    tempMayKnowFrd.Add(tFriendData.guid, tFriendData);
            }
        }
    }

    /// <summary>
    /// Does the same as OnEmptyPlaceClick: hides the popup and forgets the selected row.
    /// </summary>
    public void Func1() {
        MoreContainer.gameObject.SetActive(false);
        mCurShowFrd = null;
    }

    /// <summary>
    /// Shows the popup at local height yH, keeping its current x and z.
    /// </summary>
    private void SetMoreContainer(float yH) {
        MoreContainer.SetActive(true);
        var pos = MoreContainer.transform.localPosition;
        pos.y = yH;
        MoreContainer.transform.localPosition = pos;
    }

    /// <summary>
    /// Helper object moved onto the clicked row's world position, so Delay01 can read that spot as
    /// a local y to place the popup.
    /// </summary>
    public GameObject testGo;

    /// <summary>
    /// The selection is stored right away and the popup opens 0.05 seconds later. If anything
    /// clears mCurShowFrd within that delay, Delay01 shows nothing.
    /// </summary>
    private void OnItemClick(GameObject go, FriendData tempFrd) {
        testGo.transform.position = go.transform.position;

        Invoke("Delay01", 0.05f);

        mCurShowFrd = tempFrd;
    }

    /// <summary>
    /// The delete button appears only for rows in the Friend state; for MayKnow rows the popup
    /// background height is set to 80. The popup's y is copied from testGo, its x is kept.
    /// </summary>
    private void Delay01() {
        if (mCurShowFrd == null) {
            return;
        }

        MoreContainer.gameObject.SetActive(true);

        ButtonDeleteFriend.gameObject.SetActive(mCurShowFrd.State == FriendState.Friend);

        if (mCurShowFrd.State == FriendState.MayKnow) {
            ImageMoreBg.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 80);
        }

        var pos = MoreContainer.transform.localPosition;
        pos.y = testGo.transform.localPosition.y;
        MoreContainer.transform.localPosition = pos;
    }

    #endregion 可能认识的人

    #region 搜索结果
    /// <summary>
    /// Draws mSearchResult, which OnSearchResultCome replaces on each successful search.
    /// </summary>
    private void InitSearchResult() {
        CleanContainer();

        var tempFrdDic = FriendsManager.GetInstance().mSearchResult;

        if (tempFrdDic.Count >= 0) {
            var tInstantiateObj = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
            foreach (var item in tempFrdDic) {
                var obj = GameObject.Instantiate(tInstantiateObj);
                obj.transform.SetParent(FrdContainerGrid);
                obj.GetComponent<FriendListItem>().InitFriendData(item.Value, OnItemClick);

                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
            }
        }
    }
    #endregion 搜索结果

    /// <summary>
    /// Called by every tab switch and every action, so the popup never outlives the list or action
    /// it belonged to.
    /// </summary>
    private void OnEmptyPlaceClick(GameObject go = null, PointerEventData eventData = null) {
        MoreContainer.gameObject.SetActive(false);
        mCurShowFrd = null;
    }

    //=========================================================================
    //  好友切磋
    public Button ButtonFightFriend;
    /// <summary>
    /// Opens the squad screen with FriendBattle as its callback, so the target is read only when
    /// that callback runs.
    /// </summary>
    private void OnBtnFightFriendClick(GameObject go, PointerEventData eventData) {
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.FRIEND_BATTLE, FriendBattle, null);
    }

    /// <summary>
    /// If the selection was cleared by the time the squad screen calls back, no request is sent.
    /// </summary>
    private void FriendBattle() {
        if (mCurShowFrd == null) {
            return;
        }

        msg_c2g_friend_fight_play proto = new msg_c2g_friend_fight_play();
        proto.guid = PlayerManager.GetInstance().Guid;
        proto.tar_guid = mCurShowFrd.guid;
        NetController.Send<msg_c2g_friend_fight_play>(12108, proto);
        LockCanvasManager.GetInstance().LockScreen();
    }

    //================================================================
    //  删除好友
    public Image ImageMoreBg;
    public Button ButtonDeleteFriend;
    /// <summary>
    /// Sends the selected friend's guid with id 12103 and locks the screen until
    /// OnFriendDeleteRespongse unlocks it; the popup is closed as soon as the request is sent.
    /// </summary>
    private void OnBtnDeleteFriendClick(GameObject go, PointerEventData eventData) {
        msg_c2g_friend_delete proto = new msg_c2g_friend_delete();
        proto.guid = PlayerManager.GetInstance().Guid;
        proto.tar_guid = mCurShowFrd.guid;
        NetController.Send<msg_c2g_friend_delete>(12103, proto);
        LockCanvasManager.GetInstance().LockScreen();

        OnEmptyPlaceClick();
    }

    /// <summary>
    /// The screen is unlocked before the result is read, so any reply ends the lock. On success the
    /// friend is removed from FriendsManager before DeleteAItem, so its count check and any rebuild
    /// already reflect the deletion. The server time is synced for every result.
    /// </summary>
    private void OnFriendDeleteRespongse(object sender, System.EventArgs pk) {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_friend_delete message = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_delete>();

        if (message.result == 0) {
            var tempFrd = message.tar_guid;

            FriendsManager.GetInstance().DeleteFriend(tempFrd);

            DeleteAItem(tempFrd, 0);

        }

        ServerTimer.GetInstance().UpdateTime(message.server_timestampms);
    }
    #region 聊天
    /// <summary>
    /// Hands the row's FriendData to the chat panel and closes the popup.
    /// </summary>
    private void OnItemStartChatClick(GameObject go, FriendData tempFrd) {
        DialogData dData = new DialogData();
        dData.Data = new object[] { tempFrd };
        mFriendChatsPanel.OpenPanel(dData);

        OnEmptyPlaceClick();
    }
    #endregion 聊天

    #region 赠送体力
    /// <summary>
    /// The first loop decides whether any friend still lacks a gift from me. If none does,
    /// including when there are no friends at all, nothing is sent. Otherwise every such guid is
    /// collected; for example, flags true, false, false send two guids.
    /// </summary>
    private void OnButtonOneKeyGiveEnergyClick(GameObject go, PointerEventData eventData) {
        bool tb = true;
        foreach (var item in FriendsManager.GetInstance().GetFriendsDic()) {
            if (item.Value.ifIGivePower == false) {
                tb = false;
            }
        }

        if (tb == true) {
            return;
        }

        msg_c2g_friend_send_power proto = new msg_c2g_friend_send_power();
        proto.guid = PlayerManager.GetInstance().Guid;

        foreach (var item in FriendsManager.GetInstance().GetFriendsDic()) {
            if (item.Value.ifIGivePower == false) {
                proto.tar_guid.Add(item.Value.guid);
            }
        }

        NetController.Send<msg_c2g_friend_send_power>(12104, proto);
        LockCanvasManager.GetInstance().LockScreen();

        OnEmptyPlaceClick();
    }

    /// <summary>
    /// Only unlocks the screen and syncs the server time; per-friend flags and counters are not
    /// touched here.
    /// </summary>
    private void OnGivePowerRespongse(object sender, System.EventArgs pk) {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_friend_send_power message = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_friend_send_power>();

        ServerTimer.GetInstance().UpdateTime(message.server_timestampms);
    }

    //别人赠送给我的体力推送
    private void OnFriendSendPowerCome(ulong arg1) {
        // Ignores the sender's guid and redraws today's received-energy counter from
        // FriendsManager.
        TextTodayGetEnergyPerAll.text = string.Format("{0}/{1}", FriendsManager.GetInstance().HaveGiveMePowerNum, FriendsManager.GetInstance().GiveMePowerLimit);
    }
    #endregion 赠送体力

    #region 好友请求
    /// <summary>
    /// 别人同意了
    /// </summary>
    /// <param name="arg1"></param>
    private void OnFriendDealMyReqCome(ulong arg1) {
        // When my request is accepted, the player gains a row on the friends tab or loses one on
        // the requests tab, depending on which tab is visible.
        if (this.gameObject.activeSelf && showType == 0) {
            AddAItem(arg1, 0);
        }

        if (this.gameObject.activeSelf && showType == 1) {
            DeleteAItem(arg1, 1);
        }
    }

    /// <summary>
    /// 被别人删除
    /// </summary>
    /// <param name="arg1"></param>
    private void OnFriendDeleteMeCome(ulong arg1) {
        // Closes the popup if it belonged to the player who removed me, so delete and fight cannot
        // target them afterwards.
        if (mCurShowFrd != null && mCurShowFrd.guid == arg1) {
            MoreContainer.gameObject.SetActive(false);
            mCurShowFrd = null;
        }

        if (this.gameObject.activeSelf && showType == 0) {
            DeleteAItem(arg1, 0);
        }
    }

    #endregion 好友请求

    #region 搜索界面

    /// <summary>
    /// Empty input is ignored. Input containing '#' is converted to a guid by UIHellper.GetLongGuid
    /// and sent with id 10005; if the conversion throws, the method returns without sending or
    /// locking. Any other input is sent as a name with id 10006. Both paths lock the screen until
    /// OnSearchResultCome.
    /// </summary>
    private void OnBtnFrdSearchClick(GameObject go, PointerEventData eventData) {
        if (InputFieldFriendName.text == string.Empty) {
            return;
        }

        var str = InputFieldFriendName.text;
        if (InputFieldFriendName.text.Contains("#")) {
            msg_c2g_load_other_info_by_guid proto = new msg_c2g_load_other_info_by_guid();
            proto.guid = PlayerManager.GetInstance().Guid;
            ulong tGuid = 0;
            try {
                tGuid = (ulong)UIHellper.GetLongGuid(InputFieldFriendName.text);
            } catch (Exception) {
                return;
            }
            proto.tar_guid = tGuid;
            NetController.Send<msg_c2g_load_other_info_by_guid>(10005, proto);
            LockCanvasManager.GetInstance().LockScreen();
        }
        else {
            msg_c2g_load_other_info_by_name proto = new msg_c2g_load_other_info_by_name();
            proto.guid = PlayerManager.GetInstance().Guid;
            proto.name = str;
            NetController.Send<msg_c2g_load_other_info_by_name>(10006, proto);
            LockCanvasManager.GetInstance().LockScreen();
        }
    }

    /// <summary>
    /// On success, showType becomes 3, mSearchResult is replaced by the returned players and
    /// redrawn. On failure both the list and showType stay unchanged. The lock ends and the time
    /// syncs either way.
    /// </summary>
    private void OnSearchResultCome(object sender, System.EventArgs pk) {
        LockCanvasManager.GetInstance().UnlockScreen();
        var tempSerachDic = FriendsManager.GetInstance().mSearchResult;

        msg_g2c_load_other_info message = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_load_other_info>();
        if (message.result == 0) {
            showType = 3;
            tempSerachDic.Clear();
            foreach (var item in message.user_data) {
                FriendData tFriendData = new FriendData();
                tFriendData.guid = item.guid;
                tFriendData.State = FriendState.SearchResult;
                tFriendData.name = item.name;
                tFriendData.level = (int)item.level;
                tFriendData.headID = (int)item.photo_id;
                tFriendData.unionID = item.partyid;
                tFriendData.unionName = item.partyname;
                tFriendData.honorNum = (int)item.cupnum;
                tFriendData.unionFlagID = item.party_photo;
                tFriendData.ifGiveMePower = false;
                tFriendData.ifIGivePower = false;

                tempSerachDic.Add(tFriendData.guid, tFriendData);
            }

            InitSearchResult();
        }
        ServerTimer.GetInstance().UpdateTime(message.server_timestamps);
    }

    #endregion 搜索界面


    #region 好友请求
    /// <summary>
    /// The request tab's container, empty background and list holder; InitReqFrds shows exactly one
    /// of NoneRequestBg and HaveRequestContainer.
    /// </summary>
    public GameObject RequsetContainer;
    public GameObject NoneRequestBg;
    public GameObject HaveRequestContainer;

    /// <summary>
    /// A new incoming request adds a row only while the requests tab is visible.
    /// </summary>
    private void OnFriendReaAddCome(ulong arg1) {
        if (this.gameObject.activeSelf && showType == 1)
            AddAItem(arg1, 1);
    }

    /// <summary>
    /// Accepting or refusing removes the row and refreshes the request red dot from the updated
    /// dictionary.
    /// </summary>
    private void OnIAgreeOther(ulong arg1) {
        if (this.gameObject.activeSelf && showType == 1) {
            DeleteAItem(arg1, showType);
            ImageReqRedPoint.gameObject.SetActive(FriendsManager.GetInstance().GetRequestFrdDic().Count > 0);
        }
    }

    private void OnIDisAgreeOther(ulong arg1) {
        if (this.gameObject.activeSelf && showType == 1) {
            DeleteAItem(arg1, showType);
            ImageReqRedPoint.gameObject.SetActive(FriendsManager.GetInstance().GetRequestFrdDic().Count > 0);
        }
    }

    /// <summary>
    /// After adding a player found by search, the row leaves the search results tab.
    /// </summary>
    private void OnIAddBySearch(ulong arg1) {
        if (this.gameObject.activeSelf && showType == 3) {
            DeleteAItem(arg1, showType);
        }
    }

    /// <summary>
    /// After adding a suggested player, the row leaves the suggestions tab.
    /// </summary>
    private void OnIAddByMayKnow(ulong arg1) {
        if (this.gameObject.activeSelf && showType == 2) {
            DeleteAItem(arg1, showType);
        }
    }
    #endregion 好友请求

    #region Item操作

    /// <summary>
    /// If the tab's dictionary has fewer than 8 entries, the whole tab is rebuilt; otherwise one
    /// row is appended when the guid is in that dictionary. For example, 5 friends cause a full
    /// rebuild, 12 friends append a single row. Cases 2 and 3 under the threshold rerun the search
    /// from the input field's current text.
    /// </summary>
    private void AddAItem(ulong arg1, int mshowType) {
        switch (mshowType) {
            case 0:
                if (FriendsManager.GetInstance().GetFriendsDic().Count < 8) {
                    OnButtonFriendAllClick();
                }
                else {
                    var tempFrdDic = FriendsManager.GetInstance().GetFriendsDic();

                    if (tempFrdDic.ContainsKey(arg1)) {
                        var tInstantiateObj = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
                        var obj = GameObject.Instantiate(tInstantiateObj);
                        obj.transform.SetParent(FrdContainerGrid.transform);

                        obj.GetComponent<FriendListItem>().InitFriendData(FriendsManager.GetInstance().GetFriendsDic()[arg1]);

                        obj.transform.localScale = Vector3.one;
                        obj.transform.localPosition = Vector3.zero;
                    }
                }
                break;
            case 1:
                if (FriendsManager.GetInstance().GetRequestFrdDic().Count < 8) {
                    OnBtnFrdReqClick();
                }
                else {
                    var tempFrdDic = FriendsManager.GetInstance().GetRequestFrdDic();

                    if (tempFrdDic.ContainsKey(arg1)) {
                        var tInstantiateObj = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
                        var obj = GameObject.Instantiate(tInstantiateObj);
                        obj.transform.SetParent(FrdContainerGrid.transform);

                        obj.GetComponent<FriendListItem>().InitFriendData(FriendsManager.GetInstance().GetRequestFrdDic()[arg1]);

                        obj.transform.localScale = Vector3.one;
                        obj.transform.localPosition = Vector3.zero;
                    }
                }
                break;
            case 2:
                if (FriendsManager.GetInstance().mMayKnowFrdDic.Count < 8) {
                    OnBtnFrdSearchClick(null, null);
                }
                else {
                    var tempFrdDic = FriendsManager.GetInstance().mMayKnowFrdDic;

                    if (tempFrdDic.ContainsKey(arg1)) {
                        var tInstantiateObj = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
                        var obj = GameObject.Instantiate(tInstantiateObj);
                        obj.transform.SetParent(FrdContainerGrid.transform);

                        obj.GetComponent<FriendListItem>().InitFriendData(FriendsManager.GetInstance().mMayKnowFrdDic[arg1]);

                        obj.transform.localScale = Vector3.one;
                        obj.transform.localPosition = Vector3.zero;
                    }
                }
                break;
            case 3:
                if (FriendsManager.GetInstance().mSearchResult.Count < 8) {
                    OnBtnFrdSearchClick(null, null);
                }
                else {
                    var tempFrdDic = FriendsManager.GetInstance().mSearchResult;

                    if (tempFrdDic.ContainsKey(arg1)) {
                        var tInstantiateObj = Util.LoadResource<GameObject>("Prefab/Control/FriendListItem");
                        var obj = GameObject.Instantiate(tInstantiateObj);
                        obj.transform.SetParent(FrdContainerGrid.transform);

                        obj.GetComponent<FriendListItem>().InitFriendData(FriendsManager.GetInstance().mSearchResult[arg1]);

                        obj.transform.localScale = Vector3.one;
                        obj.transform.localPosition = Vector3.zero;
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Under 8 entries the tab is redrawn; otherwise every row whose ReturnGuid matches is
    /// destroyed in place. Cases 2 and 3 redraw with InitMayKnows or InitSearchResult directly, so
    /// the visible container and showType stay as they are.
    /// </summary>
    private void DeleteAItem(ulong tarGuid, int mShowtype) {
        switch (mShowtype) {
            case 0:
                if (FriendsManager.GetInstance().GetFriendsDic().Count < 8) {
                    OnButtonFriendAllClick();
                }
                else {
                    var tempFrds = FrdContainerGrid.GetComponentsInChildren<FriendListItem>();
                    for (int i = 0; i < tempFrds.Length; i++) {
                        if (tempFrds[i].ReturnGuid() == tarGuid) {
                            GameObject.DestroyImmediate(tempFrds[i].gameObject);
                        }
                    }
                }
                break;
            case 1:
                if (FriendsManager.GetInstance().GetRequestFrdDic().Count < 8) {
                    OnBtnFrdReqClick();
                }
                else {
                    var tempFrds = FrdContainerGrid.GetComponentsInChildren<FriendListItem>();
                    for (int i = 0; i < tempFrds.Length; i++) {
                        if (tempFrds[i].ReturnGuid() == tarGuid) {
                            GameObject.DestroyImmediate(tempFrds[i].gameObject);
                        }
                    }
                }
                break;
            case 2:
                if (FriendsManager.GetInstance().mMayKnowFrdDic.Count < 8) {
                    InitMayKnows();
                }
                else {
                    var tempFrds = FrdContainerGrid.GetComponentsInChildren<FriendListItem>();
                    for (int i = 0; i < tempFrds.Length; i++) {
                        if (tempFrds[i].ReturnGuid() == tarGuid) {
                            GameObject.DestroyImmediate(tempFrds[i].gameObject);
                        }
                    }
                }
                break;
            case 3:
                if (FriendsManager.GetInstance().GetRequestFrdDic().Count < 8) {
                    InitSearchResult();
                }
                else {
                    var tempFrds = FrdContainerGrid.GetComponentsInChildren<FriendListItem>();
                    for (int i = 0; i < tempFrds.Length; i++) {
                        if (tempFrds[i].ReturnGuid() == tarGuid) {
                            GameObject.DestroyImmediate(tempFrds[i].gameObject);
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

    #endregion Item操作
}
