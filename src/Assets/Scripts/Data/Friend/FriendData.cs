/*
 * Holds one friend's or friend request's profile as received from the server, plus that friend's
 * chat history. The history is kept in memory in mChats and saved to LocalStorage under a key
 * built from guid. InitFriendDataFromServer copies the server record and, for a confirmed friend,
 * reloads the stored chats. AddAChat grows the memory list and SaveOneChatToLocal grows the stored
 * text, each on its own, while SaveAllChatsToLocal rewrites the stored text from memory and keeps
 * only the newest entries. Stored chats are '&'-separated records of five '#'-separated fields,
 * the last being the sentence in Base64.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using NetProto;
using System.Collections.Generic;
using System;
using Common.Base;

public class FriendData
{
    public ulong guid;
    public FriendState State;
    public string name;
    public int headID;
    public int level;             //等级
    public uint unionID;           //公会ID
    public int honorNum;          //荣誉值
    public string unionName;       //公会名称
    public uint unionFlagID;       //公会旗帜ID

    public bool ifGiveMePower;     //是否给过自己能量
    public bool ifIGivePower;      //是否给过友方能量
    public bool ifHaveNotReadChat; //是否上次检查后有新的聊天内容
    //聊天记录
    private List<FrdChatData> mChats = new List<FrdChatData>();

    public FriendData()
    {
    }

    public string HeadImg
    {
        get
        {
            // Resolved from headID through PlayerManager on every read, so a change to headID
            // shows at once.
            return Common.Base.Singleton<PlayerManager>.GetInstance().GetPhotoIconByID(headID);
        }
    }

    //服务器数据设置
    public void InitFriendDataFromServer(NetProto.msg_friend_d pfrd, FriendState pstate)
    {
        // guid is set first because GetLocalKey, used by GetChatsFromLocal below, builds the
        // storage key from it.
        guid = pfrd.guid;
        State = pstate;
        name = pfrd.name;
        headID = (int)pfrd.photo_id;
        unionID = pfrd.partyid;
        level = (int)pfrd.user_lv;
        unionName = pfrd.party_name;
        honorNum = (int)pfrd.cup_num;
        unionFlagID = pfrd.party_ph;
        ifGiveMePower = pfrd.is_recv;
        ifIGivePower = pfrd.is_send;

        //聊天文档数据获取
        if (State == FriendState.Friend)
        {
            GetChatsFromLocal();
        }
    }

    public List<FrdChatData> GetChats()
    {
        return mChats;
    }

    public void AddAChat(FrdChatData pChat)
    {
        mChats.Add(pChat);
    }

    //本地读取并初始化聊天数据
    private void GetChatsFromLocal()
    {
        // Cleared first so that a repeated load replaces the list rather than appending to it.
        mChats.Clear();
        string localkey = GetLocalKey();
        string localFileText = LocalStorage.GetString(GetLocalKey(), string.Empty);
        if (localFileText == string.Empty)
        {
            //为空时说明本地存储文件不存在
            return;
        }

        //读取本地聊天记录
        string[] chatdatas = localFileText.Split('&');
        foreach (string pdata in chatdatas)
        {
            // Each record must split into exactly five fields: id, sender, time, state and the
            // Base64 sentence. Any other count is logged and skipped, so one damaged record does
            // not stop the rest from loading.
            string[] pchatdata = pdata.Split('#');
            if (pchatdata.Length == 5)
            {
                FrdChatData pchat = new FrdChatData();
                pchat.ID = ulong.Parse(pchatdata[0]);
                pchat.speekFrom = (FrdChatFrom)(int.Parse(pchatdata[1]));
                pchat.speekTime = ulong.Parse(pchatdata[2]);
                pchat.ChatState = (FrdChatState)(int.Parse(pchatdata[3]));
                pchat.sentence = Util.GetStringFromBase64(pchatdata[4]);
                mChats.Add(pchat);
            }
            else
            {
                GLogger.LogErrInfo("frdchat", "保存的聊天信息不正确");
            }
        }
    }

    //发送信息新增一个记录
    public void SaveOneChatToLocal(FrdChatData pChat)
    {
        string localkey = GetLocalKey();
        string localFileText = LocalStorage.GetString(GetLocalKey(), string.Empty);

        string sentence = Util.GetBase64FromString(pChat.sentence);
        // Appends one record to the stored text with its own leading '&', without reading or
        // touching mChats. Base64 keeps '&' and '#' typed in a sentence out of the fields, since
        // neither character is in the Base64 alphabet.
        string oneChatText = string.Format("&{0}#{1}#{2}#{3}#{4}", pChat.ID, (int)pChat.speekFrom,
                                    pChat.speekTime.ToString(), (int)pChat.ChatState, sentence);
        string Alltext = localFileText + oneChatText;
        LocalStorage.SetString(GetLocalKey(), Alltext);
    }

    //保存所有内容,每个角色一个主键,只保存最新的一百条
    public void SaveAllChatsToLocal()
    {
        string localFileText = string.Empty;
        string localkey = GetLocalKey();
        int frdnum = mChats.Count;
        for (int i = 0; i < frdnum; i++)
        {
            // Index of the first chat kept. With 130 chats and a limit of 100, stIndex is 30 and
            // entries 30 to 129 are written; with 40 chats it is -60 and all of them are written.
            int stIndex = mChats.Count - Singleton<FriendsManager>.GetInstance().ChatsNumLimit;
            if (stIndex <= i)
            {
                //对于发送状态为发送中的chat要改为"请求错误"
                if(mChats[i].ChatState == FrdChatState.Sending)
                {
                    // This changes the in-memory chat too, not just the saved copy, so a message
                    // still in flight when saved reloads as failed.
                    mChats[i].ChatState = FrdChatState.Failed;
                }

                string sentence = Util.GetBase64FromString(mChats[i].sentence);
                string oneChatText = string.Format("{0}#{1}#{2}#{3}#{4}", mChats[i].ID, (int)mChats[i].speekFrom,
                                            mChats[i].speekTime.ToString(), (int)mChats[i].ChatState, sentence);
                // Separators go only between records, so this text has no leading '&'.
                if (localFileText != string.Empty)
                {
                    localFileText = localFileText + "&" + oneChatText;
                }
                else
                {
                    localFileText = oneChatText;
                }

            }

        }
        // Overwrites the whole stored value, dropping older records beyond the limit.
        LocalStorage.SetString(GetLocalKey(), localFileText);
	}

    private string GetLocalKey()
    {
        return string.Format("FrdChatsKey_{0}", guid);
    }

    public void CleanAllChats()
    {
        // Removes only the stored text; mChats keeps its entries.
        LocalStorage.DeleteKey(GetLocalKey());
    }

    //从早到晚
    public void SortAllChats()
    {
        // Reorders by speekTime through Util.AutoSort and stores the result back into mChats.
        mChats = Util.AutoSort<FrdChatData>(mChats, new MemberInfoStringBool("speekTime", false));
    }
}
