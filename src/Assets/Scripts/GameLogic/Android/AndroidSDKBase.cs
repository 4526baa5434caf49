/*
 * Gives ISDKInterface a default Android implementation whose members concrete SDK classes can
 * override. Init creates the single persistent object that carries AndroidConnector.
 * OpenWifiSetting and QuitGame call the current Unity activity through JNI. The other members are
 * no-ops or return fixed defaults.
 */
using System;
using UnityEngine;
using Common.Base;

public  class AndroidSDKBase : ISDKInterface
{
    public String Appid = string.Empty;
    public String Appkey = string.Empty;
    public String PublicKey = String.Empty;
    public int IsDebug = 0;
    private GameObject mConnector = null;
    /// <summary>
    /// Name given to the receiver GameObject; Init reads it at creation time, so a subclass must
    /// set it before Init runs.
    /// </summary>
    protected string connectorName = "SDK";

    public virtual void Awark()
    {

    }

    public virtual void Init()
    {
        // The null check makes repeated Init calls create only one receiver. DontDestroyOnLoad
        // keeps that receiver through scene changes, so AndroidConnector stays available after a
        // new scene loads.
        if (mConnector == null)
        {
            GLogger.LogInformation((int)CatDot.Memory_Check, "AndroidSDKBase", "creat mConnector");
            mConnector = new GameObject(connectorName);
            GameObject.DontDestroyOnLoad(mConnector);
            mConnector.AddComponent<AndroidConnector>();
        }
    }

    public virtual void Login(string param)
    {
    }

    public virtual string CheckInfo(string param)
    {
        return string.Empty;
    }

    public virtual void GuestLogin()
    {
      
    }

    public virtual bool IsLogined()
    {
        return false;
    }

    public virtual int IsSdkPause()
    {
        return 0;
    }

    public virtual int Logout(string param)
    {
        return 0;
    }

    public virtual void Pay(params string[] param)
    {

    }
    public virtual void PayOther(params string[] param)
    {

    }
    public virtual void ShowTips(string msg)
    {

    }
    public virtual void OpenWifiSetting()
    {
        // Gets UnityPlayer.currentActivity and calls a Java method named openWifiSetting on it;
        // the activity class must define that method for the call to succeed.
        using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("openWifiSetting");
        }
    }
    public virtual void SetAlarm(string msg)
    {

    }

    public virtual void QuitGame(string msg)
    {
        using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Same pattern as OpenWifiSetting, passing msg to the activity's QuitGame method.
            jo.Call("QuitGame",msg);
        }
    }

    /// <summary>
    /// Returns fixed texts: "not found" here, and the four-letter string "null" from getMacAddress,
    /// which is not a null reference.
    /// </summary>
    public virtual string GetDeviceID()
    {
        return "not found";
    }

    public virtual bool UpdatedAppVersion()
    {
        return false;
    }
    public virtual string getMacAddress()
    {
        return "null";
    }
    public virtual void CrashInfo(string msg)
    {

    }
    public virtual void SetUserProperty(string key, string value)
    {

    }
    public virtual void LogEvent(string key, string json)
    {

    }

    public virtual void Share(int id)
    {

    }
    public virtual void OnFinishCurOrder()
    {

    }
    /// <summary>
    /// Returns the text "0" unless a subclass overrides it.
    /// </summary>
    public virtual string OnCheckUnfinishedOrder()
    {
        return "0";
    }

    public virtual void SetCurPlatform(string platform)        
    {

    }
    public virtual void StartIabHelper()
    {

    }

    public virtual void ExtraData(params string[] param)
    {

    }

    /// <summary>
    /// These string properties return empty strings unless overridden.
    /// </summary>
    public virtual string extraInfo
    {
        get { return string.Empty; }
    }

    public virtual string loginUin
    {
        get { return string.Empty; }
    }

    public virtual string nickName
    {
        get { return string.Empty; }
    }

    public virtual string sessionId
    {
        get { return string.Empty; }
    }

    public virtual void GoToComment()
    {
    }
}
