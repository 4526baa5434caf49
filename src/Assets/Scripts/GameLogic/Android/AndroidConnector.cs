/*
 * Receives callbacks from the SDK layer as single-argument calls on a Unity component and turns
 * each one into game state plus a broadcast. Login handlers parse a JSON reply and copy the id,
 * session and token into the PlayerManager singleton. They then raise "SDK_LOGIN_RESULT" with true
 * or false so that listeners continue or abort login. Purchase handlers forward the parsed result
 * on "PAY_CALLBACK_HANDLER" or report failure on "IOS_BUY_COMPLETE". The component keeps no state
 * of its own, so whichever handler runs last decides the values left on PlayerManager and the
 * GalrinexSDK flags.
 */
using UnityEngine;
using System;
using Common.Base;
using System.Collections.Generic;
using Common.Utils;

/// <summary>
/// Each handler receives the raw message as its only argument and parses it itself.
/// </summary>
public class AndroidConnector : MonoBehaviour
{
    bool isInitCallBack = false;
    /// <summary>
    ///  Sdk初始化的回调
    /// </summary>
    /// <param name="error"> -99为未知错误， 0为初始化成功，1为网络失败,2解析失败</param>
    public void OnInitCallBack(string error)
    {
        // The part before the first '_' decides the outcome. "0_ok" gives args[0] "0" and success,
        // while "1_x" shows the dialog. A first part that is not an integer makes Int32.Parse
        // throw, so neither branch runs.
        string[] args = error.Split('_');
        GLogger.Log("OnInitCallBack:" + error);
        if (Int32.Parse(args[0]) == 0)
        {
            Messenger.Broadcast<bool>("SDK_LOGIN_RESULT", true);
        }
        else
        {
            GLogger.LogError(string.Format("AndroidConnector.OnInitCallBack error:{0}", error));
            // On failure, success is not broadcast here; the player's answer in the dialog arrives
            // later in OnMessageCallBack.
            MessageBoxManager.GetInstance().ShowMessageBox("<color=#ff0000><size=50>支付功能初始化失败！如果继续您不能使用游戏购买功能,请选择继续或重启游戏？</size></color>", OnMessageCallBack, "继续游戏", "重启游戏", true);
        }
    }

    private void OnMessageCallBack(bool ok)
    {
        // A true answer broadcasts login success, so the game goes on even though init failed;
        // false only logs an error.
        if (ok)
        {
            Messenger.Broadcast<bool>("SDK_LOGIN_RESULT", true);
        }
        else
        {
            Debug.LogError("后期");
        }
    }

    /// <summary>
    /// 设置用户发起购买的货币code
    /// </summary>
    void SetCurrencyCode(string code)
    {
        // Stores the code on PlayerManager for later purchase use; nothing here checks its format.
        PlayerManager.GetInstance().CurrencyCode = code;
    }

    /// <summary>
    /// sdk medusa 登录 返回
    /// </summary>
    /// <param name="msg">需要会调的sdk参数</param>
    public void OnGoogleSignIn(string msg)
    {
        GLogger.Log("OnGoogleSignIn:" + msg);
        LitJson.JsonData obj = LitJson.JsonMapper.ToObject(msg);
        // ret must be a JSON integer for the int cast, and 0 means success.
        if (!string.IsNullOrEmpty(msg) && ((int)obj["ret"] == 0))
        {
            PlayerManager.GetInstance().RestApiUid = obj["id"].ToString();
            // Uid is "101" followed by the id, so id 12345 gives "10112345", while RestApiUid
            // keeps the bare id. The success branch raises no broadcast; only failure raises
            // SDK_LOGIN_RESULT in this method.
            PlayerManager.GetInstance().Uid = string.Format("{0}{1}", "101", obj["id"]);
            PlayerPrefs.SetString(UILogin.IS_SDK_LOGIN, "101");
        }
        else
        {
            MyAlert.Instance.Show(Lang.GetUIString(210037), MessageAlertType.CENTRE);
            Messenger.Broadcast<bool>("SDK_LOGIN_RESULT", false);
        }
    }
    /// <summary>
    /// 退出登录
    /// </summary>
    public void OnGoogleSignOut(string msg)
    {
        GLogger.Log("OnGoogleSignOut:" + msg);
        LitJson.JsonData obj = LitJson.JsonMapper.ToObject(msg);
        // isSuccess must be a JSON boolean for the cast; neither outcome changes any state.
        if ((bool)obj["isSuccess"])
        {           
        }
    }
    /// <summary>
    /// 撤销授权
    /// </summary>
    public void OnGoogleRevokeAccess(string msg)
    {
        LitJson.JsonData obj = LitJson.JsonMapper.ToObject(msg);
        if ((bool)obj["isSuccess"])
        {
        }
    }
    /// <summary>
    /// gcm回调
    /// </summary>
    void FcmTokenCallBack(string token)
    {
    }

