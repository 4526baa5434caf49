/*
 * Shows the monthly card tab: the remaining days plus one button. The button leads to the recharge
 * screen, signs in for today, or sits greyed once signed. The sign-in reply handler and the
 * day-change listener live from Start to OnDestroy, and both redraw through Show.
 */
using Common.Base;
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class PromotionView_1 : PromotionViewBse
{
    public Text txtName;
    public Text txtRemain;
    public GameObject goGet;
    public Image imgBtn;
    public Text txtBtnName;

    protected override void Show(PromontionTabTogVo data)
    {
        txtName.text = data.Name;
        txtRemain.text = string.Format(Lang.GetUIString(10843), PlayerManager.GetInstance().RemainMonCardDay);
        // Zero days left means no card, so the button leads to buying. With days left,
        // MonTodayIsSign 1 greys the button and any other value allows sign-in.
        if (PlayerManager.GetInstance().RemainMonCardDay==0)
        {
            txtBtnName.text = Lang.GetUIString(10846);
            imgBtn.material = null;
            EventTriggerManager.SetClickHandler(goGet, OnClickGoToBuy);
        }
        else
        {
            if (PlayerManager.GetInstance().MonTodayIsSign==1)
            {
                txtBtnName.text = Lang.GetUIString(10845);
                imgBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
                EventTriggerManager.SetClickHandler(goGet, null);
            }
            else
            {
                txtBtnName.text = Lang.GetUIString(10844);
                imgBtn.material = null;
                EventTriggerManager.SetClickHandler(goGet, OnClickGet);
            }
        }
    }

    protected override void AddEvent()
    {
        NetMsgQueue.AddHandler(20013, OnMonCardSignIn);
        Messenger.AddListener("REMAIN_MON_CARD_DAY_CAHNGE", OnMonCardDayChange);
    }

    protected override void RemoveEvent()
    {
        NetMsgQueue.RemoveHandler(20013, OnMonCardSignIn);
        Messenger.RemoveListener("REMAIN_MON_CARD_DAY_CAHNGE", OnMonCardDayChange);
        // Also clears the click handler that Show set on the button.
        EventTriggerManager.SetClickHandler(goGet, null);
    }

    private void OnMonCardDayChange()
    {
        Show(Data);
    }

    private void OnMonCardSignIn(object sender, EventArgs pk)
    {
        // Releases the lock taken in OnClickGet even when the result is an error.
        LockCanvasManager.GetInstance().UnlockScreen();
        NetProto.msg_g2c_mon_card_sign_in pro = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_mon_card_sign_in>();
        if (pro.result == 0)
        {
            // Marked as signed before Show, so the button redraws greyed.
            PlayerManager.GetInstance().MonTodayIsSign = 1;
            PlayerManager.GetInstance().SetMoney(pro.money, FirebaseAnalytics.Param.mon_card_get);
            // Only the added money is queued for the reward popup.
            Queue<GetObj> datas = UIHellper.GetDataQueue(pro.add_money);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(datas);
            Show(Data);
        }
    }

    private void OnClickGet(GameObject go, PointerEventData data)
    {
        // The reply arrives through OnMonCardSignIn, registered in AddEvent.
        LockCanvasManager.GetInstance().LockScreen();
        msg_c2g_mon_card_sign_in pro = new msg_c2g_mon_card_sign_in();
        pro.guid = PlayerManager.GetInstance().Guid;
        NetController.Send(10013, pro);
    }

    private void OnClickGoToBuy(GameObject go, PointerEventData data)
    {
        //引导到玩家充值界面
        UIHellper.GoToBuyDiamond(RechargeTabType.ZS);
    }
    protected override void OnDispose()
    {

    }
}
