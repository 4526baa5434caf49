/*
 * Creates the alert prefab on the first Show, keeps it across scene loads with DontDestroyOnLoad,
 * and hands every later message and display type (centre by default) to that one instance.
 */
using UnityEngine;
using Common.Base;

/// <summary>
/// 跨场景的飘字提示（登录、SDK回调等没有场景提示框时使用）
/// </summary>
public class MyAlert : Singleton<MyAlert>
{
    private MyAlertMessage mAlertMessage;

    public void Show(string str, MessageAlertType type = MessageAlertType.CENTRE)
    {
        if (mAlertMessage == null)
        {
            GameObject go = Object.Instantiate(Util.LoadResource<GameObject>("Prefab/Common/MyAlertMessage"));
            go.name = "MyAlertMessage";
            Object.DontDestroyOnLoad(go);
            mAlertMessage = go.GetComponent<MyAlertMessage>();
        }
        mAlertMessage.ShowAlert(str, type);
    }
}
