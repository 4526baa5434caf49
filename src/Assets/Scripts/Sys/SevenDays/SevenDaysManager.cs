/*
 * Holds the client-side state of the seven-day task event: task rows and progress-reward rows
 * loaded from tables, plus server-sent counters. The constructor builds both dictionaries from the
 * tables. Server messages then overwrite per-task state through SetNewtargetData and mark progress
 * rows through SetNewProGressData. Read methods count rows whose state is 2 to get claimable
 * totals. ProgressData.Type reads the completion percentage back from this singleton, so
 * SetDoneNum must be called before those states mean anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using Common.Utils;
using System.Text;
using DG.Tweening;
using Common.Base;

/// <summary>
/// Singleton shared by the event UI; everything it exposes is public and mutable, and the
/// dictionaries are returned by reference rather than copied.
/// </summary>
public class SevenDaysManager :   Singleton< SevenDaysManager>
{
    /// <summary>
    /// Task rows keyed by their table id; entries exist only for ids present in newtargetTable when
    /// the singleton was created.
    /// </summary>
    public  Dictionary<int, NewtargetData> mInfoDic = new Dictionary<int, NewtargetData>();
    /// <summary>
    /// Progress-reward rows keyed by table id, built the same way from newprogressTable.
    /// </summary>
    public Dictionary<int, ProgressData> mProgressDic = new Dictionary<int, ProgressData>();

    //已完成任務數量
    public int mDone;
    //今天第幾天
    public int mDay;
    //最後一天剩餘時間
    public int remain_tm;
   
  
	/// <summary>
	/// Reads both tables when the singleton is first created, so TableDataManager must already have
	/// them loaded by then. A duplicate id overwrites the earlier entry instead of throwing.
	/// </summary>
	public SevenDaysManager () {
        TableInfo newtargetTable = TableDataManager.GetInstance().newtargetTable;
        List<int> mDataIDList = newtargetTable.GetIDList();
        for (int i = 0; i < mDataIDList.Count; i++)
        {
            NewtargetData mData = new NewtargetData();
            mData.Init(mDataIDList[i]);
            mInfoDic[mDataIDList[i]] =  mData;
        }

        TableInfo progressTable = TableDataManager.GetInstance().newprogressTable;
        List<int> progressList = progressTable.GetIDList();
        for (int i = 0; i < progressList.Count; i++)
        {
            ProgressData mData = new ProgressData();
            mData.Init(progressList[i]);
            mProgressDic[progressList[i]] = mData;
        }
    }

    /// <summary>
    /// 根据任务id返回任务对象
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public NewtargetData GetListById(int id)
    {
        if (mInfoDic.ContainsKey(id))
        {
            return mInfoDic[id];
        }
        return null;
    }

    /// <summary>
    /// 获取所有任务数据
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, NewtargetData> GetDic()
    {
        return mInfoDic;
    }

    /// <summary>
    /// 获取基础任务数据
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, ProgressData> GetProDic()
    {
        return mProgressDic;
    }

    /// <summary>
    /// 获取一共有多少任务
    /// </summary>
    /// <returns></returns>
    public int GetInfoCount()
    {
        return mInfoDic.Count;
    }

    public void SetDoneNum(int done)
    {
        mDone = done;
    }

    public int GetDoneNum()
    {
        return mDone;
    }

    /// <summary>
    /// 获取完成度
    /// </summary>
    /// <returns></returns>
    public int GetComoletionNum()
    {
        // Integer percentage of tasks done, truncated. For example, 7 done out of 35 tasks gives
        // 70000 / 3500 = 20. This is the same value as mDone * 100 / count, and it depends on the
        // task count being non-zero.
        return (mDone * 10000 / (GetInfoCount() * 100));
    }

    /// <summary>
    /// 获取第几天
    /// </summary>
    /// <returns></returns>
    public int GetNowDays()
    {
        return mDay;
    }


    public void SetNowDays(int days)
    {
        mDay = days;
    }

    /// <summary>
    /// 获取今日能领取多少
    /// </summary>
    /// <param name="day"></param>
    /// <returns></returns>
    public int GetCanGetNumByDay(int day)
    {
        // Counts tasks on the given day whose state is 2, which the summary treats as claimable;
        // the day is matched against the table's days column.
        int re = 0;
        Dictionary<int, NewtargetData>.Enumerator e = mInfoDic.GetEnumerator();
        while (e.MoveNext())
        {
            if (e.Current.Value.days == day)
            {
                    if (e.Current.Value.type == 2)
                    {
                        re++;
                    }
            }
        }
        return re;
    }


    /// <summary>
    /// 获取所有可领取的个数
    /// </summary>
    /// <returns></returns>
    public int GetAllCanGetNum()
    {
        // Same count as above but across every day.
        int re = 0;
        Dictionary<int, NewtargetData>.Enumerator e = mInfoDic.GetEnumerator();
        while (e.MoveNext())
        {
            if (e.Current.Value.type == 2)
            {
                re++;
            }
        }
        return re;
    }

    /// <summary>
    /// 获取所有的基础进度奖励
    /// </summary>
    /// <returns></returns>
    public int GetAllCanGetBoxNum()
    {
        // Goes through the Type getter, so a row counts when it is unclaimed and the completion
        // percentage has reached its threshold.
        int re = 0;
        Dictionary<int, ProgressData>.Enumerator e = mProgressDic.GetEnumerator();
        while (e.MoveNext())
        {
            if (e.Current.Value.Type == 2)
            {
                re++;
            }
        }
        return re;
    }

    /// <summary>
    /// 设置任务数据
    /// </summary>
    /// <param name="msg"></param>
    public void SetNewtargetData(List<msg_NewTask> msg)
    {
        // Ids the table doesn't know are skipped silently. State and step values from the message
        // replace the local ones; they are not merged.
        for (int i = 0; i < msg.Count; i++)
        {
            int id = (int)msg[i].data_id;
            if (mInfoDic.ContainsKey(id))
            {
                mInfoDic[id].type = (int)msg[i].state;
                mInfoDic[id].curr_step = (int)msg[i].curr_step;
                mInfoDic[id].total_step = (int)msg[i].total_step;
            }
        }
    }

    /// <summary>
    /// Single-message form of the update above, with the same skip on unknown ids.
    /// </summary>
    public void SetNewtargetData(msg_NewTask msg)
    {
        int id = (int)msg.data_id;
        if (mInfoDic.ContainsKey(id))
        {
            mInfoDic[id].type = (int)msg.state;
            mInfoDic[id].curr_step = (int)msg.curr_step;
            mInfoDic[id].total_step = (int)msg.total_step;
        }
    }

    /// <summary>
    /// 设置基础任务的数据
    /// </summary>
    /// <param name="msg"></param>
    public void SetNewProGressData(List<uint> msg)
    {
        // Each listed id is forced to state 3, which the Type getter returns as-is. Ids not listed
        // keep whatever they had; nothing is reset to unclaimed.
        for (int i = 0; i < msg.Count; i++)
        {
            int id = (int)msg[i];
            if (mProgressDic.ContainsKey(id))
            {
                mProgressDic[id].Type = 3;
            }
        }
    }

   
     /// <summary>
     /// 设置服务器倒计时
     /// </summary>
     /// <param name="time"></param>
    public void SetLastTime(int time)
    {
        remain_tm = time;
    }

    /// <summary>
    /// 秒  计算倒计时
    /// </summary>
    public int GetLastTime()
    {
        return remain_tm;
    }

    /// <summary>
    /// 获取首次默认显示的一天
    /// </summary>
    /// <returns></returns>
    public int GetFristShowDays()
    {
        //先默认展示当天，如果之前的天有可领取的任务。则展示最小天数
        int showNum = mDay;
        // Starts from today and moves back to the earliest day that has a task in state 2. For
        // example, with mDay 5 and claimable tasks on days 2 and 4, showNum becomes 2.
        Dictionary<int, NewtargetData>.Enumerator e = mInfoDic.GetEnumerator();
        while (e.MoveNext())
        {
            if (e.Current.Value.type == 2)
            {
                if (e.Current.Value.days < showNum)
                {
                    showNum = e.Current.Value.days;
                }
            }
        }

        // Upper bound taken from a shared config value; int.Parse throws if that entry isn't a
        // number.
        int maxNum =int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString (100193,"value"));

        // Caps the result. For example, mDay 9 with nothing claimable and a cap of 7 returns 7.
        return Math.Min(maxNum, showNum);
    }
}



//任務表数据对象
public class NewtargetData
{

    public int id;
    public int days;
    public string taskawardinformation;

    public int[] resourceid;
    public int[] resourcenum;
    public int[] itemid;
    public int[] itemnum;
    public int[] treasureid;
    public int[] treasurenum;
    public int[] heroid;
    public int[] heronum;
    public int[] triggerid;
    public int[] triggernum;

    /// <summary>
    /// Task state, starting at 0 after Init and replaced by the server's state value; 2 is what the
    /// counting methods treat as claimable.
    /// </summary>
    public int type;
    public int curr_step;
    public int total_step;
   
    public NewtargetData()
    {

    }

    /// <summary>
    /// Fills every column from newtargetTable for the given id; reward arrays come straight from
    /// the table.
    /// </summary>
    public void Init(int dataid)
    {
        TableInfo table = TableDataManager.GetInstance().newtargetTable;
         id =dataid;
         days = table.GetInt(id, "days");
         taskawardinformation= table.GetString(id, "taskawardinformation");
        resourceid = table.GetIntArray(id, "resourceid");

         resourcenum = table.GetIntArray(id, "resourcenum");
         itemid = table.GetIntArray(id, "itemid");
         itemnum = table.GetIntArray(id, "itemnum");
         treasureid = table.GetIntArray(id, "treasureid");
         treasurenum = table.GetIntArray(id, "treasurenum");
         heroid = table.GetIntArray(id, "heroid");
         heronum = table.GetIntArray(id, "heronum");
         triggerid = table.GetIntArray(id, "triggerid");
         triggernum = table.GetIntArray(id, "triggernum");
         type = 0;
    }
}

public class ProgressData
{
    public int id;
    public string completeinformation;
    public int parameter;

    public int[] resourceid;
    public int[] resourcenum;
    public int[] itemid;
    public int[] itemnum;
    public int[] treasureid;
    public int[] treasurenum;
    public int[] heroid;
    public int[] heronum;
    public int[] triggerid;
    public int[] triggernum;

    /// <summary>
    /// State 3 is sticky once set. Any other stored value is ignored: the state is derived each
    /// time as 2 when completion reaches the threshold, otherwise 1.
    /// </summary>
    public int Type
    {
        get
        {
            if (mtype == 3)
            {
                return mtype;
            }

            // parameter is divided by 100 before the comparison. For example, parameter 5000 needs
            // 50 percent, so a completion of 20 yields 1.
            if (SevenDaysManager.GetInstance().GetComoletionNum() >= parameter/100)
            {
                return 2;//可领取               
            }
            return 1;//未达成
        }
        set
        {
            mtype = value;
        }
    }
    private int mtype; 

    public void Init(int dataid)
    {
        TableInfo table = TableDataManager.GetInstance().newprogressTable;
        id = dataid;

        // The int threshold and the display string are both read from the completeinformation
        // column.
        parameter = table.GetInt(id, "completeinformation");
        completeinformation = table.GetString(id, "completeinformation");

        resourceid = table.GetIntArray(id, "resourceid");
        resourcenum = table.GetIntArray(id, "resourcenum");
        itemid = table.GetIntArray(id, "itemid");
        itemnum = table.GetIntArray(id, "itemnum");
        treasureid = table.GetIntArray(id, "treasureid");
        treasurenum = table.GetIntArray(id, "treasurenum");
        heroid = table.GetIntArray(id, "heroid");
        heronum = table.GetIntArray(id, "heronum");
        triggerid = table.GetIntArray(id, "triggerid");
        triggernum = table.GetIntArray(id, "triggernum");

    }
}
