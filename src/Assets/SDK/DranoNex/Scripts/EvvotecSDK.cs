/*
 * Forwards a quit request to the current Android activity by calling its Java "QuitGame" method
 * with the message, through an activity reference fetched from UnityPlayer on first use.
 */
using Common.Base;
using UnityEngine;

public class EvvotecSDK : AndroidSDKBase
{
    #region Inherited from AndroidSDKBase

    public override void QuitGame(string msg)
    {
        Jo.Call("QuitGame", msg);
    }

    #endregion

    #region Core

    private AndroidJavaObject mJo;

    private AndroidJavaObject Jo
    {
        get
        {
            // The lookup runs only while the cache is empty, so later calls reuse the stored
            // activity object.
            if (mJo == null)
            {
                using (var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    mJo = cls.GetStatic<AndroidJavaObject>("currentActivity");
                }
            }
            return mJo;
        }
    }

    #endregion
}
