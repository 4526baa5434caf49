/*
 * Keeps one input-blocking canvas across calls. LockScreen creates it from a prefab the first time
 * and only reactivates it later, UnlockScreen hides it, and IsScreenLook reports whether it exists
 * and is active.
 */
using Common.Base;
using UnityEngine;

public class LockCanvasManager : Singleton<LockCanvasManager>
{
    GameObject mLockCanvas;

    uint mTimerId;
    int mCurTime;

    bool mShowTimer = false;

    public void LockScreen()
    {
        // Map editor scenes never lock.
        if (MonoSceneSingleton<SceneConfig>.GetInstance() != null && MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.MapEditor)
        {//开发编辑器模式不锁屏
            return;
        }
        mCurTime = 0;

        // Hides any current lock before showing, so repeated LockScreen calls reuse the same
        // canvas.
        UnlockScreen();

        OnLock();
    }

    void OnLock()
    {
        // Failures while creating or activating the canvas are swallowed, leaving the screen
        // unlocked.
        try
        {
            if (mLockCanvas == null)
            {
                mLockCanvas = (GameObject)UnityEngine.Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/LockCanvas"), Vector3.zero, Quaternion.identity);
            }
            else
            {
                mLockCanvas.SetActive(true);
            }
        }
        catch
        {

        }
    }

    public void UnlockScreen()
    {
        try
        {
            if (mLockCanvas != null)
            {
                mLockCanvas.SetActive(false);
            }
        }
        catch
        {

        }
    }

    public void OnCanvasDestroyed(GameObject canvas)
    {
        // If the tracked canvas was destroyed, the reference is dropped so the next lock recreates
        // it; if another canvas was destroyed, the tracked one is destroyed too.
        if (canvas == mLockCanvas)
        {
            mLockCanvas = null;
        }
        else if (mLockCanvas != null)
        {
            UnityEngine.Object.DestroyImmediate(mLockCanvas);
        }
    }

    public bool IsScreenLook()
    {
        return mLockCanvas != null && mLockCanvas.activeSelf;
    }


    public override void OnUninitSingleton()
    {

    }

    void OnDestroy()
    {
        if (mLockCanvas != null)
        {
            UnityEngine.Object.Destroy(mLockCanvas);
            mLockCanvas = null;
        }
    }
}
