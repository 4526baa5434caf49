/*
 * Android implementation of the SDK base. Each override passes its own name and arguments to a
 * Java method of the same name on the current Unity activity, through CallActivity. Awark, Login
 * and GuestLogin run Init first. Logout returns 0 and UpdatedAppVersion returns true right after
 * the call, without waiting on the Java side.
 */
using UnityEngine;

/// <summary>
/// Galrinex 平台SDK：通过 AndroidJavaObject 调用手机端，结果经 AndroidConnector 回调
/// </summary>
public class GalrinexSDK : AndroidSDKBase
{
    public static bool IsFBshow;
    public static bool IsMorePayShow;
    public static bool IsFbEffectShow;
    public static bool IsEvalShow;

    /// <summary>
    /// Looks up UnityPlayer.currentActivity again on every call. It only works in an Android
    /// player, where that Java class exists.
    /// </summary>
    private static void CallActivity(string method, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call(method, args);
        }
    }

    public override void Awark()
    {
        Init();
        CallActivity("Awark");
    }

    public override void Login(string param)
    {
        Init();
        CallActivity("Login", param);
    }

    public override void GuestLogin()
    {
        Init();
        CallActivity("GuestLogin");
    }

    public override int Logout(string param)
    {
        CallActivity("Logout", param);
        return 0;
    }

    public override void Pay(params string[] param)
    {
        // A string[] converts directly to object[], so each string becomes its own argument to the
        // Java method, not one array argument.
        CallActivity("Pay", param);
    }

    public override void PayOther(params string[] param)
    {
        CallActivity("PayOther", param);
    }

    public override void ShowTips(string msg)
    {
        CallActivity("ShowTips", msg);
    }

    public override void SetAlarm(string msg)
    {
        CallActivity("SetAlarm", msg);
    }

    public override bool UpdatedAppVersion()
    {
        CallActivity("UpdatedAppVersion");
        return true;
    }

    public override void LogEvent(string key, string json)
    {
        CallActivity("LogEvent", key, json);
    }

    public override void OnFinishCurOrder()
    {
        CallActivity("OnFinishCurOrder");
    }

    public override void GoToComment()
    {
        CallActivity("GoToComment");
    }

    /// <summary>
    /// Static, so it can be called without an SDK instance.
    /// </summary>
    public static void GalrinexShare(string link, string title, string desc, string imgUrl)
    {
        CallActivity("GalrinexShare", link, title, desc, imgUrl);
    }
}
