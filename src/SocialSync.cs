/*
 * On Start it registers the friend-load reply handler, sends the friend-load request with the
 * player's guid, and starts sending a world chat request at once and then every
 * ChatRequestSeconds. The friend reply goes to FriendsManager, and then a red-point message is
 * broadcast.
 */
using System;
using Common.Base;
using NetProto;
using UnityEngine;

/// <summary>
/// 主城社交数据同步：进入主城时加载好友列表（friend_load），之后每隔几秒请求世界聊天（chat_request），
/// 回复分别交给 FriendsManager 和（经 ProtocolReceiveManager）WorldChatsManager
/// </summary>
public class SocialSync : MonoBehaviour
{
    /// <summary>
    /// Read only once, in Start, so changing it afterwards does not change the repeat rate.
    /// </summary>
    public float ChatRequestSeconds = 3f;

    void Start()
    {
        NetMsgQueue.AddHandler((int)g2c_packet_id.packet_g2c_friend_load, OnFriendLoadResponse);
        msg_c2g_friend_load req = new msg_c2g_friend_load();
        req.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send((int)c2g_packet_id.packet_c2g_friend_load, req);
        InvokeRepeating("RequestWorldChat", 0f, ChatRequestSeconds);
    }

    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler((int)g2c_packet_id.packet_g2c_friend_load, OnFriendLoadResponse);
    }

    void RequestWorldChat()
    {
        msg_c2g_chat_request req = new msg_c2g_chat_request();
        req.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send((int)c2g_packet_id.packet_c2g_chat_request, req);
    }

    void OnFriendLoadResponse(object sender, EventArgs pk)
    {
        msg_g2c_friend_load_info rsp = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_friend_load_info>();
        Singleton<FriendsManager>.GetInstance().GetFriendsLoadDataFromServer(rsp);
        Messenger.Broadcast("RED_POINT_FRD_REQ_CHANGE");
    }
}
