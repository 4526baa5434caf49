/*
 * Redeems a typed gift code and credits what the server returns. On open, a contact line is shown
 * only when FeedBackManager has a wexin contact. The OK button locks the screen and sends the code
 * as request 11301. Response 21301 unlocks the screen and, on success, adds items, heroes,
 * treasures and traps to their managers before showing them through GeneralGetObjsCanvas. A failed
 * code leaves the panel open.
 */
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GiftBagForPanel : UIPanel
{
    #region Public variable
    public InputField MInputField;
    public Button BtOk;
    public Text TextWeiXin;
    #endregion



    #region Unity lifecycle
    void Start()
    {
        EventTriggerManager.SetClickHandler(BtOk.gameObject, OnGiftBagOkHander);
        EventTriggerManager.SetClickHandler(this.gameObject, ClosePanel);
        NetMsgQueue.AddHandler(21301, OnUseGiftCodeResponse);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(BtOk.gameObject, null);
        EventTriggerManager.SetClickHandler(this.gameObject, null);
        NetMsgQueue.RemoveHandler(21301, OnUseGiftCodeResponse);
    }

    protected override void OnOpenPanel()
    {
        string WechatCode = FeedBackManager.GetInstance().GetContectByType(ContectType.wexin);
        // An empty contact clears the text; otherwise it is formatted into UI string 19660.
        if (WechatCode == string.Empty)
        {
            TextWeiXin.text = string.Empty;
        }
        else
        {
            TextWeiXin.text = string.Format(Lang.GetUIString(19660), FeedBackManager.GetInstance().GetContectByType(ContectType.wexin));
        }
    }

    private void OnGiftBagOkHander(GameObject go, PointerEventData eventData)
    {
        LockCanvasManager.GetInstance().LockScreen();
        msg_c2g_use_gift_code msg = new msg_c2g_use_gift_code();
        msg.guid = PlayerManager.GetInstance().Guid;
        // The input is sent exactly as typed, with no local check.
        msg.code = MInputField.text;
        NetController.Send(11301, msg);
    }
    void OnUseGiftCodeResponse(System.Object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_use_gift_code msg_from_server = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_use_gift_code>();
        if (msg_from_server.result == msg_result_type.OK)
        {
            // Each returned item is added to the local count and takes the server's new-flag.
            for (int i = 0; i < msg_from_server.item.Count; i++)
            {
                ItemManager.GetInstance().GetSpecialItem(msg_from_server.item[i].itemid).AddItemCount((int)msg_from_server.item[i].count);
                ItemManager.GetInstance().GetSpecialItem(msg_from_server.item[i].itemid).isNesItem = msg_from_server.item[i].isnew;
            }
            if (msg_from_server.hero != null && msg_from_server.hero.Count > 0)
            {
                ArmyHeroManager.GetInstance().AddHero(msg_from_server.hero, FirebaseAnalytics.Param.use_gift_code);
            }
            if (msg_from_server.treasure != null && msg_from_server.treasure.Count > 0)
            {
                TreasureManager.GetInstance().SetTreasuresFormServer(msg_from_server.treasure, "礼包码兑换");
            }
            if (msg_from_server.trap != null && msg_from_server.trap.Count > 0)
            {
                PlayerData.GetInstance().SetData(msg_from_server.trap, "礼包码兑换");
            }
            // All four reward lists feed one display queue, and ClosePanelNorParas is handed over
            // as the callback, so the panel is closed through GeneralGetObjsCanvas rather than
            // here.
            System.Collections.Generic.Queue<GetObj> queue = UIHellper.GetDataQueue(msg_from_server.item, msg_from_server.treasure, msg_from_server.hero, msg_from_server.trap);
            GeneralGetObjsCanvas.GetInstance().StartShow(queue, ClosePanelNorParas);
        }
    }

    /// <summary>
    /// Wraps ClosePanel in the parameterless shape the display callback needs.
    /// </summary>
    void ClosePanelNorParas()
    {
        ClosePanel(null, null);
    }
    #endregion
}
