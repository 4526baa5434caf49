/*
 * Singleton that keeps the player's friend list and pending friend requests, each keyed by guid,
 * along with the limits on chat length, saved chat count and daily energy claims.
 * GetFriendsLoadDataFromServer rebuilds both dictionaries from a server load message. DealRequest
 * moves an accepted request into the friend list, and DeleteFriend removes a friend together with
 * their stored chats.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;
using Common.Base;

public class FriendsManager : Singleton<FriendsManager>
{
	public bool isMayKnowDataNew = false;							//是否需要重新请求觅知数据
    public int friendNumLimit = 50;                                 //好友数量上限    

	private Dictionary<ulong, FriendData> mFriendsDic  = new Dictionary<ulong, FriendData>();		//guid - frdData
	private Dictionary<ulong, FriendData> mRequestFrdDic  = new Dictionary<ulong, FriendData>();	//guid - frdData
	/// <summary>
	/// Public maps that nothing in this class writes to.
	/// </summary>
	public Dictionary<ulong, FriendData> mMayKnowFrdDic  = new Dictionary<ulong, FriendData>();		//guid - frdData
	public Dictionary<ulong, FriendData> mSearchResult  = new Dictionary<ulong, FriendData>();		//guid - frdData

	public int ChatSizeLimit = 200;            //聊天内容的字符长度限制
	public int ChatsNumLimit = 100;            //保存聊天内容的数量限制
	public int GiveMePowerLimit = 20;          //领取点赞次数的限制

	private int mReceivePowerTimes = 0;        //今日已领取点赞的次数，若与前面的值相等，则无法再领取

	/// <summary>
	/// Replaces the default limits above with values from the shared config table. int.Parse throws
	/// if a cell is not a whole number, so these rows must hold integers.
	/// </summary>
	public FriendsManager()
	{
		ChatSizeLimit = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100088, "value"));
		ChatsNumLimit = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100087, "value"));
		GiveMePowerLimit = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100096, "value"));
	}

	// 解析返回服务器的好友信息
	public void GetFriendsLoadDataFromServer(NetProto.msg_g2c_friend_load_info msg)
	{
		// Both lists are rebuilt from scratch, so entries missing from this message disappear.
		mFriendsDic.Clear();
		mRequestFrdDic.Clear();

		Singleton<ServerTimer>.GetInstance().UpdateTime(msg.server_timestampms);

		foreach (NetProto.msg_friend_d pair in msg.list)
		{
			FriendData Frd = new FriendData();
			Frd.InitFriendDataFromServer(pair,FriendState.Friend);
			// If the message repeats a guid, the first record wins.
			if (!mFriendsDic.ContainsKey(Frd.guid))
			{
				mFriendsDic[Frd.guid] = Frd;
			}
		}

		foreach (NetProto.msg_friend_d pair in msg.req)
		{
			FriendData Frd = new FriendData();
			Frd.InitFriendDataFromServer(pair,FriendState.Request);
			if (!mRequestFrdDic.ContainsKey(Frd.guid))
			{
				mRequestFrdDic[Frd.guid] = Frd;
			}
		}

		// Taken from the server on each load, replacing any count kept locally.
		mReceivePowerTimes = (int)msg.recv_times;
	}

	public int HaveGiveMePowerNum
	{
		get{ return mReceivePowerTimes;} 
		set{mReceivePowerTimes = value;}
	}

	//获取好友列表
	public  Dictionary<ulong, FriendData> GetFriendsDic()
	{
		return mFriendsDic;
	}
	//根据好友guid从好友地址簿list中删除该人
	public void DeleteFriend(ulong tarGuid)
	{
		// An unknown guid is ignored.
		if(mFriendsDic.ContainsKey(tarGuid))
		{
			//删除地址簿时还需要删除与该好友的聊天记录
			mFriendsDic[tarGuid].CleanAllChats();
			mFriendsDic.Remove(tarGuid);
		}
	}

    // 获取请求列表
    public Dictionary<ulong, FriendData> GetRequestFrdDic()
    {
        return mRequestFrdDic;
    }

    public void DealRequest(FriendData pFrd, bool ifAgree)
    {
        if (ifAgree == true)
        {
            //将该人从请求列表中删除添加到好友列表中

            if (mRequestFrdDic.ContainsKey(pFrd.guid))
            {
                mRequestFrdDic.Remove(pFrd.guid);
            }

            // If the guid is already a friend, the existing entry stays and pFrd's State is left
            // unchanged; otherwise pFrd itself becomes the friend entry.
            if (!mFriendsDic.ContainsKey(pFrd.guid))
            {
                //添加地址簿list里面不存在的
                mFriendsDic[pFrd.guid] = pFrd;
                pFrd.State = FriendState.Friend;
            }
        }

        if (ifAgree == false)
        {

            // Rejecting only removes the request; nothing is added.
            if (mRequestFrdDic.ContainsKey(pFrd.guid))
            {
                mRequestFrdDic.Remove(pFrd.guid);
            }
        }
    }

    public bool IfAnyFriendHaveNewChatNotRead()
    {
        bool ifhave = false;
        // 检查好友聊天信息提示
        foreach (KeyValuePair<ulong, FriendData> pair in mFriendsDic)
        {
            // Stops at the first friend with unread chat; an empty friend list gives false.
            if (pair.Value.ifHaveNotReadChat)
            {
                ifhave = true;
                break;
            }
        }
        return ifhave;
    }
}
