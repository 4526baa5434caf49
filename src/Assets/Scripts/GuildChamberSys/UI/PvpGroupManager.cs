/*
 * Singleton that holds the PVP group ranking and related player values. SetRankData rebuilds a
 * guid-keyed dictionary from a server user list. GetSortList copies and orders that data into a
 * cached list, and GetGroupDataByRank reads from that cached list. So GetSortList must run after
 * each SetRankData, or lookups by rank see the old order. SetPower also broadcasts a change
 * notification to listeners.
 */
using UnityEngine;
using Common.Base;
using System.Collections.Generic;
using NetProto;

public class PvpGroupManager : Singleton<PvpGroupManager>
{
    private int mCD;
    private int power;
    public GroupUserData myRank;
    /// <summary>
    /// Keyed by guid, so duplicate guids in a server list keep only the last entry.
    /// </summary>
    private Dictionary<ulong, GroupUserData> mRankDataDic = new Dictionary<ulong, GroupUserData>();
    /// <summary>
    /// Cached result of the last GetSortList call. GetGroupDataByRank indexes into it.
    /// </summary>
    private List<GroupUserData> mSortList = new List<GroupUserData>();
    public int BuyPower { get; set; }
    public int SelfMark { get; set; }
    public int SelfHonor { get; set; }
    public int YestertodayRang { get; set; }
    public int GroupType { get; set; }
    public int IsGetBox { get; set; }


    public ulong CD { get; set; }

	public bool IsOpen
	{
		get;
		set;
	}

    /// <summary>
    /// Broadcasts "POWER_VALUE_CHANGE" after storing, so listeners read the new value through
    /// GetPower.
    /// </summary>
    public void SetPower(int pow)
    {
        power = pow;
        Messenger.Broadcast("POWER_VALUE_CHANGE");
    }
    public int GetPower()
    {
        return power;
    }
    /// <summary>
    /// Exchange sort: a pair is swapped whenever the earlier entry should rank below the later one
    /// per Contrast. The result is highest score first, then earlier score time, then lower guid.
    /// Example: scores 10 then 20 give Contrast true, so they swap and 20 leads. The returned list
    /// is the shared cached instance and is cleared on the next call.
    /// </summary>
    public List<GroupUserData> GetSortList()
    {
        mSortList.Clear();
        mSortList.AddRange(mRankDataDic.Values);
        for (int i = 0; i < mSortList.Count - 1; i++)
        {
            for (int j = i + 1; j < mSortList.Count; j++)
            {
                if (mSortList[i].Contrast(mSortList[j]))
                {
                    GroupUserData obj = mSortList[i];
                    mSortList[i] = mSortList[j];
                    mSortList[j] = obj;
                }
            }
        }
        return mSortList;
    }
    public GroupUserData GetGroupDataByRank(int rank)
    {
        // Rank is a zero-based index into the last sorted list. Past its end the result is null.
        if (rank >= mSortList.Count)
        {
            return null;
        }
        return mSortList[rank];
    }
    /// <summary>
    /// Replaces all previous rank data. Numeric fields from the message are cast to int.
    /// </summary>
    public void SetRankData(List<msg_throne_user> userlist)
    {
        mRankDataDic.Clear();
        for(int i = 0; i < userlist.Count; i++)
        {
            GroupUserData tempData = new GroupUserData();
            tempData.guid = userlist[i].guid;
            tempData.level = (int)userlist[i].lv;
            tempData.name = userlist[i].name;
            tempData.IconNum = (int)userlist[i].photo;
            tempData.integralnum = (int)userlist[i].score;
            tempData.time = userlist[i].scoretm;
            tempData.trophyNum = (int)userlist[i].cup;
            mRankDataDic[tempData.guid] = tempData;
        }
    }
    public void SetPvpCDTime(int cd)
    {
        mCD = cd;
    }
    public int GetPvpCDTime()
    {
        return mCD;
    }
}


public class GroupUserData
{
    public ulong guid;
    public int integralnum;
    public int trophyNum;
    public int level;
    public int IconNum;
    public uint time;
    public string name;
    public string guildName;
    public int rank = -1;

    /// <summary>
    /// Returns true when this entry should sort after other: lower score first, then a later time,
    /// then a greater guid.
    /// </summary>
    public bool Contrast(GroupUserData other)
    {
        if (integralnum != other.integralnum)
        {
            return integralnum < other.integralnum;
        }

        if (time != other.time)
        {
            return time > other.time;
        }
        if (guid == other.guid)
        {
            return true;
        }
        return guid > other.guid;
    }
}
