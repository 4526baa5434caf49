/*
 * Shows one promotion task row: a progress count, up to five reward slots and a button whose text
 * and action depend on the task state. Init stores the data and fills the row. In state 2 a click
 * sends the award request and registers a one-shot reply handler. On a successful reply the
 * rewards are applied, the popup is shown, the row is set to state 3 and UPDATA_PROMOINTION_TIP is
 * broadcast.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using NetProto;

public class PromontionDaysRawItem : MonoBehaviour {

    public Text mName;
    public Text mNameNum;
    public Image mBtn;
    public Text mBtnText;
    public Text mProgressNum;
    /// <summary>
    /// UpDataAward reads slots 0 to 4 of mFreams, mItemIcons and mNums, so each array needs at
    /// least five entries.
    /// </summary>
    public AtlasImage[] mFreams;
    public AtlasImage[] mItemIcons;
    public Text[] mNums;

    private PromontionTaskData mData;
	// Use this for initialization
	void Start () {
        EventTriggerManager.SetClickHandler(mBtn.gameObject, OnClickOkBtn);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(PromontionTaskData data,int showid,int progress)
    {
        mData = data;
        mNameNum.gameObject.SetActive(false);
        // Progress is capped at the goal. For example, progress 12 with MaxNum 10 shows "10/10".
        mProgressNum.text = string.Format("{0}/{1}", System.Math.Min(progress,data.MaxNum), data.MaxNum);
        // Only showid 3 sets the name text. For other ids the name is left as it was.
        switch (showid)
        {
            case 3:
                mName.text = string.Format(Lang.GetUIString(218944), data.MaxNum);
                break;
            default:
                break;
        }
        UpDataAward();
    }

    public void UpDataAward()
    {
        if (mData == null)
        {
            return;
        }
        // A slot with an award entry gets its icon, its quality frame, its count and a tip. Slots
        // past Award.Count have their frame object hidden.
        for (int i = 0; i < 5; i++)
        {
            if (i < mData.Award.Count)
            {
                mItemIcons[i].atlas = mData.Award[i].MyAtlas;
                mItemIcons[i].spriteName = mData.Award[i].Icon;
                mFreams[i].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mData.Award[i].Quality);
                mNums[i].text = mData.Award[i].Num.ToString();
                // The tip controller is added once and reused when the row is refreshed.
                if (mFreams[i].GetComponent<GeneralTipController>() == null)
                {
                    mFreams[i].gameObject.AddComponent<GeneralTipController>();
                }
                if (mFreams[i].GetComponent<GeneralTipController>() != null)
                {
                    mFreams[i].GetComponent<GeneralTipController>().SetTips(mData.Award[i].Remark, mData.Award[i].Name);
                }
            }
            else
            {
                mFreams[i].gameObject.SetActive(false);
            }
        }

        // States 1 and 2 keep the button in color. States 3 and 4 gray it, and state 4 also hides
        // the progress text. Any other state leaves the button unchanged.
        switch (mData.State)
        {
            case 1:
                mBtnText.text = Lang.GetUIString(18970);
                mBtn.material = null;
                break;
            case 2:
                mBtnText.text = Lang.GetUIString(18930);
                mBtn.material = null;
                break;
            case 3:
                mBtnText.text = Lang.GetUIString(18931);
                mBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
                break;
            case 4:
                mBtnText.text = Lang.GetUIString(18937);
                mBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
                mProgressNum.gameObject.SetActive(false);
                break;
            default:
                break;
        }

    }

    void OnClickOkBtn(GameObject go, UnityEngine.EventSystems.PointerEventData eventdata)
    {
        // State 1 opens the diamond recharge tab. State 2 claims the award. Other states do
        // nothing.
        if (mData.State == 1)
        {
            UIHellper.GoToBuyDiamond(RechargeTabType.ZS);
        }
        else if (mData.State ==2)
        {
            msg_c2g_act_get_award req = new msg_c2g_act_get_award();
            req.guid = Singleton<PlayerManager>.GetInstance().Guid;
            // The task id packs the activity type into the thousands. For example, ID 5 with
            // ActType 2 sends 2005.
            req.task_id = (uint)(mData.ID + mData.ActType*1000);
            // The handler is added for each request and removed when the reply arrives, so a row
            // only listens while its request is pending.
            NetMsgQueue.AddHandler((ushort)MSG_G2C.MSG_G2C_ACT_GET_AWARD, GetAwardResponse);
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
            NetController.Send((ushort)MSG_C2G.MSG_C2G_ACT_GET_AWARD, req, true);

        }
    }

    private void GetAwardResponse(object sender, System.EventArgs pk)  
    {  
        // The unlock and the handler removal run before the result check, so a failed reply also
        // frees the screen and the listener.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler((ushort)MSG_G2C.MSG_G2C_ACT_GET_AWARD, GetAwardResponse);  
        var _pk = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_act_get_award>();  
        if((int)_pk.result == 0)  
        {  
            // 更新金钱数据
            Singleton<PlayerManager>.GetInstance().SetMoney(_pk.money,FirebaseAnalytics.Param.shop_buy_goods);
            // 更新伙伴列表
            Singleton<ArmyHeroManager>.GetInstance().AddHero(_pk.hero,FirebaseAnalytics.Param.shop_buy_goods);
            // 更新道具列表 
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(_pk.item,true,"运营活动领取"); 
            Singleton<PlayerData>.GetInstance().SetData(_pk.trap, "运营活动领取");
            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(_pk.treasure, "运营活动领取");
            Queue<GetObj> queue = UIHellper.GetDataQueue(_pk.item, _pk.hero,_pk.trap,_pk.treasure, _pk.reward_res);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(queue, null);

            // Only the stored state, button text and material change here. The progress text and
            // the reward slots are left as they are.
            mData.State = 3;
            mBtnText.text = Lang.GetUIString(18931);
            mBtn.material = Util.LoadResource<Material>("Materials/ImageGray");
            
            Messenger.Broadcast("UPDATA_PROMOINTION_TIP");
        }  
    }
}
