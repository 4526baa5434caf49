/*
 * Runs the task shortcut widget, which shows the task from group 1001 with its reward slots, a
 * status mark and a tip. Messenger events registered in Awake drive Show, which either fills the
 * widget and starts its animations or hides it and tears them down; OnDestroy removes the same
 * listeners. Pressing the widget opens the task guide while the task is in progress, and claims
 * the reward while it is completed by sending message 11801 and waiting for reply 21801. The reply
 * applies the rewards, replaces or closes the task in TaskManager, shows the reward queue and
 * refreshes the widget. mTimerId and mCacheList carry the timer and the spawned slots between Show
 * calls so each can be released once.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using NetProto;
using Common.Tools;
using Common.Base;

public class TaskShortcut : MonoBehaviour
{
    public AtlasImage imgIcon;
    public AtlasImage imgMark;
    public Text txtDesc;
    public Text txtNum;
    public Transform mGrid;
    public Text txtTips;
    public RectTransform rtTips;
    public GameObject goTeXiao;

    /// <summary>
    /// The task currently shown; null makes the next OnEnable reload it.
    /// </summary>
    private TaskData mTaskData;
    /// <summary>
    /// Slots created by CreateItem, kept so Dispose can destroy them before a rebuild or hide.
    /// </summary>
    private List<ItemSlot> mCacheList = new List<ItemSlot>();
    /// <summary>
    /// Counts DoRotate steps within one wiggle burst; it is reset to 0 on the fifth call.
    /// </summary>
    private int mTimes;
    /// <summary>
    /// A value of 0 means no timer is registered; Show and OnDestroy delete a nonzero id and reset
    /// it.
    /// </summary>
    private uint mTimerId;
    private Transform mTfMark;
    /// <summary>
    /// Reused rotation target, so no new vector is allocated for each step.
    /// </summary>
    private Vector3 mRotate = Vector3.zero;

    void Awake()
    {
        // Each listener added here is removed in OnDestroy with the same key and handler.
        Messenger.AddListener<TaskData, bool>("TASK_UPDATA_DATA", OnTaskUpdataItem);
        Messenger.AddListener<uint>("TASK_UPDATA_HANDLER", OnUpdateTaskData);
        Messenger.AddListener<bool>("TASK_PANEL_CONTROL", OnTaskPanelControl);
        Messenger.AddListener<int>("PLAYER_LEVEL_CHANGE", OnTaskUpdataItem);
    }

    private void OnTaskUpdataItem(int level)
    {
    }

    private void OnTaskPanelControl(bool show)
    {
    }

    void OnEnable()
    {
        // Show runs only when no task is cached, so re-enabling keeps the current display.
        if (mTaskData == null)
        Show();
    }

    private void OnUpdateTaskData(uint id)
    {
        // Drops the cache only when the updated id matches, so the next OnEnable fetches fresh
        // data.
        if (mTaskData != null && mTaskData.DataId == id)
        {
            mTaskData = null;
        }
    }

    void OnTaskUpdataItem(TaskData data, bool isDestroy = false)
    {
        // Both arguments are ignored; any task update triggers a full refresh.
        Show();
    }

    void Show()
    {
        mTaskData = Common.Base.Singleton<TaskManager>.GetInstance().GetTaskByGroup(1001);
        // A missing task or one already received hides the widget through the else branch.
        if (mTaskData != null && mTaskData.State != TaskState.RECEIVED)
        {
            if (!this.gameObject.activeSelf)
                this.gameObject.SetActive(true);
            // Rebuilds the reward slots; OnDisplayAward clears the old ones first.
            OnDisplayAward();
            if (mTaskData.State == TaskState.IN_PROGRESS)
            {
                imgMark.spriteName = "image_tanhao01";
                txtTips.text = string.Empty;
                // Any running flicker on the tip is stopped when the task returns to in progress.
                txtTips.DOKill();
            }
            else
            {
                imgMark.spriteName = "image_duihao01";
                txtTips.text = Common.Base.Lang.GetUIString(210136);
                // Fading to 0 first starts the flicker loop that DoFlicker continues.
                this.txtTips.DOFade(0, 0.9f).OnComplete(this.DoFlicker);
                // Moves the tip to the end of its sibling list so it renders over the other
                // children.
                this.rtTips.SetAsLastSibling();
            }

            // The timer is registered only once; later Show calls reuse it until it is deleted.
            if (mTimerId == 0)
            {
                mTfMark = imgMark.transform;
                mTimerId = TimerManager.AddTimer(3000, 10000, DoRotate);
            }

            txtDesc.text = mTaskData.Desc;

            // Rebinds the press handler on every show.
            EventTriggerManager.SetDownHandler(this.gameObject, OnClickThis);
        }
        else
        {
            // Slots and the handler are cleared only if the widget was visible; an already hidden
            // widget skips this step.
            if (this.gameObject.activeSelf)
            {
                EventTriggerManager.SetDownHandler(this.gameObject, null);
                Dispose();
            }
            this.gameObject.SetActive(false);
            txtTips.DOKill();
            // Deletes the wiggle timer so a later Show can register a fresh one.
            if (mTimerId > 0)
            {
                TimerManager.DelTimer(mTimerId);
                mTimerId = 0;
            }
            mTfMark.DOKill();
            mTfMark = null;
        }
    }

    private void DoFlicker()
    {
        // Switches alpha between 0 and 1 every 0.9 s and chains itself, so the loop runs until
        // DOKill is called on txtTips.
        this.txtTips.DOFade(this.txtTips.color.a == 0 ? 1 : 0, 0.9f).OnComplete(this.DoFlicker).SetEase(Ease.InCubic);
    }

    private void DoRotate()
    {
        // One timer trigger runs a burst: calls 1–4 tween the mark between 0 and 60 degrees, each
        // chaining the next, and call 5 resets.
        mTimes++;
        if (mTimes < 5)
        {
            // Reads the world rotation but tweens the local rotation.
            if (mTfMark.rotation.eulerAngles.z == 0)
            {
                mRotate.Set(0, 0, 60);
            }
            else
            {
                mRotate = Vector3.zero;
            }

            imgMark.transform.DOLocalRotate(mRotate, 0.15f).OnComplete(DoRotate);
        }
        else
        {
            mTimes = 0;
            // Ends the burst with the count at 0 and the mark upright, ready for the next timer
            // trigger.
            mTfMark.localRotation = Quaternion.identity;
        }
    }

    void OnClickThis(GameObject go, UnityEngine.EventSystems.PointerEventData data)
    {
        //判断新手任务
        Messenger.Broadcast("ClickTaskShotCut");

        // The broadcast above fires even when no task is cached.
        if (mTaskData != null)
        {
            if (mTaskData.State == TaskState.COMPLETED)
            {
                // The screen stays locked until OnQuestReward unlocks it.
                LockCanvasManager.GetInstance().LockScreen();
                // The reply handler is registered before the send so a fast reply is not missed.
                NetMsgQueue.AddHandler(21801, OnQuestReward);
                msg_c2g_quest_reward msg = new msg_c2g_quest_reward();
                msg.guid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;
                msg.data_id = (uint)mTaskData.DataId;
                // DataId is cast to uint for the message field.
                NetController.Send<msg_c2g_quest_reward>(11801, msg, true);
            }
            else if (mTaskData.State == TaskState.IN_PROGRESS)
            {
                // Other states, RECEIVED included, do nothing on press.
                TaskGuideHandler.GetInstance().Show(mTaskData);
            }
        }
    }

    private void OnQuestReward(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        // The handler removes itself, so each claim handles a single reply.
        NetMsgQueue.RemoveHandler(21801, OnQuestReward);
        msg_g2c_quest_reward msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_quest_reward>();
        // A nonzero result only unlocks the screen; task and widget are left as they were.
        if (msg.result == 0)//成功
        {
            var jm = TaskManager.GetInstance();
            ReceiveAttachmentHandler(msg.money, msg.reward_hero, msg.reward_item, msg.reward_trap_totem, msg.reward_treasure);
            TaskData _task = jm.GetTask(msg.data_id);
            // A follow-up task replaces this one unless Post is -1, in which case the task is kept
            // and marked received.
            if (msg.next != null && _task.Post != -1)
            {
                jm.AddTask(msg.next);
                jm.RemoveTask(msg.data_id);
            }
            else
            {
                _task.State = TaskState.RECEIVED;
                jm.AddTask(_task);
            }
            Messenger.Broadcast("NOTIFY_QUWST_REWARD");

            // The displayed queue is built from reward_res, while the money applied above comes
            // from msg.money.
            Queue<GetObj> que = UIHellper.GetDataQueue(msg.reward_res, msg.reward_hero, msg.reward_item, msg.reward_trap_totem, msg.reward_treasure);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(que);


            //先判断红点
            Messenger.Broadcast<TaskData, bool>("TASK_UPDATA_DATA", null, true);
            Show();
        }
    }

    void ReceiveAttachmentHandler(List<uint> money, List<msg_Heros> hero, List<msg_item> item, List<msg_TrapTotem> trap, List<msg_treasure> treasure)
    {
        // Each reward list is applied only when it is present and non-empty, so null or empty
        // lists are skipped.
        if (money != null && money.Count > 0)
        {
            Common.Base.Singleton<PlayerManager>.GetInstance().SetMoney(money, FirebaseAnalytics.Param.achievement_task_get);
        }
        if (hero != null && hero.Count > 0)
        {
            Common.Base.Singleton<ArmyHeroManager>.GetInstance().AddHero(hero, FirebaseAnalytics.Param.achievement_task_get);
        }
        if (item != null && item.Count > 0)
        {
            Common.Base.Singleton<ItemManager>.GetInstance().SetItemsFormServer(item, true, "成就任务");
        }
        if (trap != null && trap.Count > 0)
        {
            Common.Base.Singleton<PlayerData>.GetInstance().SetData(trap, "成就任务");
        }
        if (treasure != null && treasure.Count > 0)
        {
            Common.Base.Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(treasure, "成就任务");
        }
    }

    void OnDisplayAward()
    {
        // The prefab's ItemSlot serves only as the template that CreateItem clones.
        GameObject go = Util.LoadResource<GameObject>("Prefab/Control/ItemSlot");
        ItemSlot itemSlot = go.GetComponent<ItemSlot>();
        // Clears the previous slots so that repeated Show calls do not stack duplicates.
        Dispose();

        // A first id of -1 marks "no rewards of this kind"; otherwise every id is used, and the
        // matching Num array must be at least as long.
        if (mTaskData.ResourceId[0] != -1)
        {
            for (int i = 0; i < mTaskData.ResourceId.Length; i++)
            {
                CreateItem(itemSlot).InitResourse((SourceType)mTaskData.ResourceId[i], mTaskData.ResourceNum[i], null, true);
            }
        }
        if (mTaskData.ItemId[0] != -1)
        {
            for (int i = 0; i < mTaskData.ItemId.Length; i++)
            {
                CreateItem(itemSlot).InitItem(mTaskData.ItemId[i], true, mTaskData.ItemNum[i]);
            }
        }
        if (mTaskData.TreasureId[0] != -1)
        {
            for (int i = 0; i < mTaskData.TreasureId.Length; i++)
            {
                CreateItem(itemSlot).InitTreasure(mTaskData.TreasureId[i], mTaskData.TreasureNum[i], null);
            }
        }
        if (mTaskData.HeroId[0] != -1)
        {
            for (int i = 0; i < mTaskData.HeroId.Length; i++)
            {
                CreateItem(itemSlot).InitHero(mTaskData.HeroId[i], mTaskData.HeroNum[i], null);
            }
        }
        if (mTaskData.TriggerId[0] != -1)
        {
            for (int i = 0; i < mTaskData.TriggerId.Length; i++)
            {
                // Triggers are the last reward kind shown, so they appear at the end of the grid.
                CreateItem(itemSlot).InitTrigger(mTaskData.TriggerId[i], mTaskData.TriggerNum[i]);
            }
        }
    }

    ItemSlot CreateItem(ItemSlot itemSlot)
    {
        ItemSlot slot = Instantiate<ItemSlot>(itemSlot);
        // The slot is parented to mGrid and its transform is reset below, so the grid's layout
        // alone decides where it goes.
        slot.transform.SetParent(mGrid);
        slot.transform.localScale = Vector3.one;
        slot.transform.localPosition = Vector3.zero;
        slot.transform.localRotation = Quaternion.identity;
        slot.gameObject.SetActive(true);
        slot.txtNum.fontSize = 10;
        slot.AddMouseEvent = false;
        // A 31 by 31 preferred size keeps every reward slot the same size within the grid.
        var layout = slot.gameObject.AddComponent<LayoutElement>();
        float scale = 31f;
        layout.preferredHeight = scale;
        layout.preferredWidth = scale;
        // Recorded so Dispose can destroy it later.
        mCacheList.Add(slot);
        return slot;
    }

    //清除物件
    void Dispose()
    {
        for (int i = 0; i < mCacheList.Count; i++)
        {
            // Destroys the slot GameObjects; Clear then drops the references to them.
            Destroy(mCacheList[i].gameObject);
        }
        mCacheList.Clear();
    }

    void OnDestroy()
    {
        // The timer must be deleted here, or DoRotate would keep firing on a destroyed widget.
        if (mTimerId > 0)
        {
            TimerManager.DelTimer(mTimerId);
            mTimerId = 0;
        }
        mTfMark.DOKill();
        mTfMark = null;
        txtTips.DOKill();
        // Mirrors the four registrations in Awake.
        Messenger.RemoveListener<TaskData, bool>("TASK_UPDATA_DATA", OnTaskUpdataItem);
        Messenger.RemoveListener<uint>("TASK_UPDATA_HANDLER", OnUpdateTaskData);
        Messenger.RemoveListener<bool>("TASK_PANEL_CONTROL", OnTaskPanelControl);
        Messenger.RemoveListener<int>("PLAYER_LEVEL_CHANGE", OnTaskUpdataItem);
    }
}
