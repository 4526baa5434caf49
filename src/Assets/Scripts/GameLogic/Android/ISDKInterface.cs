/// <summary>
/// 平台SDK接口（SDKFactory.GetInterface 返回）
/// </summary>
public interface ISDKInterface
{
    /// <summary>
    /// Galrinex calls Init itself before this.
    /// </summary>
    void Awark();
    /// <summary>
    /// Galrinex runs this before Awark, Login and GuestLogin.
    /// </summary>
    void Init();
    void Login(string param);
    void GuestLogin();
    /// <summary>
    /// Galrinex always returns 0.
    /// </summary>
    int Logout(string param);
    void Pay(params string[] param);
    void PayOther(params string[] param);
    void ShowTips(string msg);
    void OpenWifiSetting();
    void SetAlarm(string msg);
    void QuitGame(string msg);
    string GetDeviceID();
    /// <summary>
    /// Galrinex returns true as soon as it has made the call.
    /// </summary>
    bool UpdatedAppVersion();
    string getMacAddress();
    void LogEvent(string key, string json);
    void OnFinishCurOrder();
    void GoToComment();
}
