/*
 * Holds the player's treasures as one slot per treasure type (dataId / 10000) in mTreasureInfoDic,
 * with battleTreasureUIDlist naming the ones in battle. GetTreasuresFormServer rebuilds
 * everything: placeholder slots from the table, then owned treasures from the message, then skills
 * through SkillManager. Later messages update slots through SetTreasuresFormServer. Guide mode
 * swaps in table-defined data, and CleanGuideFaleData requests a fresh sync. mTreasureList is a
 * snapshot that GetTreasures rebuilds on each call.
 */
using System.Collections.Generic;
using NetProto;
using System;
using Common.Base;

public class TreasureManager : Singleton<TreasureManager> 
{
    public bool ifGuideFaleData = false;

    private List<TreasureData> mTreasureList = new List<TreasureData>();
    private List<int> battleTreasureUIDlist = new List<int>();
    private List<int> mLegendNeedTreasures = new List<int>();
    private List<int> mRecordCurBattleTreasureForLegend = new List<int>();

    private Dictionary<int, TreasureData> mTreasureInfoDic = new Dictionary<int, TreasureData>();

	public TreasureManager() 
    {
    }

    // 记录Legend召唤之前的神器组队信息：
    public void RecoverCurBattleTreasuresForLegend()
    {
        // Deep-copies the saved record so that later changes to the battle list do not alter it,
        // and skills are reset to match.
        SetBattleTreasureList(Util.DeepCopy(mRecordCurBattleTreasureForLegend));
        SkillManager.GetInstance().SettingSkills();
    }
    public void SaveCurBattleTreasuresForLegend()
    {
        mRecordCurBattleTreasureForLegend.Clear();
        // Copies rather than aliases, since battleTreasureUIDlist is replaced or edited later.
        mRecordCurBattleTreasureForLegend = Util.DeepCopy(battleTreasureUIDlist); ;
    }

    public void SetLegendNeedTreasures(List<int> treasures)
    {
        mLegendNeedTreasures = treasures;
    }

    public List<int> GetLegendNeedTreasures()
    {
        return mLegendNeedTreasures;
    }

    public void SetTreasureDataBy(TreasureData data, string reason)
    {
        // 适配新的加载
        int equipType = data.dataId / 10000;
        // The slot key is the type, so dataId 30205 goes into slot 3. Only types seeded from the
        // table exist, so a treasure of any other type is dropped; both branches replace the slot.
        if (mTreasureInfoDic.ContainsKey(equipType))
        { 
            if(mTreasureInfoDic[equipType].equipid == 0)
            {
                //  召唤得到的新装备
                mTreasureInfoDic[equipType] = data;
            }
            else
            {
                //  神器转生得到的形象転换
                mTreasureInfoDic[equipType] = data;
            }
        }
    }

    public List<TreasureData> GetTreasures()
    {
        // The same list instance is cleared and refilled on every call, so a list returned earlier
        // changes too. Placeholders with equipid 0 are left out.
        mTreasureList.Clear();
        foreach(KeyValuePair<int, TreasureData> item in mTreasureInfoDic)
        {
            if (item.Value.equipid != 0) 
            {
                mTreasureList.Add(item.Value);
            }
        }
        return mTreasureList;
    }

    public Dictionary<int, TreasureData> GetTreasureDic()
    {
        return mTreasureInfoDic;
    }

    public void GetTreasuresFormServer(msg_g2c_treasures_sync_info msg)
    {
        battleTreasureUIDlist.Clear();
        mTreasureList.Clear();
        mTreasureInfoDic.Clear();

        // 0. 从表里读所有的神器，然后初始化成0.
        List<int> idList = TableDataManager.GetInstance().treasureTable.GetIDList();
        // Each type is seeded once, with the first table row seen for it, and equipid 0 marks it
        // as not owned.
        for(int i = 0; i < idList.Count; i++)
        {
            if(!mTreasureInfoDic.ContainsKey(idList[i]/ 10000))
            {
                TreasureData data = new TreasureData();
                data.InitById(0, idList[i]);
                mTreasureInfoDic.Add(idList[i]/ 10000, data);
            }
        }

        // 1. 首先从服务器取战斗用的神器ID.
        battleTreasureUIDlist = msg.equipids;

        // 2. 取服务器所持有的神器数据：
        for (int i = 0; i < msg.treasures.Count; i++)
        {
            TreasureData temp = new TreasureData();
            temp.InitById((int)msg.treasures[i].uniqueid, msg.treasures[i].treasureid);
            if (battleTreasureUIDlist.Contains(temp.equipid))
            {
                temp.ifInBattle = 1;
            }
            else
            {
                temp.ifInBattle = 0;
            }
            // The quality from the message overrides the one InitById derived from dataId.
            temp.quality = msg.treasures[i].qt;

            SetTreasureDataBy(temp, null);
        }

        SkillManager.GetInstance().SettingSkills();
    }

    public List<int> GetBattleTreasureList()
    {
        return battleTreasureUIDlist;
    }

