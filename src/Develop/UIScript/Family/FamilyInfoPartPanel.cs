/*
 * Shows one family's details and runs the join, exit, edit, donate, sign-in and reward actions for
 * it. OnOpenPanel reads FamilyCanvas's open-from type. For 1 it asks the server for the player's
 * own family base and renders when the reply arrives; for 3 and 5 it renders the canvas's current
 * family data at once. InitFamilyInfoPartPanel refreshes the header, sub-function grid, sign,
 * contribute and news/declaration sections, and each section branches on type 1 versus the rest to
 * show member controls or the joining view. Every request locks the screen and its response
 * handler unlocks it first; exit, join and load handlers live from Start to OnDestroy, while
 * sign-in and award handlers are added just before sending and removed in their responses.
 */
using Common.Base;
using Common.Tools;
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class FamilyInfoPartPanel : UIPanel
{
    public FmlFlagItem MFmlFlagItem;//Family Garge Icon显示控件

    public Text TextNewMemberPmt;//新职员提示框
    public Text TextNewMemberCountDown;//新职员保护期倒计时

    public Text TextFamilyLevel;//fap等级

    public Text TextFamilyName;//fap名字

    public Slider SliderFamilyExp;//等级经验slider

    public Text TextFamilyFightRecordValue;//fap战绩
    public Text TextProsperityDegreeValue;//fap繁荣dengji，捐兵
    public Text TextMemberNumValue;//fap人数显示
    public Text TextFamilyTypeValue;//fap类别，开放申请关闭
    public Text TextFamilyHonorNumValue;//fap荣誉
    public Text TextFamilyNeedHonorNum;//fap要求系数
    public Button ButtonEditFamily;//编辑fap按钮
    public Button ButtonJoinFamily;//加入fap按钮
    public Button ButtonExitFamily;//退出fap按钮


    public Button ButtonFamilyNews;//查看公告按键 
    public Button ButtonFamilyNotice;//查看fap宣言按键 
    public Text TextFamilyNoticeOrNews;//公告内容，宣言内容

    public Button ButtonNormalDonate;//夺宝币捐兵按键
    public GameObject GoEffNormalDonate;//夺宝币捐兵按键特效---【点我加夺宝币】
    public Text TextNormalCostPmt;//夺宝币捐兵需求彩宝币数量
    public AtlasImage ImageNormalCostIcon;//夺宝币捐兵需求彩宝币图片

    public Button ButtonDiamondDonate;//钻石捐兵按键
    public Text TextDiamondCostPmt;//钻石捐兵需求钻石数量
    public AtlasImage ImageDiamondCostIcon;//钻石捐兵需求钻石图片
    public Text TexMyDonate;//我的捐兵

    public GameObject MSignPart;//fap签到部分
    public Slider SliderFamilyMemberSign;//fap签到奖励进度条
    public Text TextFamilySignPmt;//fap签到选手数量提示
    public Text TextFamilySignNumPerNeed;//fap签到部分选手数量/需求选手数量
    public Button ButtonFamilySign;//fap签到按键
    public GameObject GoSignEffect;//签到特效
    public Button ButtonGetBox;//fap领奖按键
    public AtlasImage ButtonGetBoxImage;//fap领奖按键的图片,前后可点击的
    public GameObject GoGetBoxEffects;//领取特效

    public GameObject MJoinPart;//没有FAP时候的加入FAP部分
    public Button ButtonJoinFamilyDown;//加入FAP按键btn


    public GameObject TextPmt;//必须先离开联盟字眼

    /// <summary>
    /// News entries from the last successful load-base reply; rebuilt on each reply and only turned
    /// into text when the news button is clicked.
    /// </summary>
    public List<FamilyNewsData> tempNewsDatas = new List<FamilyNewsData>(); 
    private FamilyData mFamilyData;//所谓的当前FAP数据，与Core中的FAP数据不一定吻合

    public FamilyEditFamilyPartPanel MFamilyEditFamilyPartPanel;//foot 管理界面
    public FamilyContributePanel MFamilyContributePanel;//捐资 界面

    /// <summary>
    /// Parent transform for the sub-function items, which InitSonFuncsPart destroys and recreates
    /// on every refresh.
    /// </summary>
    public Transform SonFuncGrids;

    /// <summary>
    /// Wires every button click and the three long-lived network handlers; the sign-in and award
    /// handlers are not registered here because they are added per request.
    /// </summary>
    private void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonEditFamily.gameObject, OnButtonEditFamilyClick);
        EventTriggerManager.SetClickHandler(ButtonJoinFamily.gameObject, OnButtonJoinFamilyClick);
        EventTriggerManager.SetClickHandler(ButtonJoinFamilyDown.gameObject, OnButtonJoinFamilyClick);
        EventTriggerManager.SetClickHandler(ButtonExitFamily.gameObject, OnButtonExitFamilyClick);
        EventTriggerManager.SetClickHandler(ButtonFamilyNews.gameObject, OnButtonFamilyNewsClick);
        EventTriggerManager.SetClickHandler(ButtonFamilyNotice.gameObject, OnButtonFamilyDeclareClick);

        EventTriggerManager.SetClickHandler(ButtonNormalDonate.gameObject, OnButtonNormalDonateClick);
        EventTriggerManager.SetClickHandler(ButtonDiamondDonate.gameObject, OnButtonDiamondDonateClick);
        EventTriggerManager.SetClickHandler(ButtonFamilySign.gameObject, OnButtonFamilySignClick);
        EventTriggerManager.SetClickHandler(ButtonGetBox.gameObject, OnButtonGetBoxClick);


        NetMsgQueue.AddHandler((int)MSG.MSG_G2C_COC_EXIT, OnExitRespongse);
        NetMsgQueue.AddHandler((int)MSG.MSG_G2C_COC_LOAD_BASE, SendLoadMyFamilyInfoMsgResponse);

        NetMsgQueue.AddHandler((int)MSG.MSG_G2C_COC_JOIN, OnJoinRespongse);

        // Presets the reward box to the closed-box sprite from the Goods atlas; InitSignPart later
        // switches it to the opened sprite once the award is claimed.
        ButtonGetBoxImage.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
        ButtonGetBoxImage.spriteName = "goods_activitybox01";

    }


    /// <summary>
    /// Mirrors Start so the message queue stops calling into this panel after it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonEditFamily.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonJoinFamily.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonExitFamily.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonFamilyNews.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonFamilyNotice.gameObject, null);

        EventTriggerManager.SetClickHandler(ButtonNormalDonate.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonDiamondDonate.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonFamilySign.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonGetBox.gameObject, null);


        NetMsgQueue.RemoveHandler((int)MSG.MSG_G2C_COC_EXIT, OnExitRespongse);
        NetMsgQueue.RemoveHandler((int)MSG.MSG_G2C_COC_LOAD_BASE, SendLoadMyFamilyInfoMsgResponse);

        NetMsgQueue.RemoveHandler((int)MSG.MSG_G2C_COC_JOIN, OnJoinRespongse);
}

    /// <summary>
    /// Open-from type 1 views the player's own family and refreshes it from the server first; if
    /// the canvas gives null data, no request is sent and nothing is rendered. Types 3 and 5 render
    /// the canvas data directly; any other type leaves the panel as it was.
    /// </summary>
    protected override void OnOpenPanel()
    {
        if (FamilyCanvas.GetOpenFromType() == 1)
        {
            mFamilyData = FamilyCanvas.GetCurShowFamilyData();
            if (mFamilyData != null)
            {
                SendLoadMyFamilyInfoMsg();
            }
        }
        if (FamilyCanvas.GetOpenFromType() == 3)
        {
            mFamilyData = FamilyCanvas.GetCurShowFamilyData();
            InitFamilyInfoPartPanel(mFamilyData);
        }
        if (FamilyCanvas.GetOpenFromType() == 5)
        {
            mFamilyData = FamilyCanvas.GetCurShowFamilyData();
            InitFamilyInfoPartPanel(mFamilyData);
        }
        // Delays the guide check by the last frame's duration, so it runs after this opening pass
        // rather than inside it.
        Invoke("OnTaskGuide", Time.deltaTime);
    }

    /// <summary>
    /// Tells the task-guide system which button to point at for the current guide step; guide types
    /// other than sign and donate do nothing here.
    /// </summary>
    private void OnTaskGuide()
    {
        TaskGuideType type = TaskGuideHandler.GetInstance().CurGuidetype;
        switch (type)
        {
            case TaskGuideType.Family_Sign:
                Messenger.Broadcast<TaskGuideType, Transform>(EventName.CHECK_NEXT_TASK_GUIDE_STEP, type, ButtonFamilySign.transform);
                break;
            case TaskGuideType.Family_Donate:
                Messenger.Broadcast<TaskGuideType, Transform>(EventName.CHECK_NEXT_TASK_GUIDE_STEP, type, ButtonNormalDonate.transform);
                break;
        }

    }

    protected override void OnClosePanel()
    {

    }

    #region 共用

    /// <summary>
    /// 发消息获取自己的FAP信息
    /// </summary>
    private void SendLoadMyFamilyInfoMsg()
    {
        // The request carries only the player's guid, so the reply always describes the player's
        // own family, not necessarily the one in mFamilyData.
        var msg = new msg_c2g_coc_load_base();
        msg.guid = PlayerManager.GetInstance().Guid;
        NetController.Send((int)MSG.MSG_C2G_COC_LOAD_BASE, msg);
        // The screen stays locked until SendLoadMyFamilyInfoMsgResponse unlocks it.
        LockCanvasManager.GetInstance().LockScreen();
    }

    private void SendLoadMyFamilyInfoMsgResponse(object sender, EventArgs pk)
    {
        // Unlocks before checking the result, so a failed reply still frees the screen but leaves
        // the panel unchanged.
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_coc_load_base netPk = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_load_base>();
        if (netPk.result == (int)RESULT.RESULT_OK)
        {
            // The manager is updated before rendering because the render reads manager fields such
            // as join_coc_tm, donate_nl, is_sign and is_sign_award.
            FamilyManager.GetInstance().LoadFamilyBaseFromServer(netPk);
            // Renders the data object captured in OnOpenPanel, not a fresh copy taken from the
            // reply.
            InitFamilyInfoPartPanel(mFamilyData);

            // News is rebuilt after rendering; the text only appears when the news button is
            // clicked.
            tempNewsDatas.Clear();
            for (int i = 0; i < netPk.news_info.Count; i++)
            {
                FamilyNewsData data = new FamilyNewsData();
                data.Init(netPk.news_info[i]);
                tempNewsDatas.Add(data);
            }
        }
    }
    #endregion

    #region  上面的

    /// <summary>
    /// 刷新上方信息
    /// </summary>
    private void InitUpInfoPart()
    {
        // Every field below reads mFamilyData, so InitFamilyInfoPartPanel must have set it before
        // this runs or before it is used as a callback.
        MFmlFlagItem.Init(mFamilyData.photo_id);

        TextFamilyLevel.text = "Lv." + mFamilyData.lv;

        TextFamilyName.text = mFamilyData.name;

        // The experience bar measures progress toward the next level's family_exp row; at the
        // maximum level it uses the current level's row instead, because no next row is read.
        int unuisLimit = 0;
        if (mFamilyData.lv != FamilyManager.GetInstance().GetMaxFamilyLevelLimit())
        {
            unuisLimit = TableDataManager.GetInstance().familyTable.GetInt((int)mFamilyData.lv + 1, "family_exp");
        }
        else
        {
            unuisLimit = TableDataManager.GetInstance().familyTable.GetInt((int)mFamilyData.lv, "family_exp");
        }
        // Multiplying by 1.0f forces float division: at lv 3 with Coc_exp 150 and a lv 4
        // family_exp of 600, the slider gets 150 * 1.0f / 600 = 0.25.
        SliderFamilyExp.value = mFamilyData.GetFmlSource(FmlSourceType.Coc_exp) * (1.0f) / unuisLimit;

        TextProsperityDegreeValue.text = mFamilyData.GetFmlSource(FmlSourceType.Prosperity).ToString();

        // Member capacity comes from the current level's family_people row, so 12 members against
        // a cap of 30 shows "12/30".
        int limitCount = TableDataManager.GetInstance().familyTable.GetInt((int)mFamilyData.lv, "family_people");
        int memberCount = (int)mFamilyData.mem_n;
        TextMemberNumValue.text = string.Format("{0}/{1}", memberCount, limitCount);

        TextFamilyFightRecordValue.text = mFamilyData.battle_win.ToString();
        TextProsperityDegreeValue.text = mFamilyData.GetFmlSource(FmlSourceType.Prosperity).ToString();

        // Join-type values outside the three cases leave the previous text in place.
        switch ((FamilyJoinType)mFamilyData.join_type)
        {
            case FamilyJoinType.AllOk:
                TextFamilyTypeValue.text = Lang.GetUIString(18101);
                break;
            case FamilyJoinType.NeedAgree:
                TextFamilyTypeValue.text = Lang.GetUIString(18102);
                break;
            case FamilyJoinType.Close:
                TextFamilyTypeValue.text = Lang.GetUIString(18103);
                break;
        }

        TextFamilyHonorNumValue.text = mFamilyData.sum_cup.ToString();
        TextFamilyNeedHonorNum.text = mFamilyData.join_cup.ToString();


        TextFamilyNoticeOrNews.text = mFamilyData.declaration;

        // Type 1 is the player's own family: the join button is hidden, and the edit and exit
        // buttons are shown.
        if (FamilyCanvas.GetOpenFromType() == 1)
        {
            ButtonJoinFamily.gameObject.SetActive(false);
            ButtonEditFamily.gameObject.SetActive(true);
            SetButtonGray(ButtonEditFamily, true);

            ButtonExitFamily.gameObject.SetActive(true);

            // The edit button keeps its normal look only when the player's post has manage_infor
            // equal to 1 and is grayed otherwise; OnButtonEditFamilyClick checks the same rule
            // again before opening anything.
            int myPostID = FamilyManager.GetInstance().GetMyPostInFamily();
            if (TableDataManager.GetInstance().family_peopleTable.GetInt(myPostID, "manage_infor") == 1)
            {
                SetButtonGray(ButtonEditFamily, true);
            }
            else
            {
                SetButtonGray(ButtonEditFamily, false);
            }

            //倒计时
            uint newMemberJoinTime = FamilyManager.GetInstance().join_coc_tm;
            // The new-member protection length in seconds comes from shared config; server time is
            // in milliseconds, so dividing by 1000 gives seconds since joining.
            uint limitTime = uint.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100147, "value"));
            ulong currTime = ServerTimer.GetInstance().GetServerTime() / 1000 - newMemberJoinTime;
            // Example: a limit of 86400 with a join 3600 s ago gives countTime 82800, and the
            // countdown starts at 82800000 ms; a countTime of exactly 0 still takes the countdown
            // branch.
            long countTime = limitTime - (long)currTime;
            if (countTime >= 0)
            {
                TextNewMemberCountDown.GetComponent<CountDown>().enabled = true;
                TextNewMemberCountDown.GetComponent<CountDown>().StartCountDown((uint)countTime * 1000, OnNewMemberCountDownOver);
                TextNewMemberPmt.text = Lang.GetUIString(17941);
            }
            else
            {
                TextNewMemberCountDown.GetComponent<CountDown>().enabled = false;
                TextNewMemberCountDown.text = string.Empty;
                TextNewMemberPmt.text = string.Empty;
            }
        }
        else
        {
            //倒计时
            TextNewMemberCountDown.GetComponent<CountDown>().enabled = false;
            // Other families show no protection countdown, so its text and prompt are blanked.
            TextNewMemberCountDown.text = string.Empty;
            TextNewMemberPmt.text = string.Empty;

            // Exit, edit and join buttons are all hidden here; the gray states set below only
            // decide how they look if another part of the code shows them.
            ButtonExitFamily.gameObject.SetActive(false);
            ButtonEditFamily.gameObject.SetActive(false);

            ButtonJoinFamily.gameObject.SetActive(false);
            SetButtonGray(ButtonEditFamily, false);
            // SetButtonGray(false) applies the gray material, so the join button is grayed when
            // the player already belongs to a family and normal otherwise.
            if (FamilyManager.GetInstance().GetFamilyData().ifInFamily == true)
            {
                SetButtonGray(ButtonJoinFamily, false);
            }
            else
            {
                SetButtonGray(ButtonJoinFamily, true);
            }
        }

    }

    /// <summary>
    /// Called by CountDown when the protection period ends, and clears both texts.
    /// </summary>
    private void OnNewMemberCountDownOver()
    {
        TextNewMemberCountDown.text = string.Empty;
        TextNewMemberPmt.text = string.Empty;
    }

    #region 刷新捐兵部分

    /// <summary>
    /// Stores the data first because every section reads mFamilyData; the news/declaration section
    /// runs last, so it sets the shared notice text and the selected tab.
    /// </summary>
    private void InitFamilyInfoPartPanel(FamilyData pFamilyData)
    {
        mFamilyData = pFamilyData;
        InitUpInfoPart();

        InitSonFuncsPart();

        InitSignPart();
        InitContributePart();
        InitNewsOrDeclarePart();
    }

    #endregion


    /// <summary>
    /// 初始化公告宣言部分
    /// </summary>
    private void InitNewsOrDeclarePart()
    {
        // Makes the declaration the default tab: its text is shown and the notice button is marked
        // selected through UIButtonSignal.
        TextFamilyNoticeOrNews.text = mFamilyData.declaration;
        ButtonFamilyNotice.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    /// <summary>
    /// 初始化子系统部分
    /// </summary>
    private void InitSonFuncsPart()
    {
        // Removes the items of the previous refresh; Destroy takes effect at the end of the frame,
        // so the old items still exist while the new ones are created.
        FmlSonFuncItem[] objs = SonFuncGrids.GetComponentsInChildren<FmlSonFuncItem>();
        foreach (var obj in objs)
        {
            GameObject.Destroy(obj.gameObject);
        }

        // Creates one item per value of FmlSonFucnEmum, in enum order, passing each value as an
        // object.
        FmlSonFuncItem buildItem = Util.LoadResource<FmlSonFuncItem>("Prefab/Control/FmlSonFuncItem");
        Type type = typeof(FmlSonFucnEmum);
        Array arrays = Enum.GetValues(type);
        for (int i = 0; i < arrays.LongLength; i++)
        {
            var one = GameObject.Instantiate<FmlSonFuncItem>(buildItem);
            one.transform.SetParent(SonFuncGrids);
            // Resets scale and position after SetParent, which by default keeps the prefab's world
            // transform.
            one.transform.localScale = Vector3.one;
            one.transform.localPosition = Vector3.zero;
            one.InitSonFuncsData(arrays.GetValue(i));
        }
    }

    /// <summary>
    /// 初始化捐献部分
    /// </summary>
    private void InitContributePart()
    {
        TableInfo commontable = TableDataManager.GetInstance().commonTable;
        TableInfo resourceTable = TableDataManager.GetInstance().resource;
        // The main-city building id selects the donate_resource row in the common table, and that
        // row picks the icon in the resource table.
        int mainID = PlayerData.GetInstance().GetBaseBuildingDataID();  //主城

        if (FamilyCanvas.GetOpenFromType() == 1)
        {
            SetButtonGray(ButtonDiamondDonate, true);
            SetButtonGray(ButtonNormalDonate, true);

            // The shared-config limits are shown as "donated/limit" next to the manager's
            // counters, for example donate_nl 3 with a limit of 10 shows "3/10".
            int donateCostMoney_zs = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100159, "value"));
            int donateCostMoney_cb = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100158, "value"));
            TextNormalCostPmt.text = FamilyManager.GetInstance().donate_nl + "/" + donateCostMoney_cb;
            TextProsperityDegreeValue.text = mFamilyData.GetFmlSource(FmlSourceType.Prosperity).ToString();
            int pic = commontable.GetInt(mainID, "donate_resource");
            ImageNormalCostIcon.spriteName = resourceTable.GetString(pic, "icon");

            TextDiamondCostPmt.text = FamilyManager.GetInstance().donate_sp + "/" + donateCostMoney_zs;
            ImageDiamondCostIcon.spriteName = resourceTable.GetString(0, "icon");

            TexMyDonate.text = PlayerManager.GetInstance().GetMoney(SourceType.Coc_Donate).ToString();
            // The "add more" effect on the normal donate button shows only while donate_nl is
            // above zero.
            if (FamilyManager.GetInstance().donate_nl > 0)
            {
                GoEffNormalDonate.gameObject.SetActive(true);
            }
            else
            {
                GoEffNormalDonate.gameObject.SetActive(false);
            }
        }
        else
        {
            // Viewing another family grays both donate buttons and shows "---" placeholders; the
            // click handlers also do nothing outside type 1.
            GoEffNormalDonate.gameObject.SetActive(false);
            SetButtonGray(ButtonDiamondDonate, false);
            SetButtonGray(ButtonNormalDonate, false);
            TextNormalCostPmt.text = "---";
            TextDiamondCostPmt.text = "---";
            TexMyDonate.text = "---";
        }
    }

    /// <summary>
    /// Type 1 shows the sign-in section; other types swap it for the join section.
    /// </summary>
    private void InitSignPart()
    {
        if (FamilyCanvas.GetOpenFromType() == 1)
        {
            MSignPart.gameObject.SetActive(true);
            MJoinPart.gameObject.SetActive(false);

            // family_sign is the number of signers the current level needs; 6 signers out of 20
            // puts the slider at 0.3.
            int memberCount = TableDataManager.GetInstance().familyTable.GetInt((int)mFamilyData.lv, "family_sign");
            SliderFamilyMemberSign.value = mFamilyData.sign_mem * 1.0f / memberCount;

            TextFamilySignPmt.text = string.Format(Lang.GetUIString(17920), memberCount);
            TextFamilySignNumPerNeed.text = mFamilyData.sign_mem + "/" + memberCount;

            // In the member view the box button keeps its normal material; its sprite and effect
            // show the reward state instead.
            SetButtonGray(ButtonGetBox, true);
            // Once the player has signed, the sign button is grayed and its effect hidden; before
            // that it keeps its normal look and the effect invites a click.
            if (FamilyManager.GetInstance().is_sign == true)
            {
                SetButtonGray(ButtonFamilySign, false);
                GoSignEffect.gameObject.SetActive(false);
            }
            else
            {
                SetButtonGray(ButtonFamilySign, true);
                GoSignEffect.gameObject.SetActive(true);
            }

            // The box has three states: claimed shows the opened sprite, enough signers shows the
            // closed box with its effect, and fewer signers shows the closed box without it.
            // IfCanGetAward checks only is_sign_award, so the signer count is enforced by the
            // server's reply.
            if (FamilyManager.GetInstance().is_sign_award == true)
            {
                ButtonGetBox.GetComponent<AtlasImage>().spriteName = "goods_activitybox02";
                GoGetBoxEffects.gameObject.SetActive(false);
            }
            else if (mFamilyData.sign_mem >= memberCount)
            {
                ButtonGetBox.GetComponent<AtlasImage>().spriteName = "goods_activitybox01";
                GoGetBoxEffects.gameObject.SetActive(true);
            }
            else
            {
                ButtonGetBox.GetComponent<AtlasImage>().spriteName = "goods_activitybox01";
                GoGetBoxEffects.gameObject.SetActive(false);
            }
        }
        else
        {
            // Clears the box's material before SetButtonGray below applies the gray one.
            ButtonGetBox.GetComponent<AtlasImage>().material = null;

            MSignPart.gameObject.SetActive(false);
            MJoinPart.gameObject.SetActive(true);
            SetButtonGray(ButtonFamilySign, false);
            SetButtonGray(ButtonGetBox, false);
            GoGetBoxEffects.gameObject.SetActive(false);
            GoSignEffect.gameObject.SetActive(false);
            // When the player already belongs to a family, the prompt text is hidden and the lower
            // join button is grayed; otherwise the prompt is shown and the button keeps its normal
            // look.
            if (FamilyManager.GetInstance().GetFamilyData().ifInFamily == true)
            {
                TextPmt.gameObject.SetActive(false);
                SetButtonGray(ButtonJoinFamilyDown, false);
            }
            else
            {
                TextPmt.gameObject.SetActive(true);
                SetButtonGray(ButtonJoinFamilyDown, true);
            }

        }
    }

    /// <summary>
    /// Only changes looks: true clears the Image material for the normal look, false loads the
    /// Materials/ImageGray material. A null button is ignored, and clicks still reach the handlers,
    /// which do their own checks.
    /// </summary>
    private void SetButtonGray(Button pButton, bool ifWhite)
    {
        if (pButton != null)
        {
            if (ifWhite)
            {
                pButton.GetComponent<Image>().material = null;
            }
            else
            {
                pButton.GetComponent<Image>().material = Util.LoadResource<Material>("Materials/ImageGray");
            }
        }
    }


    /// <summary>
    /// 点击编辑FAP按键
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnButtonEditFamilyClick(GameObject go, PointerEventData eventData)
    {
        // Opens editing only when the player is in a family, that family's coc_id matches the one
        // shown, and the player's post has manage_infor 1.
        if ((FamilyManager.GetInstance().GetFamilyData().ifInFamily == true) && (FamilyManager.GetInstance().GetFamilyData().coc_id == mFamilyData.coc_id) && (TableDataManager.GetInstance().family_peopleTable.GetInt(FamilyManager.GetInstance().GetMyPostInFamily(), "manage_infor") == 1))
        {
            // InitUpInfoPart is passed as the edit panel's callback, so the header can be redrawn
            // from mFamilyData after an edit.
            MFamilyEditFamilyPartPanel.OpenPanel(null);
            MFamilyEditFamilyPartPanel.InitCreateFamilyPanel(InitUpInfoPart);
        }
    }

    /// <summary>
    /// 点击退出按键
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnButtonExitFamilyClick(GameObject go, PointerEventData eventData)
    {
        // Exit is offered only for the family the player belongs to, after a confirm box.
        if ((FamilyManager.GetInstance().GetFamilyData().ifInFamily == true) && (FamilyManager.GetInstance().GetFamilyData().coc_id == mFamilyData.coc_id))
        {
            MessageBoxManager.GetInstance().ShowMessageBox(Lang.GetUIString(217804), OnSureExitFamily, Lang.GetUIString(217810), Lang.GetUIString(217811), true);
        }
    }

    /// <summary>
    /// The message box passes true when the player confirms; any other answer sends nothing.
    /// </summary>
    private void OnSureExitFamily(bool arg1)
    {
        if (arg1)
        {
            SendExitMsgToServer();
        }
    }


    /// <summary>
    /// 发消息给服务器退出FAP
    /// </summary>
    private void SendExitMsgToServer()
    {
        var msg = new msg_c2g_coc_exit();
        msg.guid = PlayerManager.GetInstance().Guid;
        NetController.Send((int)MSG.MSG_C2G_COC_EXIT, msg);
        LockCanvasManager.GetInstance().LockScreen();
    }

    /// <summary>
    /// On success the family chat is cleared and the manager updated, then this panel closes and
    /// the canvas switches to show type 0 before the base panel is told to refresh.
    /// </summary>
    private void OnExitRespongse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_coc_exit netPk = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_exit>();
        if (netPk.result == (int)RESULT.RESULT_OK)
        {
            WorldChatsManager.GetInstance().ClearFamilyChatData();
            FamilyManager.GetInstance().OnExitFamilyResponse(netPk);
            ClosePanel(null, null);
            FamilyCanvas.SetShowFamily(0, mFamilyData);
            Messenger.Broadcast(EventName.UpdateFmlBasePanel);
        }
    }

    /// <summary>
    /// 点击加入FAP按键
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnButtonJoinFamilyClick(GameObject go, PointerEventData eventData)
    {
        // Sends with no client-side check; both join buttons lead here, and only the server's
        // result decides whether the join happens.
        var msg = new msg_c2g_coc_join();
        msg.guid = PlayerManager.GetInstance().Guid;
        msg.coc_id = mFamilyData.coc_id;
        NetController.Send((int)MSG.MSG_C2G_COC_JOIN, msg);
        LockCanvasManager.GetInstance().LockScreen();
    }

    /// <summary>
    /// A failed result only unlocks the screen; success updates the manager and switches the canvas
    /// the same way an exit does.
    /// </summary>
    private void OnJoinRespongse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        msg_g2c_coc_join netPk = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_join>();
        if (netPk.result == (int)RESULT.RESULT_OK)
        {
            FamilyManager.GetInstance().OnJoinFamilyResponse(netPk);
            FamilyCanvas.SetShowFamily(0, mFamilyData);
            Messenger.Broadcast(EventName.UpdateFmlBasePanel);
        }
    }

    /// <summary>
    /// 点击公告按键
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnButtonFamilyNewsClick(GameObject go, PointerEventData eventData)
    {
        // News is loaded only in the type 1 path, so other types show an alert and put the
        // selection back on the notice tab.
        if (FamilyCanvas.GetOpenFromType() == 1)
        {
            TextFamilyNoticeOrNews.text = GetNewsStr();
        }
        else
        {
            AlertMessage.GetInstance().ShowAlert(Lang.GetUIString(17940), MessageAlertType.CENTRE);
            ButtonFamilyNotice.GetComponent<UIButtonSignal>().OnSelectThisOne();
        }
    }

    private string GetNewsStr()
    {
        // Sorts a copy of the news by record_tm and joins every entry with a trailing newline; an
        // empty list gives an empty string.
        List<FamilyNewsData> sorted = Util.AutoSort<FamilyNewsData>(tempNewsDatas, new MemberInfoStringBool("record_tm", true));

        // The caller overwrites this text with the returned string straight away.
        TextFamilyNoticeOrNews.text = string.Empty;
        string str = string.Empty;
        for (int i = 0; i < sorted.Count; i++)
        {
            str = str + sorted[i].GetNews() + "\n";
        }
        return str;
    }

    /// <summary>
    /// 点击宣言按键
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnButtonFamilyDeclareClick(GameObject go, PointerEventData eventData)
    {
        // Shows the declaration again and marks the notice button as selected.
        TextFamilyNoticeOrNews.text = mFamilyData.declaration;
        ButtonFamilyNotice.GetComponent<UIButtonSignal>().OnSelectThisOne();
    }

    /// <summary>
    /// 点击夺宝币捐兵按键
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnButtonNormalDonateClick(GameObject go, PointerEventData eventData)
    {
        // Mode 0 opens the contribute panel for normal donation and mode 1 opens it for diamonds;
        // OnContributeOver redraws afterwards.
        if (FamilyCanvas.GetOpenFromType() == 1)
        {
            MFamilyContributePanel.gameObject.SetActive(true);
            MFamilyContributePanel.InitFamilyContributePanel(0, OnContributeOver);
        }
    }

    /// <summary>
    /// 点击钻石捐兵按键
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnButtonDiamondDonateClick(GameObject go, PointerEventData eventData)
    {
        if (FamilyCanvas.GetOpenFromType() == 1)
        {
            MFamilyContributePanel.gameObject.SetActive(true);
            MFamilyContributePanel.InitFamilyContributePanel(1, OnContributeOver);
        }
    }

    /// <summary>
    /// Redraws only the header and the donation counters, since a donation changes prosperity and
    /// the player's donate amounts.
    /// </summary>
    private void OnContributeOver()
    {
        InitUpInfoPart();
        InitContributePart();
    }


    #endregion

    #region 签到部分

    /// <summary>
    /// Signing is allowed only while the manager's is_sign flag is false.
    /// </summary>
    private bool IfCanSign()
    {
        bool isSign = FamilyManager.GetInstance().is_sign;
        if (isSign)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 点击签到部分
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    private void OnButtonFamilySignClick(GameObject go, PointerEventData eventData)
    {
        // The response handler is added just before sending and removed when the reply arrives, so
        // it handles one reply per request.
        if (FamilyCanvas.GetOpenFromType() == 1)
        {
            if (IfCanSign())
            {
                NetMsgQueue.AddHandler((int)MSG.MSG_G2C_COC_SIGN_IN, this.OnFamilySignResponse);
                var msg = new msg_c2g_coc_sign_in();
                msg.guid = PlayerManager.GetInstance().Guid;
                NetController.Send((int)MSG.MSG_C2G_COC_SIGN_IN, msg);
                LockCanvasManager.GetInstance().LockScreen();
            }
        }
    }

    private void OnFamilySignResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        // The handler is removed before the result is read, so a failed reply detaches it too.
        NetMsgQueue.RemoveHandler((int)MSG.MSG_G2C_COC_SIGN_IN, this.OnFamilySignResponse);
        msg_g2c_coc_sign_in netPk = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_sign_in>();
        if (netPk.result == (int)RESULT.RESULT_OK)
        {
            PlayerManager.GetInstance().SetMoney(netPk.money, FirebaseAnalytics.Param.familysign, 0);
            // The local flag and signer count change before UpdateBaseInfo applies the server's
            // base info; InitSignPart and InitUpInfoPart then redraw from mFamilyData.
            FamilyManager.GetInstance().is_sign = true;
            FamilyManager.GetInstance().GetFamilyData().sign_mem++;
            FamilyManager.GetInstance().UpdateBaseInfo(netPk.base_info);
            InitSignPart();
            InitUpInfoPart();
            Queue<GetObj> queueThrone = UIHellper.GetDataQueue(netPk.add_money);
            // Shows the money gained from signing in the shared reward display.
            GeneralGetObjsCanvas.GetInstance().StartShow(queueThrone, null);
        }
    }

   

    /// <summary>
    /// Works like sign-in: the handler is added per request, and only is_sign_award is checked
    /// before sending.
    /// </summary>
    private void OnButtonGetBoxClick(GameObject go, PointerEventData eventData)
    {
        if (FamilyCanvas.GetOpenFromType() == 1)
        {
            if (IfCanGetAward())
            {
                NetMsgQueue.AddHandler((int)MSG.MSG_G2C_COC_SIGN_AWARD, this.OnGetBoxResponse);
                var msg = new msg_c2g_coc_sign_award();
                msg.guid = PlayerManager.GetInstance().Guid;
                NetController.Send((int)MSG.MSG_C2G_COC_SIGN_AWARD, msg);
                LockCanvasManager.GetInstance().LockScreen();
            }
        }
    }

    /// <summary>
    /// The award can be requested only while the manager's is_sign_award flag is false.
    /// </summary>
    private bool IfCanGetAward()
    {
        bool isAward = FamilyManager.GetInstance().is_sign_award;
        if (isAward == true)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    private void OnGetBoxResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        // Removed before reading the result, so the next click can add the handler once again.
        NetMsgQueue.RemoveHandler((int)MSG.MSG_G2C_COC_SIGN_AWARD, this.OnGetBoxResponse);
        msg_g2c_coc_sign_award netPk = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_coc_sign_award>();
        if (netPk.result == (int)RESULT.RESULT_OK)
        {
            PlayerManager.GetInstance().SetMoney(netPk.money, string.Empty, 0);
            FamilyManager.GetInstance().is_sign_award = true;
            Queue<GetObj> queueThrone = UIHellper.GetDataQueue(netPk.add_item, netPk.add_money);
            // InitSignPart is handed to the reward display as its callback, so the box switches to
            // the opened sprite through that call rather than right here.
            GeneralGetObjsCanvas.GetInstance().StartShow(queueThrone, InitSignPart);
            // Rewards may include donate currency, so the player's donate total is refreshed here.
            TexMyDonate.text = PlayerManager.GetInstance().GetMoney(SourceType.Coc_Donate).ToString();
        }
    }

    #endregion
}
