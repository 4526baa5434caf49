/*
 * Keeps the client-side cache of the player's family state, filled from server response and push
 * messages. Each handler first checks the message result, then either rebuilds a collection (Clear
 * and refill) or merges into it by key (add, re-Init in place, or remove). UI code reads the same
 * live collections through the getters. Joining, creating, leaving and being kicked also flip the
 * in-family flag and broadcast JoinOrExitFamily. Several config values come from shareconfigTable
 * as strings and are parsed with int.Parse, which throws if a value is not numeric.
 */
using Common.Base;
using Common.Utils;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
public class FamilyManager : Singleton<FamilyManager>
{

    #region 变量

    #region 玩家家族数据  
    /// <summary>
    /// Sign-in, donation and join-time fields are written only by LoadFamilyBaseFromServer, and
    /// only when the load succeeds with base info present.
    /// </summary>
    public bool is_sign;//是否签到
    public bool is_sign_award;//是否已经领取签到奖励
    public uint donate_nl;
    public uint donate_sp;
    public uint join_coc_tm;

    #endregion

    /// <summary>
    /// A single instance that is reused for the life of the manager: Init and the push handlers
    /// overwrite its fields in place, so a reference obtained from GetFamilyData stays current.
    /// </summary>
    private FamilyData mFamilyData = new FamilyData();//玩家当前所在家族的数据

    public int OpenFromType;
    public FamilyData mCurShowFamilyData;

    /// <summary>
    /// Own post stored as an int of FmlPost; read through GetMyPostInFamily, which falls back to
    /// Member while the player is outside a family.
    /// </summary>
    private int mMyPost = (int)FmlPost.Member;

    public int nowHaveAssBuild = -1;

    /// <summary>
    /// Member and requester caches are keyed by player guid, family lists by coc_id, and the
    /// assistance caches by assist_id.
    /// </summary>
    private Dictionary<ulong, FamilyMemberData> mMemberDataDic = new Dictionary<ulong, FamilyMemberData>();//成员队列数据
    private Dictionary<ulong, FamilyRequesterData> mFamilyRequesterDataDic = new Dictionary<ulong, FamilyRequesterData>();//申请人队列数据
    private Dictionary<ulong, FamilySimpleData> mRandomFamilySimpleDatasDic = new Dictionary<ulong, FamilySimpleData>();//随机家族队列数据
    private Dictionary<ulong, FamilySimpleData> mSearchFamilySimpleDatasDic = new Dictionary<ulong, FamilySimpleData>();//搜索家族队列数据
    private Dictionary<uint, FamilyAssBuildData> mFamilyAssBuildDatasDic = new Dictionary<uint, FamilyAssBuildData>();//家族关联数据
    private Dictionary<uint, FamilyAssTreaData> mFamilyAssTreaDatasDic = new Dictionary<uint, FamilyAssTreaData>();//家族关联数据

    /// <summary>
    /// These lists are rebuilt in full by their handlers and keep the order the server sent.
    /// </summary>
    private List<FamilyRankData> mFamilyRankDatas = new List<FamilyRankData>();//排行榜数据
    private List<FamilyTechData> mFamilyTechDatas = new List<FamilyTechData>();//科技数据
    #endregion

    #region 方法

