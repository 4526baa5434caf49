/*
 * Main seven-day task screen. Opening it registers listeners, clears both grids and requests the
 * task state from the server. The reply fills SevenDaysManager and then redraws the remaining
 * time, the completion text, the day tabs and the task list of the first day chosen by the
 * manager. Day changes arrive through the SEVEN_DAYS_CHANGE_DAY event and call UpdataList. Reward
 * claims made by item rows arrive through RED_SEVENT_DAYS_CHANGE and rebuild the tabs and the
 * claim hint. mDays holds the zero-based selected tab, which is applied to mTopParent immediately
 * and again shortly after the tabs are rebuilt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using Text = UnityEngine.UI.Text;

public class SevenDaysCanvas : UIPanel
{
    public Text LastDays;
    public Text CompletionDegreeText;
    public GameObject mHelpBtn;
    public GameObject mCloseBtn;
    public GameObject mGetBtn;
    public GameObject mGetBtnTip;
    public GameObject mGrid;
    public UIButtonsTopParent mTopParent;
    public GameObject mDayGrid;
    public CompletionDegreePanel mCompletionDegreePanel;
    /// <summary>
    /// Zero-based index of the selected day tab. It is reset to 0 on open and set to days - 1 by
    /// UpdataList.
    /// </summary>
    private int mDays = -1;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Server reply to the load request. It unlocks the screen for any result but changes data and
    /// UI only when result is 0.
    /// </summary>
    private void OnG2CNewTaskLoad(System.Object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        EventArgsNetPackage Epk = (EventArgsNetPackage)pk;
        msg_g2c_new_task_load msg = (msg_g2c_new_task_load)Epk.package.GetProtoData<msg_g2c_new_task_load>();
        if (msg.result == 0)
        {
            // The manager is filled before any redraw, because UpdataTaskInfo and UpdataList read
            // only from the manager.
            Singleton<SevenDaysManager>.GetInstance().SetNewtargetData(msg.new_task_arr);
            Singleton<SevenDaysManager>.GetInstance().SetDoneNum((int)msg.done_n);
            Singleton<SevenDaysManager>.GetInstance().SetNowDays((int)msg.now_day_num);
            Singleton<SevenDaysManager>.GetInstance().SetLastTime((int)msg.remain_tm);
            Singleton<SevenDaysManager>.GetInstance().SetNewProGressData(msg.box_arr);
            UpdataTaskInfo();
            // The first day to show is chosen by the manager from the data it just received.
            int fristDays = Singleton<SevenDaysManager>.GetInstance().GetFristShowDays();
            UpdataList(fristDays);
           
           
        }
    }


    /// <summary>
    /// The handler for the load reply is added before the request is sent. The grids are cleared
    /// right away, and the reply fills them again later.
    /// </summary>
    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();
        mDays = 0;
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(mGetBtn, ShowComPanel);
        NetMsgQueue.AddHandler(21810, OnG2CNewTaskLoad);
        Messenger.AddListener("RED_SEVENT_DAYS_CHANGE", UpDataSevenDSaysData);
        Messenger.AddListener<int>("SEVEN_DAYS_CHANGE_DAY", UpdataList);
        msg_c2g_new_task_load msg = new msg_c2g_new_task_load();
        msg.guid = PlayerManager.GetInstance().Guid;
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        // The screen stays locked until OnG2CNewTaskLoad runs.
        NetController.Send(11810, msg, true);
        ClearDysGrid();
        ClearGrid();
    }

    /// <summary>
    /// Removes every handler and listener added in OnOpenPanel, so a closed canvas does not react
    /// to load replies or day events.
    /// </summary>
    protected override void OnClosePanel()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mGetBtn, null);
        Messenger.RemoveListener("RED_SEVENT_DAYS_CHANGE", UpDataSevenDSaysData);
        Messenger.RemoveListener<int>("SEVEN_DAYS_CHANGE_DAY", UpdataList);
        NetMsgQueue.RemoveHandler(21810, OnG2CNewTaskLoad);
    }

    /// <summary>
    /// Remaining time and completion text come from the manager, then the day tabs and the claim
    /// hint are rebuilt.
    /// </summary>
    public void UpdataTaskInfo()
    {
        if (Singleton<SevenDaysManager>.GetInstance().GetLastTime() > 0)
        {
            // The cast to ulong applies before the multiply, so the product is computed as ulong
            // and does not overflow int. A remaining value of 3600 is passed as 3600000.
            LastDays.text = string.Format(Lang.GetUIString(17402), (Util.GetNeedTimeStr((ulong)Singleton<SevenDaysManager>.GetInstance().GetLastTime() * 1000)));
        }
        else
        {
            // A remaining time of zero or below is shown as 0 in the same format string.
            LastDays.text = string.Format(Lang.GetUIString(17402),0);
        }
        CompletionDegreeText.text = string.Format(Lang.GetUIString(17403),Singleton<SevenDaysManager>.GetInstance().GetComoletionNum());
        UpDataSevenDSaysData();
    }



    private void TabBtnClick(GameObject go, PointerEventData eventData)
    {


    }


    /// <summary>
    /// The panel is activated before OpenPanel so that it is visible when it fills its grid.
    /// </summary>
    private void ShowComPanel(GameObject go, PointerEventData eventData)
    {
        mCompletionDegreePanel.gameObject.SetActive(true);
        mCompletionDegreePanel.OpenPanel();

    }


    public void ClearGrid()
    {
        for (int i = mGrid.transform.childCount - 1; i >= 0 ; i--)
        {
            Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    public void ClearDysGrid()
    {
        for (int i = mDayGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mDayGrid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// days is one-based. Only tasks whose days field matches it and whose type is not 0 are
    /// listed, in dictionary enumeration order.
    /// </summary>
    public void UpdataList(int days)
    {
        ClearGrid();
        Dictionary<int, NewtargetData> NewtargetDic = Singleton<SevenDaysManager>.GetInstance().GetDic();
        List<NewtargetData> newtargetDataList = new List<NewtargetData>();
        Dictionary<int, NewtargetData>.Enumerator palyerator = NewtargetDic.GetEnumerator();
        while (palyerator.MoveNext())
        {
     
            if (palyerator.Current.Value.days == days)
            {
                if (palyerator.Current.Value.type != 0)
                {
                    newtargetDataList.Add(palyerator.Current.Value);
                }
            }

        }

        // Stops any list-loading coroutine that is still running so that items from a previously
        // selected day are not added after the clear.
        StopAllCoroutines();
        GameObject tempObj = Util.LoadResource<GameObject>("Prefab/Control/SevenDaysItem");
        StartCoroutine(IELoadList(newtargetDataList, tempObj));
        // The tab bar uses a zero-based index, so day 1 selects index 0.
        mTopParent.OpenIndex = days - 1;
        mDays = days - 1;
        // The tab bar is turned off and on again after OpenIndex changes, which re-runs its enable
        // callbacks.
        mTopParent.gameObject.SetActive(false);
        mTopParent.gameObject.SetActive(true);
    }

    public void SetTopIdx()
    {
        mTopParent.OpenIndex = mDays;
        mTopParent.gameObject.SetActive(false);
        mTopParent.gameObject.SetActive(true);
    }

    IEnumerator IELoadList(List<NewtargetData> data, GameObject temp)
    {
        for (int i = 0; i < data.Count; i++)
        {
            // Waits before each item, so the rows are created over several frames instead of all
            // in one.
            yield return new WaitForSeconds(0);
            GameObject obj = Instantiate(temp);
            SevenDaysItem item = obj.GetComponent<SevenDaysItem>();
            item.Init(data[i]);
            item.transform.SetParent(mGrid.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Rebuilds every day tab. Days before nowDays get their claimable count, and later days get 0
    /// with true as the third argument. The claim hint is shown when any progress box can be
    /// claimed.
    /// </summary>
    private void UpDataSevenDSaysData()
    {
        int nowDays = Singleton<SevenDaysManager>.GetInstance().GetNowDays();
        int doneNum = Singleton<SevenDaysManager>.GetInstance().GetDoneNum();
        ClearDysGrid();
        // The number of tabs is read from config row 100193. int.Parse throws if that value is not
        // a whole number.
        int sevenDaysNum = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100193, "value"));
        for (int i = 0; i < sevenDaysNum; i++)
        {
            SevenDaysTab tabTempObj = Util.LoadResource<SevenDaysTab>("Prefab/Control/SevenDaysTab");
            SevenDaysTab item = Instantiate(tabTempObj);
            item.transform.SetParent(mDayGrid.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            // i is zero-based and the manager takes a one-based day, hence i + 1.
            if (i < nowDays)
            {
                int canGetNums = Singleton<SevenDaysManager>.GetInstance().GetCanGetNumByDay(i + 1);
                item.Init(i, canGetNums, false);
            }
            else
            {
                item.Init(i, 0, true);
            }
        }
        int allBoxNum = Singleton<SevenDaysManager>.GetInstance().GetAllCanGetBoxNum();
        if (allBoxNum > 0)
        {
            mGetBtnTip.SetActive(true);
        }
        else
        {
            mGetBtnTip.SetActive(false);
        }
        // Applies mDays to the tab bar again 0.1 seconds later, after the newly created tabs
        // exist.
        Invoke("SetTopIdx",0.1f);
    }
}
