/*
 * Drives the confirmation panel for buying extra defence attempts. Show reads the purchase cap and
 * price settings from the shared config table, works out the price of the next purchase from the
 * number already bought, and wires the OK and Cancel buttons. OK sends the purchase request and
 * locks the screen. The one-shot response handler unlocks it, applies the new money on success,
 * broadcasts the new remaining and bought counts that KingdefenceView listens for, and then hides
 * the panel whether or not the purchase succeeded.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Utils;
using Common.Tools;
using NetProto;

public class KingdefenceBuyTimes : MonoBehaviour
{
    public GameObject goOk;
    public GameObject goCancel;
    public Image imgIcon;
    public Text txtNum;
    public Text txtDesc;

    public void Show(uint times)
    {
        gameObject.SetActive(true);
        EventTriggerManager.SetClickHandler(goOk, OnOk);
        EventTriggerManager.SetClickHandler(goCancel, OnCancel);

        // Config row 100059 serves as the daily purchase cap, and left is that cap minus purchases
        // already made; e.g. cap 5 with times 2 gives 3.
        int tPoorfree = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100059, "value"));

        int left = tPoorfree - (int)times;
        txtDesc.text = string.Format("您确定要购买次数吗？\n\n<size=28>今日还可以购买{0}次</size>",
            left == 0 ? "<color=#ff0000>0</color>" : left.ToString());

        int resid, resnum;
        float resfactor;
        resid = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100060, "value"));
        resnum = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100061, "value"));
        resfactor = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100062, "value")) / 100;
        int integerResFactor = (int)Math.Ceiling(resfactor);

        string icon = TableDataManager.GetInstance().resource.GetString(resid, "icon");
        imgIcon.sprite = Util.LoadResource<Sprite>(string.Format("UI/Textures/Currency/{0}.png", icon));
        // The price grows with each purchase: resnum times resfactor to the power times, with the
        // power cast to uint before multiplying; e.g. resnum 10, config 150 (factor 1.5) and times
        // 2 give Pow 2.25, which truncates to 2, so the price is 20.
        uint count = (uint)resnum * (uint)Math.Pow(resfactor, (int)times);
        txtNum.text = count.ToString();
    }

    private void OnKingdefenceBuyResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        // The handler is removed as soon as the reply arrives, so each OnOk registers it again for
        // exactly one response.
        NetMsgQueue.RemoveHandler((ushort)NetProto.MSG_G2C.MSG_G2C_KINGDEFENCE_BUY_TIMES, OnKingdefenceBuyResponse);
        msg_g2c_kingdefence_buy_times message = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_kingdefence_buy_times>();
        if (message.result == EC.SUCCESS)
        {
            PlayerManager.GetInstance().SetMoney(message.money, FirebaseAnalytics.Param.buyDefenceTimes, 0);
            Messenger.Broadcast<uint, uint>("King_defence_BuyTimes_Success", message.remain_times, message.buy_times);
        }
        this.Close();
    }

    private void OnOk(GameObject obj, PointerEventData eventData)
    {
        msg_c2g_kingdefence_buy_times message = new msg_c2g_kingdefence_buy_times();
        message.charguid = PlayerManager.GetInstance().Guid;
        NetMsgQueue.AddHandler((ushort)NetProto.MSG_G2C.MSG_G2C_KINGDEFENCE_BUY_TIMES, OnKingdefenceBuyResponse);
        LockCanvasManager.GetInstance().LockScreen();
        NetController.Send((ushort)NetProto.MSG_C2G.MSG_C2G_KINGDEFENCE_BUY_TIMES, message, true);
    }
    
    private void OnCancel(GameObject obj, PointerEventData eventData)
    {
        Close();
    }

    private void Close()
    {
        EventTriggerManager.SetClickHandler(goOk, null);
        EventTriggerManager.SetClickHandler(goCancel, null);
        gameObject.SetActive(false);
    }
}
