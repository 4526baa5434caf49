/*
 * Shows a day-by-day task promotion. Show writes name, progress and time left, builds one day
 * button per day spanned by the tasks' begin times, then lists the first day's tasks.
 * UpDataDaysItem stores the earliest begin time in minbegintime, which SetCurDays needs to pick a
 * day's window, so it must run first. Later day choices arrive through the CLICK_DAYS message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// 七日好礼类型(每天都有任务，一天一组任务)
/// </summary>
public class PromotionView_3 : PromotionViewBse 
{
    public Text mName;
    public Text mProgressText;
    public Text mTimeText;
    public GameObject mDayGrid;
    public GameObject mTaskGrid;

    /// <summary>
    /// Earliest task begin time in seconds. UpDataDaysItem sets it, and it serves as the start of
    /// day 1.
    /// </summary>
    int minbegintime;
    protected override void AddEvent()
    {

    }

    protected override void OnDispose()
    {
        ClearDays();
        ClearTask();
    }

    protected override void RemoveEvent()
    {

    }

    void OnEnable()
    {
        // CLICK_DAYS passes a day number and that day's start time straight to SetCurDays.
        Messenger.AddListener<int, int>("CLICK_DAYS", SetCurDays);
        Messenger.AddListener<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", Show);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<int, int>("CLICK_DAYS", SetCurDays);
        Messenger.RemoveListener<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", Show);
    }

    protected override void Show(PromontionTabTogVo data)
    {
        mName.text = mData.Name;
        mProgressText.text = string.Format(Lang.GetUIString(218943), mData.Process);
        int complete = mData.GetCompleteNum();
        long endTime = (long)mData.CloseTime[0];
        long curTime = (long)Singleton<ServerTimer>.GetInstance().GetServerTime();
        long detaTime = System.Math.Max(endTime * 1000 - curTime, 0L);
        mTimeText.text = string.Format(Lang.GetUIString(218942), Util.GetNeedTimeStr((ulong)detaTime));
        UpDataDaysItem();
        // Day 1 starts at minbegintime, so this call must follow UpDataDaysItem.
        SetCurDays(1, minbegintime);
    }

    void Start()
    {

    }

    void Update()
    {

    }
    public void UpDataDaysItem()
    {
        ClearDays();
        if (mData.TaskDic.Count > 0)
        {
            ulong curTime = Singleton<ServerTimer>.GetInstance().GetServerTime();
            int minBeginTime = 0;
            int maxBeginTime = 0;
            List<PromontionTaskData> oldlist = new List<PromontionTaskData>();
            oldlist.AddRange(mData.TaskDic.Values); 
            for (int i = 0; i < oldlist.Count;i++)
            {
                // 0 marks the minimum as not yet set, so the first task's begin time seeds it.
                if (minBeginTime == 0)
                {
                    minBeginTime = oldlist[i].beginTime;
                }
                minBeginTime = Mathf.Min(minBeginTime, oldlist[i].beginTime);
                maxBeginTime = Mathf.Max(maxBeginTime, oldlist[i].beginTime);
            }
            int deta = maxBeginTime - minBeginTime;
            // The day count is the whole days between the earliest and latest begin, plus one.
            // Begin times 1,000,000 and 1,518,400 differ by 518,400 s, which is 6 days, giving 7
            // day items.
            int num = deta / (60 * 60 * 24);
            minbegintime = minBeginTime;

            GameObject res = Util.LoadResource<GameObject>("Prefab/Control/PromontionDaysItem");
            for (int i = 0; i < num + 1; i++)
            {                
                GameObject obj = Instantiate(res);
                obj.transform.SetParent(mDayGrid.transform);

                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localPosition = Vector3.zero;

                PromontionDaysItem pro = obj.GetComponent<PromontionDaysItem>();
                // Server milliseconds become seconds. Day i+1 is flagged as reached once more than
                // i days have passed since the earliest begin, so day 1 is flagged after its first
                // second.
                ulong detaTime = curTime / 1000 - (ulong)minBeginTime;
                pro.Init(i + 1, minBeginTime + i * 60 * 60 * 24, (detaTime > (ulong)(i * 60 * 60 * 24)));
                if (i == 0)
                {
                    // The first day item starts selected.
                    obj.GetComponent<UIButtonSignal>().OnSelectThisOne();
                }
            }
        }
    }

    public void SetCurDays(int days, int begintime)
    {
        ClearTask();
        if (mData.TaskDic.Count > 0)
        {
            List<PromontionTaskData> list = new List<PromontionTaskData>();
            list.AddRange(mData.TaskDic.Values);
            _sortPrinceDataList(list);

            GameObject TaskRes = Util.LoadResource<GameObject>("Prefab/Control/PromontionDaysRawItem");
            for (int i = 0; i < list.Count; i++)
            {
                // Keeps only tasks whose beginTime falls in [begintime, begintime + 86400), one
                // day's window. The list is already sorted by MaxNum, so rows appear in that
                // order.
                if (list[i].beginTime >= (begintime + 24 * 60 * 60) || list[i].beginTime < (begintime))
                {
                    continue;
                }
                GameObject obj = Instantiate(TaskRes);
                obj.transform.SetParent(mTaskGrid.transform);

                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localPosition = Vector3.zero;


                PromontionDaysRawItem pro = obj.GetComponent<PromontionDaysRawItem>();
                pro.Init(list[i], mData.ShowID, mData.Process);
            }
        }
    }

    /// <summary>
    /// Exchange sort in place, ascending by MaxNum.
    /// </summary>
    private void _sortPrinceDataList(List<PromontionTaskData> listvalue)
    {
        if (listvalue.Count <= 1)
        {
            return;
        }
        for (int i = 0; i < listvalue.Count - 1; i++)
        {
            for (int j = (i + 1); j < listvalue.Count; j++)
            {
                if (listvalue[i].MaxNum > listvalue[j].MaxNum)
                {
                    PromontionTaskData pd = listvalue[i];
                    listvalue[i] = listvalue[j];
                    listvalue[j] = pd;
                }
            }
        }
    }
    public void UpdataTaskGrid()
    {
        ClearTask();
    }

    public void ClearTask()
    {
        for (int i = mTaskGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mTaskGrid.transform.GetChild(i).gameObject);
        }
    }

    public void ClearDays()
    {
        // Walks children from last to first; the deferred Destroy keeps every index valid through
        // the loop.
        for(int i = mDayGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mDayGrid.transform.GetChild(i).gameObject);
        }
    }
}
