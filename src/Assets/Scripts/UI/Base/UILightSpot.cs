/*
 * Animates a UI spot that appears after a random delay near a start point, drifts, then falls into
 * an end point and reports its ID. Init hides the object and schedules Show with TimerManager.
 * Show chains two DOTween moves, and the last one's completion runs the callback; OnDestroy
 * removes the timer.
 */
using System;
using UnityEngine;
using Common.Base;
using DG.Tweening;

public class UILightSpot : MonoBehaviour
{

    public RectTransform trans;

    private Vector2 mStartVec;
    private Vector2 mEndVec;

    private Callback<int> mCallback;

    private int mInitRange = 40;
    private int mMoveRange = 100;
    private int mSwingRange = 100;
    private MoveDirection mDirection;

    public int ID;

    private uint mTimerID = 0;

    public void Init(Vector2 startVec, Vector2 endVec, MoveDirection direction, Callback<int> callback,int idx)
    {
        mStartVec = startVec;
        mEndVec = endVec;

        mCallback = callback;
        mDirection = direction;

        ID = idx;

        gameObject.SetActive(false);

        // Random.Range with ints excludes the maximum, so the delay value is 0 to 499; it staggers
        // spots that are created together.
        uint m = (uint)UnityEngine.Random.Range(0, 500);

        mTimerID = TimerManager.AddTimer(m, 0, Show);
    }

    private void Show()
    {
        gameObject.SetActive(true);

        // Jitter the start by -40 to 39 on each axis; for example, start (100,50) may become
        // (127,18).
        float tarX = UnityEngine.Random.Range(-mInitRange, mInitRange) + mStartVec.x;
        float tarY = UnityEngine.Random.Range(-mInitRange, mInitRange) + mStartVec.y;
        mStartVec.Set(tarX, tarY);
        trans.anchoredPosition = mStartVec;

        Vector2 tar = Vector2.zero;   //tween to
        // Only DOWN picks a new target. For every other direction tarX and tarY stay at the
        // jittered start, so the first tween holds its position for its duration.
        switch (mDirection)
        {
            case MoveDirection.UP:
                break;
            case MoveDirection.DOWN:
                tarX = UnityEngine.Random.Range(-mSwingRange, 10) + mStartVec.x;//swing left right
                tarY = UnityEngine.Random.Range(-20, -mMoveRange) + mStartVec.y;//move down
                break;
            case MoveDirection.RIGHT:
                break;
            case MoveDirection.LEFT:
                break;
            case MoveDirection.FREEDOM:
                break;
            default:
                break;
        }
        tar.Set(tarX, tarY);

        // The duration is 0.3 to 1.1 seconds, since the int range gives 3 to 11.
        float f = UnityEngine.Random.Range(3,12) * 0.1f;
        // The true argument snaps positions to whole numbers.
        trans.DOAnchorPos(tar, f, true).OnComplete(OnFristMoveComplete);
    }

    void OnFristMoveComplete()
    {
        // Second leg: it accelerates into the end point over 0.6 seconds with InCirc, then reports
        // the ID.
        trans.DOAnchorPos(mEndVec, 0.6f, true).SetEase(Ease.InCirc).OnComplete(ShowComplete);
    }

    void ShowComplete()
    {
        if (mCallback != null)
            mCallback(ID);
    }

    void OnDestroy()
    {
        if (mTimerID > 0)
        {
            TimerManager.DelTimer(mTimerID);
        }
        mTimerID = 0;
    }

}
