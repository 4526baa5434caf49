/*
 * Keeps the client's cached world-channel and family-channel chat entries, turning server protocol
 * messages into display objects and handing them to the UI as ListData. World messages arrive
 * through SetWorldData, are put at the head of the list and trimmed to WorldChatNumLimit. Family
 * chat and news come through SetFamilyData. Help-request pushes come through SetTreaSyncPushInfo
 * and SetBuildSyncPushInfo into OnUpdateFamilyData, which deletes listed requests and then updates
 * or adds the rest via SetBuildAndTreaData. Each family path that changes the list ends in
 * SortFamilyList, which orders by TheTime and trims to the same limit.
 */
using Common;
using Common.Base;
using System.Collections.Generic;

/// <summary>
/// One world-channel message as shown in the list; filled by SetWorldData, with ClickFun attached
/// later by GetWoldChatData.
/// </summary>
public class WordChatData
{
    public ulong guid;
    public string name;
    public uint photo;
    public uint lv;
    public string msg;
    /// <summary>
    /// Only the upper 32 bits of the server's send_tm are stored here, because SetWorldData shifts
    /// the value right by 32.
    /// </summary>
    public ulong send_tm;
    /// <summary>
    /// Entries made by SetWorldData always hold WordChatType.WORLD, stored as an int.
    /// </summary>
    public int ChatFrom;
    public uint familyID;

    /// <summary>
    /// GetWoldChatData overwrites this on every stored entry each time it runs, so all entries
    /// share the most recent callback.
    /// </summary>
    public Callback<WordChatData, UnityEngine.Vector3> ClickFun;
}
/// <summary>
/// 世界频道聊天记录管理器，里面储存的是从服务器请求的最新聊天记录
/// </summary>
public class WorldChatsManager: Singleton<WorldChatsManager>
{
    public int unKnowUnDealAss = 0;
    //世界聊天数量限制
    public readonly int WorldChatNumLimit = 100;

    //世界聊天消息数据
    private List<WordChatData> mWorldDataList = new List<WordChatData>();

    /// <summary>
    /// Family chat, news and help-request entries, kept in SortFamilyList order and capped at
    /// WorldChatNumLimit; ClearFamilyChatData empties it.
    /// </summary>
    private List<FamilyChatItemVo> mFamilyDataList = new List<FamilyChatItemVo>();

    public void SetWorldData(List<NetProto.chat_msg> list)
    {
        // Each later item in the batch is inserted ahead of the earlier ones, so within a batch
        // the list ends up in reverse of the server order, and the whole batch sits ahead of
        // entries from previous calls.
        for (int i = 0; i < list.Count; i++)
        {
            WordChatData vo = new WordChatData();
            vo.msg = list[i].msg;
            vo.send_tm = (ulong)list[i].send_tm >> 32;
            vo.photo = (uint)list[i].photo;
            vo.name = list[i].name;
            vo.ChatFrom = (int)WordChatType.WORLD;
            vo.lv = (uint)list[i].lv;
            vo.guid = list[i].guid;
            vo.familyID = list[i].coc_id;
            //相邻时间戳的数据加在表头
            mWorldDataList.Insert(0, vo);

        }
        // Example: 60 stored plus 70 new gives 130, removeIndex 30, and RemoveRange(100, 30) drops
        // the 30 entries at the tail, which are the oldest ones from earlier calls.
        int removeIndex = mWorldDataList.Count - WorldChatNumLimit;
        if(removeIndex > 0)
        {
            //保持消息数目在100，太多了内存不够
            mWorldDataList.RemoveRange(WorldChatNumLimit, removeIndex);
        }

    }

    public void SetTreaSyncPushInfo(NetProto.msg_g2c_coc_ass_trea_sync_push msg)
    {
        // A non-zero result discards the whole push, so neither deletions nor updates are applied.
        if (msg.result != 0)
            return;
        OnUpdateFamilyData(FamilyChatType.HELP_DEBRIS, msg);

    }

    public void SetBuildSyncPushInfo(NetProto.msg_g2c_coc_ass_build_sync_push msg)
    {
        if (msg.result != 0)
            return;
        OnUpdateFamilyData(FamilyChatType.HELP_BUILD, msg);
    }

