/*
 * Runs a slide-in chat panel with a world tab and a family tab. InitData slides the background in,
 * loads the cell prefabs and opens the family tab when there are unread family items. InitView
 * switches tabs, and ShowList caches one ListData per tab in mDataDic, rebuilding it when a push
 * or reload asks for an update. Sending locks the screen; the matching server response unlocks it
 * and clears the input on success. Tapping a world item opens MoreContainer, whose three actions
 * use mClickWordData. Closing slides the panel out, then OnClosePanel resets counters, the table
 * and the cache.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using NetProto;
using System.Collections.Generic;
using Common.Tools;
using LitJson;
using DG.Tweening;

public class WorldChatCanvas: UIPanel {

    // 前台最上层 背景
    public GameObject ImageBgFront;

    public Button ButtonPublic;
    public Button ButtonFamily;

    public InputField InputFieldChat;
    public Button ButtonSendChat;

    public GameObject MoreContainer;
    public Button ButtonCheckBase;
    public Button ButtonCheckFamily;
    public Button ButtonAddFriend;

    public Transform ChatGroupsContainer;

    public Transform PrefabPool;

    public enum ChatTab{
        NON = -1,
        WORLD = 0,
        FAMILY = 1
    }

    public Button BtTalk;

    public TableViewController tableViewController;

    public RectTransform transBg;   

    public GameObject goNoJoin;
    
    
    private int mItemNum;
    /// <summary>
    /// Cell prefabs handed to the table. The family one is loaded only if the player is in a family
    /// when the panel opens; otherwise it stays null.
    /// </summary>
    private ChatWorldListItem mChatWorldListItem;
    private FamilyChatItem mFamilyChatItem;
    /// <summary>
    /// Starts as NON so the early return in InitView never skips the first tab; OnClosePanel sets
    /// it back to NON.
    /// </summary>
    private ChatTab mCurTabType =  ChatTab.NON;
    /// <summary>
    /// Set by OnItemClick; cleared after each More action and on every tab switch.
    /// </summary>
    private WordChatData mClickWordData;
    /// <summary>
    /// Created lazily in ShowList; cleared and set to null in OnClosePanel.
    /// </summary>
    private Dictionary<ChatTab,ListData> mDataDic;

    protected override void InitData(DialogData data)
    {
        base.InitData(data);

        InitViewData();
        // OnClosePanel resets this count to 0, so the family tab opens first only until the panel
        // is next closed.
        if (WorldChatsManager.GetInstance().unKnowUnDealAss>0)
        {
            InitView(ChatTab.FAMILY);
            ButtonFamily.GetComponent<UIButtonSignal>().OnSelectThisOne();
        }
        else
        {
            InitView(ChatTab.WORLD);
            ButtonPublic.GetComponent<UIButtonSignal>().OnSelectThisOne();
        }
    }

    private void InitViewData()
    {
        // Starts one panel width to the right and tweens to 0 over 0.3 s. For example, a width of
        // 600 starts at x = 600. DoCloseThis reverses this over 0.2 s.
        transBg.anchoredPosition = new Vector2(transBg.sizeDelta.x,0f);
        transBg.DOAnchorPosX(0f,0.3F);

        this.mChatWorldListItem = Util.LoadResource<ChatWorldListItem>("prefab/Control/ChatWorldListItem");
        if(FamilyManager.GetInstance().GetFamilyData().ifInFamily){
            this.mFamilyChatItem = Util.LoadResource<FamilyChatItem>("prefab/Control/FamilyChatItem");
        }
    }

    protected override void AddEventHandlers()
    {

        // A tap on the panel root or on BtTalk closes the panel through the slide-out.
        EventTriggerManager.SetClickHandler(gameObject, DoCloseThis);

        EventTriggerManager.SetClickHandler(ImageBgFront.gameObject, OnImageBgFrontClick);
        EventTriggerManager.SetClickHandler(ButtonPublic.gameObject, OnButtonPublicClick);
        EventTriggerManager.SetClickHandler(ButtonFamily.gameObject, OnButtonFamilyClick);


        EventTriggerManager.SetClickHandler(ButtonSendChat.gameObject, OnButtonSendChatClick);

        // 发送聊天回调
        NetMsgQueue.AddHandler((int)MessageCode.MSG_G2C_CHAT_WORLD_SEND, OnSendChatResponse);

        // 加载世界聊天信息
        Messenger.AddListener("ChangeWorldChatScrollDirection",OnLoadingChatsResponse);
        

        EventTriggerManager.SetClickHandler(ButtonCheckBase.gameObject, OnBtnCheckBaseClick);
        EventTriggerManager.SetClickHandler(ButtonCheckFamily.gameObject, OnBtnCheckFamilyClick);
        EventTriggerManager.SetClickHandler(ButtonAddFriend.gameObject, OnBtnAddFriendClick);

        NetMsgQueue.AddHandler((int)MessageCode.MSG_G2C_FRIEND_REQ_ADD, OnAddFrdRespongse);

        EventTriggerManager.SetClickHandler(BtTalk.gameObject,DoCloseThis);


        // All three family pushes share OnUpdateFamilyList, which does nothing unless the family
        // tab is showing.
        Messenger.AddListener("FAMILY_CHAT_INFO_PUSH",OnUpdateFamilyList);

        Messenger.AddListener("Coc_ass_trea_sync_push",OnUpdateFamilyList);

        Messenger.AddListener("Coc_ass_build_sync_push",OnUpdateFamilyList);

        NetMsgQueue.AddHandler((int)MessageCode.MSG_G2C_COC_CHAT_SEND,OnCocFamilyChatLoad);

        // This is checked each time handlers are added: the check-family button shows only if the
        // player has building type 60601.
        ButtonCheckFamily.gameObject.SetActive(PlayerData.GetInstance().HasBuildingType(60601));
    }

    /// <summary>
    /// Mirrors AddEventHandlers. The search and check-player handlers are not here because they are
    /// added per request and removed in their own responses.
    /// </summary>
    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);

        EventTriggerManager.SetClickHandler(ImageBgFront.gameObject, null);

        EventTriggerManager.SetClickHandler(ButtonPublic.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonFamily.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSendChat.gameObject, null);

        EventTriggerManager.SetClickHandler(ButtonCheckBase.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonCheckFamily.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonAddFriend.gameObject, null);

        NetMsgQueue.RemoveHandler((int)MessageCode.MSG_G2C_CHAT_WORLD_SEND, OnSendChatResponse);

        Messenger.RemoveListener("ChangeWorldChatScrollDirection",OnLoadingChatsResponse);
       

        NetMsgQueue.RemoveHandler((int)MessageCode.MSG_G2C_FRIEND_REQ_ADD, OnAddFrdRespongse);

        EventTriggerManager.SetClickHandler(BtTalk.gameObject,null);

        Messenger.RemoveListener("FAMILY_CHAT_INFO_PUSH",OnUpdateFamilyList);

        Messenger.RemoveListener("Coc_ass_trea_sync_push",OnUpdateFamilyList);

        Messenger.RemoveListener("Coc_ass_build_sync_push",OnUpdateFamilyList);

        NetMsgQueue.RemoveHandler((int)MessageCode.MSG_G2C_COC_CHAT_SEND,OnCocFamilyChatLoad);
    }

    private void OnFamilyChatLoad(object sender, System.EventArgs pk)
    {
        // Result 0 stores the messages in WorldChatsManager before refreshing, so the rebuilt list
        // reads the new data.
        msg_g2c_coc_chat_load msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_chat_load>();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);

        if (msg.result == 0)
        {
            WorldChatsManager.GetInstance().SetFamilyData(msg.chat_msg_info);

            // update list
            OnUpdateFamilyList();
        }
    }

    private void OnCocFamilyChatLoad(object sender, System.EventArgs pk){
        // The screen is unlocked whatever the result; the input is cleared only on result 0.
        LockCanvasManager.GetInstance().UnlockScreen();

        msg_g2c_coc_chat_send msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_chat_send>();
        ServerTimer.GetInstance().UpdateTime(msg.server_timestampms);

        if(msg.result == 0){
            InputFieldChat.text = string.Empty;
        }
    }

    private void OnUpdateFamilyList()
    {
        if (mCurTabType == ChatTab.FAMILY)
        {
            ShowList(mFamilyChatItem, true);
        }
    }

    private void OnAddFrdRespongse(object sender, System.EventArgs pk)
    {
        // Only unlocks and syncs the server time; the result is not read.
        LockCanvasManager.GetInstance().UnlockScreen();

        EventArgsNetPackage args = (EventArgsNetPackage)pk;
        NetPackage package = args.package;

        msg_g2c_friend_req_add resArg = package.GetProtoData<msg_g2c_friend_req_add>();

        // update time
        ServerTimer.GetInstance().UpdateTime(resArg.server_timestampms);
    }


    void OnItemClick(WordChatData wordChatData, Vector3 posVector3)
    {
        MoreContainer.SetActive(true);
        var vector3 = MoreContainer.transform.position;
        // Keeps the menu's x and z and puts it 120 units below the tapped item. For example, an
        // item at y = 500 puts the menu at y = 380.
        vector3.y = posVector3.y - 120;
        MoreContainer.transform.position = vector3;
        mClickWordData = wordChatData;
    }

    void OnImageBgFrontClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Hides the menu but keeps mClickWordData.
        MoreContainer.SetActive(false);
    }

    void LoadChats()
    {
    }

    void OnLoadingChatsResponse()
    {
        if(mCurTabType == ChatTab.WORLD){
            // Passing true forces ShowList to fetch fresh world data instead of reusing the cached
            // list.
            ShowList(mChatWorldListItem,true);
        }
    }

    void OnButtonFamilyClick(GameObject go, PointerEventData eventData)
    {          
        InitView(ChatTab.FAMILY);
    }

    void OnButtonPublicClick(GameObject go, PointerEventData eventData)
    {

        InitView(ChatTab.WORLD);
    }

    void InitView(ChatTab tab){

        // Reselecting the current tab does nothing, so the cached list is not refetched.
        if(mCurTabType == tab)  return;
        MoreContainer.gameObject.SetActive(false);
        mClickWordData = null;
        mCurTabType = tab;
        switch (tab){
            case ChatTab.WORLD:
                // The input is re-enabled only when the "not joined" view was showing, because
                // only the family branch disables it.
                if(goNoJoin.activeSelf){
                    goNoJoin.SetActive(false);
                    InputFieldChat.enabled = true;
                }
                ShowList(mChatWorldListItem);
                break;
            case ChatTab.FAMILY:
                // The family list is shown even on the "not joined" path, with mFamilyChatItem as
                // the cell prefab.
                if(!FamilyManager.GetInstance().GetFamilyData().ifInFamily || this.mFamilyChatItem == null){
                    goNoJoin.SetActive(true);
                    InputFieldChat.enabled = false;
                    InputFieldChat.text = string.Empty;
                }else{
                    if(goNoJoin.activeSelf){
                        goNoJoin.SetActive(false);
                        InputFieldChat.enabled = true;
                    }
                }
                ShowList(mFamilyChatItem);
                break;
        }
    }

    void ShowList(TableViewCell cell, bool update = false){
        if(this.mDataDic == null){
            this.mDataDic = new Dictionary<ChatTab, ListData>();
        }
        ListData data;
        // On a cache miss or a forced update, data is fetched for the current tab and stored. For
        // example, opening world fetches, a world-to-family-to-world switch reuses the cache, and
        // a push with update true fetches again.
        if(!this.mDataDic.TryGetValue(mCurTabType,out data) || update){
            switch(this.mCurTabType){
                case ChatTab.FAMILY:
                    data = WorldChatsManager.GetInstance().GetFamilyChatData();
                    this.mDataDic[this.mCurTabType] = data;
                    break;
                case ChatTab.WORLD:
                    data = WorldChatsManager.GetInstance().GetWoldChatData(OnItemClick);
                    this.mDataDic[this.mCurTabType] = data;
                    break;
            }
        }
        // Prefab and data are reassigned on every call, even when the cached ListData is reused.
        this.tableViewController.CellPrefab = cell;
        this.tableViewController.Data = data;
    }

    void OnButtonSendChatClick(GameObject go, PointerEventData eventData)
    {
        // Empty or null text returns before the screen is locked, so no request is sent.
        if (string.IsNullOrEmpty(InputFieldChat.text))
        {
            return;
        }
        
        if(mCurTabType == ChatTab.WORLD){
            LockCanvasManager.GetInstance().LockScreen();
            // send chat
            msg_c2g_chat_world_send msg = new msg_c2g_chat_world_send();
            msg.guid = PlayerManager.GetInstance().Guid;
            msg.photo = PlayerManager.GetInstance().PhotoID;
            msg.lv = PlayerManager.GetInstance().GetPlayerLevel();
            msg.name = PlayerManager.GetInstance().Name;
            // Players outside a family send coc_id 0.
            if (FamilyManager.GetInstance().GetFamilyData().ifInFamily)
            {
                msg.coc_id = FamilyManager.GetInstance().GetFamilyData().coc_id;
            }
            else
            {
                msg.coc_id = 0;
            }
            msg.msg = InputFieldChat.text;
            // The lock stays until OnSendChatResponse unlocks it.
            NetController.Send<msg_c2g_chat_world_send>((int)MessageCode.MSG_C2G_CHAT_WORLD_SEND, msg, true);
        }else if(mCurTabType == ChatTab.FAMILY){
            LockCanvasManager.GetInstance().LockScreen();
            msg_c2g_coc_chat_send msg = new msg_c2g_coc_chat_send();
            msg.guid = PlayerManager.GetInstance().Guid;
            msg.msg = InputFieldChat.text;
            // The family send is unlocked by OnCocFamilyChatLoad, which handles
            // MSG_G2C_COC_CHAT_SEND.
            NetController.Send<msg_c2g_coc_chat_send>((int)MessageCode.MSG_C2G_COC_CHAT_SEND,msg,true);
        }
    }

    private void OnSendChatResponse(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();

        EventArgsNetPackage args = (EventArgsNetPackage)pk;
        NetPackage package = args.package;

        msg_g2c_chat_world_send resArg = package.GetProtoData<msg_g2c_chat_world_send>();

        // Only SUCCEED clears the input, so text from a failed send stays for another try.
        if ((HeroActionCode)resArg.result == HeroActionCode.SUCCEED)
        {
            InputFieldChat.text = string.Empty;
        }
    }

    void OnBtnAddFriendClick(GameObject go, PointerEventData eventData)
    {
        MoreContainer.gameObject.SetActive(false);

        // The target is the guid of the last tapped item; mClickWordData is cleared once the
        // request is sent.
        msg_c2g_friend_req_add request = new msg_c2g_friend_req_add();
        request.guid = PlayerManager.GetInstance().Guid;
        request.tar_guid = mClickWordData.guid;
        NetController.Send<msg_c2g_friend_req_add>((int)MessageCode.MSG_C2G_FRIEND_REQ_ADD, request, true);

        LockCanvasManager.GetInstance().LockScreen();
        mClickWordData = null;
    }

    private void OnBtnCheckFamilyClick(GameObject go, PointerEventData eventData){
        // familyID 0 takes the alert path with UI string 217504 instead of a search.
        if(this.mClickWordData.familyID != 0){
            VistFamily(this.mClickWordData.familyID);
        }else{
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217504),MessageAlertType.CENTRE);
        }
        MoreContainer.gameObject.SetActive(false);
        mClickWordData = null;
    }

    private void VistFamily(uint pCocId)
    {
        LockCanvasManager.GetInstance().LockScreen();

        NetProto.msg_c2g_coc_search_by_id request = new NetProto.msg_c2g_coc_search_by_id();
        request.guid = PlayerManager.GetInstance().Guid;
        request.coc_id = pCocId;

        // The handler is added per request and removed in OnThisItemClickResponse, so it is live
        // for one round trip only.
        NetMsgQueue.AddHandler((int)MessageCode.MSG_G2C_COC_SEARCH_BY_ID, OnThisItemClickResponse);

        NetController.Send<msg_c2g_coc_search_by_id>((int)MessageCode.MSG_C2G_COC_SEARCH_BY_ID, request, true);
    }

    void OnThisItemClickResponse(object sender, System.EventArgs pk)
    {
        NetMsgQueue.RemoveHandler((int)MessageCode.MSG_G2C_COC_SEARCH_BY_ID, OnThisItemClickResponse);

        LockCanvasManager.GetInstance().UnlockScreen();        

        var msg = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_coc_search_by_id>();

        // result判断
        if (msg.result == 0)
        {
            FamilyData data = new FamilyData();
            // The data is built from the search result, handed to the newly opened family panel,
            // and then this chat panel closes.
            data.Init(msg.base_info);

            MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.FamilyCanvas);
            FamilyCanvas.SetShowFamily(eFamilyShow.BaseInfo,data);
            Messenger.Broadcast("UpdateFmlBasePanel");
            ClosePanel(null,null);
        }
    }

    void OnBtnCheckBaseClick(GameObject go, PointerEventData eventData)
    {
        // lock -> search -> unlock -> close chat
        LockCanvasManager.GetInstance().LockScreen();

        // The handler is registered before sending so the response cannot arrive unhandled; it is
        // removed in OnRankCheckPlayerResponse.
        NetMsgQueue.AddHandler((int)MessageCode.MSG_G2C_CHECK_OTHER_BY_GUID, OnRankCheckPlayerResponse);

        msg_c2g_check_other_by_guid request = new msg_c2g_check_other_by_guid();
        request.guid = PlayerManager.GetInstance().Guid;
        request.check_guid = mClickWordData.guid;

        NetController.Send<msg_c2g_check_other_by_guid>((int)MessageCode.MSG_C2G_CHECK_OTHER_BY_GUID, request, true);

        MoreContainer.gameObject.SetActive(false);
        mClickWordData = null;
    }

    void OnRankCheckPlayerResponse(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();

        // remove handler
        NetMsgQueue.RemoveHandler((int)MessageCode.MSG_G2C_CHECK_OTHER_BY_GUID, OnRankCheckPlayerResponse);

        EventArgsNetPackage args = (EventArgsNetPackage)pk;
        NetPackage package = args.package;

        msg_g2c_check_other_by_guid resArg = package.GetProtoData<msg_g2c_check_other_by_guid>();

        // 解析消息

        if ((HeroActionCode)resArg.result == HeroActionCode.SUCCEED)
        {
            // 设置条件
            MapDataManager.GetInstance().SetEnterMapInfo(0, 0, EnterMapModle.DETECT_FROM_RANK, 0);

			// The player info is deep-copied before it is stored, while the building info is
			// passed as it is.
			MapDataManager.GetInstance().SetRankingCheckPlayerBaseInfo(Util.DeepCopy(resArg.check_player));
			MapDataManager.GetInstance().SetTargetPlayerBuildingInfoForRanking(resArg.check_player_build);


            // update time
            ServerTimer.GetInstance().UpdateTime(resArg.server_timestamps);

            // close chat canvas
            this.ClosePanel(null, null);

            // Enemy battle status is recorded after the LoadScene call, using the same response.
            GSceneManager.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());

            // record data
            MapDataManager.GetInstance().SetEnemyBattlesStatus(resArg);
        }
        else
        {
            // update time
            ServerTimer.GetInstance().UpdateTime(resArg.server_timestamps);
        }
    }

    void DoCloseThis(GameObject go, PointerEventData eventData)
    {
        // ClosePanel runs from the tween's OnComplete, so the panel closes only after the 0.2 s
        // slide-out ends.
        transBg.DOAnchorPosX(transBg.sizeDelta.x,0.2f).OnComplete(()=>{
            this.ClosePanel(null,null);
        });
    }

    protected override void OnClosePanel()
    {
        // Zeroing the count makes the next open start on the world tab, and the broadcast updates
        // the red-point indicator.
        WorldChatsManager.GetInstance().unKnowUnDealAss = 0;
        Messenger.Broadcast("RED_POINT_WORLD_CHAT_CHANGE");
        this.tableViewController.OnDispose();
        // Setting the tab back to NON lets the next InitView load a tab even if it matches the
        // last one.
        this.mCurTabType = ChatTab.NON;
        this.mChatWorldListItem = null;
        this.mFamilyChatItem = null;
        this.mDataDic.Clear();
        this.mDataDic = null;
    }
}
