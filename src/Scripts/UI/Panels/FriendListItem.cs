/*
 * One row in the friend lists. InitFriendData binds it to a FriendData and shows the base, add or
 * request container according to State. Clicks on the row and on the chat button go to callbacks
 * supplied by the caller. Giving power, adding a friend and answering a request each send a
 * request, lock the screen and wait for the reply. Every live row registers for the reply codes
 * 22104, 22101 and 22102, so each reply reaches all rows, and a row acts only when the reply's
 * tar_guid matches its own friend.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using System;
using NetProto;
using System.Collections.Generic;

public class FriendListItem : MonoBehaviour
{
    /// <summary>
    /// 有好友时的小头像
    /// </summary>
    public AtlasImage ImageFrdHeadIcon;
    /// <summary>
    /// 好友等级
    /// </summary>
    public Text TextFrdLevel;
    /// <summary>
    /// 好友名
    /// </summary>
    public Text TextFrdName;
    /// <summary>
    /// 好友家族图标
    /// </summary>
    public FmlFlagItem MFmlFlagItem;
    /// <summary>
    /// 好友家族名
    /// </summary>
    public Text TextFrdFamilyName;
    /// <summary>
    /// 好友荣耀数
    /// </summary>
    public Text TextFrdHonorNum;
    /// <summary>
    /// 基本容器
    /// </summary>
    public GameObject BaseContainer;
    /// <summary>
    /// 已赠送
    /// </summary>
    public GameObject TextAlreadyGivePmt;
    /// <summary>
    /// “赠送体力”按钮
    /// </summary>
    public Button ButtonGiveEnergy;
    /// <summary>
    /// 已赠送标志
    /// </summary>
    public Image ImageHageGiveIconIcon;
    /// <summary>
    /// 聊天按钮
    /// </summary>
    public Button ButtonChat;
    /// <summary>
    /// 未读聊天红点
    /// </summary>
    public Image ImageRedPoint;
    /// <summary>
    /// 加好友容器
    /// </summary>
    public GameObject AddContainer;
    /// <summary>
    /// 加为好友按钮
    /// </summary>
    public Button ButtonAdd;
    /// <summary>
    /// 请求容器
    /// </summary>
    public GameObject ReqContainer;
    /// <summary>
    /// 同意按钮
    /// </summary>
    public Button ButtonAgree;
    /// <summary>
    /// 拒绝按钮
    /// </summary>
    public Button ButtonDisagree;
    /// <summary>
    /// 玩家国旗
    /// </summary>
    public AtlasImage imgFlag;

    /// <summary>
    /// Null until InitFriendData gets a non-null argument; the Messenger and reply handlers skip
    /// this row while it is null.
    /// </summary>
    FriendData mFriendData;

    /// <summary>
    /// Callback 0 runs on a click on a Friend row and callback 1 on the chat button, so a row needs
    /// at least two callbacks before it can be clicked.
    /// </summary>
    private Callback<GameObject, FriendData>[] funcs =null;

    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject,OnThisItemClick);

        EventTriggerManager.SetClickHandler(ButtonGiveEnergy.gameObject, OnButtonGiveEnergyClick);
        EventTriggerManager.SetClickHandler(ButtonChat.gameObject, OnButtonChatClick);
        NetMsgQueue.AddHandler(22104, OnGivePowerRespongse);//发送好友体力回响应

        Messenger.AddListener<ulong>("FRIEND_SEND_POWER_PUSH_COME", OnFriendSendPowerCome);
        Messenger.AddListener<ulong>("FRIEND_I_CLOSE_CHATPANEL", OnOverChat);
        Messenger.AddListener<ulong, FrdChatData>("FRIEND_SEND_CHAT_PUSH_COME", OnSendChatPushCome);
        Messenger.AddListener<ulong>("FRIEND_FRD_DATA_CHANGE_PUSH", OnFriendDataChangePushCome);


        EventTriggerManager.SetClickHandler(ButtonAdd.gameObject, OnButtonAddClick);

        NetMsgQueue.AddHandler(22101, OnAddFrdRespongse);

        EventTriggerManager.SetClickHandler(ButtonAgree.gameObject, OnButtonAgreeClick);
        EventTriggerManager.SetClickHandler(ButtonDisagree.gameObject, OnButtonDisAgreeClick);
        NetMsgQueue.AddHandler(22102, OnDealReaRespongse);
    }
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonGiveEnergy.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonChat.gameObject, null);
        NetMsgQueue.RemoveHandler(22104, OnGivePowerRespongse);//发送好友体力回响应

        Messenger.RemoveListener<ulong>("FRIEND_SEND_POWER_PUSH_COME", OnFriendSendPowerCome);
        Messenger.RemoveListener<ulong>("FRIEND_I_CLOSE_CHATPANEL", OnOverChat);
        Messenger.RemoveListener<ulong, FrdChatData>("FRIEND_SEND_CHAT_PUSH_COME", OnSendChatPushCome);
        Messenger.RemoveListener<ulong>("FRIEND_FRD_DATA_CHANGE_PUSH", OnFriendDataChangePushCome);

        EventTriggerManager.SetClickHandler(ButtonAdd.gameObject, null);

        NetMsgQueue.RemoveHandler(22101, OnAddFrdRespongse);

        EventTriggerManager.SetClickHandler(ButtonAgree.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonDisagree.gameObject, null);
        NetMsgQueue.RemoveHandler(22102, OnDealReaRespongse);
    }
    /// <summary>
    /// Returns 0 for a row with no friend bound.
    /// </summary>
    public ulong ReturnGuid()
    {
        if(mFriendData == null)
        {
            return 0;
        }
        return mFriendData.guid;
    }
    /// <summary>
    /// Runs when a chat panel closes. That panel clears ifHaveNotReadChat before broadcasting, so
    /// the matching row's red point turns off.
    /// </summary>
    void OnOverChat(ulong arg1)
    {
        if(gameObject.activeSelf && mFriendData != null && mFriendData.guid == arg1)
        {
            ImageRedPoint.gameObject.SetActive(mFriendData.ifHaveNotReadChat);
        }
    }

    /// <summary>
    /// This handler only reads ifHaveNotReadChat and never sets it, so the red point turns on only
    /// if the flag is already set when the push arrives.
    /// </summary>
    void OnSendChatPushCome(ulong arg1, FrdChatData arg2)
    {
        if (gameObject.activeSelf && mFriendData != null && mFriendData.guid == arg1)
        {
            ImageRedPoint.gameObject.SetActive(mFriendData.ifHaveNotReadChat);
        }
    }

    public void InitFriendData(FriendData mData, params Callback<GameObject, FriendData>[] pFuncs)
    {
        // A null argument changes nothing, not even the stored callbacks.
        if (mData != null)
        {
            mFriendData = mData;
            ImageFrdHeadIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
            ImageFrdHeadIcon.spriteName = mFriendData.HeadImg;
            TextFrdLevel.text = "Lv."+mFriendData.level.ToString();
            TextFrdName.text = mFriendData.name;
            MFmlFlagItem.Init(mFriendData.unionFlagID);
            // A flag ID of 0 means the friend has no family, so UI string 10904 is shown in place
            // of a family name.
            if (mFriendData.unionFlagID == 0)
            {
                TextFrdFamilyName.text = Common.Base.Lang.GetUIString(10904);
            }
            else
            {
                TextFrdFamilyName.text = mFriendData.unionName;
            }
            TextFrdHonorNum.text = mFriendData.honorNum.ToString();

            imgFlag.atlas = UIHellper.GetAtlasByAtlasEnum(Common.Tools.AtlasEnum.NationalFlag);
            imgFlag.spriteName = Util.GetPlayerContryIcon(mFriendData.guid);

            // MayKnow and SearchResult rows show the same add container, Request rows show agree
            // and disagree, and Friend rows show the base container. Any other State leaves all
            // three containers as they were.
            switch (mFriendData.State)
            {
                case FriendState.Friend:
                    AddContainer.gameObject.SetActive(false);
                    BaseContainer.gameObject.SetActive(true);
                    ReqContainer.gameObject.SetActive(false);

                    // TextAlreadyGivePmt follows the power the friend gave; the icon and the
                    // hidden button follow the power the player gave.
                    TextAlreadyGivePmt.gameObject.SetActive(mFriendData.ifGiveMePower);
                    ImageHageGiveIconIcon.gameObject.SetActive(mFriendData.ifIGivePower);
                    ButtonGiveEnergy.gameObject.SetActive(!mFriendData.ifIGivePower);

                    ImageRedPoint.gameObject.SetActive(mFriendData.ifHaveNotReadChat);
                    break;
                case FriendState.MayKnow:
                    AddContainer.gameObject.SetActive(true);
                    BaseContainer.gameObject.SetActive(false);
                    ReqContainer.gameObject.SetActive(false);
                    break;
                case FriendState.Request:
                    AddContainer.gameObject.SetActive(false);
                    BaseContainer.gameObject.SetActive(false);
                    ReqContainer.gameObject.SetActive(true);
                    break;
                case FriendState.SearchResult:
                    AddContainer.gameObject.SetActive(true);
                    BaseContainer.gameObject.SetActive(false);
                    ReqContainer.gameObject.SetActive(false);
                    break;
            }

            // The callbacks are stored so that OnFriendDataChangePushCome can call this method
            // again with the same ones.
            funcs = pFuncs;
        }
    }

    #region 1 .OnThisItemClick
    void OnThisItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (mFriendData != null)
        {
            // Rows in any other state ignore clicks on the row itself.
            if (mFriendData.State == FriendState.Friend)
            {
                funcs[0](gameObject, mFriendData);
            }
        }
    }
    #endregion
    #region 2 . Send Power
    void OnButtonGiveEnergyClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        msg_c2g_friend_send_power mPowerMsg = new msg_c2g_friend_send_power();
        mPowerMsg.guid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;
        // tar_guid is a list, which is why the reply handler checks it with Contains rather than
        // with equality.
        mPowerMsg.tar_guid.Add(mFriendData.guid);
        NetController.Send(12104, mPowerMsg);
        Common.Base.Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }
    void OnGivePowerRespongse(object sender,EventArgs pk)
    {
        Common.Base.Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_friend_send_power data = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_send_power>();
        // Only a zero result whose tar_guid list contains this row's friend flips ifIGivePower.
        // Checking the flag first stops a repeated reply from redoing the UI. The server time is
        // updated on every reply, whatever its result.
        if(data.result == 0)
        {
            if(mFriendData != null)
            {
                if (data.tar_guid.Contains(mFriendData.guid))
                {
                    if (!mFriendData.ifIGivePower)
                    {
                        mFriendData.ifIGivePower = true;
                        TextAlreadyGivePmt.gameObject.SetActive(mFriendData.ifGiveMePower);
                        ImageHageGiveIconIcon.gameObject.SetActive(mFriendData.ifIGivePower);
                        ButtonGiveEnergy.gameObject.SetActive(!mFriendData.ifIGivePower);
                    }
                }
            }
        }
        Common.Base.Singleton<ServerTimer>.GetInstance().UpdateTime(data.server_timestampms);
    }
    #endregion
    #region 3 .OnButtonChatClick
    void OnButtonChatClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Hands the bound friend to the second callback and leaves chat handling to the caller.
        funcs[1](gameObject,mFriendData);
    }
    void OnFriendSendPowerCome(ulong arg1)
    {
        if (gameObject.activeSelf && mFriendData != null && arg1 == mFriendData.guid)
        {
            TextAlreadyGivePmt.gameObject.SetActive(mFriendData.ifGiveMePower);
        }
    }
    /// <summary>
    /// Runs InitFriendData again on the same FriendData object with the same callbacks, so every
    /// field and container is refreshed from the current values.
    /// </summary>
    void OnFriendDataChangePushCome(ulong arg1) 
    {
       if ( gameObject.activeSelf && mFriendData != null && arg1 == mFriendData.guid)
        {
            InitFriendData(mFriendData,funcs);
        }
    }
    #endregion
    #region 4 . Add Friend
    void OnButtonAddClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        msg_c2g_friend_req_add mMsg = new msg_c2g_friend_req_add();
        mMsg.guid = PlayerManager.GetInstance().Guid;
        mMsg.tar_guid = mFriendData.guid;
        NetController.Send(12101,  mMsg);
        Common.Base.Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }
    void OnAddFrdRespongse(object sender,EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();

        msg_g2c_friend_req_add data = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_req_add>();

        // A successful add removes the friend from both the may-know and the search dictionaries
        // in FriendsManager. Each broadcast fires only when the row's State matches that
        // dictionary. For example, a MayKnow row whose guid is in both dictionaries is removed
        // from both but sends only FRIEND_I_ADD_OTHER_BY_MAYKNOW.
        if (data.result == 0)
        {
            if (mFriendData != null && data.tar_guid == mFriendData.guid)
            {
                Dictionary<ulong, FriendData> mMayKnow = FriendsManager.GetInstance().mMayKnowFrdDic;
                if (mMayKnow.ContainsKey(mFriendData.guid))
                {
                    mMayKnow.Remove(mFriendData.guid);
                    if (mFriendData.State == FriendState.MayKnow)
                    {
                        Messenger.Broadcast<ulong>("FRIEND_I_ADD_OTHER_BY_MAYKNOW", data.tar_guid);
                    }
                }

                Dictionary<ulong, FriendData> mSearch = FriendsManager.GetInstance().mSearchResult;
                if (mSearch.ContainsKey(mFriendData.guid))
                {
                    mSearch.Remove(mFriendData.guid);
                    if (mFriendData.State == FriendState.SearchResult)
                    {
                        Messenger.Broadcast<ulong>("FRIEND_I_ADD_OTHER_BY_SEARCH", data.tar_guid);
                    }
                }

            }
        }

        Common.Base.Singleton<ServerTimer>.GetInstance().UpdateTime(data.server_timestampms);
    }
    #endregion
    #region 5 .Deal Req
    void OnDealReaRespongse(object sender, EventArgs pk)
    {
        Common.Base.Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        msg_g2c_friend_deal_req data = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_deal_req>();

        if (data.result == 0)
        {
            if (mFriendData != null && data.tar_guid == mFriendData.guid)
            {
                // The reply does not say whether the request was agreed; ifAgreeCache, set by this
                // row when it sent, decides both the FriendsManager update and which broadcast
                // fires. Only the row whose guid matches reaches this point, so each row uses its
                // own cached choice.
                FriendsManager.GetInstance().DealRequest(mFriendData, ifAgreeCache);
                if (ifAgreeCache)
                {
                    Messenger.Broadcast<ulong>("FRIEND_I_AGREE_OTHER", data.tar_guid);
                }
                else
                {
                    Messenger.Broadcast<ulong>("FRIEND_I_DISAGREE_OTHER", data.tar_guid);
                }
            }
        }
        // Broadcast on every reply, whatever its result or target.
        Messenger.Broadcast("RED_POINT_FRD_REQ_CHANGE");

        Common.Base.Singleton<ServerTimer>.GetInstance().UpdateTime(data.server_timestampms);
    }
    #endregion
    bool ifAgreeCache = false;//暂存上次发送时  是同意还是不同意
    void OnButtonAgreeClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
       SendDealMsg(true);
    }
    /// <summary>
    /// The choice is recorded before sending so the reply handler can read it, and the screen stays
    /// locked until a 22102 reply arrives.
    /// </summary>
    void SendDealMsg(bool pIfAgree)
    {
        msg_c2g_friend_deal_req mDealMsg = new msg_c2g_friend_deal_req();
        mDealMsg.guid = PlayerManager.GetInstance().Guid;
        mDealMsg.tar_guid = mFriendData.guid;
        mDealMsg.is_agree = pIfAgree;
        ifAgreeCache = pIfAgree;
        NetController.Send(12102, mDealMsg);
        Common.Base.Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }
    void OnButtonDisAgreeClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        SendDealMsg(false);
    }
}
