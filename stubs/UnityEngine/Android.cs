// Stand-in for Unity (UnityEngine): not the engine. Only the members the game calls.
// No phone, no network: "com.unity3d.player.UnityPlayer".currentActivity answers the SDK calls the way the phone
// would, by UnitySendMessage to the connector GameObject ("SDK", the game's AndroidConnector):
//   Login / GuestLogin -> SdkLoginResult {"ret":0,"uid":<guest>,"session":...}   (sign-in as a guest)
//   Pay / PayOther     -> OnBuyError "1" (unpaid), or OnBuyCallBack {"receipt","signature"} once a test sets BillingPays
//   GalrinexShare      -> the phone's share sheet: kept in Shared (link, title, text, image), answers nothing
//   anything else (rating, push alarms, wifi settings, quit) is accepted and answers nothing.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public string className { get; }
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) => AndroidPhone.Answer(className, methodName, args);
        public T Call<T>(string methodName, params object[] args) { AndroidPhone.Answer(className, methodName, args); return default; }
        public void CallStatic(string methodName, params object[] args) => AndroidPhone.Answer(className, methodName, args);
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("currentActivity");
            return default;
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidPhone
    {
        public static string ConnectorName = "SDK";
        public static string GuestId = "guest0001";
        public static bool BillingPays; // only a test's own call sets this
        public static readonly System.Collections.Generic.List<string[]> Shared = new System.Collections.Generic.List<string[]>();

        internal static void Answer(string cls, string method, object[] args)
        {
            switch (method)
            {
                case "Login": case "GuestLogin":
                    Send("SdkLoginResult", "{\"ret\":0,\"uid\":\"" + GuestId + "\",\"session\":\"" + GuestId + "-session\",\"name\":\"Guest\"}");
                    break;
                case "Pay": case "PayOther":
                    if (!BillingPays) { Send("OnBuyError", "1"); break; }
                    var flat = args.SelectMany(a => a is Array arr ? arr.Cast<object>() : new[] { a }); // a Java String[] argument
                    var receipt = string.Join(",", flat.Select(a => Convert.ToString(a)));
                    Send("OnBuyCallBack", "{\"receipt\":\"" + receipt.Replace("\"", "'") + "\",\"signature\":\"\"}");
                    break;
                case "GalrinexShare":
                    Shared.Add(args.Select(a => Convert.ToString(a)).ToArray());
                    break;
            }
        }

        static void Send(string method, string message)
        {
            var go = GameObject.Find(ConnectorName);
            if (go != null) go.SendMessage(method, message);
        }
    }
}
