/*
 * Runs the task panel, which has two tabs, achievements and tasks. On open it locks the screen and
 * requests the quest list with message 11800. The reply handler stores the tasks in TaskManager
 * and chooses the starting tab. Each tab's rows are built once, cached, and bound to the table
 * view. Clicking a row claims its reward with 11801 or opens the task guide. Clicking a liveness
 * box claims it with 11802. The reward replies update player state, reorder the rows and refresh
 * the red-point counters. On the task tab they also fly light spots from the clicked point to the
 * liveness label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Base;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Common.Tools;
using NetProto;

public class TasksCanvas : UIPanel
{
    public enum TasksCanvasTab
    {
        NONE,
        ACHIEVEMENT,
        TASK,
    }

    [SerializeField]
    public GameObject goClose = null;
    /// <summary>
    /// Index 0 is the achievement tab's badge and index 1 the task tab's, as RefreshRedPoint shows;
    /// txtPointNums uses the same indexes.
    /// </summary>
    [SerializeField]
    public GameObject[] goRedPoints = null;
    [SerializeField]
    public Text[] txtPointNums = null;
    [SerializeField]
    public RectTransform rectScrollRect = null;
    [SerializeField]
    public TasksLiveness tasksLiveness = null;
    [SerializeField]
    public Button BtnAchievement = null;
    [SerializeField]
    public Button BtnTask = null;
    [SerializeField]
    public TableViewController tableViewControl = null;
    [SerializeField]
    public Transform flySpotTrans = null;

    /// <summary>
    /// Starts as NONE so that the first ChangeHandler call always switches and binds a list.
    /// </summary>
    private TasksCanvasTab mCurTab;
    private TasksCanvasItem mTasksCanvasItem;
    /// <summary>
    /// Pool of reward slots for all rows; it is passed by ref into TaskManager, which hands it to
    /// each row model for its cells to draw from.
    /// </summary>
    private ObjectPool<ItemSlot> mAwardItemPool;
    private ItemSlot mItemSlot;
    /// <summary>
    /// Row lists for each tab, built on the first visit to that tab and kept until the panel
    /// closes.
    /// </summary>
    private ListData mAchievenmentDataList;
    private ListData mTaskDataList;
    /// <summary>
    /// Minimum base building level for the task tab, read from row 100081 of the shared config
    /// table.
    /// </summary>
    private int mTaskOpenLevelLimit;
    private UILightSpot mUILightSpot;
    /// <summary>
    /// Screen position of the last row-button click, recorded by OnClickItem; ShowPoint uses it as
    /// the start point of the light-spot effect.
    /// </summary>
    private Vector3 mClickPos;
    private List<UILightSpot> mUILightSpotList;

    /// <summary>
    /// Both badges start hidden until the load reply gives counts. The screen stays locked until
    /// OnLoadTaskInfosResponse unlocks it.
    /// </summary>
    protected override void InitData(DialogData data)
    {
        goRedPoints[0].SetActive(false);
        goRedPoints[1].SetActive(false);
        mItemSlot = Util.LoadResource<ItemSlot>("Prefab/Control/ItemSlot");
        mAwardItemPool = new ObjectPool<ItemSlot>(CreateAwardItem, ClearAwardItem);
        mTasksCanvasItem = Util.LoadResource<TasksCanvasItem>("Prefab/Control/TasksCanvasItem");
        tableViewControl.CellPrefab = mTasksCanvasItem;
        
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        msg_c2g_quest_load kMsg = new msg_c2g_quest_load();
        kMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send(11800, kMsg);
    }

    /// <summary>
    /// The load reply (21800) does the setup that needs server data, and 21801 and 21802 answer the
    /// two reward requests this panel sends.
    /// </summary>
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, ClosePanel);
        EventTriggerManager.SetClickHandler(BtnAchievement.gameObject, OnBtnAchievementClick);
        EventTriggerManager.SetClickHandler(BtnTask.gameObject, OnBtnTaskClick);
        Messenger.AddListener<TaskData, bool>("TASK_UPDATA_DATA", OnTaskUpdataItem);
        NetMsgQueue.AddHandler(21801, OnQuestReward);
        NetMsgQueue.AddHandler(21802, OnQuestRewardAct);
        NetMsgQueue.AddHandler(21800, OnLoadTaskInfosResponse);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        Messenger.RemoveListener<TaskData, bool>("TASK_UPDATA_DATA", OnTaskUpdataItem);
        NetMsgQueue.RemoveHandler(21801, OnQuestReward);
        NetMsgQueue.RemoveHandler(21802, OnQuestRewardAct);
        NetMsgQueue.RemoveHandler(21800, OnLoadTaskInfosResponse);
    }

    private void OnClickTaskTab(GameObject go, PointerEventData eventData)
    {
        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(210106), mTaskOpenLevelLimit), MessageAlertType.CENTRE);
    }

    /// <summary>
    /// The screen is unlocked even when result is non-zero, and the badges and tab choice still run
    /// against whatever TaskManager already holds.
    /// </summary>
    private void OnLoadTaskInfosResponse(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_quest_load msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_quest_load>();
        if (msg.result == 0)
        {
            TaskManager kTM = Singleton<TaskManager>.GetInstance();
            kTM.AddTasks(msg.quest_arr);
            kTM.ActBoxArr = msg.act_box_arr;
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.every_day_tasks_get, 0);            
        }

        RefreshRedPoint();
        int count = Singleton<TaskManager>.GetInstance().GetComplteteNum(TasksCanvasTab.ACHIEVEMENT);
        mTaskOpenLevelLimit = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100081, "value"));
        // Resetting the tab here keeps ChangeHandler from returning early when the current tab
        // equals the one chosen below.
        mCurTab = TasksCanvasTab.NONE;
        // Opens on the task tab only when no achievement is ready to claim and the player meets
        // the level limit; otherwise opens on achievements. For example, a claimable count of 0
        // with a limit of 5 and a building level of 6 picks the task tab.
        if (count == 0 && mTaskOpenLevelLimit <= Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel())
        {
            BtnAchievement.GetComponent<UIButtonSignal>().OnSelectThisOne();
            this.OnBtnTaskClick(null, null);
            BtnTask.GetComponent<UIButtonSignal>().OnSelectThisOne();
        } else
        {
            BtnTask.GetComponent<UIButtonSignal>().OnSelectThisOne();
            this.OnBtnAchievementClick(null, null);
            BtnAchievement.GetComponent<UIButtonSignal>().OnSelectThisOne();
        }
    }

    /// <summary>
    /// Shows each tab's badge with the number of tasks of that tab that TaskManager counts as
    /// completed, and hides it when the count is 0.
    /// </summary>
    private void RefreshRedPoint()
    {
        goRedPoints[1].SetActive(false);
        TaskManager kTM = Singleton<TaskManager>.GetInstance();
        int count = kTM.GetComplteteNum(TasksCanvasTab.ACHIEVEMENT);
        if (count > 0)
        {
            goRedPoints[0].SetActive(true);
            txtPointNums[0].text = count.ToString();
        } else
        {
            goRedPoints[0].SetActive(false);
        }
        count = kTM.GetComplteteNum(TasksCanvasTab.TASK);
        if (count > 0)
        {
            goRedPoints[1].SetActive(true);
            txtPointNums[1].text = count.ToString();
        } else
        {
            goRedPoints[1].SetActive(false);
        }
    }

    private void Delay01()
    {
        Messenger.Broadcast("NOTIFY_OPEN_TASKS");
    }

    /// <summary>
    /// Reply to a liveness-box claim: applies the items and money and refreshes the box and the
    /// badges. The pop-up showing what was gained appears only when reward_item is present.
    /// </summary>
    private void OnQuestRewardAct(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_quest_reward_act msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_quest_reward_act>();
        if (msg.result == 0)
        {
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(msg.reward_item, true, FirebaseAnalytics.Param.every_day_tasks_get);

            // Adding the id to ActBoxArr is what later Show calls receive as the list of boxes
            // already claimed.
            Singleton<TaskManager>.GetInstance().ActBoxArr.Add(msg.act_id);
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.every_day_tasks_get, 0);

            tasksLiveness.Updata(msg.act_id);
            RefreshRedPoint();
            if (msg.reward_item != null)
            {
                Queue<GetObj> kQueue = UIHellper.GetDataQueue(msg.reward_res, msg.reward_item);
                MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(kQueue);
            }
        }
    }

    /// <summary>
    /// Reply to a row's reward claim. It applies every reward kind and then rewrites the row in the
    /// visible list. After that it plays the spot effect, refreshes the badges, shows the
    /// gained-items pop-up and broadcasts the claimed id.
    /// </summary>
    private void OnQuestReward(object sender, EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_quest_reward msg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_quest_reward>();
        if (msg.result == 0)
        {

            TaskManager kTM = Singleton<TaskManager>.GetInstance();

            ReceiveAttachmentHandler(msg.money, msg.reward_hero, msg.reward_item, msg.reward_trap_totem, msg.reward_treasure);
            TaskData kOldData = kTM.GetTask(msg.data_id);
            if (kOldData != null)
            {
                // When the server sends a next task and the old one has a Post value other than
                // -1, the old row is replaced by the new one. Otherwise the old task is marked
                // RECEIVED and kept.
                if (msg.next != null && kOldData.Post != -1)
                {
                    TaskData kNewData = kTM.AddTask(msg.next);
                    kTM.RemoveTask(msg.data_id);
                    this.OnTaskUpdataItem(kOldData, kNewData, true);
                } else
                {
                    // Storing it again with the new state lets the next list rebuild and the
                    // completed counts see it as received.
                    kOldData.State = TaskState.RECEIVED;
                    kTM.AddTask(kOldData);
                    this.OnTaskUpdataItem(kOldData);
                }
            }
            // Runs only on the task tab, so achievement claims get no fly effect.
            ShowPoint();

            Messenger.Broadcast("NOTIFY_QUWST_REWARD");
            RefreshRedPoint();

            Queue<GetObj> kQueue = UIHellper.GetDataQueue(msg.reward_res, msg.reward_hero, msg.reward_item, msg.reward_trap_totem, msg.reward_treasure);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(kQueue, null);

            Messenger.Broadcast<uint>("TASK_UPDATA_HANDLER", msg.data_id);
        }
    }

    /// <summary>
    /// Spawns one light spot per liveness point gained since the label was last drawn. Each spot is
    /// parented under flySpotTrans and moves from the click point to the liveness label.
    /// </summary>
    private void ShowPoint()
    {
        if (mCurTab == TasksCanvasTab.TASK)
        {
            // Example: a stored liveness total of 30 and a label showing 25 give 5 spots; if the
            // label is not a number, int.Parse throws.
            int count = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.LIVENESS) - int.Parse(tasksLiveness.txtLiveness.text);
            if (mUILightSpot == null)
            {
                mUILightSpot = Util.LoadResource<UILightSpot>("Prefab/Control/UILightSpot");
                mUILightSpotList = new List<UILightSpot>();
            }
            OnClearUILightSpot();
            Canvas kca = GetComponent<Canvas>();
            // Both points are converted from screen space into the canvas rectangle's local space
            // with the canvas camera, so the spots move in the same space as the panel.
            for (int i = 0; i < count; i++)
            {
                UILightSpot kls = GameObject.Instantiate<UILightSpot>(mUILightSpot);
                kls.trans.SetParent(flySpotTrans);
                kls.trans.localScale = Vector3.one;
                kls.trans.localPosition = Vector3.zero;
                kls.trans.localRotation = Quaternion.identity;

                Vector2 kClickPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(kca.transform as RectTransform, mClickPos, kca.worldCamera, out kClickPos);
                Vector2 kAcPos;
                Vector2 kScreenpoint = RectTransformUtility.WorldToScreenPoint(kca.worldCamera, tasksLiveness.txtLiveness.transform.position);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(kca.transform as RectTransform, kScreenpoint, kca.worldCamera, out kAcPos);
                // The loop index becomes the spot's ID, which OnPointMoveComplete matches to
                // destroy that spot.
                kls.Init(kClickPos, kAcPos, MoveDirection.DOWN, OnPointMoveComplete, i);
                mUILightSpotList.Add(kls);
            }
            // The last argument is false here and true in ChangeHandler.
            tasksLiveness.Show(Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.LIVENESS), Singleton<TaskManager>.GetInstance().ActBoxArr, OnGetActivityBox, false);
        }
    }

    /// <summary>
    /// Each spot that arrives is destroyed, removed from the list and advances the liveness
    /// progress bar once, so the bar steps once per spot.
    /// </summary>
    private void OnPointMoveComplete(int id)
    {
        for(int i = 0; i < mUILightSpotList.Count; i++)
        {
            if (mUILightSpotList[i].ID == id)
            {
                GameObject.Destroy(mUILightSpotList[i].gameObject);
                mUILightSpotList[i] = null;
                mUILightSpotList.RemoveAt(i);
                tasksLiveness.SetProgressBar();
                break;
            }
        }
    }

    /// <summary>
    /// Destroys every spot still flying. The null check covers the case where ShowPoint never ran,
    /// since the list is created only there.
    /// </summary>
    private void OnClearUILightSpot()
    {
        if (mUILightSpotList != null)
        {
            for (int i = 0; i < mUILightSpotList.Count; i++)
            {
                GameObject.Destroy(mUILightSpotList[i].gameObject);
                mUILightSpotList[i] = null;
            }
            mUILightSpotList.Clear();
        }
    }

    /// <summary>
    /// Hands each non-empty reward list to its owning manager; null and empty lists are skipped.
    /// </summary>
    private void ReceiveAttachmentHandler(List<uint> money, List<msg_Heros> hero,
        List<msg_item> item, List<msg_TrapTotem> trap, List<msg_treasure> treasure)
    {
        if (money != null && money.Count > 0)
        {
            Singleton<PlayerManager>.GetInstance().SetMoney(money, FirebaseAnalytics.Param.achievement_task_get, 0);
        }

        if (hero != null && hero.Count > 0)
        {
            Singleton<ArmyHeroManager>.GetInstance().AddHero(hero, FirebaseAnalytics.Param.achievement_task_get);
        }

        if (item != null && item.Count > 0)
        {
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(item, true, "成就任务");
        }

        if (trap != null && trap.Count > 0)
        {
            Singleton<PlayerData>.GetInstance().SetData(trap, "成就任务");
        }

        if (treasure != null && treasure.Count > 0)
        {
            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(treasure, "成就任务");
        }
    }

    /// <summary>
    /// Message-bus entry point. Null data, such as the broadcast sent on close, is ignored.
    /// </summary>
    private void OnTaskUpdataItem(TaskData data, bool isDestroy = false)
    {
        if (data == null)
        {
            return;
        }
        OnTaskUpdataItem(data, null, isDestroy);
    }

    /// <summary>
    /// Only the list currently bound to the table is searched, so a task from the other tab is left
    /// unchanged. Only the first row whose DataId matches is changed.
    /// </summary>
    private void OnTaskUpdataItem(TaskData curData, TaskData nextdata, bool isDestroy = false)
    {
        for (int i = 0; i < tableViewControl.Data.Count; i++)
        {
            TasksCanvasItemVo vo = tableViewControl.Data[i] as TasksCanvasItemVo;
            if (vo.DataId == curData.DataId)
            {
                if (isDestroy)
                {
                    // Removing here and inserting nextdata at the same index below puts the
                    // follow-up task in the old task's slot.
                    tableViewControl.Data.RemoveAt(i);
                }
                else
                {
                    // A row that is not yet received gets a freshly built model so its progress
                    // and button match the new data.
                    if (curData.State != TaskState.RECEIVED)
                    {
                        tableViewControl.Data[i] = Singleton<TaskManager>.GetInstance().GetTaskListData(curData, OnClickItem, ref mAwardItemPool, transform);
                    }
                    else
                    {
                        // A received row is moved to the end, so claimed rows collect at the
                        // bottom of the list.
                        tableViewControl.Data.RemoveAt(i);
                        tableViewControl.Data.Add(vo);
                    }
                }

                // A follow-up that is not yet received goes to the old row's index; one already
                // received is appended after the others.
                if (nextdata != null)
                {
                    TasksCanvasItemVo nextvo = Singleton<TaskManager>.GetInstance().GetTaskListData(nextdata, OnClickItem, ref mAwardItemPool, transform);
                    if (nextvo.Data.State != TaskState.RECEIVED)
                    {
                        tableViewControl.Data.Insert(i, nextvo);
                    } else
                    {
                        tableViewControl.Data.Add(nextvo);
                    }
                }
                break;
            }
        }
    }

    private void OnBtnAchievementClick(GameObject obj, PointerEventData eventData)
    {
        ChangeHandler(TasksCanvasTab.ACHIEVEMENT);
    }

    /// <summary>
    /// The level limit is read again on each click. If the player is below it, an alert is shown
    /// and the achievement tab is selected instead.
    /// </summary>
    private void OnBtnTaskClick( GameObject obj, PointerEventData eventData)
    {
        mTaskOpenLevelLimit = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100081, "value"));
        if (mTaskOpenLevelLimit <= Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel())
        {
            ChangeHandler(TasksCanvasTab.TASK);
        }
        else
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(210106), mTaskOpenLevelLimit), MessageAlertType.CENTRE);
            this.BtnAchievement.gameObject.GetComponent<UIButtonSignal>().OnSelectThisOne();
            ChangeHandler(TasksCanvasTab.ACHIEVEMENT);
        }
    }

    /// <summary>
    /// Resizes the scroll area to 506 for achievements or to 412 for tasks, where the liveness bar
    /// is also shown. It then binds that tab's cached list to the table.
    /// </summary>
    private void ChangeHandler(TasksCanvasTab tab)
    {
        if (mCurTab == tab)
        {
            return;
        }
        mCurTab = tab;
        if (mCurTab == TasksCanvasTab.ACHIEVEMENT)
        {
            // OnRefreshListData reads mCurTab, which is why mCurTab is assigned before these
            // calls.
            rectScrollRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 506);
            tasksLiveness.Hide();
            if (mAchievenmentDataList == null)
            {
                OnRefreshListData();
            }

            tableViewControl.Data = mAchievenmentDataList;

        } else if (mCurTab == TasksCanvasTab.TASK)
        {
            rectScrollRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 412);
            tasksLiveness.Show(Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.LIVENESS), Singleton<TaskManager>.GetInstance().ActBoxArr, OnGetActivityBox, true);
            if (mTaskDataList == null)
            {
                OnRefreshListData();
            }

            tableViewControl.Data = mTaskDataList;
        }
    }

    /// <summary>
    /// Builds the rows for the tab in mCurTab and caches them in that tab's field. With NONE the
    /// list is returned but not cached.
    /// </summary>
    private ListData OnRefreshListData()
    {
        List<TasksCanvasItemVo> kList = Singleton<TaskManager>.GetInstance().GetListByType((int)mCurTab, OnClickItem, ref mAwardItemPool, transform);
        ListData kData = new ListData(kList);
        if (mCurTab == TasksCanvasTab.TASK)
        {
            mTaskDataList = kData;
        } else if (mCurTab == TasksCanvasTab.ACHIEVEMENT)
        {
            mAchievenmentDataList = kData;
        }
        return kData;
    }

    private object OnAchievementCellData(int index)
    {
        return mAchievenmentDataList[index];
    }

    private object OnTaskCellData(int index)
    {
        return mTaskDataList[index];
    }

    /// <summary>
    /// Sends the liveness-box claim and locks the screen; OnQuestRewardAct unlocks it. The id is
    /// passed through ToString and uint.Parse, so it must print as an unsigned number.
    /// </summary>
    private void OnGetActivityBox(ItemSlot.SlotType type, object obj, object id)
    {
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        msg_c2g_quest_reward_act kMsg = new msg_c2g_quest_reward_act();
        kMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        kMsg.act_id = uint.Parse(id.ToString());
        NetController.Send(11802, kMsg);
    }

    /// <summary>
    /// Row-button callback passed into each row model.
    /// </summary>
    private void OnClickItem(TaskData data, Vector3 clickPos)
    {
        mClickPos = clickPos;
        if (data.State == TaskState.COMPLETED)
        {
            // A completed task whose reward would push a resource past its cap first asks for
            // confirmation; the request is sent only if the player accepts.
            string resName = OnResToLimitTips(data);
            if (string.IsNullOrEmpty(resName))
            {
                SendCompleteRewart(data.DataId);
            } else
            {
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBox(string.Format(Lang.GetUIString(14902), resName), (ok) => {
                    if (ok)
                    {
                        SendCompleteRewart(data.DataId);
                    }
                }, Lang.GetUIString(10521), Lang.GetUIString(210052), true);
            }
        } else if (data.State == TaskState.IN_PROGRESS)
        {
            // An in-progress task closes the panel and hands the task to the guide.
            this.ClosePanel(null, null);
            Singleton<TaskGuideHandler>.GetInstance().Show(data);
        }
    }

    /// <summary>
    /// Locks the screen until OnQuestReward answers the 11801 request.
    /// </summary>
    private void SendCompleteRewart(int id)
    {
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        msg_c2g_quest_reward kMsg = new msg_c2g_quest_reward();
        kMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        kMsg.data_id = (uint)id;
        NetController.Send(11801, kMsg);
    }

    /// <summary>
    /// Returns the name of the first reward resource that would go over its maximum, or an empty
    /// string when none would. Ids -1 and 10 are never checked.
    /// </summary>
    private string OnResToLimitTips(TaskData data)
    {
        string msg = string.Empty;
        if (data.ResourceId != null)
        {
            PlayerManager kPM = Singleton<PlayerManager>.GetInstance();
            for (int i = 0; i < data.ResourceId.Length; i++)
            {
                int resId = data.ResourceId[i];
                if (resId == -1 || resId == 10)
                {
                    continue;
                }

                // Example: holding 900 with a reward of 200 and a maximum of 1000 gives 1100 >
                // 1000, so that resource's name is returned.
                int count = kPM.GetMoney((SourceType)resId) + data.ResourceNum[i];
                int limit = kPM.GetMoneyMax((SourceType)resId);
                if (count > limit)
                {
                    return Singleton<TableDataManager>.GetInstance().resource.GetString(resId, "name");
                }
            }
        }

        return msg;
    }

    /// <summary>
    /// The pool's create and clear callbacks: slots are instantiated from the prefab loaded in
    /// InitData and destroyed when the pool is cleared.
    /// </summary>
    private ItemSlot CreateAwardItem()
    {
        return GameObject.Instantiate(mItemSlot, Vector3.zero, Quaternion.identity) as ItemSlot;
    }

    private void ClearAwardItem(ItemSlot item)
    {
        GameObject.Destroy(item.gameObject);
        item = null;
    }

    /// <summary>
    /// Releases the pool, the cached lists and the flying spots, then tells listeners the panel
    /// closed. OnDestroy calls it too; the null checks make a second pass over the pool, lists and
    /// spots skip them.
    /// </summary>
    protected override void OnClosePanel()
    {
        mTasksCanvasItem = null;
        mItemSlot = null;
        tableViewControl.OnDispose();
        if (mAwardItemPool != null)
        {
            mAwardItemPool.Clear();
            mAwardItemPool = null;
        }
        tasksLiveness.OnDispose();
        if (mAchievenmentDataList != null)
        {
            mAchievenmentDataList.Clear();
            mAchievenmentDataList = null;
        }
        if (mTaskDataList != null)
        {
            mTaskDataList.Clear();
            mTaskDataList = null;
        }
        mUILightSpot = null;
        // This must run before the list field is nulled below, or spots still in flight would not
        // be destroyed.
        OnClearUILightSpot();
        mUILightSpotList = null;
        // The null task is ignored by this panel's own handler.
        Messenger.Broadcast<TaskData, bool>("TASK_UPDATA_DATA", null, false);
        Messenger.Broadcast("NOTIFY_CLOSE_TASKS");
    }

    private void OnDestroy()
    {
        OnClosePanel();
    }
}
