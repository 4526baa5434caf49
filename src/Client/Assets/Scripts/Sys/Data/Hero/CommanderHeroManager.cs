/*
 * Keeps one CommanderHeroData for each commander family, where the family is a data id divided by
 * 100. The list is built from the captain table and filled with ownership, life, experience and
 * battle state from server load and grant messages. Whenever a loaded commander has a nonzero
 * recover time, a CaptainReliveTimeTask is queued; when it runs it asks the server to finish the
 * revive, and the reply handler marks the commander alive. The Legend methods save, swap and
 * restore which commander carries the battle flag. Guide data replaces the list until
 * CleanGuideFaleData reloads it from the server.
 */
using System;
using System.Collections.Generic;

using Common.Base;


using NetProto;
using UnityEngine;

public class CommanderHeroManager : Singleton<CommanderHeroManager>
{
    /// <summary>
    /// Entries follow the order of TotalCaptainIDList, and each entry's id is its position there.
    /// </summary>
    private List<CommanderHeroData> mCommandersList = new List<CommanderHeroData>();
    public List<int> IDlist;
    /// <summary>
    /// Distinct family numbers below 9000 in table order; rows 1201 and 1202 both give family 12,
    /// stored once.
    /// </summary>
    private List<int> TotalCaptainIDList;
    public int VIDEO_HERO_ID = 0;
    public int VIDEO_curSkill = 0;
    internal readonly int MaxLevel = 20;
    /// <summary>
    /// Data id saved by SaveCurBattleCommanderForLegend; 0 means nothing to restore.
    /// </summary>
    int mRecordCurBattleCommanderIDForLegend = 0;
    public bool ifGuideFaleData = false;

    public CommanderHeroManager() 
    {
        TableInfo mInfo = Singleton<TableDataManager>.GetInstance().captainTable;
        IDlist = mInfo.GetIDList();
        TotalCaptainIDList = new List<int>();
        var iDlistLength = IDlist.Count;
        for (int i = 0; i < iDlistLength; i++)
        {
            //去掉id>9000 奇奇怪怪的将领
            var commanderId = IDlist[i] / 100;
            if (!TotalCaptainIDList.Contains(commanderId) && commanderId < 9000)
            {
                TotalCaptainIDList.Add(commanderId);       
            }
        }
        // Registered once, when the singleton is built, to receive revive-complete replies.
        NetMsgQueue.AddHandler((ushort)NetProto.MsgID.MsgIDGCCaptainRecoverCmpBack, OnGGetCaptainReliveBack);
    }

    /// <summary>
    /// Call this before SetCurBattleCommanderForLegend so that RecoverCurBattleCommanderForLegend
    /// can put the original back.
    /// </summary>
    public void SaveCurBattleCommanderForLegend()
    {
        mRecordCurBattleCommanderIDForLegend = 0;
        CommanderHeroData lastCommanderData = GetCurBattleCommander();
        if (lastCommanderData != null)
        {
            mRecordCurBattleCommanderIDForLegend = lastCommanderData.heroID;
        }
    }

    public void SetCurBattleCommanderForLegend(int commanderID)
    {
        // A nonpositive id is ignored, and the current battle flag is left unchanged.
        if (commanderID <= 0)
        {
            return;
        }

        CommanderHeroData lastCommanderData = GetCurBattleCommander();
        if(lastCommanderData!= null)
        {
            lastCommanderData.ifBattle = false;
        }
        for (int i = 0; i < mCommandersList.Count; ++i)
        {
            // Matching is by family, so a data id at any level selects the commander; only the
            // first match is flagged.
            if (mCommandersList[i].heroID / 100 != commanderID / 100)
            {
                continue;
            }
            mCommandersList[i].ifBattle = true;
            break;
        }
    }

    public void RecoverCurBattleCommanderForLegend()
    {
        // Clears the current flag first; if no id was saved, no commander is in battle afterward.
        CommanderHeroData lastCommanderData = GetCurBattleCommander();
        if (lastCommanderData != null)
        {
            lastCommanderData.ifBattle = false;
        }

        if (mRecordCurBattleCommanderIDForLegend > 0)
        {
            for (int i = 0; i < mCommandersList.Count; ++i)
            {
                if (mCommandersList[i].heroID / 100 != mRecordCurBattleCommanderIDForLegend / 100)
                {
                    continue;
                }
                mCommandersList[i].ifBattle = true;
                break;
            }
        }
    }


