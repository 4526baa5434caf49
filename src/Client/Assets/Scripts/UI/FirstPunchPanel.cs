/*
 * Shows a promotion task's rewards and drives one button through three states. OnOpenPanel loads
 * the task data and fills the five reward slots through UpDataAward; with no data it opens the
 * main panel instead. A click in state 1 closes the panel and opens diamond buying. A click in
 * state 2 sends an award request. On success, GetAwardResponse applies the rewards, shows them,
 * sets the state to 3 and grays the button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Common.Base;
using NetProto;
using Common.Tools;
using Common.Utils;
using UnityEngine.EventSystems;

public class FirstPunchPanel : UIPanel
{
    public GameObject mCloseBtn;
    public GameObject mOkBtn;
    public Text mBtnText;

    public AtlasImage[] mFreams;
    public AtlasImage[] mItemIcons;
    public Text[] mNums;
    public Text[] mLevels;
    public StarsItem[] MStarsItems;

    private PromontionTaskData mData;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(mOkBtn, OkBtnClick);
    }

    void OnDisable()
    {
    }

    public void OkBtnClick(GameObject go, PointerEventData eventdata)
    {
        if (mData.State == 1)
        {
            ClosePanel(null, null);
            UIHellper.GoToBuyDiamond(RechargeTabType.ZS);
       
        }
        else if (mData.State == 2)
        {
            msg_c2g_act_get_award send = new msg_c2g_act_get_award();
            send.guid = PlayerManager.GetInstance().Guid;
            // The activity type fills the thousands place of the task id: ID 5 with ActType 2
            // sends 2005.
            send.task_id = (uint)(mData.ID + (int)mData.ActType * 1000);
            // The reply handler is registered just before the send, and GetAwardResponse removes
            // it when the reply arrives.
            NetMsgQueue.AddHandler(22602, GetAwardResponse);
            NetController.Send(12602, send, true);
        }
        else if (mData.State == 3)
        {
            // State 3 is the claimed state that GetAwardResponse sets, so the click does nothing.
            return;
        }

    }

    private void GetAwardResponse(object sender, System.EventArgs pk)
    {
        // The handler removes itself before reading the reply, so it runs once per request
        // whatever the result.
        NetMsgQueue.RemoveHandler(22602, GetAwardResponse);
        NetPackage proxy = (pk as EventArgsNetPackage).package;
        msg_g2c_act_get_award data = proxy.GetProtoData<msg_g2c_act_get_award>();

        // Only a successful result changes anything. On any other result the state stays 2, so the
        // button still sends a request.
        if (data.result == AWARD_RESULT.AWARD_OK)
        {
            PlayerManager.GetInstance().SetMoney(data.money, FirebaseAnalytics.Param.shop_buy_goods, 0);
            ArmyHeroManager.GetInstance().AddHero(data.hero, FirebaseAnalytics.Param.shop_buy_goods);
            ItemManager.GetInstance().SetItemsFormServer(data.item, true, "运营活动领取");
            PlayerData.GetInstance().SetData(data.trap, "运营活动领取");
            TreasureManager.GetInstance().SetTreasuresFormServer(data.treasure, "运营活动领取");
            Queue<GetObj> objs = UIHellper.GetDataQueue(data.item, data.hero, data.trap, data.treasure, data.reward_res);
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(objs, null);
            // Setting the state locally to 3 sends later clicks to the no-op branch without
            // reloading the task data.
            mData.State = 3;
            mBtnText.text = Lang.GetUIString(18931);
            mOkBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
            Messenger.Broadcast("UPDATA_PROMOINTION_TIP");
        }


    }

    protected override void OnOpenPanel()
    {
        mData = PromontionManager.GetInstance().GetFristPunchData();
        if (mData != null)
        {
            UpDataAward();

        }
        else
        {
            MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.UIMain, null, null);
        }
	
    }

    public void UpDataAward()
    {
        if (mData == null)
        {
            return;
        }
        

        // Slots are filled in order up to five. Award entries past the fifth are not shown, and
        // each slot past the award count is hidden.
        for (int j = 0; j < 5; j++)
        {
            if (j < mData.Award.Count)
            {
                 mItemIcons[j].atlas = mData.Award[j].MyAtlas;
                 mItemIcons[j].spriteName = mData.Award[j].Icon;
                 mFreams[j].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mData.Award[j].Quality);
                 mNums[j].text = mData.Award[j].Num.ToString();

                 // Only hero awards show a level and stars, and the star count comes from the
                 // award's Quality.
                 if (mData.Award[j].Type == PromontionAward.AssetType.EAT_HERO)
                 {
                     mLevels[j].text = string.Format("Lv.{0}", mData.Award[j].Level);
                 }
                 else
                 {
                     mLevels[j].text =string.Empty;
                 }

                if (mData.Award[j].Type == PromontionAward.AssetType.EAT_HERO)
                {
                    MStarsItems[j].gameObject.SetActive(true);
                    MStarsItems[j].MStar = mData.Award[j].Quality;
                }
                else
                {
                    MStarsItems[j].gameObject.SetActive(false);
                }






                 // The tip component is added only when missing, so refilling the panel reuses it
                 // instead of stacking copies.
                 if (mFreams[j].GetComponent<GeneralTipController>()==null)
                 {
                     mFreams[j].gameObject.AddComponent<GeneralTipController>();
                 }

                 mFreams[j].gameObject.GetComponent<GeneralTipController>().SetTips(mData.Award[j].Remark, mData.Award[j].Name);
            }
            else
            {
                // An unused slot loses its tip component, so hovering a hidden frame has nothing
                // to show.
                if (mFreams[j].GetComponent<GeneralTipController>()!=null)
                {
                    Destroy(mFreams[j].GetComponent<GeneralTipController>());
                }
                mFreams[j].gameObject.SetActive(false);
            }
        }

        // The button label and material follow the state. States 1 and 2 clear the gray material,
        // and state 3 applies it. Any other state leaves both as they were.
        switch (mData.State)
        {
            case 1:
                mBtnText.text = Lang.GetUIString(10851);
                mOkBtn.GetComponent<Image>().material = null;
                break;
            case 2:
                mBtnText.text = Lang.GetUIString(10844);
                mOkBtn.GetComponent<Image>().material = null;
                break;
            case 3:
                mBtnText.text = Lang.GetUIString(10845);

                mOkBtn.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
                break;
        }
    }





}