    void OnChangeGuid(ulong guid)
    {

    }
    /// <summary>
    /// 主Activity回调函数 登陆 注销相关
    /// </summary>
    public void OnCallBackMainActivityComplete(string msg)
    {
        GLogger.Log("OnCallBackMainActivityComplete:" + msg);
        // Only "gg_sign_in" has an effect, broadcasting login success; "gg_sign_out",
        // "gg_sign_remove" and any other text do nothing.
        if (msg == "gg_sign_in")
        {
            Messenger.Broadcast<bool>("SDK_LOGIN_RESULT", true);
        }
        else if (msg == "gg_sign_out")
        {

        }
        else if (msg == "gg_sign_remove")
        {

        }
    }

    /// <summary>
    /// SDK登录结果回调
    /// </summary>
    public void OnLogin(string msg)
    {
        LitJson.JsonData obj = LitJson.JsonMapper.ToObject(msg);
        // Unlike OnGoogleSignIn, this path also stores the session and broadcasts success itself,
        // and it reads the id from "uid" rather than "id".
        if ((int)obj["ret"] == 0)
        {
            GLogger.LogInformation((int)CatDot.Memory_Check, "login", msg);
            PlayerManager.GetInstance().RestApiUid = obj["uid"].ToString();
            PlayerManager.GetInstance().Uid = string.Format("{0}{1}", "101", obj["uid"]);
            PlayerManager.GetInstance().Session = obj["session"].ToString();
            Messenger.Broadcast<bool>("SDK_LOGIN_RESULT", true);
        }
        else
        {
            GLogger.LogErrInfo("sdk login", "error:" + msg);
            Messenger.Broadcast<bool>("SDK_LOGIN_RESULT", false);
        }
    }