    public void OnGGetCaptainReliveBack(object sender, EventArgs pk)
    {
        var package = ((EventArgsNetPackage)pk).package;
        msg_g2c_captain_recover_complete data = package.GetProtoData<msg_g2c_captain_recover_complete>();
        // Acts only on result 0. The returned data id's family is expected to be in the list.
        if (data.result == 0)
        {
            CommanderHeroData comHeroData = GetSpecialCaptainByDataId((int)data.dataid);
            comHeroData.ifAlive = true;
            comHeroData.diedTime = 0;
            Messenger.Broadcast<int>("CAPTAIN_RELIVE_COMPETE", (int)data.dataid);
            Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        }
    }

    public int GetTotalCaptainIDListCount()
    {
        return TotalCaptainIDList.Count;
    }

    /// <summary>
    /// Returns the last flagged entry, while GetIsBattleCommander returns the first; they differ
    /// only when several are flagged, as after SetGuideFaleData.
    /// </summary>
    public CommanderHeroData GetCurBattleCommander()
    {
        CommanderHeroData result = null;
        foreach (var item in mCommandersList)
        {
            if (item.ifBattle)
                result = item;
        }
        return result;
    }

    public List<CommanderHeroData> GetCommandersLists()
    {
        return mCommandersList;
    }

    public override void OnUninitSingleton()
    {
    }

    public CommanderHeroData GetIsBattleCommander()
    {
        for (int i = 0; i < mCommandersList.Count; i++)
        {
            if (mCommandersList[i].ifBattle)
            {
                return mCommandersList[i];
            }
        }
        return null;
    }

    //初始化时候从服务器获取
    public void GetCaptainDatasFromServer(msg_g2c_captain_load msgG2CCaptain)
    {
        // Rebuilds the list from nothing, one entry per family, whether or not the player owns it.
        if (mCommandersList != null)
        {
            mCommandersList.Clear();
        }
        var captainCount = TotalCaptainIDList.Count;
        var datasCount = msgG2CCaptain.captain_array.Count;

        for (int i = 0; i < captainCount; i++)
        {
            var captainID = TotalCaptainIDList[i];
            CommanderHeroData comHeroData = new CommanderHeroData();
            var doIHaveThisLeader = false;
            msg_Captain msgCaptain = null;
            // Scans every server entry; if two share a family, the later one wins.
            for (int j = 0; j < datasCount; j++)
            {
                var commanderID = (int)msgG2CCaptain.captain_array[j].dataid / 100;
                if (commanderID == captainID)
                {
                    doIHaveThisLeader = true;
                    msgCaptain = msgG2CCaptain.captain_array[j];
                }
            }
            comHeroData.ifHave = doIHaveThisLeader;
            if (doIHaveThisLeader)
            {
                comHeroData.InitById(i, (int)msgCaptain.dataid);
                // recover_tm 0 means alive. A nonzero value is kept as diedTime and starts a
                // revive timer from that time.
                comHeroData.ifAlive = (msgCaptain.recover_tm == 0) ? true : false;
                comHeroData.diedTime = (long)msgCaptain.recover_tm;
                comHeroData.curSkill = (int)msgCaptain.skill_step;
                comHeroData.curExp = (int)msgCaptain.exp;
                comHeroData.ifBattle = (msgCaptain.state == 1) ? true : false;
                if (comHeroData.diedTime != 0)
                {
                    var cmd = new CaptainReliveTimeTask(comHeroData.RecoverTime, (ulong)comHeroData.diedTime,comHeroData.heroID);
                    MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(cmd);
                }
            }
            else
            {
                // Unowned commanders use their level-1 row, family * 100 + 1, so family 12 loads
                // row 1201 for display.
                comHeroData.InitById(i, captainID * 100 + 1);
                comHeroData.ifAlive = false;
                comHeroData.diedTime = 0;
                comHeroData.curSkill = 1;
                comHeroData.curExp = 0;
                comHeroData.ifBattle = false;
            }
            mCommandersList.Add(comHeroData);
        }
    }

