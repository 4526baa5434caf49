using System;
using System.Text;
using Common.Base;
using LitJson;
using UnityEngine;

public class DranoNexRestApi : MonoBehaviour
{
    private static string XSELLPOPUP_TIME_KEY = "XSELLPOPUP_TIME_KEY";

    #region Property

    private static string t
    {
        get
        {
            string T = string.Empty;
#if UNITY_IPHONE
			T="ios";
#elif UNITY_ANDROID
            T = "android";
#endif
            return T;
        }
    }

    public static string AppID
    {
        get { return "YOUR_APP_ID"; }
    }

    private static string ApiUrl
    {
        get { return string.Format("{0}?v=1&appid={1}", "https://api-rest.cylefen.com/trk/rest.php", AppID); }
    }

    private static bool isUseSdk;

    #endregion

    #region public method

    private static void AddUid(ref StringBuilder url)
    {
        if (PlayerManager.GetInstance().CurPlatfromType == "100")
        {
            url.Append("&fbuid=").Append(PlayerManager.GetInstance().RestApiUid);
        }
    }

    //响应报错就报个log
    private static void OnHttpRespond(HttpPackage h)
    {
        if (!string.IsNullOrEmpty(h.Result))
        {
            try
            {
                JsonData da = JsonMapper.ToObject(h.Result);
                if (da.Keys.Contains("error") && (int) da["error"] == 0)
                {
                    return;
                }
            }
            catch (Exception exception)
            {
                GLogger.LogError("DranoNexRestApi Exception:{0}", exception.Message);
            }
        }
        GLogger.LogError("DranoNexRestApi error:{0}  \n url:{1}", h.Result, h.Url);
    }

    #region UserAccess

    //请求事件The request event
    public static void UserAccess()
    {
        if (!isUseSdk)
        {
            return;
        }
        GLogger.Log("DranonexRestApi  request UserAccess");
        StringBuilder b = new StringBuilder(ApiUrl)
            .Append("&app_version=").Append(VersionManager.GetInstance().VersionString)
            .Append("&t=").Append(t)
            .Append("&ts=").Append(Util.GetTimeStamp())
            .Append("&gudid=").Append(PlayerManager.GetInstance().Guid)
            .Append("&mac=").Append(Mac)
            .Append("&udid=").Append(Util.GetRealDeviceId())
            .Append("&vid=").Append(Util.GetAdVertisingID())
            .Append("&event=access");

        AddUid(ref b);
        HttpRequest.GetInstance().HttpGetStr(b.ToString(), OnHttpRespond);
    }

    #endregion

    //请求事件The request event
    public static void ItemPurchase(string itemName, string pice, string currency, string receipt)
    {
        if (!isUseSdk)
        {
            return;
        }
        GLogger.Log("DranonexRestApi  request ItemPurchase");

        StringBuilder b = new StringBuilder(ApiUrl)
            .Append("&app_version=").Append(VersionManager.GetInstance().VersionString)
            .Append("&t=").Append(t)
            .Append("&ts=").Append(Util.GetTimeStamp())
            .Append("&gudid=").Append(PlayerManager.GetInstance().Guid)
            .Append("&mac=").Append(Mac)
            .Append("&udid=").Append(Util.GetRealDeviceId())
            .Append("&vid=").Append(Util.GetAdVertisingID())
            .Append("&event=purchase")
            .Append("&item=").Append(itemName)
            .Append("&val=").Append(pice)
            .Append("&currency=").Append(currency)
            .Append("&receipt=").Append(receipt);
        AddUid(ref b);


        HttpRequest.GetInstance().HttpGetStr(b.ToString(), OnHttpRespond);
    }

    #region FTUE

    //请求事件The request event
    public static void FTUE(string x)
    {
        if (!isUseSdk)
        {
            return;
        }
        GLogger.Log("DranonexRestApi  request FTUE");

        StringBuilder b = new StringBuilder(ApiUrl)
            .Append("&app_version=").Append(VersionManager.GetInstance().VersionString)
            .Append("&t=").Append(t)
            .Append("&ts=").Append(Util.GetTimeStamp())
            .Append("&gudid=").Append(PlayerManager.GetInstance().Guid)
            .Append("&mac=").Append(Mac)
            .Append("&udid=").Append(Util.GetRealDeviceId())
            .Append("&vid=").Append(Util.GetAdVertisingID())
            .Append("&event=ftue")
            .Append("&step=").Append(x);
        AddUid(ref b);
        HttpRequest.GetInstance().HttpGetStr(b.ToString(), OnHttpRespond);
    }