    #region 获取各类家族的数据方法
    /// <summary>
    /// A successful load with base_info copies the player's own sign and donate state and re-inits
    /// the family data, which also sets ifInFamily to true. A successful load without base_info
    /// means the player has no family.
    /// </summary>
    public void LoadFamilyBaseFromServer(NetProto.msg_g2c_coc_load_base msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_load_base.status.succeed)
        {
            if (msg.base_info != null)
            {
                is_sign_award = msg.is_sign_award;
                is_sign = msg.is_sign;
                donate_nl = msg.donate_nl;
                donate_sp = msg.donate_sp;
                join_coc_tm = msg.join_coc_tm;
                UpdateBaseInfo(msg.base_info);
            }
            else
            {
                mFamilyData.ifInFamily = false;
            }
        }
        // The no_coc status only empties the member cache; the in-family flag and the other caches
        // are left as they are.
        if (msg.result == NetProto.msg_g2c_coc_load_base.status.no_coc)
        {
            mMemberDataDic.Clear();
        }
    }
    /// <summary>
    /// Returns null for a guid that is not in the cache, so callers must check before use.
    /// </summary>
    public FamilyMemberData GetMemberDataByGuid(ulong guid)
    {
        if (mMemberDataDic.ContainsKey(guid))
        {
            return mMemberDataDic[guid];
        }
        else
        {
            return null;
        }
    }
    public FamilyData GetFamilyData()
    {
        return mFamilyData;
    }
    /// <summary>
    /// The getters hand out the live collections rather than copies; anything a caller adds or
    /// removes changes the manager's state directly.
    /// </summary>
    public Dictionary<ulong, FamilyMemberData> GetFamilyMemberDatas()
    {
        return mMemberDataDic;
    }
    public Dictionary<ulong, FamilyRequesterData> GetFamilyRequesterDatas()
    {
        return mFamilyRequesterDataDic;
    }
    public Dictionary<ulong, FamilySimpleData> GetRandomFamilyDatasDic()
    {
        return mRandomFamilySimpleDatasDic;
    }
    public Dictionary<uint, FamilyAssBuildData> GetAssBuildDatasDic()
    {
        return mFamilyAssBuildDatasDic;
    }
    public Dictionary<uint, FamilyAssTreaData> GetAssTreaDatasDic()
    {
        return mFamilyAssTreaDatasDic;
    }
    public Dictionary<ulong, FamilySimpleData> GetSearchFamilySimpleDatas()
    {
        return mSearchFamilySimpleDatasDic;
    }
    public List<FamilyTechData> GetFamilyTechDatas()
    {
        return mFamilyTechDatas;
    }
    public List<FamilyRankData> GetFamilyRankDatas()
    {
        return mFamilyRankDatas;
    }
    #endregion

    #region 私有更新方法

    /// <summary>
    /// A null base_info is ignored. Init is called with its default ifMy of true, so this marks the
    /// player as in a family and may broadcast FamilyUpLevelDone when the level rises.
    /// </summary>
    public void UpdateBaseInfo(NetProto.msg_coc_base base_info)
    {
        if (base_info != null)
        {
            mFamilyData.Init(base_info);
        }
    }

    /// <summary>
    /// With ifAdd false the cache is replaced by the list; with ifAdd true entries are merged. A
    /// known guid is re-inited in place, so references held elsewhere see the new values. A null
    /// list leaves the cache untouched, even in replace mode.
    /// </summary>
    private void UpdateMembersInfo(List<NetProto.msg_coc_member> member_info, bool ifAdd = false)
    {
        if (member_info != null)
        {
            if (!ifAdd)
                mMemberDataDic.Clear();
            for (int i = 0; i < member_info.Count; i++)
            {
                FamilyMemberData memData = new FamilyMemberData();
                memData.Init(member_info[i]);
                if (!mMemberDataDic.ContainsKey(memData.guid))
                {
                    mMemberDataDic.Add(memData.guid, memData);
                }
                else
                {
                    mMemberDataDic[member_info[i].guid].Init(member_info[i]);
                }

            }
        }
    }
    #endregion

    /// <summary>
    /// Rebuilds the tech list without checking a result code. Each entry works out its own unlock
    /// flag during Init.
    /// </summary>
    public void Oncoc_tech_list(NetProto.msg_g2c_coc_tech_list msg)
    {
        mFamilyTechDatas.Clear();
        for (int i = 0; i < msg.tech.Count; i++)
        {
            FamilyTechData fTecData = new FamilyTechData();
            fTecData.Init(msg.tech[i]);
            mFamilyTechDatas.Add(fTecData);
        }
    }

    /// <summary>
    /// Same replace-or-merge rule as UpdateMembersInfo, applied to pending join requesters.
    /// </summary>
    private void UpdateRequestersInfo(List<NetProto.msg_coc_reqer> reqer_info, bool ifAdd = false)
    {
        if (reqer_info != null)
        {
            if (!ifAdd)
                mFamilyRequesterDataDic.Clear();
            for (int i = 0; i < reqer_info.Count; i++)
            {
                FamilyRequesterData reqData = new FamilyRequesterData();
                reqData.Init(reqer_info[i]);
                if (!mFamilyRequesterDataDic.ContainsKey(reqData.guid))
                {
                    mFamilyRequesterDataDic.Add(reqData.guid, reqData);
                }
                else
                {
                    mFamilyRequesterDataDic[reqer_info[i].guid].Init(reqer_info[i]);
                }
            }
        }
    }
    /// <summary>
    /// On success the player becomes Owner. The broadcast fires even when base_info is missing, in
    /// which case the cached family data is not refreshed.
    /// </summary>
    public void LoadCreateFamilyResponse(NetProto.msg_g2c_coc_create msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_create.status.succeed)
        {
            if (msg.base_info != null)
            {
                mMyPost = (int)FmlPost.Owner;
                UpdateBaseInfo(msg.base_info);
            }
            Messenger.Broadcast<bool>(EventName.JoinOrExitFamily, true);
        }
        else if (msg.result == NetProto.msg_g2c_coc_create.status.have_coc)
        {
        }
    }
    /// <summary>
    /// Direct join success sets only coc_id and the flag; other family fields wait for a later load
    /// or push. The post comes from the FAMILY_JOIN_DEFAULT_POST config. The succeed_req status
    /// (request pending) changes nothing.
    /// </summary>
    public void OnJoinFamilyResponse(NetProto.msg_g2c_coc_join msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_join.status.succeed)
        {
            mFamilyData.coc_id = msg.coc_id;
            mFamilyData.ifInFamily = true;
            mMyPost = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString((int)ShareConfigID.FAMILY_JOIN_DEFAULT_POST, "value"));
            Messenger.Broadcast<bool>(EventName.JoinOrExitFamily, true);
        }
        else if (msg.result == NetProto.msg_g2c_coc_join.status.succeed_req)
        {
        }
    }
    /// <summary>
    /// A full list response replaces both the member cache and the requester cache in one step.
    /// </summary>
    public void On_coc_member_list(NetProto.msg_g2c_coc_member_list msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_member_list.status.succeed)
        {
            UpdateMembersInfo(msg.member);
            UpdateRequestersInfo(msg.reqer);
        }
    }
    /// <summary>
    /// Leaving clears membership, requesters, members and both assistance caches before the
    /// broadcast, so listeners already see empty data. Rank, tech, search and random lists are
    /// kept.
    /// </summary>
    public void OnExitFamilyResponse(NetProto.msg_g2c_coc_exit msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_exit.status.succeed)
        {
            mFamilyData.ifInFamily = false;
            mFamilyRequesterDataDic.Clear();
            mMemberDataDic.Clear();
            mFamilyAssBuildDatasDic.Clear();
            mFamilyAssTreaDatasDic.Clear();
            Messenger.Broadcast<bool>(EventName.JoinOrExitFamily, false);
        }
    }

    /// <summary>
    /// Refusing and agreeing have the same local effect: the requester leaves the pending list.
    /// Nothing is added to the member cache here.
    /// </summary>
    public void OnDisAgreeOtherResponse(NetProto.msg_g2c_coc_req_refuse msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_req_refuse.status.succeed)
        {
            if (mFamilyRequesterDataDic.ContainsKey(msg.tar_guid))
            {
                mFamilyRequesterDataDic.Remove(msg.tar_guid);
            }
        }
    }
    /// <summary>
    /// Splits the config string on '|' and parses each part. For example "10|20|30" gives [10, 20,
    /// 30]; an empty or non-numeric part makes int.Parse throw.
    /// </summary>
    public int[] GetJoinFmlHonorLimitArr()
    {
        string honorLvLimitStr = TableDataManager.GetInstance().shareconfigTable.GetString((int)ShareConfigID.FAMILY_JOIN_HONOR_LIMIT, "value");
        string[] honorLvLimit = honorLvLimitStr.Split('|');
        int[] intHonorLvLimit = new int[honorLvLimit.Length];
        for (int i = 0; i < honorLvLimit.Length; i++)
        {
            intHonorLvLimit[i] = int.Parse(honorLvLimit[i]);
        }
        return intHonorLvLimit;
    }

    /// <summary>
    /// The search cache is rebuilt on each success. Dictionary.Add throws if one message holds the
    /// same coc_id twice.
    /// </summary>
    public void OnSearchResponse(NetProto.msg_g2c_coc_search msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_search.status.succeed)
        {
            mSearchFamilySimpleDatasDic.Clear();
            for (int i = 0; i < msg.coc_arr.Count; i++)
            {
                FamilySimpleData data = new FamilySimpleData();
                data.Init(msg.coc_arr[i]);
                mSearchFamilySimpleDatasDic.Add(data.coc_id, data);
            }
        }
    }
    public void OnAgreeOtherResponse(NetProto.msg_g2c_coc_req_agree msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_req_agree.status.succeed)
        {
            if (mFamilyRequesterDataDic.ContainsKey(msg.tar_guid))
            {
                mFamilyRequesterDataDic.Remove(msg.tar_guid);
            }
        }
    }
    /// <summary>
    /// No result check: the target is dropped from the cache whenever this message arrives. An
    /// unknown guid is ignored.
    /// </summary>
    public void OnKickMemResponse(NetProto.msg_g2c_coc_kick_member msg)
    {
        if (mMemberDataDic.ContainsKey(msg.tar_guid))
        {
            mMemberDataDic.Remove(msg.tar_guid);
        }
    }
    /// <summary>获取帮会的最高等级上限</summary>
    public int GetMaxFamilyLevelLimit()
    {
        // The maximum level is taken as the number of rows in familyTable.
        return TableDataManager.GetInstance().familyTable.GetIDList().Count;
    }
    /// <summary>
    /// Rebuilds the random family list on success, with the same duplicate-key rule as
    /// OnSearchResponse.
    /// </summary>
    public void OnSendRandomListMsgResponse(NetProto.msg_g2c_coc_rand_list msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_rand_list.status.succeed)
        {
            mRandomFamilySimpleDatasDic.Clear();
            for (int i = 0; i < msg.coc_arr.Count; i++)
            {
                FamilySimpleData data = new FamilySimpleData();
                data.Init(msg.coc_arr[i]);
                mRandomFamilySimpleDatasDic.Add(data.coc_id, data);
            }
        }
    }

    /// <summary>
    /// Rebuilds the ranking list in the order the server sent it.
    /// </summary>
    public void OnSendRankListMsgResponse(NetProto.msg_g2c_coc_rank_list msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_rank_list.status.succeed)
        {
            mFamilyRankDatas.Clear();
            for (int i = 0; i < msg.coc_arr.Count; i++)
            {
                FamilyRankData data = new FamilyRankData();
                data.Init(msg.coc_arr[i]);
                mFamilyRankDatas.Add(data);
            }
        }
    }
    public void LoadEditFamilyResponse(NetProto.msg_g2c_coc_change_base msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_change_base.status.succeed)
        {
            UpdateBaseInfo(msg.base_info);
        }
    }
    /// <summary>
    /// Outside a family this reports Member even if mMyPost still holds an older value.
    /// </summary>
    public int GetMyPostInFamily()
    {
        if (mFamilyData.ifInFamily)
            return mMyPost;
        else
            return (int)FmlPost.Member;
    }
    /// <summary>
    /// Updates two posts: the player's own (from msg.post), but only when the player's guid is in
    /// the member cache, and the target's (from msg.tar_post). If the player's own entry is
    /// missing, mMyPost keeps its old value.
    /// </summary>
    public void Oncoc_change_post(NetProto.msg_g2c_coc_change_post msg)
    {
        if (mFamilyData.ifInFamily)
        {
            if (mMemberDataDic.ContainsKey(PlayerManager.GetInstance().Guid))
            {
                mMemberDataDic[PlayerManager.GetInstance().Guid].post = msg.post;
                mMyPost = (int)msg.post;
            }
            if (mMemberDataDic.ContainsKey(msg.tar_guid))
            {
                mMemberDataDic[msg.tar_guid].post = msg.tar_post;
            }
        }
    }

    /// <summary>
    /// Overwrites only id, name, level, photo and post; other family fields keep their values. A
    /// coc_id of 0 is read as not being in a family.
    /// </summary>
    public void Oncoc_base_info_push(NetProto.msg_g2c_coc_base_info_push msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_base_info_push.status.succeed)
        {
            mFamilyData.coc_id = msg.coc_id;
            mFamilyData.name = msg.name;
            mFamilyData.lv = msg.lv;
            mFamilyData.photo_id = msg.photo_id;
            mMyPost = (int)msg.post;
            if (mFamilyData.coc_id == 0)
            {
                mFamilyData.ifInFamily = false;
            }
            else
            {
                mFamilyData.ifInFamily = true;
            }
        }
    }
    /// <summary>
    /// Resets the id and flag and clears the requester, search, random and member caches before the
    /// broadcast. The assistance caches are not touched here.
    /// </summary>
    public void Oncoc_kicked_push(NetProto.msg_g2c_coc_kicked_push msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_kicked_push.status.succeed)
        {
            mFamilyData.ifInFamily = false;
            mFamilyData.coc_id = 0;//重置工会编号
            mFamilyRequesterDataDic.Clear();
            mRandomFamilySimpleDatasDic.Clear();
            mSearchFamilySimpleDatasDic.Clear();
            mMemberDataDic.Clear();
            Messenger.Broadcast<bool>(EventName.JoinOrExitFamily, false);
        }
    }

    /// <summary>
    /// Additions are merged first and deletions applied after, so a guid listed in both ends up
    /// removed.
    /// </summary>
    public void Oncoc_reqer_sync_push(NetProto.msg_g2c_coc_reqer_sync_push msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_reqer_sync_push.status.succeed)
        {
            UpdateRequestersInfo(msg.add_reqer, true);
            for (int i = 0; i < msg.del_reqer.Count; i++)
            {
                if (mFamilyRequesterDataDic.ContainsKey(msg.del_reqer[i]))
                {
                    mFamilyRequesterDataDic.Remove(msg.del_reqer[i]);
                }
            }
        }
    }
    /// <summary>
    /// Removal from the defense map is requested for every deleted guid, even one that was not in
    /// the member cache.
    /// </summary>
    public void Oncoc_member_sync_push(NetProto.msg_g2c_coc_member_sync_push msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_member_sync_push.status.succeed)
        {
            UpdateMembersInfo(msg.add_member, true);
            for (int i = 0; i < msg.del_member.Count; i++)
            {
                if (mMemberDataDic.ContainsKey(msg.del_member[i]))
                {
                    mMemberDataDic.Remove(msg.del_member[i]);
                }
                //在地图上找到该玩家，则删掉
                MonoSingleton<FamilyMapDataManager>.GetInstance().RemoveDefensePlayer(msg.del_member[i]);
            }
        }
    }
    /// <summary>获取家族功能子项的Sprite名字</summary>
    public string GetSonFuncSpriteName(FmlSonFucnEmum pEmum)
    {
        string backName = string.Empty;
        // Each function value maps to a fixed sprite name; any value not listed returns an empty
        // string.
        switch (pEmum)
        {
            case FmlSonFucnEmum.Land:
                backName = "family_wangguolingdi01";
                break;
            case FmlSonFucnEmum.Chancel:
                backName = "family_wangguoshengdian01";
                break;
            case FmlSonFucnEmum.Donate:
                backName = "family_wangguoyuanzhu01";
                break;
            case FmlSonFucnEmum.Battle:
                backName = "family_wangguotaofa01";
                break;
            case FmlSonFucnEmum.Shop:
                backName = "family_wangguoshangdian01";
                break;
        }
        return backName;
    }
    /// <summary>获取家族功能子项的名字</summary>
    public string GetSonFuncName(FmlSonFucnEmum pEmum)
    {
        string backName = string.Empty;
        // Names come from Lang by fixed UI string ids; any value not listed returns an empty
        // string.
        switch (pEmum)
        {
            case FmlSonFucnEmum.Land:
                backName = Lang.GetUIString(18351);
                break;
            case FmlSonFucnEmum.Chancel:
                backName = Lang.GetUIString(17916);
                break;
            case FmlSonFucnEmum.Donate:
                backName = Lang.GetUIString(17928);
                break;
            case FmlSonFucnEmum.Battle:
                backName = Lang.GetUIString(17929);
                break;
            case FmlSonFucnEmum.Shop:
                backName = Lang.GetUIString(17917);
                break;
        }
        return backName;
    }
    /// <summary>获取家族功能子项的开放等级</summary>
    public int GetSonFuncOpenLv(FmlSonFucnEmum pEmum)
    {
        TableInfo share = TableDataManager.GetInstance().shareconfigTable;
        int backTime = 0;

        // Each case parses its own config entry as an int; any value not listed returns 0.
        switch (pEmum)
        {
            case FmlSonFucnEmum.Land:
                backTime = int.Parse(share.GetString((int)ShareConfigID.FML_LAND_UNLOCKMAP_LEVEL, "value"));
                break;
            case FmlSonFucnEmum.Chancel:
                backTime = int.Parse(share.GetString((int)ShareConfigID.FML_SHENGDIAN_MIN_LEVEL, "value"));
                break;
            case FmlSonFucnEmum.Donate:
                backTime = int.Parse(share.GetString((int)ShareConfigID.FML_DONATE_OPEN_LEVEL, "value"));
                break;
            case FmlSonFucnEmum.Battle:
                backTime = int.Parse(share.GetString((int)ShareConfigID.FML_BATTLE_OPEN_LEVEL, "value"));
                break;
            case FmlSonFucnEmum.Shop:
                backTime = int.Parse(share.GetString((int)ShareConfigID.FML_SHOP_OPEN_LEVEL, "value"));
                break;
        }
        return backTime;
    }
    /// <summary>
    /// Rebuilds the building-assist cache without a result check; a duplicate assist_id in one
    /// message makes Add throw.
    /// </summary>
    public void Sendcoc_ass_build_loadResponse(NetProto.msg_g2c_coc_ass_build_load msg)
    {
        mFamilyAssBuildDatasDic.Clear();
        for (int i = 0; i < msg.assist_arr.Count; i++)
        {
            FamilyAssBuildData assData = new FamilyAssBuildData();
            assData.Init(msg.assist_arr[i]);
            mFamilyAssBuildDatasDic.Add(assData.assist_id, assData);
        }
    }
    /// <summary>
    /// Same rebuild for the treasure-assist cache.
    /// </summary>
    public void Sendcoc_ass_trea_loadResponse(NetProto.msg_g2c_coc_ass_trea_load msg)
    {
        mFamilyAssTreaDatasDic.Clear();
        for (int i = 0; i < msg.assist_arr.Count; i++)
        {
            FamilyAssTreaData assData = new FamilyAssTreaData();
            assData.Init(msg.assist_arr[i]);
            mFamilyAssTreaDatasDic.Add(assData.assist_id, assData);
        }
    }
    /// <summary>由数据同步主动增加request数据</summary>
    /// <param name="datAssTrea"></param>
    public void AddATreaDonateDataToDic(NetProto.msg_coc_ass_trea datAssTrea)
    {
        // Adds only new ids; if the assist_id is already cached, the incoming data is thrown away
        // rather than merged.
        FamilyAssTreaData assData = new FamilyAssTreaData();
        assData.Init(datAssTrea);
        if (!mFamilyAssTreaDatasDic.ContainsKey(assData.assist_id))
        {
            mFamilyAssTreaDatasDic.Add(assData.assist_id, assData);
        }
    }


    /// <summary>
    /// Deletions run before upserts, so an id that appears in both lists ends up present with the
    /// new data.
    /// </summary>
    internal void Oncoc_ass_build_sync_push(NetProto.msg_g2c_coc_ass_build_sync_push msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_ass_build_sync_push.status.succeed)
        {
            for (int i = 0; i < msg.del_ass_idx.Count; i++)
            {
                if (mFamilyAssBuildDatasDic.ContainsKey(msg.del_ass_idx[i]))
                {
                    mFamilyAssBuildDatasDic.Remove(msg.del_ass_idx[i]);
                }
            }
            for (int i = 0; i < msg.assist_data.Count; i++)
            {
                if (mFamilyAssBuildDatasDic.ContainsKey(msg.assist_data[i].assist_id))
                {
                    mFamilyAssBuildDatasDic[msg.assist_data[i].assist_id].Init(msg.assist_data[i]);
                }
                else
                {
                    FamilyAssBuildData assData = new FamilyAssBuildData();
                    assData.Init(msg.assist_data[i]);
                    mFamilyAssBuildDatasDic.Add(assData.assist_id, assData);
                }
            }
        }
    }
    /// <summary>
    /// Upserts the single returned request: it re-inits the cached entry, or adds a new one.
    /// </summary>
    internal void Oncoc_ass_build_requestRespond(NetProto.msg_g2c_coc_ass_build_request msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_ass_build_request.status.succeed)
        {
            if (mFamilyAssBuildDatasDic.ContainsKey(msg.build_item.assist_id))
            {
                mFamilyAssBuildDatasDic[msg.build_item.assist_id].Init(msg.build_item);
            }
            else
            {
                FamilyAssBuildData assData = new FamilyAssBuildData();
                assData.Init(msg.build_item);
                mFamilyAssBuildDatasDic.Add(assData.assist_id, assData);
            }
        }
    }
    /// <summary>
    /// Same delete-then-upsert order as the building sync, applied to treasure assists.
    /// </summary>
    internal void Oncoc_ass_trea_sync_push(NetProto.msg_g2c_coc_ass_trea_sync_push msg)
    {
        if (msg.result == NetProto.msg_g2c_coc_ass_trea_sync_push.status.succeed)
        {
            for (int i = 0; i < msg.del_ass_idx.Count; i++)
            {
                if (mFamilyAssTreaDatasDic.ContainsKey(msg.del_ass_idx[i]))
                {
                    mFamilyAssTreaDatasDic.Remove(msg.del_ass_idx[i]);
                }
            }
            for (int i = 0; i < msg.assist_data.Count; i++)
            {
                if (mFamilyAssTreaDatasDic.ContainsKey(msg.assist_data[i].assist_id))
                {
                    mFamilyAssTreaDatasDic[msg.assist_data[i].assist_id].Init(msg.assist_data[i]);
                }
                else
                {
                    FamilyAssTreaData assData = new FamilyAssTreaData();
                    assData.Init(msg.assist_data[i]);
                    mFamilyAssTreaDatasDic.Add(assData.assist_id, assData);
                }
            }
        }
    }

    /// <summary>
    /// Server time is converted from ms to seconds, and elapsed time is clamped to 0 when joinTime
    /// is in the future. The result is true while elapsed &lt; recruit time: with a recruit time of
    /// 86400, joining 3600 s ago leaves 82800, so true; exactly 86400 s ago gives false.
    /// </summary>
    public bool IsInRecruitTime(uint joinTime)
    {
        uint recruitTime = uint.Parse(TableDataManager.GetInstance().shareconfigTable.GetString((int)ShareConfigID.FML_RECRUITTIME, "value"));
        ulong curServerTime = ((ServerTimer.GetInstance().GetServerTime() / 1000) <= joinTime) ? 0 : ServerTimer.GetInstance().GetServerTime() / 1000 - joinTime;
        long diffValue = recruitTime - (long)curServerTime;
        if (diffValue > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Uses the player's own join_coc_tm. Unlike IsInRecruitTime, the boundary is inclusive, so
    /// elapsed == recruit time still counts as new.
    /// </summary>
    public bool IfIIsNewOne()
    {
        bool backIfNew = false;
        uint joinTime = FamilyManager.GetInstance().join_coc_tm;
        uint recruitValue = uint.Parse(TableDataManager.GetInstance().shareconfigTable.GetString((int)ShareConfigID.FML_RECRUITTIME, "value"));

        ulong curServerTime = ServerTimer.GetInstance().GetServerTime() / 1000 - joinTime;
        long diffValue = recruitValue - (long)curServerTime;
        if (diffValue >= 0)
        {
            backIfNew = true;
        }
        else
        {
            backIfNew = false;
        }
        return backIfNew;
    }

    /// <summary>
    /// Only the first tech whose property type is rob is counted. The value in thousandths becomes
    /// a multiplier: 150 gives (150+1000)/1000 = 1.15, and no rob tech gives 1.0.
    /// </summary>
    public float GetFamilyRobBuffValue()
    {
        int addRate = 0;
        for (int i = 0; i < mFamilyTechDatas.Count; i++)
        {
            int[] techIntArr = TableDataManager.GetInstance().family_technologyTable.GetIntArray(
                (int)mFamilyTechDatas[i].char_tech_id, "tech_propety");
            if (techIntArr[0] == (int)eEfficaciesType.FML_TECH_EFF_ROB)//如果这个家技能是增加抢夺
            {
                addRate = TableDataManager.GetInstance().family_technologyTable.GetIntArray(
                (int)mFamilyTechDatas[i].char_tech_id, "tech_propety")[1];
                break;
            }
        }
        return (addRate + 1000) * 1.0f / 1000.0f;
    }
    #endregion
}