    //后台发放数据
    public void AddCaptainDatasFromServer(List<msg_Captain> captain_array, string reason)
    {
        if (mCommandersList != null)
        {

            var count = captain_array.Count;
            for (int j = 0; j < count; j++)
            {
                // Updates the existing entry in place and keeps its list index as id; the family
                // must already be in the list.
                CommanderHeroData comd_Leader = GetSpecialCaptainByDataId((int)captain_array[j].dataid);
                comd_Leader.InitById(comd_Leader.id, (int)captain_array[j].dataid);
                comd_Leader.ifHave = true;
                comd_Leader.ifAlive = (captain_array[j].recover_tm == 0) ? true : false;
                comd_Leader.diedTime = (long)captain_array[j].recover_tm;
                comd_Leader.curSkill = (int)captain_array[j].skill_step;
                comd_Leader.curExp = (int)captain_array[j].exp;
                comd_Leader.ifBattle = (captain_array[j].state == 1) ? true : false;
                if (comd_Leader.diedTime != 0)
                {
                    var cmd = new CaptainReliveTimeTask(comd_Leader.RecoverTime, (ulong)comd_Leader.diedTime, comd_Leader.heroID);
                    MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(cmd);
                }
            }
            Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
            Messenger.Broadcast("CAPTAIN_GET_NEW_CAPTAIN");
        }
    }

    public CommanderHeroData GetSpecialCaptainByDataId(int dataid)
    {
        CommanderHeroData result = null;
        foreach (var item in mCommandersList)
        {
            if (item.heroID / 100 == dataid / 100)
                result = item;
        }
        return result;
    }

    public CommanderHeroData GetSpecialCaptainById(int pId)
    {
        CommanderHeroData result = null;
        foreach (var item in mCommandersList)
        {
            if (item.id == pId)
                result = item;
        }
        return result;
    }

