/*
 * Drives a horizontally scrolling, wrap-around map of expedition stages. Show builds page records
 * from the trip table through GetListData, lays three page panels side by side, fills them with
 * consecutive pages starting at mPreIdx and tweens the content to the current stage. Dragging
 * moves rectTf inside the mEndXX..mStartXX range and queues recent positions so OnEndDrag can
 * derive an inertia speed that Update decays each frame. Each frame DoMoveLoop moves the panel
 * that scrolled off one edge to the other side and ShowList refills it, so three panels can show
 * any number of pages. mIsRight holds the scroll direction and is shared by drag, inertia, tweens
 * and panel recycling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class ExpeditionView: MonoBehaviour
{
    /// <summary>
    /// Stages per page: each page panel has this many cells and each page record this many slots.
    /// </summary>
    public static readonly int PagNum = 8;

    public GameObject grid;

    public RectTransform rectTf;

    public Transform listPanelTf;

    public ExpeditionViewItem[] items;

    public Text txtTimes;

    public GameObject goRest;

    public GameObject goLook;

    public Image imgLook;

    public GameObject goAttack;

    public Image imgAttack;

    public GameObject goClose;

    public GameObject goHelp;

    public Text txtCurLevel;

    public Text txtMaxLevel;

    public ExpeditionAffirmView expeditionAffirmView;

    public Text txtBtnName;

    /// <summary>
    /// 2 while moving toward later pages, 0 toward earlier ones, -1 when idle; as 0 or 2 it also
    /// indexes mLeftItemIdxs to pick the leftmost or rightmost panel.
    /// </summary>
    private int mIsRight;

    /// <summary>
    /// True while Update applies inertia after a drag ends.
    /// </summary>
    private bool mInertiaMove;
    //惯性的速度
    private float mInertiaMoveSpeed;
    //拖拽时MoveFrame队列
    private Queue<DragMouseInfo> mInertiaMoveFrameQueue = null;
    //惯性MoveFrame队列的长度
    private readonly int mInertiaMoveMaxCount = 5;

    private Vector2 mBeginDragVec = Vector2.zero;

    private Vector2 mDragVec = Vector2.zero;

    private Vector2 mEndDragVec = Vector2.zero;

    private Vector3 mPosVec = Vector2.zero;

    private Vector3 mInertiaMoveDirection = Vector2.zero;

    /// <summary>
    /// Width of one page panel, read from the middle panel; it is also the spacing between panels
    /// and one page of scroll distance.
    /// </summary>
    private float mItemWidth;

    /// <summary>
    /// Local y of the panels, reused when a panel is recycled so it stays on the same row.
    /// </summary>
    private float mItemYY;

    private int mControlItemIdx;

    /// <summary>
    /// Indices into items ordered left to right on screen; DoMoveLoop rotates it as panels are
    /// recycled.
    /// </summary>
    private List<int> mLeftItemIdxs;

    private Vector2 mMovePos = Vector2.zero;

    private Vector2 mCurItemLocalPos;

    private List<ExpeditionViewItemVo> mViewItemDataList;

    /// <summary>
    /// Page count, never below 3, so the three panels always get distinct pages.
    /// </summary>
    private int mMaxPage;

    /// <summary>
    /// Page shown on the leftmost panel; it and mNextIdx wrap around mMaxPage.
    /// </summary>
    private int mPreIdx;

    /// <summary>
    /// Page shown on the rightmost panel.
    /// </summary>
    private int mNextIdx;

    private ExpeditionCustomsItemVo mCurExpeditionCustomsItemVo;

    private GameObject mGo;

    /// <summary>
    /// False when the attack button sweeps cleared levels instead of opening the squad screen.
    /// </summary>
    private bool mIsAttack;

    private bool mCanDrag = true;

    /// <summary>
    /// True while a tween on rectTf runs, so a drag or a sweep can kill it first.
    /// </summary>
    private bool mDoTweening;

    private uint mCurLevel;

    private float mTweenTime;

    /// <summary>
    /// Level at which the repeated ClearRunTimes step cancels itself.
    /// </summary>
    private uint mTagetLevel;

    /// <summary>
    /// Largest x rectTf may reach; drag, inertia and tweens are all held between mEndXX and this
    /// value.
    /// </summary>
    private float mStartXX;

    private float mEndXX;

    public void Show(uint reset_times, uint cur_levels, uint max_levels, uint clr_levels)
    {
        gameObject.SetActive(true);
        rectTf.anchoredPosition = Vector2.zero;
        mItemWidth = items[1].rectTf.rect.width;
        // Panels start one width apart at x 0, w and 2w.
        for (int i = 0; i < 3; i++)
        {
            items[i].rectTf.anchoredPosition = new Vector2(i * mItemWidth, 0);
        }
        mItemYY = items[1].rectTf.localPosition.y;
        // Fresh drag state for this opening; Clear sets both to null.
        mInertiaMoveFrameQueue = new Queue<DragMouseInfo>();
        mLeftItemIdxs = new List<int> {0, 1, 2};
        mInertiaMoveSpeed = 0;
        mIsRight = -1;
        mCanDrag = true;
        mDoTweening = false;
        EventTriggerManager.SetBeginDragHandler(grid, OnBeginDrag);
        EventTriggerManager.SetDragHandler(grid, OnDrag);
        EventTriggerManager.SetEndDragHandler(grid, OnEndDrag);
        EventTriggerManager.SetClickHandler(goClose, OnClose);

        EventTriggerManager.SetClickHandler(goHelp, OnHelp);
        uint customs = (uint)TableDataManager.GetInstance().tripTable.GetIDList().Count;

        // Level 0 with cleared levels turns the button into a sweep of those levels.
        if (cur_levels == 0 && clr_levels > 0)
        {
            //扫荡
            txtBtnName.text = string.Format("扫荡{0}关", clr_levels);
            mIsAttack = false;
        }
        else
        {
            txtBtnName.text = "进攻";
            mIsAttack = true;
        }
        // Next stage to play, capped at the last stage: with 40 stages, cur_levels 12 gives 13 and
        // cur_levels 40 stays at 40.
        mCurLevel = (cur_levels + 1 <= customs) ? (cur_levels + 1) : customs;
        txtCurLevel.text = string.Format("当前关卡：{0}", mCurLevel);
        txtMaxLevel.text = string.Format("最好成绩：{0}", max_levels);
        txtTimes.text = string.Format("今日重置次数：{0}", reset_times);

        int targetpage = 0;
        // Zero-based page of mCurLevel: with PagNum 8, level 16 leaves remainder 0 so it is page
        // 16/8-1 = 1, level 17 is page 2, and levels 1 to 8 stay on page 0.
        if(mCurLevel > PagNum)
        {
            targetpage = (mCurLevel % PagNum) <= 0 ? (int)mCurLevel / PagNum - 1 : (int)mCurLevel / PagNum;
        }
        // Builds the page data on the first call and marks cur_levels+1 as current.
        GetListData(cur_levels + 1);
        // Every stage is done: look and attack are greyed and get no click handlers.
        if (cur_levels + 1 > customs)
        {
            imgAttack.material = imgLook.material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            imgAttack.material = imgLook.material = null;
            EventTriggerManager.SetClickHandler(goLook, OnLook);
            EventTriggerManager.SetClickHandler(goAttack, OnAttack);
        }

        // Wrapping neighbours of the target page: with mMaxPage 5 and targetpage 0, mNextIdx is 1
        // and mPreIdx is 4.
        mNextIdx = (targetpage + 1) <= mMaxPage - 1 ? targetpage + 1 : 0;
        mPreIdx = (targetpage - 1) >= 0 ? (targetpage - 1) : mMaxPage - 1;

        // targetidx is the page after mPreIdx, so the scroll range allows targetidx pages back and
        // mMaxPage-targetidx-1 pages forward; with mMaxPage 5 and targetidx 2 that is mStartXX 2w
        // and mEndXX -2w.
        int targetidx = ((mPreIdx + 1 <= mMaxPage - 1) ? mPreIdx + 1 : 0);
        mStartXX = targetidx * mItemWidth;
        mEndXX = (mMaxPage - targetidx - 1) * -mItemWidth;

        // Fills the panels with mPreIdx and the two pages after it.
        ShowList(true);
        // Tweens for 1s to the current stage; FirstMoveComplete clears only mDoTweening and leaves
        // the direction this call set.
        DoMoveUnknownPanel(mCurLevel, FirstMoveComplete, 1.0f,-1);
    }

    private void FirstMoveComplete()
    {
        mDoTweening = false;
    }

    /* 初始移动表达式
    表达式设最后位置一格是第x页,
    *实际位置 - 预览位置 = 页数
    两个方向上，取得向右方向图移动的页数
    */
    private void DoMoveUnknownPanel(uint targetlv,TweenCallback callBack,float time,int num = -1)
    {
        // Same page formula as in Show, applied to targetlv.
        int targetpage = 0;
        if (targetlv > PagNum)
        {
            targetpage = (targetlv % PagNum) <= 0 ? (int)targetlv / PagNum - 1 : (int)(targetlv / PagNum);
        }
        int targetidx = (mPreIdx + 1 <= mMaxPage - 1 ? (mPreIdx + 1) : 0);

        float tarpos = 0;

        // Slot of targetlv inside its page, 0 to 7: level 10 gives slot 1 and level 16 gives slot
        // 7.
        int idx = targetlv % PagNum != 0 ? ((int)targetlv % PagNum - 1) : (PagNum -1);
        mIsRight = num;
        // For -1, 0 and 2 num is replaced by the page distance from targetidx; any other value is
        // used as that distance directly.
        if (num == -1)
        {
            num = targetpage - targetidx;
        }
        else if (num == 0)
        {
            num = targetpage - targetidx;
        }
        else if (num == 2)
        {
            num = targetpage - targetidx;
        }
        // Later page: the distance is num widths plus the stage's x inside panel 0, reduced by the
        // absolute offset of the middle on-screen panel from listPanelTf, then taken off the
        // current x so the content moves left.
        if (num > 0)
        {
            mIsRight = 2;
            tarpos = mItemWidth * num;
            tarpos += items[0].items[idx].transform.localPosition.x;

            Vector2 rv = Vector2.zero;
            items[mLeftItemIdxs[1]].GetLocalPos(listPanelTf, ref rv);
            tarpos = ((rv.x > 0 ? tarpos - rv.x : tarpos + rv.x));

            tarpos = rectTf.localPosition.x - tarpos;
        }
        //在本页
        else if (num == 0)
        {
            // Same page: shifts the content so this stage's cell in the middle panel lands on
            // listPanelTf's origin; the sign of its offset sets the direction for DoMoveLoop.
            Vector2 rv = Vector2.zero;
            items[1].items[idx].GetLocalPos(listPanelTf, ref rv);
            tarpos = rectTf.localPosition.x - rv.x;
            if(rv.x < 0)
            {
                mIsRight = 0;
            }
            else if(rv.x > 0)
            {
                mIsRight = 2;
            }
        }
        //之前页
        else if (num < 0)
        {
            mIsRight = 0;
            // The half-width terms cancel, so the distance is -num widths plus or minus the cell's
            // x; the middle panel's absolute offset and the current x are then added, moving the
            // content right.
            tarpos = mItemWidth * -num - mItemWidth * 0.5f;
            //大于等于5表示当局在下方，小于5表示在上方
            if(idx < 5)
            {
                tarpos += mItemWidth * 0.5f;
                tarpos +=  items[0].items[idx].transform.localPosition.x;
            }
            else
            {
                tarpos += mItemWidth * 0.5f;
                tarpos -= items[0].items[idx].transform.localPosition.x;
            }
           
            Vector2 rv = Vector2.zero;
            items[mLeftItemIdxs[1]].GetLocalPos(listPanelTf, ref rv);
            tarpos = ((rv.x > 0 ? tarpos + rv.x : tarpos - rv.x));
            tarpos += rectTf.localPosition.x;
        }

        mDoTweening = true;
        // Clamping keeps the tween inside the same range that dragging allows; callBack runs when
        // the tween ends.
        if (tarpos < mEndXX)
            tarpos = mEndXX;
        if (tarpos > mStartXX)
            tarpos = mStartXX;
        rectTf.DOLocalMoveX(tarpos, time).OnComplete(callBack);
    }

    private void OnMoveComplete()
    {
        // Returns drag and recycle state to idle once a tween ends.
        mIsRight = -1;
        mCanDrag = true;
        mDoTweening = false;
    }

    private void OnExpeditionClearResult(object sender, EventArgs pk)
    {
        // Releases the screen lock that DoMopUp and ExpdtitionAttack take.
        LockCanvasManager.GetInstance().UnlockScreen();
    }

    private void ClearRunTimes()
    {
        // Repeated step stopped through CancelInvoke: it advances one level, marks mCurLevel-1
        // current in the data and restyles every cell with mCurLevel as the current stage,
        // stopping once mTagetLevel is reached.
        ++mCurLevel;
        GetListData(mCurLevel - 1);
        UpdateList((int)mCurLevel);
        if (mCurLevel == mTagetLevel)
        {
            CancelInvoke("ClearRunTimes");
        }
    }

    private void ClearComplete()
    {
        // Final state after a sweep: jumps to mTagetLevel, updates data and label and returns to
        // idle.
        mCurLevel = mTagetLevel;
        txtCurLevel.text = string.Format("当前关卡：{0}", mCurLevel);
        GetListData(mCurLevel);
        mIsRight = -1;
        mCanDrag = true;
        mDoTweening = false;
        mTweenTime = 0.0f;
        mCurExpeditionCustomsItemVo = null;
        // Finds the record whose ID equals mCurLevel for OnLook and breaks out of both loops at
        // the first match; it stays null if none matches.
        for (int i = 0, len = mViewItemDataList.Count; i < len; i++)
        {
            ExpeditionCustomsItemVo[] currents = mViewItemDataList[i].Datas;
            for (int j = 0; j < PagNum; j++)
            {
                if (currents[j].IsCurrent)
                {
                    mCurExpeditionCustomsItemVo = currents[j];
                    break;
                }
            }
            if (mCurExpeditionCustomsItemVo != null)
                break;
        }
    }

    private void RestView()
    {
        // Resets to level 1 on page 0 without rebuilding data: mPreIdx becomes the last page and
        // targetidx 0, so mStartXX is 0 and mEndXX is -(mMaxPage-1) widths, e.g. -4w for 5 pages.
        mCurLevel = 1;
        int targetpage = 0;
        mNextIdx = targetpage + 1 <= mMaxPage - 1 ? targetpage + 1 : 0;
        mPreIdx = targetpage - 1 >= 0 ? targetpage - 1 : mMaxPage - 1;
        GetListData(mCurLevel);

        mCurExpeditionCustomsItemVo = null;
        // GetListData sets the current record only on its first build, so it is searched for again
        // here.
        for (int i = 0, len = mViewItemDataList.Count; i < len; i++)
        {
            ExpeditionCustomsItemVo[] currents = mViewItemDataList[i].Datas;
            for (int j = 0; j < PagNum; j++)
            {
                if (currents[j].IsCurrent)
                {
                    mCurExpeditionCustomsItemVo = currents[j];
                    break;
                }
            }
            if (mCurExpeditionCustomsItemVo != null)
                break;
        }

        int targetidx = ((mPreIdx + 1 <= mMaxPage - 1) ? mPreIdx + 1 : 0);
        mStartXX = targetidx * mItemWidth;
        mEndXX = (mMaxPage - targetidx - 1) * -mItemWidth;

        for (int i = 0; i < 3; i++)
        {
            items[i].rectTf.anchoredPosition = new Vector2(i * mItemWidth, 0);
        }
        ShowList(true);
        rectTf.anchoredPosition = Vector2.zero;
        txtCurLevel.text = string.Format("当前关卡：{0}", mCurLevel);
        imgAttack.material = imgLook.material = null;
        EventTriggerManager.SetClickHandler(goAttack, OnAttack);
        EventTriggerManager.SetClickHandler(goLook, OnLook);
    }

    private void RunTimes()
    {
        // Repeated step that counts mCurLevel down one per call and cancels its own repetition at
        // 1; each step marks level+1 in the data and restyles the cells for the new level.
        if (mCurLevel == 1)
        {
            CancelInvoke("RunTimes");
            return;
        }
        --mCurLevel;
        GetListData(mCurLevel + 1);
        UpdateList((int)mCurLevel);
        txtCurLevel.text = string.Format("当前关卡：{0}", mCurLevel);
    }

    private void RestComplete()
    {
        // Final state after the countdown: level 1, idle, drag allowed again.
        mCurLevel = 1;
        GetListData(mCurLevel);
        txtCurLevel.text = string.Format("当前关卡：{0}", mCurLevel);
        mIsRight = -1;
        mCanDrag = true;
        mDoTweening = false;
        mTweenTime = 0.0f;
    }

    private void OnLook(GameObject go, PointerEventData data)
    {
        // Needs a current stage; the view is torn down first, then the map manager gets the
        // activity type and chapter, and the scene it names is loaded.
        if (mCurExpeditionCustomsItemVo != null)
        {
            Clear();//先清空
            MonoSingleton<MapDataManager>.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.EXPEDITION;
            MonoSingleton<MapDataManager>.GetInstance().SetEnterMapInfo(mCurExpeditionCustomsItemVo.ChapterId, -1, EnterMapModle.ACTIVITY_EXPEDITION_DETECT, 0, true);
            Singleton<GSceneManager>.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().GetEnterSceneName());
        }
        else
        {
            MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert("当前没有可侦查关卡", MessageAlertType.CENTRE);
        }
    }

    /// <summary>
    /// 探险-探险-进攻
    /// </summary>
    private void OnAttack(GameObject go, PointerEventData data)
    {
        // In attack mode the squad screen opens with ExpdtitionAttack as its callback; in sweep
        // mode any running scroll tween is stopped before the sweep.
        if (mIsAttack)
        {
            MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.Activity_pve, ExpdtitionAttack, null);
        }
        else
        {
            if (mDoTweening)
            {
                rectTf.DOKill();
                mDoTweening = false;
            }
            DoMopUp();
        }
    }

    /// <summary>
    /// 探险-探险-进攻-扫荡
    /// </summary>
    private void DoMopUp()
    {
        // RestView already snaps the content to x 0; the screen lock taken here is released by
        // OnExpeditionClearResult.
        RestView();
        rectTf.anchoredPosition = Vector2.zero;
        LockCanvasManager.GetInstance().LockScreen();
    }

    public static void ExpdtitionAttack()
    {
        // Callback passed to ShowSquad; it locks the screen.
        LockCanvasManager.GetInstance().LockScreen();
    }

    private void OnClose(GameObject go, PointerEventData data)
    {
        // Tears this view down, then broadcasts the activity view type MIAN.
        Clear();
        Messenger.Broadcast<ActivityCanvas.ActivityView, object>("OPEN_ACTIVITY_HELP_VIEW", ActivityCanvas.ActivityView.MIAN, null);
    }

    private void OnHelp(GameObject go, PointerEventData data)
    {
        // Broadcasts the help view type with the tips text taken from the interface text table.
        Messenger.Broadcast<ActivityCanvas.ActivityView, object>("OPEN_ACTIVITY_HELP_VIEW", ActivityCanvas.ActivityView.HELP, TableDataManager.GetInstance().jiemianwenziTable.GetString(15191, "tips"));
    }

    private void Clear()
    {
        // Teardown shared by close, look and OnDestroy: it hides the object, removes every handler
        // Show set and drops the drag state; Show creates the queue and the index list again.
        gameObject.SetActive(false);
        EventTriggerManager.SetBeginDragHandler(grid, null);
        EventTriggerManager.SetDragHandler(grid, null);
        EventTriggerManager.SetEndDragHandler(grid, null);
        EventTriggerManager.SetClickHandler(goRest, null);
        EventTriggerManager.SetClickHandler(goLook, null);
        EventTriggerManager.SetClickHandler(goAttack, null);
        EventTriggerManager.SetClickHandler(goClose, null);
        EventTriggerManager.SetClickHandler(goHelp, null);
        if (mInertiaMoveFrameQueue != null)
        {
            mInertiaMoveFrameQueue.Clear();
            mInertiaMoveFrameQueue = null;
            mInertiaMove = false;
        }
        if (mLeftItemIdxs != null)
        {
            mLeftItemIdxs.Clear();
            mLeftItemIdxs = null;
        }
        mInertiaMoveSpeed = 0;
        mIsRight = -1;
        for (int i = 0; i < 3; i++)
        {
            // Kills the arrow tweens in every cell of each panel.
            items[i].OnDispse();
        }
        mGo = null;
        rectTf.DOKill();
    }

    public void OnDispse()
    {
    }

    private void OnDestroy()
    {
        Clear();
    }

    private void Update()
    {
        // Each frame inertia runs if active, then panels are recycled whenever a direction is set.
        if (mInertiaMove)
        {
            InertiaMove();
        }
        DoMoveLoop();
    }

    private void InertiaMove()
    {
        // Deceleration of deltaTime*(v²/7+3v+1) per frame brakes fast flicks hard: at v 10 and
        // deltaTime 0.02 the speed drops by about 0.91.
        mInertiaMoveSpeed += Time.deltaTime * (Mathf.Pow(mInertiaMoveSpeed, 2) / 7 + mInertiaMoveSpeed * 3 + 1) * -1;
        // Stops when the speed runs out or when a boundary or a zero-delta drag has set mIsRight
        // to -1.
        if (mInertiaMoveSpeed <= 0 || mIsRight == -1)
        {
            mInertiaMove = false;
            mInertiaMoveFrameQueue.Clear();
            mIsRight = -1;
            return;
        }

        // mInertiaMoveDirection is oldest minus newest drag position, so subtracting it keeps the
        // content moving the way it was dragged.
        Vector3 val = rectTf.localPosition - Time.deltaTime * mInertiaMoveSpeed * mInertiaMoveDirection;
        // Hitting either end clamps x and sets mIsRight to -1, which ends inertia on the next
        // frame.
        if (val.x > mStartXX)
        {
            val.x = mStartXX;
            mIsRight = -1;
        }
        else if (val.x < mEndXX)
        {
            val.x = mEndXX;
            mIsRight = -1;
        }
        rectTf.localPosition = val;
    }

    private void OnBeginDrag(GameObject go, PointerEventData eventData)
    {
        // A running tween is cancelled only while dragging is allowed, but inertia stops in every
        // case.
        if (mCanDrag)
        {
            if (mDoTweening)
            {
                mDoTweening = false;
                rectTf.DOKill();
            }
        }
        mInertiaMove = false;
    }

    private void OnDrag(GameObject go, PointerEventData eventData)
    {
        if (!mCanDrag)
            return;

        // Finger moving right reveals earlier pages (0); moving left reveals later pages (2).
        if (eventData.delta.x > 0)
            mIsRight = 0;
        else if (eventData.delta.x < 0)
            mIsRight = 2;
        else
            mIsRight = -1;

        // Only x follows the finger and y is set to 0; a step that would leave mEndXX..mStartXX is
        // dropped, not clamped, and recycling halts.
        mDragVec.Set(rectTf.localPosition.x + eventData.delta.x, 0);
        if (mDragVec.x > mStartXX || mDragVec.x < mEndXX)
        {
            mIsRight = -1;
        }
        else
        {
            rectTf.localPosition = mDragVec;
            // Each accepted position is sampled for the inertia speed.
            AddInertiaQueue(mDragVec);
        }
    }

    private Vector2 SetItemsPos
    {
        // Places all three panels at one local position.
        set
        {
            for (int i = 0; i < 3; i++)
            {
                items[i].rectTf.localPosition = value;
            }
        }
    }

    private void AddInertiaQueue(Vector2 vec)
    {
        DragMouseInfo dfi = new DragMouseInfo();
        dfi.Position = vec;
        dfi.DeltaTime = Time.deltaTime;
        mInertiaMoveFrameQueue.Enqueue(dfi);
        // Keeps only the last 5 drag samples with their frame times.
        if (mInertiaMoveFrameQueue.Count > mInertiaMoveMaxCount)
            mInertiaMoveFrameQueue.Dequeue();
    }

    private void OnEndDrag(GameObject go, PointerEventData eventData)
    {
        Vector2 old;

        try
        {
            // Dequeue throws on an empty queue, meaning no drag step was accepted, so no inertia
            // starts.
            old = mInertiaMoveFrameQueue.Dequeue().Position;
        }
        catch
        {
            mInertiaMove = false;
            mInertiaMoveFrameQueue.Clear();
            return;
        }

        float deltaTime = Time.deltaTime;//计算拖拽所用的时间
        // The remaining samples' frame times plus the current frame give the time since the oldest
        // sample.
        while (mInertiaMoveFrameQueue.Count > 0)
        {
            deltaTime += mInertiaMoveFrameQueue.Dequeue().DeltaTime;
        }

        // Speed is distance from the oldest sample to the last drag position per second, divided
        // by 250: 500 units over 0.1s gives 20.
        mInertiaMoveSpeed = (old - mDragVec).magnitude / deltaTime / 250;
        mInertiaMoveDirection = old - mDragVec;
        mInertiaMove = true;
    }

    private void DoMoveLoop()
    {
        if (mIsRight == -1)
        {
            return;
        }
        // Tracks the edge panel in the scroll direction: index 0 of mLeftItemIdxs is the leftmost
        // panel, index 2 the rightmost.
        items[mLeftItemIdxs[mIsRight]].GetLocalPos(listPanelTf, ref mCurItemLocalPos);
        // Moving to later pages, once the rightmost panel's position passes -8 in listPanelTf
        // space, the leftmost panel jumps one width past it, the order list rotates left and
        // ShowList loads the next page into it.
        if (mIsRight == 2 && mCurItemLocalPos.x < -8)
        {
            mControlItemIdx = mLeftItemIdxs[0];
            mMovePos.Set(items[mLeftItemIdxs[mIsRight]].rectTf.localPosition.x + mItemWidth, mItemYY);
            items[mControlItemIdx].rectTf.localPosition = mMovePos;
            mLeftItemIdxs.Add(mControlItemIdx);
            mLeftItemIdxs.RemoveAt(0);
            ShowList();
        }
        else if (mIsRight == 0 && mCurItemLocalPos.x + mItemWidth > -8)
        {
            mControlItemIdx = mLeftItemIdxs[2];
            mMovePos.Set(items[mLeftItemIdxs[mIsRight]].rectTf.localPosition.x - mItemWidth, mItemYY);
            items[mControlItemIdx].rectTf.localPosition = mMovePos;
            mLeftItemIdxs.Insert(0, mControlItemIdx);
            mLeftItemIdxs.RemoveAt(3);
            ShowList();
        }
    }

    /// <summary>
    /// 根据当前关卡生成列表数据,加载后不进行重复加载，只做数据更新
    /// </summary>
    private void GetListData(uint curLevel)
    {
        // First call builds every page, PagNum stage IDs each in table order, leaving slots on
        // short pages null; later calls only recompute the open and current flags.
        if (mViewItemDataList == null)
        {
            TableInfo tableInfo = TableDataManager.GetInstance().tripTable;
            List<int> customs = tableInfo.GetIDList();
            int rows = customs.Count;
            mViewItemDataList = new List<ExpeditionViewItemVo>();
            //获取最大页数PagNum指定每页的个数

            float t = (float)rows / PagNum;
            // 20 stages give ceil(2.5) = 3 pages of 8, 8 and 4; 10 stages give 2, raised to 3 so
            // the third page is empty.
            mMaxPage = (int)Math.Ceiling(t);
            mMaxPage = mMaxPage >= 3 ? mMaxPage : 3;
            int cur = 0;
            int load = 0;
            for (int i = 0; i < mMaxPage; i++)
            {
                ExpeditionViewItemVo data = new ExpeditionViewItemVo();
                if (rows >= PagNum)
                {
                    rows = rows - PagNum;
                    cur = PagNum;
                }
                else
                {
                    if (rows > 0)
                    {
                        cur = rows;
                    }
                    else
                    {
                        cur = 0;
                    }
                }
                for (int j = 0; j < cur; j++)
                {
                    ExpeditionCustomsItemVo customsData = new ExpeditionCustomsItemVo();
                    customsData.ID = customs[load];
                    customsData.ChapterId = tableInfo.GetInt(customsData.ID, "chapterid");
                    customsData.BoxId = tableInfo.GetInt(customsData.ID, "itemid");
                    customsData.SetCurrent = curLevel;
                    // The current record is picked up only during this first build.
                    if (customsData.IsCurrent)
                    {
                        mCurExpeditionCustomsItemVo = customsData;
                    }
                    data.Datas[j] = customsData;
                    ++load;
                }
                mViewItemDataList.Add(data);
            }
        }
        else
        {
            for (int i = 0, len = mViewItemDataList.Count; i < len; i++)
            {
                ExpeditionCustomsItemVo[] data = mViewItemDataList[i].Datas;
                for (int j = 0; j < PagNum; j++)
                {
                    // Null slots belong to partial or empty pages.
                    if (data[j] != null)
                    {
                        data[j].SetCurrent = curLevel;
                    }
                }
            }
        }
    }

    private void ShowList(bool first = false)
    {
        if (first)
        {
            // Panels 0, 1 and 2 get mPreIdx and the next two pages with wrap: mMaxPage 4 and
            // mPreIdx 3 give pages 3, 0 and 1.
            int firstPre = 0;
            int preIdx = mPreIdx;
            while (true)
            {
                items[firstPre].OnUpdata(mViewItemDataList[preIdx]);
                if (preIdx + 1 > mMaxPage - 1)
                    preIdx = 0;
                else
                    preIdx++;
                firstPre++;
                if (firstPre >= 3)
                    break;
            }

        }
        else if (mIsRight == 2)
        {
            // Both neighbour indices advance and the new mNextIdx loads into the rightmost panel
            // that DoMoveLoop just recycled.
            mNextIdx = (mNextIdx + 1 <= mMaxPage - 1) ? mNextIdx + 1 : 0;
            mPreIdx = (mPreIdx + 1 <= mMaxPage - 1) ? mPreIdx + 1 : 0;
            items[mLeftItemIdxs[mIsRight]].OnUpdata(mViewItemDataList[mNextIdx]);
        }
        else if (mIsRight == 0)
        {
            // Both neighbour indices step back and the new mPreIdx loads into the recycled
            // leftmost panel.
            mNextIdx = (mNextIdx - 1 >= 0) ? mNextIdx - 1 : mMaxPage - 1;
            mPreIdx = (mPreIdx - 1 >= 0) ? mPreIdx - 1 : mMaxPage - 1;
            items[mLeftItemIdxs[mIsRight]].OnUpdata(mViewItemDataList[mPreIdx]);
        }
    }

    /// <summary>
    /// 用于探险-活动-完全重置时用
    /// 所有的数据一样,只需要在table上查到对应得的坐标值
    /// 
    /// 根据level 获取table上对应的ID,在列表上遍历，设置状态
    /// </summary>
    private void UpdateList(int level)
    {
        // Restyles the cells of all three panels against level without changing the page records.
        for (int i = 0; i < 3; i++)
        {
            items[i].OnUpdata(level);
        }
    }
}
