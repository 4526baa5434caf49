/*
 * Runs the activity hub panel. On open it reads the dialog arguments and either builds a list of
 * three activity entries or goes straight to one sub-view. The entries are made once from a prefab
 * and kept in mCacheLIst, and later opens only refresh their count text from PlayerManager. Each
 * server request locks the screen, and the reply handlers registered in AddEventHandlers unlock it
 * and pass results into PlayerManager or the king defence view. Sub-views route back here through
 * the "OPEN_ACTIVITY_HELP_VIEW" message, which sends a view and a payload into OpenView, and
 * closing the panel destroys the entries and disposes the child views.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using Common.Base;
using Common.Tools;

public class ActivityCanvas : UIPanel
{

    /// <summary>
    /// Views the panel can route to. They are cast from the first dialog argument, so callers must
    /// pass these exact numbers; MIAN is the hub list and takes the implicit value 5.
    /// </summary>
    public enum ActivityView
    {
        NONE = -1,
        EXPEDITION = 0,
        DEFENCE = 1,
        ADVENTURE = 2,
        HELP = 3,
        DEFENCE_OVER = 4,
        MIAN,
    }
    public GameObject goMainView;
    public GameObject goClose;
    public Transform trans;
    public ExpeditionView expeditionView;
    public KingdefenceView kingdefenceView;
    public AdventureView adventureView;
    public CombatOverView combatOverView;
    public ActivityHelpView activityHelpView;
    /// <summary>
    /// Entry widgets built from the prefab on the first MIAN open. Null means they are not built
    /// yet, and OnClosePanel sets it back to null so the next open rebuilds them.
    /// </summary>
    private List<ActivityCanvasItem> mCacheLIst;
    /// <summary>
    /// Raw dialog arguments: null opens the hub, one element names a view, and two elements give a
    /// view and its payload.
    /// </summary>
    private object[] mViewData;

    protected override void InitData(DialogData data)
    {
        // Stores only a non-null payload array, so OnOpenPanel needs to test for null alone.
        mViewData = data != null && data.Data != null ? data.Data : null;
    }

    protected override void OnOpenPanel()
    {
        // Arrays of any other length, including empty ones, fall through without opening a view.
        if (mViewData == null)
        {
            OpenView(ActivityView.MIAN);
        }
        else if(mViewData.Length == 1)
        {
            OpenView((ActivityView)mViewData[0]);
        }
        else if (mViewData.Length == 2)
        {
            OpenView((ActivityView)mViewData[0], mViewData[1]);
        }
    }

    /// <summary>
    /// Routes a view request. For the three activity types, null data counts as a click on the hub
    /// entry and starts its load, and non-null data goes to RequestResultInfo. HELP shows the
    /// payload as text, and MIAN shows the hub list.
    /// </summary>
    private void OpenView(ActivityView view,object data = null)
    {
        switch (view)
        {
            case ActivityView.EXPEDITION:
            case ActivityView.DEFENCE:
            case ActivityView.ADVENTURE:
                if (data == null)//点击进入
                {
                    OnClickItemHandler(view);
                }
                else
                {
                    RequestResultInfo(view,data);
                }
                break;
            case ActivityView.HELP:
                activityHelpView.Show(data.ToString());
                break;
            case ActivityView.MIAN:
                // ActivityHasTimes becomes true only in OnActivityBaseLoad on a successful reply,
                // so the base-load request is sent on each MIAN open until one reply succeeds.
                if (!PlayerManager.GetInstance().ActivityHasTimes)
                {
                    LockCanvasManager manager = Singleton<LockCanvasManager>.GetInstance();
                    manager.LockScreen();
                    msg_c2g_activity_base_load msg = new msg_c2g_activity_base_load();
                    msg.charguid = PlayerManager.GetInstance().Guid;
                    NetController.Send<msg_c2g_activity_base_load>(11412, msg, true);
                }
                if (!goMainView.activeSelf)
                {
                    goMainView.SetActive(true);
                }
                // The list is built in the same call that sent the request, so it exists by the
                // time OnActivityBaseLoad refreshes it.
                if (mCacheLIst == null)
                {
                    GameObject temp = Util.LoadResource<GameObject>("Prefab/Control/ActivityCanvasItem");
                    // The prefab's component is only a template; each entry below is a fresh
                    // instance of it.
                    ActivityCanvasItem pre = temp.GetComponent<ActivityCanvasItem>();
                    mCacheLIst = new List<ActivityCanvasItem>();
                    List<ActivityCanvasItemVo> list = GetData();
                    int len = list.Count;
                    for (int i = 0; i < len; i++)
                    {
                        ActivityCanvasItem item = UnityEngine.Object.Instantiate<ActivityCanvasItem>(pre);
                        item.transform.SetParent(trans);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                        item.Init(list[i]);
                        mCacheLIst.Add(item);
                    }
                    pre = null;
                    temp = null;
                }
                else
                {
                    // Already-built entries only re-read their counts, because the count values
                    // live in PlayerManager.
                    for (int i = 0; i < mCacheLIst.Count; i++)
                    {
                        mCacheLIst[i].SetTimes();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Only DEFENCE sends a request here, and the obj payload is not included in the message.
    /// </summary>
    private void RequestResultInfo(ActivityView v,object obj)
    {
        if (v == ActivityView.DEFENCE)
        {
            LockCanvasManager manager = Singleton<LockCanvasManager>.GetInstance();
            manager.LockScreen();
            msg_c2g_kingdefence_result msg = new msg_c2g_kingdefence_result();
            msg.charguid = PlayerManager.GetInstance().Guid;
            NetController.Send<msg_c2g_kingdefence_result>(11408, msg, true);
        }
    }

    /// <summary>
    /// Builds the three hub entries in a fixed order: expedition, defence, adventure. Each one
    /// takes its description from the text table, with literal "/n" changed to newlines, and parses
    /// its unlock level from the shared config table, where a non-numeric value makes int.Parse
    /// throw. All three share OnClickItemHandler as their click callback.
    /// </summary>
    private List<ActivityCanvasItemVo> GetData()
    {
        ActivityCanvasItemVo expedition = new ActivityCanvasItemVo();
        expedition.Type = ActivityView.EXPEDITION;
        expedition.Icon = "bg_hd_chose01";
        expedition.ItemDesc = TableDataManager.GetInstance().jiemianwenziTable.GetString(15011,"tips").Replace("/n","\n");
        expedition.OpenLevel = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100054, "value"));
        expedition.CallBack = OnClickItemHandler;

        ActivityCanvasItemVo defence = new ActivityCanvasItemVo();
        defence.Type = ActivityView.DEFENCE;
        defence.Icon = "bg_hd_chose02";
        defence.ItemDesc = TableDataManager.GetInstance().jiemianwenziTable.GetString(15012, "tips").Replace("/n", "\n");
        defence.OpenLevel = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100057, "value"));
        defence.CallBack = OnClickItemHandler;

        ActivityCanvasItemVo adventure = new ActivityCanvasItemVo();
        adventure.Type = ActivityView.ADVENTURE;
        adventure.Icon = "bg_hd_chose03";
        adventure.ItemDesc = TableDataManager.GetInstance().jiemianwenziTable.GetString(15013, "tips").Replace("/n", "\n"); 
        adventure.OpenLevel = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100063, "value"));
        adventure.CallBack = OnClickItemHandler;

        List<ActivityCanvasItemVo> vo = new List<ActivityCanvasItemVo>();
        vo.Add(expedition);
        vo.Add(defence);
        vo.Add(adventure);
        return vo;
    }

    /// <summary>
    /// For DEFENCE it locks the screen and sends the king defence load request, and
    /// OnKingdefenceLoadResponse opens kingdefenceView when the reply arrives.
    /// </summary>
    private void OnClickItemHandler(ActivityView v)
    {
        switch (v)
        {
            case ActivityView.EXPEDITION:
                break;
            case ActivityView.DEFENCE:
                LockCanvasManager manager = Singleton<LockCanvasManager>.GetInstance();
                manager.LockScreen();
                msg_c2g_kingdefence_load msg = new msg_c2g_kingdefence_load();
                msg.charguid = PlayerManager.GetInstance().Guid;
                NetController.Send<msg_c2g_kingdefence_load>(11405, msg, true);
                break;
            case ActivityView.ADVENTURE:
                LockCanvasManager lm = Singleton<LockCanvasManager>.GetInstance();
                lm.LockScreen();
                break;
        }
    }

    /// <summary>
    /// Each registration here has a matching removal with the same delegate in RemoveEventHandlers,
    /// so a closed panel stops getting these messages.
    /// </summary>
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, ClosePanel);
        Messenger.AddListener<ActivityView, object>("OPEN_ACTIVITY_HELP_VIEW", OnHelpShow);
        NetMsgQueue.AddHandler(21412, OnActivityBaseLoad);
        NetMsgQueue.AddHandler(21405, OnKingdefenceLoadResponse);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        Messenger.RemoveListener<ActivityView, object>("OPEN_ACTIVITY_HELP_VIEW", OnHelpShow);
        NetMsgQueue.RemoveHandler(21412, OnActivityBaseLoad);
        NetMsgQueue.RemoveHandler(21405, OnKingdefenceLoadResponse);
    }

    /// <summary>
    /// The screen is unlocked before the result is checked, so it is released even on failure. On
    /// success the adventure count and the loaded flag are stored, and then each entry is refreshed
    /// to show them.
    /// </summary>
    private void OnActivityBaseLoad(object sender,EventArgs pk)
    {
        LockCanvasManager manager = Singleton<LockCanvasManager>.GetInstance();
        manager.UnlockScreen();
        msg_g2c_activity_base_load data = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_activity_base_load>();
        if (data.result == 0)
        {
            PlayerManager.GetInstance().ActivityAdTimes = data.ad_times;
            PlayerManager.GetInstance().ActivityHasTimes = true;
            for (int i = 0; i < mCacheLIst.Count; i++)
            {
                mCacheLIst[i].SetTimes();
            }
        }
    }

    /// <summary>
    /// Handler for the "OPEN_ACTIVITY_HELP_VIEW" message. It routes any view, not only help; for
    /// example, AdventureView sends HELP with its text and sends MIAN when it closes.
    /// </summary>
    private void OnHelpShow(ActivityView view, object data)
    {
        OpenView(view, data);
    }

    private void OnExpeditionLoadResponse(object sender, EventArgs pk)
    {
        LockCanvasManager manager = Singleton<LockCanvasManager>.GetInstance();
        manager.UnlockScreen();
    }

    /// <summary>
    /// Opens the king defence view with the remaining and bought counts only when result equals
    /// EC.SUCCESS; otherwise only the lock is released.
    /// </summary>
    private void OnKingdefenceLoadResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_kingdefence_load data = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_kingdefence_load>();
        if (data.result == EC.SUCCESS) kingdefenceView.Show(data.remain_times, data.buy_times);
    }

    private void OnAdventureLoadResponse(object sender, EventArgs pk)
    {
        LockCanvasManager manager = Singleton<LockCanvasManager>.GetInstance();
        manager.UnlockScreen();
    }

    /// <summary>
    /// Teardown order: entries drop their data and are destroyed, the list is set to null so the
    /// next MIAN open rebuilds it, and then each child view disposes its own items.
    /// </summary>
    protected override void OnClosePanel()
    {
        if (mCacheLIst != null)
        {
            for (int i = 0; i < mCacheLIst.Count; i++)
            {
                mCacheLIst[i].OnDispse();
                UnityEngine.Object.Destroy(mCacheLIst[i].gameObject);
            }
            mCacheLIst.Clear();
            mCacheLIst = null;
        }
        adventureView.OnDipose();
        kingdefenceView.OnDispose();
        expeditionView.OnDispse();
    }

    void OnDestroy()
    {
        ClosePanel(null, null);
    }
}
