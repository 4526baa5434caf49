/*
 * Shows three adventure buildings, with their open weekdays and today's counts. On the first Show
 * it builds the items and uses the server time's weekday and the player level to decide whether
 * each building is open today, storing the result in mRightTime. Later Shows reuse those flags.
 * Counts of open buildings are summed into PlayerManager.ActivityAdTimes, which the hub entry
 * shows. Clicking an open building opens adventureChooseView for its chapter type, and closing
 * disposes everything and sends MIAN so the hub shows its list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Common.Base;
using NetProto;

public class AdventureView : MonoBehaviour
{
    public GameObject goClose;
    public GameObject goHelp;
    public Transform tfGrid;
    public AdventureChooseView adventureChooseView;

    private List<AdventureViewItem> mCacheList;
    /// <summary>
    /// Open-today flags for items 0 to 2 in order: barracks, armory, vault. They are filled only
    /// when the item list is being built.
    /// </summary>
    private bool[] mRightTime = new bool[3];

    public void Show(uint hero_times, uint trea_times, uint trap_times, ulong time)
    {
        gameObject.SetActive(true);
        EventTriggerManager.SetClickHandler(goClose, OnClose);
        EventTriggerManager.SetClickHandler(goHelp, OnHelp);
        uint times = 0;
        if (mCacheList == null)
        {
            ShowList();
            // Dividing time by 1000 before the conversion means it is treated as milliseconds.
            DateTime data = Util.GetDateTimeFromServerTimeStamps((long)time/1000);
            // DayOfWeek gives 0 for Sunday up to 6 for Saturday, which matches the GetTime cases
            // and the period array indices.
            int week = (int)data.DayOfWeek;
            AdventureViewItemVo vo = new AdventureViewItemVo();
            vo.BuildingIcon = "image_hd_hlb_01";
            vo.Title = "搜索兵营";
            vo.GainDesc = string.Format("可以获得英雄");
            vo.Chaptertype = 1;
            List<string> timeList = GetOpenTimeList(vo.Chaptertype);
            // A building is open only if today is one of its weekdays and the player level is at
            // least the config unlock level. For example, level 20 against a config value of 25
            // stays closed even on an open day.
            vo.RightTime = timeList.Contains(GetTime(week)) && int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100069,"value")) <= PlayerManager.GetInstance().GetPlayerLevel();
            if (vo.RightTime)
            {
                times += hero_times;
            }
            vo.OpenTime = String.Join("、",timeList.ToArray());
            vo.CallBack = OnClickItem;
            mCacheList[0].Init(vo);

            AdventureViewItemVo vo1 = new AdventureViewItemVo();
            vo1.BuildingIcon = "image_hd_hlb_02";
            vo1.Title = "搜索军备库";
            vo1.GainDesc = string.Format("可以获得陷阱和雕像");
            vo1.Chaptertype = 2;
            timeList.Clear();
            timeList = GetOpenTimeList(vo1.Chaptertype);
            vo1.RightTime = timeList.Contains(GetTime(week)) && int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100071,"value")) <= PlayerManager.GetInstance().GetPlayerLevel();
            if (vo1.RightTime)
            {
                times += trap_times;
            }
            vo1.OpenTime = String.Join("、", timeList.ToArray());
            vo1.CallBack = OnClickItem;
            mCacheList[1].Init(vo1);

            AdventureViewItemVo vo2 = new AdventureViewItemVo();
            vo2.BuildingIcon = "image_hd_hlb_03";
            vo2.Title = "搜索藏宝库";
            vo2.GainDesc = string.Format("可以获得宝物");
            vo2.Chaptertype = 3;
            timeList.Clear();
            timeList = GetOpenTimeList(vo2.Chaptertype);
            vo2.RightTime = timeList.Contains(GetTime(week)) && int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100070,"value")) <= PlayerManager.GetInstance().GetPlayerLevel();
            vo2.OpenTime = String.Join("、", timeList.ToArray());
            if (vo2.RightTime)
            {
                times += trea_times;
            }
            vo2.CallBack = OnClickItem;
            mCacheList[2].Init(vo2);
            // Saved so that later Shows can add up counts without re-reading the time or the
            // tables.
            mRightTime[0] = vo.RightTime;
            mRightTime[1] = vo1.RightTime;
            mRightTime[2] = vo2.RightTime;
        }
        else
        {
            // Example: with hero 2, trap 1 and trea 3, and only the barracks and vault open, times
            // becomes 2 + 3 = 5.
            if (mRightTime[0])
            {
                times += hero_times;
            }
            if (mRightTime[1])
            {
                times += trap_times;
            }
            if (mRightTime[2])
            {
                times += trea_times;
            }
        }
        // Item order is barracks, armory, vault, so the armory gets trap_times and the vault gets
        // trea_times, unlike the parameter order. This runs after Init(vo) because it writes into
        // each item's stored data.
        mCacheList[0].Init((int)hero_times);
        mCacheList[1].Init((int)trap_times);
        mCacheList[2].Init((int)trea_times);
        if (mCacheList != null)
        {
            PlayerManager.GetInstance().ActivityAdTimes = times;
        }
    }

    /// <summary>
    /// Passes the chapter type and the count stored in the clicked item to the chooser.
    /// </summary>
    private void OnClickItem(AdventureViewItemVo vo)
    {
        adventureChooseView.Show(vo.Chaptertype,vo.Times);
    }

    private void ShowList()
    {
        GameObject temp = Util.LoadResource<GameObject>("Prefab/Control/AdventureViewItem");
        AdventureViewItem pre = temp.GetComponent<AdventureViewItem>();
        mCacheList = new List<AdventureViewItem>();
        for (int i = 0; i < 3; i++)
        {
            AdventureViewItem item = UnityEngine.Object.Instantiate<AdventureViewItem>(pre);
            item.transform.SetParent(tfGrid);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            mCacheList.Add(item);
        }
        pre = null;
        temp = null;
    }

    /// <summary>
    /// Reads the period array of only the first table row with this chaptertype, then stops. Index
    /// j is the weekday, with Sunday as 0, and a value of 1 marks that day open. For example,
    /// [0,1,0,1,0,0,0] gives Monday and Wednesday.
    /// </summary>
    private List<string> GetOpenTimeList(int type)
    {
        List<string> list = new List<string>();
        TableInfo info = TableDataManager.GetInstance().adventureTable;
        List<int> idList = TableDataManager.GetInstance().adventureTable.GetIDList();
        for (int i = 0; i < idList.Count; i++)
        {
            if (info.GetInt(idList[i], "chaptertype") == type)
            {
                int[] week = info.GetIntArray(idList[i],"period");
                for (int j = 0; j < week.Length; j++)
                {
                    if (week[j] == 1)
                    {
                        list.Add(GetTime(j));
                    }
                }
                break;
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the Chinese weekday name for index 0 to 6, and an empty string for any other index.
    /// </summary>
    private string GetTime(int week)
    {
        switch (week)
        {
            case 0:
                return "星期日";
            case 1:
                return "星期一";
            case 2:
                return "星期二";
            case 3:
                return "星期三";
            case 4:
                return "星期四";
            case 5:
                return "星期五";
            case 6:
                return "星期六";
        }
        return string.Empty;
    }

    /// <summary>
    /// Sends the help text through the hub's message so ActivityCanvas shows it in its help popup.
    /// </summary>
    private void OnHelp(GameObject go,PointerEventData data)
    {
        Messenger.Broadcast<ActivityCanvas.ActivityView, object>("OPEN_ACTIVITY_HELP_VIEW", ActivityCanvas.ActivityView.HELP, TableDataManager.GetInstance().jiemianwenziTable.GetString(15391, "tips"));
    }

    private void OnClose(GameObject go,PointerEventData data)
    {
        Clear();
        // MIAN with a null payload tells ActivityCanvas to show its hub list again.
        Messenger.Broadcast<ActivityCanvas.ActivityView, object>("OPEN_ACTIVITY_HELP_VIEW", ActivityCanvas.ActivityView.MIAN, null);
    }

    private void Clear()
    {
        gameObject.SetActive(false);
        EventTriggerManager.SetClickHandler(goClose, null);
        EventTriggerManager.SetClickHandler(goHelp, null);
        OnDipose();
    }

    void OnDestroy()
    {
        Clear();
    }

    /// <summary>
    /// Destroys the building cards and sets the list to null so the next Show rebuilds them and
    /// recomputes the open flags; it also disposes the chooser.
    /// </summary>
    public void OnDipose()
    {
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                mCacheList[i].OnDipsoe();
                Destroy(mCacheList[i].gameObject);
            }
            mCacheList.Clear();
            mCacheList = null;
        }
        adventureChooseView.OnDispse();
    }
}