    public static void TutorialComplete()
    {
        if (!isUseSdk)
        {
            return;
        }
        GLogger.Log("DranonexRestApi  request TutorialComplete");

        StringBuilder b = new StringBuilder(ApiUrl)
            .Append("&app_version=").Append(VersionManager.GetInstance().VersionString)
            .Append("&t=").Append(t)
            .Append("&ts=").Append(Util.GetTimeStamp())
            .Append("&gudid=").Append(PlayerManager.GetInstance().Guid)
            .Append("&mac=").Append(Mac)
            .Append("&udid=").Append(Util.GetRealDeviceId())
            .Append("&vid=").Append(Util.GetAdVertisingID())
            .Append("&event=tutorial")
            .Append("&tc=").Append("c");
        AddUid(ref b);
        HttpRequest.GetInstance().HttpGetStr(b.ToString(), OnHttpRespond);

        SDKFactory.GetInterface.LogEvent(FirebaseAnalytics.Event.TUTORIAL_COMPLETE, null);
    }


    #endregion

    #region FacebookConnect

    //请求事件The request event
    public static void FacebookConnect()
    {
        if (!isUseSdk)
        {
            return;
        }
        GLogger.Log("DranonexRestApi  request FacebookConnect");

        StringBuilder b = new StringBuilder(ApiUrl)
            .Append("&app_version=").Append(VersionManager.GetInstance().VersionString)
            .Append("&t=").Append(t)
            .Append("&ts=").Append(Util.GetTimeStamp())
            .Append("&gudid=").Append(PlayerManager.GetInstance().Guid)
            .Append("&mac=").Append(Mac)
            .Append("&udid=").Append(Util.GetRealDeviceId())
            .Append("&vid=").Append(Util.GetAdVertisingID())
            .Append("&event=fbconnect")
            .Append("&fbid=").Append(PlayerManager.GetInstance().RestApiUid.Substring(3)); //去掉uid Fb_

        AddUid(ref b);
        HttpRequest.GetInstance().HttpGetStr(b.ToString(), OnHttpRespond);
    }

    #endregion

    #region Level

    //请求事件The request event
    public static void Level()
    {
        if (!isUseSdk)
        {
            return;
        }
        GLogger.Log("DranonexRestApi  request Level");

        StringBuilder b = new StringBuilder(ApiUrl)
            .Append("&app_version=").Append(VersionManager.GetInstance().VersionString)
            .Append("&t=").Append(t)
            .Append("&ts=").Append(Util.GetTimeStamp())
            .Append("&gudid=").Append(PlayerManager.GetInstance().Guid)
            .Append("&mac=").Append(Mac)
            .Append("&udid=").Append(Util.GetRealDeviceId())
            .Append("&vid=").Append(Util.GetAdVertisingID())
            .Append("&event=level")
            .Append("&level_user=").Append(PlayerManager.GetInstance().GetPlayerLevel())
            .Append("&level_kingdom=").Append(PlayerData.GetInstance().GetBaseBuildingLevel());

        AddUid(ref b);


        HttpRequest.GetInstance().HttpGetStr(b.ToString(), OnHttpRespond);
    }

    #endregion

    #region Life

    //请求事件The request event
    public static void Life(string lift)
    {
        if (!isUseSdk)
        {
            return;
        }
        GLogger.Log("DranonexRestApi  request Life");

        StringBuilder b = new StringBuilder(ApiUrl)
            .Append("&app_version=").Append(VersionManager.GetInstance().VersionString)
            .Append("&t=").Append(t)
            .Append("&ts=").Append(Util.GetTimeStamp())
            .Append("&gudid=").Append(PlayerManager.GetInstance().Guid)
            .Append("&mac=").Append(Mac)
            .Append("&udid=").Append(Util.GetRealDeviceId())
            .Append("&vid=").Append(Util.GetAdVertisingID())
            .Append("&event=life")
            .Append("&life_balance_1=").Append(lift);

        AddUid(ref b);


        HttpRequest.GetInstance().HttpGetStr(b.ToString(), OnHttpRespond);
    }

    #endregion

    #region Currency

    //请求事件The request event
    public static void Currency()
    {
        if (!isUseSdk)
        {
            return;
        }
        GLogger.Log("DranonexRestApi  request Currency");

        StringBuilder b = new StringBuilder(ApiUrl)
            .Append("&app_version=").Append(VersionManager.GetInstance().VersionString)
            .Append("&t=").Append(t)
            .Append("&ts=").Append(Util.GetTimeStamp())
            .Append("&gudid=").Append(PlayerManager.GetInstance().Guid)
            .Append("&mac=").Append(Mac)
            .Append("&udid=").Append(Util.GetRealDeviceId())
            .Append("&vid=").Append(Util.GetAdVertisingID())
            .Append("&event=currency")
            .Append("&currency_balance_1=").Append(PlayerManager.GetInstance().GetMoney(SourceType.Diamond));

        AddUid(ref b);


        HttpRequest.GetInstance().HttpGetStr(b.ToString(), OnHttpRespond);
    }

    #endregion


