/*
 * Gives an object a press-and-release scale pulse, either as a UI element or as a scene object. In
 * UI mode, Start fills in default timings and eases and registers down and up handlers. On press
 * the handlers tween the RectTransform to the enlarged scale, and on release they tween it back.
 * Each handler acts only while the pointer is over UI and the object is active. In scene mode,
 * OnMouseDown plays the whole pulse at once, enlarging and then shrinking back on completion, but
 * only in the main scene and only when the pointer is not over UI. Both paths use the normal and
 * pressed scales that Start captures, so Start must run before any tween.
 */
using Common.Base;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ClickAnimationEffect : MonoBehaviour
{

    public bool IsUI = true;
    public float DownSpeed = 0;
    public float UpSpeed = 0;
    public Ease DownEase;
    public Ease UpEase;

    public float ScaleNum = 0;
    private string mCurGoName;
    private Transform mTf;
    private GameObject mGo;
    private Vector3 mPressScale = Vector3.zero;
    private Vector3 mNormScale;
    Ray mRay;
    RaycastHit mHit;

    private bool mIsUI
    {
        get { return IsUI; }
    }

    private bool ClickUI { get { return Util.IsPointerOverUIObject(Input.mousePosition); } }

    private void Start()
    {
        mGo = gameObject;
        mCurGoName = mGo.name;
        if (mIsUI)
        {
            mTf = GetComponent<RectTransform>();
            if (DownSpeed == 0)
                DownSpeed = 0.1f;
            if (UpSpeed == 0)
                UpSpeed = 0.2f;
            if (DownEase == 0)
                DownEase = Ease.InQuint;
            if (UpEase == 0)
                UpEase = Ease.InCirc;
            // UI mode always uses a scale increase of 0.1 and ignores the inspector value.
            ScaleNum = 0.1f;
            EventTriggerManager.InjectDownEvent(mGo, OnDownHandler);
            EventTriggerManager.InjectUpEvent(mGo, OnUpHandler);
        }
        else
        {
            mTf = transform;
            if (DownSpeed == 0)
                DownSpeed = 0.16f;
            if (UpSpeed == 0)
                UpSpeed = 0.5f;
            if (DownEase == Ease.Unset)
                DownEase = Ease.InQuint;
            if (UpEase == Ease.Unset)
                UpEase = Ease.InOutBack;
            if (ScaleNum == 0)
                ScaleNum = 0.1f;

        }
        // Both scales are captured once here, so later changes to localScale are not picked up.
        // For example, a normal scale of (1,1,1) with ScaleNum 0.1 gives a pressed scale of
        // (1.1,1.1,1.1).
        mNormScale = mTf.localScale;
        mPressScale.Set(mNormScale.x + ScaleNum, mNormScale.y + ScaleNum, mNormScale.z + ScaleNum);

    }

    void OnDownHandler()
    {
        if (!ClickUI)
            return;
        if (!mGo.activeSelf)
            return;
        mTf.DOScale(mPressScale, DownSpeed).SetEase(DownEase);
    }

    void OnUpHandler()
    {
        if (!ClickUI)
            return;
        if (!mGo.activeSelf)
            return;
        mTf.DOScale(mNormScale, UpSpeed).SetEase(UpEase).OnComplete(OnUIUpComplete);
    }

    void OnUIUpComplete()
    {
    }

    void OnMouseDown()
    {
        if (!mIsUI && Common.Base.MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main)
        {
            if (!ClickUI)
            {
                mTf.DOScale(mPressScale, DownSpeed).SetEase(DownEase).OnComplete(OnDownComplete);
            }
        }
    }

    void OnDownComplete()
    {
        mTf.DOScale(mNormScale, UpSpeed).SetEase(UpEase).OnComplete(OnModelUpComplete);
    }

    void OnModelUpComplete()
    {
    }

    void OnDestroy()
    {
        mCurGoName = null;
        // DOKill(false) kills any running tweens on the transform without completing them, so
        // their OnComplete callbacks do not run after destruction.
        if (mTf != null)
            mTf.DOKill(false);
        mTf = null;
        mGo = null;
    }

}
