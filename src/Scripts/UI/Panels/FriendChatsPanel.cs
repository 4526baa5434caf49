/*
 * Shows the chat history with one friend and sends new lines to that friend. InitData binds the
 * FriendData handed to the panel, OnOpenPanel builds one row per stored chat through AddAChat, and
 * OnClosePanel calls SaveAllChatsToLocal, clears the unread flag and destroys the rows. A typed
 * line is stored and shown as Sending before request 12106 goes out, and reply 22106 becomes a
 * FRIEND_SEND_CHAT_RESULT broadcast keyed by the chat ID. Pushed chats and a friend deleting you
 * are acted on only while the panel is active and bound to that same friend.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;
using UnityEngine.EventSystems;
using System;
using NetProto;
using Common.Base;

public class FriendChatsPanel : UIPanel
{

    public Button ButtonClose;

    public RectTransform ChatRootContainer;
    public RectTransform ChatsContainer;

    /// <summary>
    /// Row prefabs for the friend's lines and the player's own lines; AddAChat instantiates them,
    /// so they must be loaded before any row is added.
    /// </summary>
    GameObject mChatFrdListItem;
    GameObject mChatSeltListItem;

    public InputField InputFieldChat;

    public Text TextFrdChatTitle;

    public Button ButtonSendChat;

    /// <summary>
    /// Set by InitData and nulled on close; the push handlers null-check it because they can fire
    /// while no friend is bound.
    /// </summary>
    FriendData mFriendData;

    public Text TextNowSizePerAll;

    public Scrollbar goScrollbar;

    void Start()
    {
        mChatFrdListItem = Util.LoadResource<GameObject>("Prefab/Control/ChatFrdListItem");
        mChatSeltListItem = Util.LoadResource<GameObject>("Prefab/Control/ChatSeltListItem");

        NetMsgQueue.AddHandler(22106, OnSendChatRespongse);
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ButtonSendChat.gameObject, OnSendChatClick);
        EventTriggerManager.SetBeginDragHandler(ChatsContainer.gameObject, OnStartDrag);
        EventTriggerManager.SetEndDragHandler(ChatsContainer.gameObject, OnEndDrag);
        Messenger.AddListener<FrdChatData>("FRIEND_RESEND_CHAT", ResendChat);
        Messenger.AddListener<ulong, FrdChatData>("FRIEND_SEND_CHAT_PUSH_COME", OnSendChatPushCome);
        Messenger.AddListener<ulong>("FRIEND_DELETE_ME_PUSH_COME", OnFriendDeleteMeCome);
    }
#region 
    void OnEndDrag(GameObject go, PointerEventData eventData)
    {
        goScrollbar.gameObject.SetActive(false);
    }
    void OnStartDrag(GameObject go, PointerEventData eventData)
    {
        goScrollbar.gameObject.SetActive(true);
    }
    #endregion
    void OnSendChatPushCome(ulong frdGuid, FrdChatData pChatsData)
    {
        if(gameObject.activeSelf && mFriendData != null && mFriendData.guid == frdGuid)
        {
            AddAChat(pChatsData);
        }
    }
    /// <summary>
    /// Removes every handler that Start added, so no callback reaches this panel after it is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        mChatFrdListItem = null;
        mChatSeltListItem = null;

        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSendChat.gameObject, null);
        Messenger.RemoveListener<FrdChatData>("FRIEND_RESEND_CHAT", ResendChat);
        EventTriggerManager.SetBeginDragHandler(ChatsContainer.gameObject, null);
        EventTriggerManager.SetEndDragHandler(ChatsContainer.gameObject, null);
        NetMsgQueue.RemoveHandler(22106, OnSendChatRespongse);
        Messenger.RemoveListener<ulong, FrdChatData>("FRIEND_SEND_CHAT_PUSH_COME", OnSendChatPushCome);
        Messenger.RemoveListener<ulong>("FRIEND_DELETE_ME_PUSH_COME", OnFriendDeleteMeCome);
    }

    protected override void OnOpenPanel()
    {
        InitChats();
    }
    protected override void OnClosePanel()
    {
        // The order matters. The unread flag is cleared before the guid is broadcast, so a list
        // row handling FRIEND_I_CLOSE_CHATPANEL hides its red point. mFriendData is nulled only
        // after both steps.
        mFriendData.SaveAllChatsToLocal();
        mFriendData.ifHaveNotReadChat = false;
        Messenger.Broadcast<ulong>("FRIEND_I_CLOSE_CHATPANEL", mFriendData.guid);
        mFriendData = null;
        CleanChats();
        InputFieldChat.text = string.Empty;
        Messenger.Broadcast("RED_POINT_FRD_REQ_CHANGE");
    }
    protected override void InitData(DialogData data)
    {
        // Only a one-element DialogData binds a friend. Any other length leaves mFriendData as it
        // was, which is null after a close, and InitChats then dereferences it.
        if (data.Data.Length == 1)
        {
            mFriendData = data.Data[0] as FriendData;
        }
    }
    /// <summary>
    /// 获取聊天记录
    /// </summary>
    void InitChats()
    {
        TextFrdChatTitle.text = string.Format( Common.Base.Lang.GetUIString(217002),mFriendData.name) ;

        List<FrdChatData> mFrdsChat = mFriendData.GetChats();

        mChatFrdListItem = Util.LoadResource<GameObject>("Prefab/Control/ChatFrdListItem");
        mChatSeltListItem = Util.LoadResource<GameObject>("Prefab/Control/ChatSeltListItem");

        foreach (FrdChatData i in mFrdsChat)
        {
            AddAChat(i);
        }
        // Unity lays out newly instantiated rows at the end of the frame, so the pivot is chosen
        // 0.2 s later, once ChatsContainer has its real height.
        Invoke("SetChatsContainerPivot",0.2f);//延迟调用，先展示动态生成的聊天数据。
        
        // The counter is in UTF-8 bytes: "ab" plus one CJK character reads 5, not 3.
        TextNowSizePerAll.text = string.Format("{0}/{1}",Encoding.UTF8.GetByteCount(InputFieldChat.text),FriendsManager.GetInstance().ChatSizeLimit);
    }

    void SetChatsContainerPivot()
    {
        // If every row fits inside ChatRootContainer, a top pivot keeps the rows starting at the
        // top edge. Once they overflow, a bottom pivot pins the bottom edge, so the newest rows
        // stay in view as the list grows.
        float l_height_root = ChatRootContainer.rect.height;
        float l_height_length = ChatsContainer.rect.height;
        if (l_height_root > l_height_length)
        {
            ChatsContainer.pivot = new Vector2(0.5f, 1);
        }
        else
        {
            ChatsContainer.pivot = new Vector2(0.5f, 0);
        }
    }

    /// <summary>
    /// 清除聊天记录
    /// </summary>
    void CleanChats()
    {
        foreach (ChatFrdListItem i in ChatsContainer.GetComponentsInChildren<ChatFrdListItem>())
        {
            DestroyImmediate(i.gameObject);
        }
        foreach (ChatSeltListItem i in ChatsContainer.GetComponentsInChildren<ChatSeltListItem>())
        {
            DestroyImmediate(i.gameObject);
        }
    }

    public void OnInputFieldWritingWords()
    {
        // Runs on every edit: the text is cut to ChatSizeLimit with Util.CutStringByte and the
        // byte counter is refreshed. OnInputFIeldEndWords repeats both steps when editing ends.
        InputFieldChat.text = Util.CutStringByte(InputFieldChat.text, 0,FriendsManager.GetInstance().ChatSizeLimit);
        TextNowSizePerAll.text = string.Format("{0}/{1}", Encoding.UTF8.GetByteCount(InputFieldChat.text),FriendsManager.GetInstance().ChatSizeLimit);
    }

    public void OnInputFIeldEndWords()
    {
        InputFieldChat.text = Util.CutStringByte(InputFieldChat.text, 0, FriendsManager.GetInstance().ChatSizeLimit);
        TextNowSizePerAll.text = string.Format("{0}/{1}", Encoding.UTF8.GetByteCount(InputFieldChat.text), FriendsManager.GetInstance().ChatSizeLimit);
    }
    float timer = 0;
    void OnSendChatClick(GameObject go, PointerEventData eventData)
    {
       // Empty text is never sent, and a send within one real-time second of the previous one is
       // ignored. Because timer starts at 0, nothing can be sent in the first second after
       // startup.
       if(InputFieldChat.text == string.Empty)
        {
            return;
        }
        if(Time.realtimeSinceStartup <timer+1)
        {
            return;
        }
        timer = Time.realtimeSinceStartup;
        FrdChatData mData = new FrdChatData();
        mData.sentence = InputFieldChat.text;
        mData.speekFrom = FrdChatFrom.Self;
        mData.ChatState = FrdChatState.Sending;
        mData.speekTime = ServerTimer.GetInstance().GetServerTime()/1000;
        ulong mGuid= ServerTimer.GetInstance().GetServerTime();
        // The chat ID is the nine digits that follow the first three digits of the millisecond
        // server time: 1234567890123 gives "456789012", which parses to 456789012. Nine digits
        // never exceed uint.MaxValue, so the cast into chat.param keeps the value intact. The time
        // must have at least twelve digits, or Substring throws.
        mGuid = ulong.Parse( mGuid.ToString().Substring(3, 9));
        mData.ID = mGuid;
        mData.ChatState = FrdChatState.Sending;
        // The line is kept, saved and shown as Sending before the request goes out, so it stays
        // visible even if no reply comes.
        mFriendData.AddAChat(mData);
        mFriendData.SaveOneChatToLocal(mData);
        AddAChat(mData);
        msg_c2g_friend_chat chat = new msg_c2g_friend_chat();
        chat.guid = PlayerManager.GetInstance().Guid;
        chat.tar_guid = mFriendData.guid;
        chat.param =(uint) mData.ID;
        chat.chat_msg = InputFieldChat.text;

        NetController.Send(12106, chat);
        InputFieldChat.text = string.Empty;
    }

    void OnSendChatRespongse(object sender,EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        // A result of 0 reports success and any other value reports failure. The server timestamp
        // is applied either way.
        msg_g2c_friend_chat data = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_chat>();
       ulong mChatGuid = 0;
        mChatGuid =  data.param;
        bool ifSucess = true;
        if (data.result == 0)
        {
            ifSucess = true;
        }
        else
        {
            ifSucess = false;
        }

        ServerTimer.GetInstance().UpdateTime(data.server_timestampms);

        Messenger.Broadcast<ulong, bool>("FRIEND_SEND_CHAT_RESULT", mChatGuid, ifSucess);
    }

    /// <summary>
    /// 添加一条聊天
    /// </summary>
    /// <param name="pChat"></param>
    void AddAChat(FrdChatData pChat)
    {
        // Only Friend and Self rows are built, and Friend rows also get the friend's headID. A
        // chat with any other speekFrom adds no row but still reruns the pivot check below.
        if (pChat.speekFrom == FrdChatFrom.Friend)
        {

            GameObject mPfb = GameObject.Instantiate<GameObject>(mChatFrdListItem);
            mPfb.transform.SetParent(ChatsContainer.transform);
            mPfb.transform.localScale = Vector3.one;
            mPfb.transform.localPosition = Vector3.zero;
            mPfb.GetComponent<ChatFrdListItem>().InitChatData(pChat, mFriendData.headID);
        }
        else if (pChat.speekFrom == FrdChatFrom.Self)
        {
            GameObject mPfb = GameObject.Instantiate<GameObject>(mChatSeltListItem);
            mPfb.transform.SetParent(ChatsContainer.transform);
            mPfb.transform.localScale = Vector3.one;
            mPfb.transform.localPosition = Vector3.zero;
            mPfb.GetComponent<ChatSeltListItem>().InitChatData(pChat);
        }

        float l_height_root = ChatRootContainer.rect.height;
        float l_height_length = ChatsContainer.rect.height;
        if (l_height_root > l_height_length)
        {
            ChatsContainer.pivot = new Vector2(0.5f, 1);
        }
        else
        {
            ChatsContainer.pivot = new Vector2(0.5f, 0);
        }
    }

    void ResendChat(FrdChatData pChat)
    {
        // Sends the stored sentence under the chat's existing ID, so the 22106 reply is broadcast
        // with the same key as the first attempt.
        msg_c2g_friend_chat mChatMsg = new msg_c2g_friend_chat();
        mChatMsg.guid = PlayerManager.GetInstance().Guid;
        mChatMsg.tar_guid = mFriendData.guid;
        mChatMsg.param = (uint)pChat.ID;
        mChatMsg.chat_msg = pChat.sentence;

        NetController.Send(12106, mChatMsg);
    }

    void OnFriendDeleteMeCome(ulong arg1)
    {
        if(gameObject.activeSelf && mFriendData != null && mFriendData.guid == arg1)
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Common.Base.Lang.GetUIString(217004),MessageAlertType.CENTRE);
            ClosePanel(null,null);
        }
    }
}