    /// <summary>
    /// Stores the given list itself, then sets each slot's ifInBattle to 1 when its equipid is in
    /// that list and to 0 otherwise.
    /// </summary>
    public void SetBattleTreasureList(List<int> newList)
    {
        battleTreasureUIDlist = newList;
        foreach (KeyValuePair<int, TreasureData> item in mTreasureInfoDic)
        {
            if(battleTreasureUIDlist.Contains(item.Value.equipid))
            {
                item.Value.ifInBattle = 1;
            }
            else
            {
                item.Value.ifInBattle = 0;
            }
        }
    }

    /// <summary>
    /// Partial update: slots are replaced without a battle-list check, and a red-point change is
    /// broadcast afterward.
    /// </summary>
    public void SetTreasuresFormServer(List<msg_treasure> treasures, string reason = null)
    {
        // 2. 取服务器所持有的神器数据：
        for (int i = 0; i < treasures.Count; i++)
        {
            TreasureData temp = new TreasureData();
            temp.InitById((int)treasures[i].uniqueid, treasures[i].treasureid);
            temp.quality = treasures[i].qt;
            SetTreasureDataBy(temp, reason);
        }

        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    /// <summary>
    /// Divides the id by 10000 to get the type, and returns null when that slot is missing or not
    /// owned.
    /// </summary>
    internal TreasureData GetATreasureFromListByUID(int id)
    {
        int tempi = id / 10000;
        return GetATreasureFromListByUType(tempi);
    }

    internal TreasureData GetATreasureFromListByUType(int type)
    {
        TreasureData one = null;
        if (mTreasureInfoDic.ContainsKey(type) && mTreasureInfoDic[type].equipid > 0)
        {
            one = mTreasureInfoDic[type];
        }
        return one;
    }

    /// <summary>
    /// Finds the index by equipid in the last GetTreasures snapshot and replaces that entry.
    /// </summary>
    public void UpdateWhenATreasureChange(TreasureData tempTreasureData)
    {
        int tempIndex = GetTreasureIndexOfList(tempTreasureData.equipid);
        mTreasureList[tempIndex] = tempTreasureData;
    }

    /// <summary>
    /// Rebuilds mTreasureList without every entry whose equipid matches. A match at any index other
    /// than the first one found is logged.
    /// </summary>
    public void RemoveATreasure(int treasureUID)
    {
        int tempIndex = GetTreasureIndexOfList(treasureUID);
        List<TreasureData> tempList = new List<TreasureData>();

        for (int i = 0; i < mTreasureList.Count; i++)
        {
            if (mTreasureList[i].equipid != treasureUID)
            {
                tempList.Add(mTreasureList[i]);
            }
            else
            {
                if(i != tempIndex)
                {
                    GLogger.LogErrInfo("DEV", "RemoveATreasure");
                }
            }
        }

        mTreasureList = tempList;
    }

    /// <summary>
    /// Returns the first matching index, or 0 when nothing matches.
    /// </summary>
    private int GetTreasureIndexOfList(int teasureUID)
    {
        int tempi = 0;
        for (int i = 0; i < mTreasureList.Count; i++)
        {
            if (mTreasureList[i].equipid == teasureUID)
            {
                tempi = i;
                break;
            }
        }
        return tempi;
    }

    /// <summary>
    /// Guide mode clears the battle list and the snapshot. Then, for each guide row of type 2, it
    /// loads the treasure into its slot with the loop index as equipid and adds the treasure's type
    /// (dataId / 10000) to the battle list.
    /// </summary>
    public void SetGuideFaleData()
    {
        ifGuideFaleData = true;
        TableInfo guideTreasureTable = TableDataManager.GetInstance().userguidefaledata;
        List<int> tempTreasureGuideList = guideTreasureTable.GetIDList();
        battleTreasureUIDlist.Clear();
        mTreasureList.Clear();
        for (int i = 0; i < tempTreasureGuideList.Count; i++)
        {
            int type = guideTreasureTable.GetInt(tempTreasureGuideList[i], "type");
            if (type == 2)
            {
                TreasureData test = new TreasureData();
                int tempdataId = guideTreasureTable.GetInt(tempTreasureGuideList[i], "dataid");
                test.InitById(i, tempdataId);
                SetTreasureDataBy(test, null);
                battleTreasureUIDlist.Add(test.dataId / 10000);
            }
        }
        SkillManager.GetInstance().SettingSkills();
    }

    public void CleanGuideFaleData()
    {
        ifGuideFaleData = false;
        // The reply handler is registered before the request is sent, and OnGGetTreasures
        // unregisters itself, so each request is handled once by a full rebuild.
        NetMsgQueue.AddHandler((int)GameNetCMD.scTreasuresCallInfo, OnGGetTreasures);
        msg_c2g_treasures_request_info info = new msg_c2g_treasures_request_info();
        info.guid = PlayerManager.GetInstance().Guid;
        Common.Base.NetController.Send<msg_c2g_treasures_request_info>((int)GameNetCMD.csTreasuresCallInfo, info, true);
    }

    void OnGGetTreasures(object sender, EventArgs pk)
    {
        NetMsgQueue.RemoveHandler((int)GameNetCMD.scTreasuresCallInfo, OnGGetTreasures);
        msg_g2c_treasures_sync_info msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_treasures_sync_info>();
        GetTreasuresFormServer(msg);
    }

    public override void OnUninitSingleton()
    {
    }
}
