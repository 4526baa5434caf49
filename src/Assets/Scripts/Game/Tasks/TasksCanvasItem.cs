/*
 * Draws one task row in the task panel's table from a TasksCanvasItemVo. The row shows the icon,
 * description, progress and a state-dependent action button, plus a grid of reward slots. The
 * slots come from the shared pool in the row model and are returned to it before redrawing and on
 * dispose. A button click passes the task and the mouse position back through the model's
 * callback.
 */
using Common.Base;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;

public class TasksCanvasItem : TableViewCell
{
    [SerializeField]
    public AtlasImage imgIcon = null;
    [SerializeField]
    public Text txtDesc = null;
    [SerializeField]
    public Transform tfGrid = null;
    [SerializeField]
    public Text txtNum = null;
    [SerializeField]
    public Text txtLiveness = null;
    [SerializeField]
    public GameObject goBtn = null;
    [SerializeField]
    public AtlasImage imgBtn = null;
    [SerializeField]
    public Text txtBtn = null;
    [SerializeField]
    public GameObject goAbleGetEffect = null;

    /// <summary>
    /// Set by Init(object) and read by every later call, so Init must run before ShowList,
    /// RemoveItem or the State and ID getters.
    /// </summary>
    private TasksCanvasItemVo mData;
    private Callback<TaskData, Vector3> mCallBack;
    /// <summary>
    /// Slots this row took from the pool, kept so they can be returned.
    /// </summary>
    private List<ItemSlot> mCacheList;
    private Transform mTipsTf;
    private Transform mTf;

    public Transform Trans
    {
        get {
            if (mTf == null)
            {
                mTf = this.GetComponent<RectTransform>();
            }
            return mTf;
        }
    }

    /// <summary>
    /// Copies the callback and the tips parent from the model and sets the button state. For either
    /// tab type it hides the liveness text and shows the reward grid. The cache list is created
    /// before ShowList because CreateItem adds to it.
    /// </summary>
    public override void Init(object obj)
    {
        mData = obj as TasksCanvasItemVo;
        mCallBack = mData.Callback;
        mTipsTf = mData.Trans;
        imgIcon.spriteName = mData.Data.Icon;
        txtDesc.text = mData.Data.Desc;
        Init(mData.Data);
        if (mData.Data.Type == (int)TasksCanvas.TasksCanvasTab.TASK)
        {
            txtLiveness.enabled = false;
            tfGrid.gameObject.SetActive(true);
        } else if (mData.Data.Type == (int)TasksCanvas.TasksCanvasTab.ACHIEVEMENT)
        {
            txtLiveness.enabled = false;
            tfGrid.gameObject.SetActive(true);
        }

        if (mCacheList == null)
        {
            mCacheList = new List<ItemSlot>();
        }
        ShowList();
    }

    /// <summary>
    /// Sets the progress as "current/total" and styles the button by state. In-progress tasks are
    /// clickable only when they have a guide type, and are grayed out otherwise. Completed tasks
    /// are green, show the ready effect and are clickable. Received tasks are grayed and not
    /// clickable.
    /// </summary>
    private void Init(TaskData data)
    {
        txtNum.text = string.Format("{0}/{1}", data.CurStep, data.TotalStep);
        goAbleGetEffect.SetActive(false);
        if (data.State == TaskState.IN_PROGRESS)
        {
            imgBtn.spriteName = "btn_blue";
            imgBtn.material = null;
            txtBtn.text = Common.Base.Lang.GetUIString(210301);
            txtBtn.color = new Color32(170, 233, 255, 255);

            TaskGuideType guide = (TaskGuideType)data.Guide;
            if (guide != TaskGuideType.Non)
            {
                EventTriggerManager.SetClickHandler(goBtn, OnClickButton);
            } else
            {
                imgBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
                EventTriggerManager.SetClickHandler(goBtn, null);
                txtBtn.color = Color.white;
            }
        } else if (data.State == TaskState.COMPLETED)
        {
            imgBtn.spriteName = "btn_green";
            imgBtn.material = null;
            txtBtn.text = Common.Base.Lang.GetUIString(210302);
            txtBtn.color = new Color32(235, 251, 188, 255);
            goAbleGetEffect.SetActive(true);
            EventTriggerManager.SetClickHandler(goBtn, OnClickButton);
        } else if (data.State == TaskState.RECEIVED)
        {
            txtBtn.text = Common.Base.Lang.GetUIString(210303);
            txtBtn.color = Color.white;
            imgBtn.spriteName = "btn_green";
            imgBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
            EventTriggerManager.SetClickHandler(goBtn, null);
        }
    }