    /// <summary>
    /// 设置家族消息数据
    /// </summary>
    /// <param name="list"></param>
    public void SetFamilyData(List<NetProto.msg_coc_chat_msg> list)
    {
        // A null or empty batch returns before SortFamilyList, leaving the list untouched.
        if (list == null || list.Count == 0)
        {
            return;
        }

        int length = list.Count;
        TableInfo newsInfo = TableDataManager.GetInstance().family_newsTable;
        for (int index = 0; index < length; ++index)
        {
            NetProto.msg_coc_chat_msg dateVo = list[index];

            FamilyChatItemVo itemVo = new FamilyChatItemVo();
            // msg_type 1 is player chat whose text is the raw msg_data; any other value is a news
            // entry whose text is built from the type and msg_data, with four specific codes
            // remapped to the battle and fight chat types.
            if (dateVo.msg_type == 1)
            {
                itemVo.ChatType = FamilyChatType.CHAT;
                itemVo.Msg = dateVo.msg_data;
            }
            else
            {
                itemVo.ChatType = FamilyChatType.NEW_MSG;
                itemVo.Msg = newsInfo.GetString((int)dateVo.msg_type, "message");
                itemVo.Msg = UIHellper.GetFamilyNews((int)dateVo.msg_type, dateVo.msg_data);
                if (dateVo.msg_type == 3001)
                {
                    itemVo.ChatType = FamilyChatType.OPEN_Family_Battle;
                }
                if (dateVo.msg_type == 4001)
                {
                    itemVo.ChatType = FamilyChatType.OPEN_Family_Fight;
                }
                if (dateVo.msg_type == 3002)
                {
                    itemVo.ChatType = FamilyChatType.Reward_Family_Battle;
                }
                if (dateVo.msg_type == 4002)
                {
                    itemVo.ChatType = FamilyChatType.Reward_Family_Fight;
                }
            }


            itemVo.TheTime = dateVo.msg_tm;
            itemVo.ShowTime = Util.GetDateTimeFromServerTimeStamps((long)itemVo.TheTime).ToShortTimeString();

            itemVo.UserGuid = dateVo.user_guid;
            itemVo.UserLevel = dateVo.user_lv;
            itemVo.UserName = dateVo.user_name;

            string iconPath = string.Empty;
            // When the photo id is not in PhotosDic, UserPhoto is left at its default rather than
            // given a fallback icon.
            if (PlayerManager.GetInstance().PhotosDic.TryGetValue((int)dateVo.user_ph, out iconPath))
            {
                itemVo.UserPhoto = iconPath;
            }

            itemVo.UserPost = dateVo.user_post;

            // Entries are only appended here; ordering and the 100-entry cap come from the single
            // SortFamilyList call after the loop.
            mFamilyDataList.Add(itemVo);
        }

        SortFamilyList();
    }

    public void ClearFamilyChatData()
    {
        mFamilyDataList.Clear();
    }