    /// <summary>
    /// 小米 登录结果
    /// </summary>
    public void OnMiLoginCallback(string msg)
    {
        LitJson.JsonData obj = LitJson.JsonMapper.ToObject(msg);

        GLogger.LogInformation((int)CatDot.Memory_Check, "login", msg);
        // ret is compared as text, so both a JSON number 0 and a string "0" count as success. Uid
        // gets the prefix "102", so id 777 gives "102777".
        if (obj["ret"].ToString() == "0")
        {
            PlayerManager.GetInstance().Uid = string.Format("{0}{1}", "102", obj["id"]);
            PlayerManager.GetInstance().Session = obj["session"].ToString();
            Messenger.Broadcast<bool>("SDK_LOGIN_RESULT", true);
        }
        else
        {
            Messenger.Broadcast<bool>("SDK_LOGIN_RESULT", false);
        }        
    }
    /// <summary>
    /// 购买回调
    /// </summary>
    public void OnBuyCallBack(string param)
    {
        LitJson.JsonData result = LitJson.JsonMapper.ToObject(param);
        Messenger.Broadcast<LitJson.JsonData>("PAY_CALLBACK_HANDLER", result);
    }
    /// <summary>
    /// 购买失败回调
    /// </summary>
    public void OnBuyError(string msg)
    {
        // The false broadcast always goes first. msg "1" then counts as a cancel and shows no
        // alert, while any other text shows UI string 10826; every case is logged.
        Messenger.Broadcast<bool>("IOS_BUY_COMPLETE", false);
        bool buyCancel = msg.Equals("1");
        if (!buyCancel)
        {
            MyAlert.Instance.Show(Lang.GetUIString(10826), MessageAlertType.CENTRE);
        }
        GLogger.LogError("AndroidConnector.OnBuyError:{0}", msg);
    }
    void LoadObbState(string msg)
    {
    }
    /// <summary>
    /// sdk返回用户信息缓存数据
    /// </summary>
    void PurchaseData(string msg)
    {
        // Null or empty input keeps the previous PurchaseData.
        if(string.IsNullOrEmpty(msg))
        {
            return;
        }
        try
        {
            // Expects an object of objects with string values, such as {"a":{"b":"c"}}. A parse
            // error is logged and the old value stays, because the assignment runs only after
            // parsing succeeds.
            PlayerManager.GetInstance().PurchaseData = LitJson.JsonMapper.ToObject<Dictionary<string, Dictionary<string, string>>>(msg);
        }
        catch(Exception ex)
        {
            Debug.LogError("PurchaseData is err:" + ex.Message);
        }
        
    }
    /// <summary>
    /// 设置广告id
    /// </summary>
    void SetAdVertisingID(string id)
    {
       
    }
    /// <summary>
    /// sdk登录
    /// </summary>
    void SdkLoginResult(string msg)
    {
        LitJson.JsonData obj=  LitJson.JsonMapper.ToObject(msg);
        if (obj["ret"].ToString()=="0")
        {
            GLogger.LogInformation((int)CatDot.Memory_Check, "login", msg);
            // Each field is copied only when its key is present, so a missing key leaves the value
            // from an earlier login in place. The Uid prefix comes from CurPlatfromType instead of
            // a fixed string, and the object cast makes Format use the JsonData text.
            if (obj.Keys.Contains("uid"))
            {
                PlayerManager.GetInstance().Uid = string.Format("{0}{1}", PlayerManager.GetInstance().CurPlatfromType, (object)obj["uid"]);
            }          
            if (obj.Keys.Contains("session"))
            {
                PlayerManager.GetInstance().Session = obj["session"].ToString();
            }           
            if (obj.Keys.Contains("token"))
            {
                PlayerManager.GetInstance().TokenStr = obj["token"].ToString();
            }
            if (obj.Keys.Contains("name"))
            {
                PlayerManager.GetInstance().SDKName = obj["name"].ToString();
            }

            Messenger.Broadcast<bool>("SDK_LOGIN_RESULT", true);
        }
        else
        {
            GLogger.LogErrInfo("sdk login", "error:" + msg);
            Messenger.Broadcast<bool>("SDK_LOGIN_RESULT", false);
        }
    }
    /// <summary>
    /// 游戏基础设置
    /// </summary>
    void GalrinexServiceInfoResult(string msg)
    {
        LitJson.JsonData obj = LitJson.JsonMapper.ToObject(msg);
        // All four keys must exist and hold JSON booleans for these casts. The flags are static on
        // GalrinexSDK, so every later reader sees them.
        GalrinexSDK.IsFBshow = (bool)obj["isFBshow"];
        GalrinexSDK.IsMorePayShow = (bool)obj["isMorePayShow"];
        GalrinexSDK.IsFbEffectShow = (bool)obj["isFbEffectShow"];
        GalrinexSDK.IsEvalShow = (bool)obj["isEvalShow"];
        Debug.Log("isFBshow :" + GalrinexSDK.IsFBshow
            + " isMorePayShow :" + GalrinexSDK.IsMorePayShow
            + " isFbEffectShow :" + GalrinexSDK.IsFbEffectShow 
            + " isEvalShow :" + GalrinexSDK.IsEvalShow);
    }
    /// <summary>
    /// sdk切换账号回调
    /// </summary>
    void SwitchAccountResult(string msg)
    {
        // Hands the account switch to VersionManager with false; nothing is changed in this class.
        VersionManager.GetInstance().ZhuXiaoHandler(false);

    }
}