    public TaskState State
    {
        get {
            return mData.Data.State;
        }
    }

    private void OnClickButton(GameObject go, PointerEventData eventData)
    {
        if (mCallBack != null)
        {
            // The mouse position becomes the start point of the panel's light-spot effect.
            mCallBack(mData.Data, Input.mousePosition);
        }
    }

    /// <summary>
    /// Returns the previous slots first, then adds one slot per reward of each kind. A first id of
    /// -1 means that kind has no rewards; each id array is paired by index with its count array,
    /// and heroes also with their levels.
    /// </summary>
    private void ShowList()
    {
        RemoveItem();
        if (mData.Data.ResourceId[0] != -1)
        {
            for (int i = 0; i < mData.Data.ResourceId.Length; i++)
            {
                ItemSlot ship = CreateItem;
                ship.InitResourse((SourceType)(mData.Data.ResourceId[i]), mData.Data.ResourceNum[i], mTipsTf, true);
                UIHellper.SetClickTip(ship.gameObject, TipTypes.Resource, mData.Data.ResourceId[i]);
            }
        }

        if (mData.Data.ItemId[0] != -1)
        {
            for (int i = 0; i < mData.Data.ItemId.Length; i++)
            {
                ItemSlot ship = CreateItem;
                ship.InitItem(mData.Data.ItemId[i], true, mData.Data.ItemNum[i], mTipsTf);
                UIHellper.SetClickTip(ship.gameObject, TipTypes.Item, mData.Data.ItemId[i]);
            }
        }

        if (mData.Data.TreasureId[0] != -1)
        {
            for (int i = 0; i < mData.Data.TreasureId.Length; i++)
            {
                ItemSlot ship = CreateItem;
                ship.InitTreasure(mData.Data.TreasureId[i], mData.Data.TreasureNum[i], mTipsTf);
                UIHellper.SetClickTip(ship.gameObject, TipTypes.Treasure, mData.Data.TreasureId[i]);
            }
        }

        if (mData.Data.HeroId[0] != -1)
        {
            for (int i = 0; i < mData.Data.HeroId.Length; i++)
            {
                ItemSlot ship = CreateItem;
                ship.InitHero(mData.Data.HeroId[i], mData.Data.HeroNum[i], mTipsTf);
                ship.Level = mData.Data.HeroLv[i];
                UIHellper.SetClickTip(ship.gameObject, TipTypes.Hero, mData.Data.HeroId[i]);
            }
        }

        if (mData.Data.TriggerId[0] != -1)
        {
            for (int i = 0; i < mData.Data.TriggerId.Length; i++)
            {
                ItemSlot tr = CreateItem;
                tr.InitTrigger(mData.Data.TriggerId[i], mData.Data.TriggerNum[i], mTipsTf);
                UIHellper.SetClickTip(tr.gameObject, TipTypes.Trigger, mData.Data.TriggerId[i]);
            }
        }
    }

    /// <summary>
    /// Has side effects: each read takes a slot from the pool, resets its transform, level and font
    /// size under the grid, and records it in mCacheList.
    /// </summary>
    private ItemSlot CreateItem
    {
        get {
            ItemSlot ship = mData.Pool.GetObject();
            ship.transform.SetParent(tfGrid);
            ship.transform.localScale = Vector3.one;
            ship.transform.localPosition = Vector3.zero;
            ship.transform.localRotation = Quaternion.identity;
            ship.gameObject.SetActive(true);
            ship.Level = 0;
            mCacheList.Add(ship);
            ship.FondSize = 16;
            ship.GetComponent<ItemSlot>().AddMouseEvent = false;
            return ship;
        }
    }

    /// <summary>
    /// Deactivates each cached slot and returns it to the model's pool, so the slots can be reused
    /// by any row sharing that pool.
    /// </summary>
    private void RemoveItem()
    {
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {                
                mCacheList[i].gameObject.SetActive(false);
                mData.Pool.DisposeObject(mCacheList[i]);
            }
            mCacheList.Clear();
        }
    }

    public int ID
    {
        get {
            return mData.Data.DataId;
        }
    }

    /// <summary>
    /// RemoveItem runs before mData is cleared because it reaches the pool through mData.
    /// </summary>
    public override void OnDispose()
    {
        if (mCacheList != null)
        {
            RemoveItem();
            mCacheList.Clear();
            mCacheList = null;
        }

        EventTriggerManager.SetClickHandler(goBtn, null);
        mData = null;
        mCallBack = null;
        mTipsTf = null;
        mTf = null;
    }
}