    /// <summary>
    /// Reads the deletion ids and assist data from the push message that matches chatType; any
    /// other chatType leaves all three lists null, so nothing is deleted and SetBuildAndTreaData
    /// only re-sorts.
    /// </summary>
    private void OnUpdateFamilyData(FamilyChatType chatType, object obj)
    {
        List<uint> delList = null;
        List<NetProto.msg_coc_ass_trea> treaList = null;
        List<NetProto.msg_coc_ass_build> buildList = null;
        if (chatType == FamilyChatType.HELP_DEBRIS)
        {
            NetProto.msg_g2c_coc_ass_trea_sync_push treaData = obj as NetProto.msg_g2c_coc_ass_trea_sync_push;
            delList = treaData.del_ass_idx;
            treaList = treaData.assist_data;
        }
        else if (chatType == FamilyChatType.HELP_BUILD)
        {
            NetProto.msg_g2c_coc_ass_build_sync_push buildData = obj as NetProto.msg_g2c_coc_ass_build_sync_push;
            delList = buildData.del_ass_idx;
            buildList = buildData.assist_data;
        }

        if (delList != null)
        {
            for (int i = 0; i < delList.Count; ++i)
            {
                // For each deletion id only the first entry with the same chat type and AssistID
                // is removed; the break stops the scan right after RemoveAt, so the shifted index
                // is never reused.
                for (int j = 0; j < mFamilyDataList.Count; j++)
                {
                    if (mFamilyDataList[j].ChatType == chatType && mFamilyDataList[j].AssistID == delList[i])
                    {
                        mFamilyDataList.RemoveAt(j);
                        break;
                    }
                }
            }
        }

        SetBuildAndTreaData(treaList, buildList);
    }
    /// <summary>
    /// 设置家族协作信息数据
    /// </summary>
    /// <param name="treaList"></param>
    /// <param name="buildList"></param>
    public void SetBuildAndTreaData(List<NetProto.msg_coc_ass_trea> treaList, List<NetProto.msg_coc_ass_build> buildList)
    {
        // Works as an upsert keyed by chat type and AssistID: a matching entry is pulled out of
        // the list, refreshed from the server data and appended again, while an unmatched id gets
        // a new entry.
        if (treaList != null)
        {
            for (int i = 0; i < treaList.Count; ++i)
            {
                FamilyChatItemVo itemVo = null;
                for (int j = 0; j < mFamilyDataList.Count; ++j)
                {
                    if(mFamilyDataList[j].ChatType == FamilyChatType.HELP_DEBRIS && mFamilyDataList[j].AssistID == treaList[i].assist_id)
                    {
                        itemVo = mFamilyDataList[j];
                        mFamilyDataList.RemoveAt(j);
                        break;
                    }
                }
                if(itemVo == null)
                {
                    itemVo = new FamilyChatItemVo();
                }
                itemVo.ChatType = FamilyChatType.HELP_DEBRIS;
                itemVo.AssistID = treaList[i].assist_id;
                itemVo.ItemId = treaList[i].item_id;
                itemVo.ItemIcon = TableDataManager.GetInstance().itemsTable.GetString((int)itemVo.ItemId, "icon");
                itemVo.CurNum = treaList[i].get_count;
                itemVo.MaxNum = treaList[i].max_count; 
                itemVo.Status = treaList[i].is_deal;
                itemVo.UserGuid = treaList[i].guid;
                itemVo.TheTime = treaList[i].req_tm;
                itemVo.ShowTime = Util.GetDateTimeFromServerTimeStamps((long)itemVo.TheTime).ToShortTimeString();
                itemVo.Msg = Lang.GetUIString(217836);

                // Name, level, photo and post come from the family member record for the
                // requester's guid, not from the push message itself.
                FamilyMemberData createMemberData = FamilyManager.GetInstance().GetMemberDataByGuid(itemVo.UserGuid);
                itemVo.UserLevel = createMemberData.lv;
                itemVo.UserName = createMemberData.name;
                itemVo.UserPhoto = PlayerManager.GetInstance().GetPhotoIconByID((int)createMemberData.photo_id);
                itemVo.UserPost = createMemberData.post;

                mFamilyDataList.Add(itemVo);
            }
        }

        // Same upsert as the treasure list, but keyed on HELP_BUILD and with the icon looked up in
        // buildingsTable by data_id.
        if (buildList != null)
        {
            for (int i = 0; i < buildList.Count; ++i)
            {
                FamilyChatItemVo itemVo = null;
                for (int j = 0; j < mFamilyDataList.Count; ++j)
                {
                    if (mFamilyDataList[j].ChatType == FamilyChatType.HELP_BUILD && mFamilyDataList[j].AssistID == buildList[i].assist_id)
                    {
                        itemVo = mFamilyDataList[j];
                        mFamilyDataList.RemoveAt(j);
                        break;
                    }
                }
                if (itemVo == null)
                {
                    itemVo = new FamilyChatItemVo();
                }
                itemVo.ChatType = FamilyChatType.HELP_BUILD;
                itemVo.AssistID = buildList[i].assist_id;
                itemVo.ItemId = buildList[i].data_id;
                itemVo.ItemIcon = TableDataManager.GetInstance().buildingsTable.GetString((int)itemVo.ItemId, "icon");
                itemVo.CurNum = buildList[i].get_count;
                itemVo.MaxNum = buildList[i].max_count; 
                itemVo.Status = buildList[i].is_deal;
                itemVo.UserGuid = buildList[i].guid;
                itemVo.TheTime = buildList[i].req_tm;
                itemVo.ShowTime = Util.GetDateTimeFromServerTimeStamps((long)itemVo.TheTime).ToShortTimeString();
                itemVo.Msg = Lang.GetUIString(217837);

                FamilyMemberData createMemberData = FamilyManager.GetInstance().GetMemberDataByGuid(itemVo.UserGuid);
                itemVo.UserLevel = createMemberData.lv;
                itemVo.UserName = createMemberData.name;
                itemVo.UserPhoto = PlayerManager.GetInstance().GetPhotoIconByID((int)createMemberData.photo_id);
                itemVo.UserPost = createMemberData.post;
                mFamilyDataList.Add(itemVo);
            }
        }

        SortFamilyList();
    }

    private void SortFamilyList()
    {
        // Replaces the list with the result of Util.AutoSort on TheTime, then keeps only the first
        // WorldChatNumLimit entries; with 130 entries removeIndex is 30 and indices 100 to 129 are
        // dropped.
        mFamilyDataList = Util.AutoSort<FamilyChatItemVo>(mFamilyDataList, new MemberInfoStringBool[] { new MemberInfoStringBool("TheTime", true) });
        int removeIndex = mFamilyDataList.Count - WorldChatNumLimit;
        if (removeIndex > 0)
        {
            mFamilyDataList.RemoveRange(WorldChatNumLimit, removeIndex);
        }
    }

    public ListData GetWoldChatData(Callback<WordChatData, UnityEngine.Vector3> callback)
    {
        ListData datas = new ListData();
        for (int i = 0; i < mWorldDataList.Count; i++)
        {
            // WordChatData is a class, so the callback is written into the cached objects
            // themselves, and those same objects are added to the returned ListData.
            mWorldDataList[i].ClickFun = callback;
            datas.Add(mWorldDataList[i]);
        }
        return datas;
    }

    public ListData GetFamilyChatData()
    {
        // Builds a fresh ListData on each call, holding the entries in their current sorted order.
        ListData datas = new ListData();
        for (int i = 0; i < mFamilyDataList.Count; i++)
        {
            datas.Add(mFamilyDataList[i]);
        }
        return datas;
    }
}