    //APP激活，还原桌面标识
    public static void AppBecomeActive()
    {
        if (!isUseSdk)
        {
            return;
        }
        GLogger.Log("DranonexRestApi  request AppBecomeActive");
        string a = PlayerManager.GetInstance().Guid.ToString();
        if (string.IsNullOrEmpty(a))
        {
            return;
        }
        string url = string.Format("http://mb-notification.cylefen.com/reset_badge.php?appid={0}&gudid={1}", AppID, a);
        HttpRequest.GetInstance().HttpGetStr(url, AppBecomeActiveR);
    }

    private static void AppBecomeActiveR(HttpPackage h)
    {
    }

    #region Heartbeat

    //请求事件The request event
    public static void Heartbeat(int every)
    {
        if (!isUseSdk)
        {
            return;
        }

        DateTime d = DateTime.Now;
        StringBuilder b = new StringBuilder(ApiUrl)
            .Append("&app_version=").Append(VersionManager.GetInstance().VersionString)
            .Append("&t=").Append(t)
            .Append("&ts=").Append(Util.GetTimeStamp())
            .Append("&gudid=").Append(PlayerManager.GetInstance().Guid)
            .Append("&mac=").Append(Mac)
            .Append("&udid=").Append(Util.GetRealDeviceId())
            .Append("&vid=").Append(Util.GetAdVertisingID())
            .Append("&event=heartbeat")
            .Append("&int=").Append(every)
            .Append("&hh=").Append(d.Hour)
            .Append("&mm=").Append(d.Minute)
            .Append("&ss=").Append(d.Second);
        AddUid(ref b);

        HttpRequest.GetInstance().HttpGetStr(b.ToString(), OnHttpRespond);
    }

    #endregion

    //请求事件The request event
    //重推送Token
    public static void ChangeGuid(string guid, string token)
    {
        if (!isUseSdk)
        {
            return;
        }
        GLogger.Log("DranonexRestApi  request ChangeGuid  token:{0}", token);
        string a =
            new StringBuilder("http://mb-notification.cylefen.com/android_device_token.php?appid=")
                .Append(AppID)
                .Append("&gudid=")
                .Append(guid)
                .Append("&token=")
                .Append(token)
                .ToString();
        HttpRequest.GetInstance().HttpGetStr(a, OnChangeGuidRespond);
    }

    private static void OnChangeGuidRespond(HttpPackage h)
    {
        if (!string.IsNullOrEmpty(h.Result))
        {
            JsonData da = JsonMapper.ToObject(h.Result);
            if (da["status"].ToString() != "0")
            {
                return;
            }
        }
        GLogger.LogErrInfo("FcmTokenCallBack", string.Format("{0}   \n url:{1}", h.Result, h.Url));
    }

    #endregion

    /// <summary>
    ///  1.5.	特价弹窗API(Cross_sell_popup)
    /// </summary>
    public static void XSellPopupAPI()
    {
        if (!isUseSdk)
        {
            return;
        }
    }

    public static void ReXSellPopupAPI()
    {
        if (!isUseSdk)
        {
            return;
        }

        if (mTimerID > 0)
        {
            TimerManager.DelTimer(mTimerID);
        }
        mTimerID = 0;
    }

    /// <summary>
    ///  计时器
    /// </summary>
    private static uint mTimerID;

    private static void OnTimer()
    {
        if (PlayerPrefs.HasKey(XSELLPOPUP_TIME_KEY))
        {
            long time = long.Parse(PlayerPrefs.GetString(XSELLPOPUP_TIME_KEY));
            time = long.Parse(Util.GetTimeStamp()) - time;
            float all = (time/36000f);
            if (all >= 3 && all <= 4)
            {
                HttpRequest.GetInstance()
                    .HttpGetStr("http://mobile-xsell.cylefen.com/prompt.php?client=android&appid=" + AppID,
                        XSellPopupRespone);
                PlayerPrefs.DeleteKey(XSELLPOPUP_TIME_KEY);
            }
        } 
        else
        {
            PlayerPrefs.SetString(XSELLPOPUP_TIME_KEY, Util.GetTimeStamp());
        }
        
    }

    private static void XSellPopupRespone(HttpPackage h)
    {
        JsonData da = JsonMapper.ToObject(h.Result);
        if ((int) da["status"] != 0)
        {
            GLogger.LogError("DranoNexRestApi.XSellPopupAPI result:{0}",h.Result);
        }
        else
        {
            SDKFactory.GetInterface.ShowTips(h.Result);
        }
    }

    #region Util

    private static string mMac;

    private static string Mac
    {
        get
        {
            if (mMac == null)
            {
                if (SDKFactory.GetInterface != null)
                {
                    mMac = SDKFactory.GetInterface.getMacAddress();
                }
                else
                {
                    mMac = "not found";
                }
                GLogger.Log("Device Mac is: {0}", mMac);
            }
            return mMac;
        }
    }

    #endregion
}
