/*
 * The toggle shows or hides the input field and send button. Sending posts the typed text as a
 * command under code 11900 and locks the screen, and the 21900 handler unlocks it and updates
 * server time from the reply.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using NetProto;
using System;

public class CmdToggle : MonoBehaviour {
    public Toggle MToggle;
    public Button MButton;
    public InputField MInputField;

    // Use this for initialization
    void Start()
    {
        // Registered for the object's lifetime and removed again in OnDestroy.
        NetMsgQueue.AddHandler(21900, OnSendGMCmdResponse);
    }

    void OnDestroy()
    {
        NetMsgQueue.RemoveHandler(21900, OnSendGMCmdResponse);
    }
    private void OnSendGMCmdResponse(object sender, EventArgs e)
    {
        LockCanvasManager.GetInstance().UnlockScreen();

        var data = (e as EventArgsNetPackage).package.GetProtoData<msg_g2c_execute_gm_cmd>();

        //服务器时间更新
        ServerTimer.GetInstance().UpdateTime(data.server_timestamps);
    }

    public void OnSendClick()
    {
        var msg = new msg_c2g_execute_gm_cmd();

        msg.guid = PlayerManager.GetInstance().Guid;

        msg.cmd = MInputField.text.ToString();

        NetController.Send(11900, msg);

        LockCanvasManager.GetInstance().LockScreen();
    }

    public void OnToggleClick()
    {
        var isOn = MToggle.isOn;

        MButton.gameObject.SetActive(isOn);
        MInputField.gameObject.SetActive(isOn);
    }
}