    /// <summary>
    /// Unlike AddCaptainDatasFromServer, this leaves ifHave and ifBattle unchanged. It still
    /// broadcasts when no entry matches.
    /// </summary>
    public void RefreshBattleCommanderInfo(msg_Captain commander)
    {
        var comma = GetSpecialCaptainByDataId((int)commander.dataid);
        var comSer = commander;
        if (comma != null)
        {
            comma.InitById(comma.id, (int)comSer.dataid);
            comma.ifAlive = (comSer.recover_tm == 0) ? true : false;
            comma.diedTime = (long)comSer.recover_tm;
            comma.curSkill = (int)comSer.skill_step;
            comma.curExp = (int)comSer.exp;
            if (comma.diedTime != 0)
            {
                var cmd = new CaptainReliveTimeTask(comma.RecoverTime, (ulong)comma.diedTime, comma.heroID);
                MonoSingleton<TimeTaskManager>.GetInstance().AddCommand(cmd);
            }
        }
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    public void UnlockCommander(List<uint> commanders)
    {
        for (int i = 0; i < commanders.Count; ++i)
        {
            CommanderHeroData commanderData = GetSpecialCaptainByDataId((int)commanders[i]);
            // Entries already owned are left alone. Newly owned ones get starting state without
            // InitById, so they keep the table stats loaded earlier.
            if (!commanderData.ifHave)
            {
                commanderData.ifHave = true;
                commanderData.diedTime = 0;
                commanderData.ifAlive = true;
                commanderData.curSkill = 1;
                commanderData.curExp = 0;
                commanderData.ifBattle = false;
            }
        }
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        Messenger.Broadcast("CAPTAIN_GET_NEW_CAPTAIN");
    }

    public void SetCommanderRead(int v)
    {
        // Stores 1 under "{shortGuid}#{v}". GetNewGetCaptain and HaveShow read this key with
        // heroID / 100, so v is matched as a family number.
        PlayerPrefs.SetInt(string.Format("{0}#{1}", Singleton<PlayerManager>.GetInstance().GetShortGuid(), v), 1);
    }

    public CommanderHeroData GetNewGetCaptain()
    {
        for (int i = 0; i < mCommandersList.Count; i++)
        {
            // Returns the first owned commander whose read flag is unset, or null if every owned
            // one has been read.
            var new01 = PlayerPrefs.GetInt(string.Format("{0}#{1}", Singleton<PlayerManager>.GetInstance().GetShortGuid(), mCommandersList[i].heroID / 100), 0);
            if (new01 == 0 && mCommandersList[i].ifHave)
            {
                return mCommandersList[i];
            }
        }
        return null;
    }

    public bool HaveShow()
    {
        // True as soon as any commander's read flag is set, whether or not it is owned.
        var show = false;
        for (int i = 0; i < mCommandersList.Count; i++)
        {
            var read = PlayerPrefs.GetInt(string.Format("{0}#{1}", Singleton<PlayerManager>.GetInstance().GetShortGuid(), mCommandersList[i].heroID / 100), 0);
            if (read == 1)
            {
                return true;
            }
        }
        return show;
    }

    public void SetGuideFaleData()
    {
        ifGuideFaleData = true;
        var taleDataTable = Singleton<TableDataManager>.GetInstance().userguidefaledata;
        var IDlist = taleDataTable.GetIDList();
        int normalFirstID = 1;
        int normalTenID = 3;
        // Replaces the real list with guide rows of type 3. Each entry's id is the table row's
        // index, not its list position. Every entry is flagged as in battle.
        mCommandersList.Clear();
        for (int i = 0; i < IDlist.Count; ++i)
        {
            var type = taleDataTable.GetInt(IDlist[i] ,"type");
            if (type == normalTenID)
            {
                int curInex = IDlist[i];
                CommanderHeroData comHeroData = new CommanderHeroData();
                comHeroData.ifHave = true;
                var showID = taleDataTable.GetInt(IDlist[i], "dataid");
                comHeroData.InitById(i, showID);
                comHeroData.ifAlive = true;
                comHeroData.diedTime = 0;
                comHeroData.curSkill = 2;
                comHeroData.curExp = 0;
                comHeroData.ifBattle = true;
                mCommandersList.Add(comHeroData);
            }
        }
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    //从服务器重新加载所有的Captain
    public void CleanGuideFaleData()
    {
        ifGuideFaleData = false;
        // The handler is added for each request and removed when the reply arrives, so each reload
        // is handled once.
        NetMsgQueue.AddHandler((ushort)MsgID.MsgIDGCCaptainLoadBack, OnGGetCaptains);
        msg_c2g_captain_load _req = new msg_c2g_captain_load();
        _req.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send<msg_c2g_captain_load>((ushort)MsgID.MsgIDCGCaptainLoad, _req, true);
    }

    private void OnGGetCaptains(object sender, EventArgs pk)
    {
        NetMsgQueue.RemoveHandler((ushort)MsgID.MsgIDGCCaptainLoadBack, OnGGetCaptains);
        var package = ((EventArgsNetPackage)pk).package;
        msg_g2c_captain_load data = package.GetProtoData<msg_g2c_captain_load>();
        // Rebuilds the whole list from the reply, the same way as the initial load.
        GetCaptainDatasFromServer(data);
    }
}


/// <summary>
/// Timer queued with the commander's RecoverTime as duration and its diedTime as start. When
/// TimeTaskManager runs it, it sends a revive-complete request for the stored data id.
/// </summary>
public class CaptainReliveTimeTask : TimeTask
{
    int mCaptainDataID;
    public CaptainReliveTimeTask(int taskDuration, ulong taskBeginTime,int id) : base(taskDuration, taskBeginTime)
    {
        mCaptainDataID = id;
    }

    public override void Excute()
    {
        var captain = Singleton<CommanderHeroManager>.GetInstance().GetSpecialCaptainByDataId(mCaptainDataID);
        // Skips the request if the family is gone or already alive, for example after an earlier
        // reply revived it.
        if (captain == null || captain.ifAlive == true)
        {
            return;
        }
        msg_c2g_captain_recover_complete _req = new msg_c2g_captain_recover_complete();
        _req.guid = Singleton<PlayerManager>.GetInstance().Guid;
        _req.dataid = (uint)mCaptainDataID;
        NetController.Send<msg_c2g_captain_recover_complete>((ushort)NetProto.MsgID.MsgIDCGCaptainRecoverCmp, _req, true);
    }
}
