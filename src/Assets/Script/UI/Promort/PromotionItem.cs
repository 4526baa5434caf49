/*
 * Shows one task row of a promotion view: a title chosen by show ID, up to five reward slots, and
 * a claim button. The button's label and grey material follow the task's State and ActType. A
 * click either opens the recharge screen or sends a claim request. The reply handler is added just
 * before sending and removed when the reply arrives. On success it grants the rewards, marks the
 * task as claimed and broadcasts UPDATA_PROMOINTION_TIP so tab red dots recount.
 */
using Common.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PromotionItem : MonoBehaviour
{
    public Text mName;
    public Text BtnText;  //按钮文本
    public Image BtnImg;
    public Common.Tools.AtlasImage[] mFreams, mIcons;
    public Text[] mNums;

    private PromontionTaskData mData;

    // Use this for initialization
    void Start()
    {
        // Registered in Start, so the button only responds once Start has run.
        EventTriggerManager.SetClickHandler(BtnImg.gameObject, OnClickOkBtn);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {

    }
    void OnDisable()
    {

    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data"></param>
    public void Init(PromontionTaskData data, int showid)
    {
        mData = data;
        // Show IDs not listed leave the name text unchanged; each listed one formats its own
        // string with MaxNum.
        switch (showid)
        {
            case 2:
                mName.text = string.Format(Lang.GetUIString(218934), data.MaxNum);
                break;
            case 4:
                mName.text = string.Format(Lang.GetUIString(218954), data.MaxNum);
                break;
            case 5:
                mName.text = string.Format(Lang.GetUIString(218964), data.MaxNum);
                break;
            case 7:
                mName.text = string.Format(Lang.GetUIString(218984), data.MaxNum);
                break;
            case 8:
                mName.text = string.Format(Lang.GetUIString(218994), data.MaxNum);
                break;
            case 10:
                mName.text = string.Format(Lang.GetUIString(219014), data.MaxNum);
                break;
            case 11:
                mName.text = string.Format(Lang.GetUIString(219024), data.MaxNum);
                break;
            case 12:
                mName.text = string.Format(Lang.GetUIString(219034), data.MaxNum);
                break;
            default:
                break;
        }

        UpDataAward();
    }

    public void UpDataAward()
    {
        if (mData==null)
        {
            return;
        }

        // Fills exactly five slots, so mIcons, mFreams and mNums need at least five entries. Slots
        // past the award count are hidden; for example, two awards fill slots 0 and 1 and hide 2
        // to 4.
        for (int j = 0;j < 5; j++)
        {
            if (j<mData.Award.Count)
            {
                mIcons[j].atlas = mData.Award[j].MyAtlas;
                mIcons[j].spriteName = mData.Award[j].Icon;
                mFreams[j].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mData.Award[j].Quality);
                mNums[j].text = mData.Award[j].Num.ToString();
                // The tip component is added once per frame object and then given this award's
                // remark and name on every refresh.
                if (mFreams[j].GetComponent<GeneralTipController>()==null)
                {
                    mFreams[j].gameObject.AddComponent<GeneralTipController>();
                }
                if (mFreams[j].GetComponent<GeneralTipController>()!=null)
                {
                    mFreams[j].GetComponent<GeneralTipController>().SetTips(mData.Award[j].Remark, mData.Award[j].Name);
                }
            }
            else
            {
                mFreams[j].gameObject.SetActive(false);
            }
        }
        // State 1 with ActType 0, 2 or 3 keeps the button active for the recharge jump, while
        // other ActTypes grey it. State 2 is claimable, and State 3 is claimed and greyed. Any
        // other State leaves the button as it was.
        switch (mData.State)
        {
            case 1:
                if (mData.ActType == 0||mData.ActType==2|| mData.ActType == 3)
                {
                    BtnText.text = Lang.GetUIString(18970);
                    BtnImg.material = null;
                }
                else
                {
                    BtnText.text = Lang.GetUIString(18937);
                    BtnImg.material = Util.LoadResource<Material>("Materials/ImageGray");
                }
                break;
            case 2:
                BtnText.text = Lang.GetUIString(18930);
                BtnImg.material = null;
                break;
            case 3:
                BtnText.text = Lang.GetUIString(18931);
                BtnImg.material = Util.LoadResource<Material>("Materials/ImageGray");
                break;
        }
    }

    private void OnClickOkBtn(GameObject go, PointerEventData eventData)
    {
        // For ActType 0, 2 or 3, a State 1 click opens the diamond recharge tab instead of
        // claiming.
        if (mData.ActType == 0 || mData.ActType == 2 || mData.ActType == 3)
        {
            if (mData.State == 1)
            {
                //活动点的首充，月卡，terncard，引导到玩家充值界面。
                UIHellper.GoToBuyDiamond(RechargeTabType.ZS);
                return;
            }
        }
        // Only State 2 sends a claim; clicks in any other state are ignored.
        if (mData.State!=2)
        {
            return;
        }
        NetProto.msg_c2g_act_get_award pro = new NetProto.msg_c2g_act_get_award();
        pro.guid = PlayerManager.GetInstance().Guid;
        // The task id folds ActType into the thousands; for example, ID 5 with ActType 2 gives
        // 2005, so IDs must stay below 1000 to keep types apart.
        pro.task_id = (uint)(mData.ID + mData.ActType * 1000);
        NetMsgQueue.AddHandler(22602, GetAwardResponse);
        // The screen stays locked until GetAwardResponse unlocks it.
        LockCanvasManager.GetInstance().LockScreen();
        NetController.Send(12602, pro);
    }

    private void GetAwardResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        // Removing the handler makes it last for one request, so each click registers it again.
        NetMsgQueue.RemoveHandler(22602, GetAwardResponse);
        NetProto.msg_g2c_act_get_award pro = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_act_get_award>();

        if (pro.result == 0)
        {
            PlayerManager.GetInstance().SetMoney(pro.money, FirebaseAnalytics.Param.shop_buy_goods);
            ArmyHeroManager.GetInstance().AddHero(pro.hero, FirebaseAnalytics.Param.shop_buy_goods);
            ItemManager.GetInstance().SetItemsFormServer(pro.item, true, "运营活动领取");
            PlayerData.GetInstance().SetData(pro.trap, "运营活动领取");
            TreasureManager.GetInstance().SetTreasuresFormServer(pro.treasure, "运营活动领取");
            Queue<GetObj> datas = UIHellper.GetDataQueue(pro.item, pro.hero, pro.trap, pro.treasure, pro.reward_res);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(datas);

            // mData.State is set to 3 and the button is redrawn as claimed directly, without going
            // through UpDataAward.
            mData.State = 3;
            BtnText.text = Lang.GetUIString(18931);
            BtnImg.material = Util.LoadResource<Material>("Materials/ImageGray");
            Messenger.Broadcast("UPDATA_PROMOINTION_TIP");
        }
    }
}
