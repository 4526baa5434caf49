/*
 * Drives the family screen: a column of tab buttons whose visibility depends on a mode value kept
 * in FamilyManager.OpenFromType, plus an array of child panels of which OpenSonPanel keeps one
 * open. Opening the panel, the "UpdateFmlBasePanel" message and a kick push all go through
 * InitOnOpenOrUpdate, which picks a GoStatus layout from the mode; each layout writes its mode
 * back and opens a default child panel. Two static selectors record which half of the science and
 * donate views a tab chose, and they are set before the child panel opens. Feature clicks arriving
 * through "FmlSonFuncClick" are gated by family level, and the battle entry makes a locked
 * request/response round trip.
 */
using Common.Base;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FamilyCanvas : UIPanel
{
    /// <summary>
    /// Title text, set from UI string 17801 in most modes and 18301 in mode 4 and in the donate
    /// layout.
    /// </summary>
    public Text TextTitlePromt;
    public Button ButtonHelp;
    public Button ButtonClose;
    public Button BtnFamilyInfo;
    public Button BtnFamilyMemberList;
    /// <summary>
    /// Badge background; SetMemNum shows it only when the pending requester count is above zero.
    /// </summary>
    public Image ImageReqNumBg;
    public Text TextReqNum;
    public Button BtnScienceProduction;
    public Button BtnScienceResearch;
    public Button BtnJoinFamily;
    public Button BtnFamilyResearch;
    public Button BtnCreateFamily;
    public Button BtnBuildingDonate;
    public Button BtnTreasureDonate;

    /// <summary>
    /// Child panels indexed by the integer value of RightPanelType, so their order must follow the
    /// enum's order. If an enum value is not below the array length, OpenSonPanel opens nothing and
    /// still closes every active panel.
    /// </summary>
    public UIPanel[] sonUiPanels;

    /// <summary>
    /// Both selectors are static, so they outlive this panel instance and are read back through the
    /// static getters below; tab handlers set them before calling OpenSonPanel so the value is in
    /// place when the child panel opens.
    /// </summary>
    static int nowShowStudyOrResearch = 0;      //科技研发引用 0为科技研发 1为科技生产
    /// <summary>
    /// Reset to 0 by the Donate feature before it opens the donate layout.
    /// </summary>
    static int nowShowTreasureOrBuildDonate = 0;//家族捐赠 0为建材捐赠 1为宝箱捐赠

    /// <summary>
    /// Opened directly by the Shop feature, outside sonUiPanels, so opening it does not close the
    /// active child panel.
    /// </summary>
    public FamilyShopPanel MFamilyShopPanel;

    /// <summary>
    /// Every click handler and Messenger listener added here has a matching removal with the same
    /// delegate in OnDestroy; a new registration needs its removal added there too.
    /// </summary>
    void Awake()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, CloseFamilyPanel);
        EventTriggerManager.SetClickHandler(BtnFamilyInfo.gameObject, OnFamilyInfoOpen);
        EventTriggerManager.SetClickHandler(BtnFamilyMemberList.gameObject, OnFamilyMemberListOpen);
        EventTriggerManager.SetClickHandler(BtnScienceProduction.gameObject, OnScienceProductionOpen);
        EventTriggerManager.SetClickHandler(BtnScienceResearch.gameObject, OnScienceResearchOpen);
        EventTriggerManager.SetClickHandler(BtnJoinFamily.gameObject, OnJoinFamilyOpen);
        EventTriggerManager.SetClickHandler(BtnFamilyResearch.gameObject, OnFamilyResearchOpen);
        EventTriggerManager.SetClickHandler(BtnCreateFamily.gameObject, OnCreateFamilyOpen);
        EventTriggerManager.SetClickHandler(BtnBuildingDonate.gameObject, OnBuildingDonateOpen);
        EventTriggerManager.SetClickHandler(BtnTreasureDonate.gameObject, OnTreasureDonateOpen);

        // Rebuilds the layout from the current mode, the same path an open takes.
        Messenger.AddListener("UpdateFmlBasePanel", InitOnOpenOrUpdate);

        Messenger.AddListener<RightPanelType>("FmlOpenSonPanel", OnFmlOpenSonPanel);

        Messenger.AddListener<FmlSonFucnEmum>("FmlSonFuncClick", OnSonItemClick);

        // A kick resets the mode to 0 and lets membership choose the layout again.
        Messenger.AddListener("Coc_kicked_push", OnKicked);

        // A requester sync only refreshes the pending-request badge.
        Messenger.AddListener("Coc_reqer_sync_push", SetMemNum);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnFamilyInfo.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnFamilyMemberList.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnScienceProduction.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnScienceResearch.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnJoinFamily.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnFamilyResearch.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnCreateFamily.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnBuildingDonate.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnTreasureDonate.gameObject, null);

        Messenger.RemoveListener("UpdateFmlBasePanel", InitOnOpenOrUpdate);

        Messenger.RemoveListener<RightPanelType>("FmlOpenSonPanel", OnFmlOpenSonPanel);

        Messenger.RemoveListener<FmlSonFucnEmum>("FmlSonFuncClick", OnSonItemClick);

        Messenger.RemoveListener("Coc_kicked_push", OnKicked);

        Messenger.RemoveListener("Coc_reqer_sync_push", SetMemNum);
    }


    /// <summary>
    /// The layout is built first, and it may rewrite OpenFromType (GoStatus writes 1, 2, 3 or 5),
    /// so the open broadcast and badge refresh run after the mode is settled.
    /// </summary>
    protected override void OnOpenPanel()
    {
        InitOnOpenOrUpdate();
        Messenger.Broadcast("NOTIFY_OPEN_Family_Canvas");
        SetMemNum();
    }

    /// <summary>
    /// The screen is locked and the handler for reply 22380 is registered before request 12380 is
    /// sent, so the reply cannot arrive with nothing listening; the handler removes itself.
    /// </summary>
    private void SendComBatPveLoad()
    {
        NetProto.msg_c2g_coc_combat_pve_load msg = new NetProto.msg_c2g_coc_combat_pve_load();
        msg.guid = PlayerManager.GetInstance().Guid;
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetMsgQueue.AddHandler(22380, OnComBatPveLoadResponse);
        NetController.Send(12380, msg, true);
    }
    private void OnComBatPveLoadResponse(object Sender, EventArgs Pack)
    {
        // Unlocking and unregistering come first, so a non-zero result still releases the screen;
        // in that case nothing else changes and the panel stays as it was.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22380, OnComBatPveLoadResponse);
        NetProto.msg_g2c_coc_combat_pve_load rApplyBackInfo = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_coc_combat_pve_load>();
        if (rApplyBackInfo.result == 0)
        {
            // The reply is copied into FamilyPveManager before choosing a destination, so
            // whichever scene or panel opens next reads fresh values.
            Singleton<FamilyPveManager>.GetInstance().NowGroupID = rApplyBackInfo.now_group_id;
            Singleton<FamilyPveManager>.GetInstance().NowScore = (int)rApplyBackInfo.now_score;
            Singleton<FamilyPveManager>.GetInstance().GetRewardID = rApplyBackInfo.reward_id;
            Singleton<FamilyPveManager>.GetInstance().EndTime = rApplyBackInfo.group_end_tm;
            Singleton<FamilyPveManager>.GetInstance().BattleNum = rApplyBackInfo.coc_battle_num;
            Singleton<FamilyPveManager>.GetInstance().MyBattleNum = rApplyBackInfo.my_battle_num;
            Singleton<FamilyPveManager>.GetInstance().battle_Flag = rApplyBackInfo.battle_flag;


            Singleton<FamilyPveManager>.GetInstance().RefresPoint(rApplyBackInfo.gk_list);


            // A positive group id loads the family map in PVE fight mode; zero or less closes this
            // panel and opens the fight panel instead, e.g. now_group_id 0 goes to FamilyPveFight.
            if (rApplyBackInfo.now_group_id > 0)
            {
                MonoSingleton<FamilyMapDataManager>.GetInstance().SetFamilyMapType(FamilyMapType.Family_Pve_Fight);
                Singleton<GSceneManager>.GetInstance().LoadScene("family_map");
            }
            else
            {
                ClosePanel();
                MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.FamilyPveFight);
            }

        }
    }

    /// <summary>
    /// Resetting the mode to 0 makes the next open decide the layout from membership again;
    /// mCurShowFamilyData is not cleared.
    /// </summary>
    protected override void OnClosePanel()
    {
        Singleton<FamilyManager>.GetInstance().OpenFromType = 0;
        Messenger.Broadcast<ShowCanClickType>("ShowTipChange", ShowCanClickType.Family);
    }

    private void OnFmlOpenSonPanel(RightPanelType arg1)
    {
        OpenSonPanel(arg1);
    }

    /// <summary>
    /// The close button acts by mode: 1, 2 and 5 close the panel, 3 and 4 step back to mode 0 and
    /// rebuild, and 0 or any other value does nothing. For example, in mode 4, entered by the
    /// Donate feature, it returns to the membership layout instead of closing.
    /// </summary>
    private void CloseFamilyPanel(GameObject go, PointerEventData eventData)
    {
        switch (FamilyManager.GetInstance().OpenFromType)
        {
            case 0:
                break;
            case 1://结束
                ClosePanel();
                break;
            case 2://结束
                ClosePanel();
                break;
            case 3:
                FamilyManager.GetInstance().OpenFromType = 0;
                InitOnOpenOrUpdate();
                break;
            case 4:
                FamilyManager.GetInstance().OpenFromType = 0;
                InitOnOpenOrUpdate();
                break;
            case 5:
                ClosePanel();
                break;
        }
    }

    /// <summary>
    /// Stores the family to show and the mode in FamilyManager rather than on this panel, so
    /// callers can set both before the panel opens and the values survive closing until
    /// OnClosePanel resets the mode.
    /// </summary>
    public static void SetShowFamily(int type, FamilyData pFamilyData)
    {
        FamilyManager.GetInstance().mCurShowFamilyData = pFamilyData;
        FamilyManager.GetInstance().OpenFromType = type;
    }

    public static int GetOpenFromType()
    {
        return FamilyManager.GetInstance().OpenFromType;
    }

    public static FamilyData GetCurShowFamilyData()
    {
        return FamilyManager.GetInstance().mCurShowFamilyData;
    }

    /// <summary>
    /// Returns the static selector last set by a science tab: 0 for research, 1 for production.
    /// </summary>
    public static int GetNowShowStudyOrResearch()
    {
        return nowShowStudyOrResearch;
    }

    /// <summary>
    /// Returns the static selector last set by a donate tab or the Donate feature: 0 for building,
    /// 1 for treasure.
    /// </summary>
    public static int GetNowShowTreasureOrBuildDonate()
    {
        return nowShowTreasureOrBuildDonate;
    }


    #region Open Sons

    private void OnFamilyInfoOpen(GameObject go, PointerEventData eventData)
    {
        OpenSonPanel(RightPanelType.FamilyInfoPartPanel);

    }

    private void OnFamilyMemberListOpen(GameObject go, PointerEventData eventData)
    {

        OpenSonPanel(RightPanelType.FamilyMemberPartPanel);

    }
    /// <summary>
    /// The selector is written before OpenSonPanel, because the same child panel serves both
    /// production and research.
    /// </summary>
    private void OnScienceProductionOpen(GameObject go, PointerEventData eventData)
    {
        nowShowStudyOrResearch = 1;
        OpenSonPanel(RightPanelType.FamilyScienceResearchPartPanel);
    }

    private void OnScienceResearchOpen(GameObject go, PointerEventData eventData)
    {
        nowShowStudyOrResearch = 0;
        OpenSonPanel(RightPanelType.FamilyScienceResearchPartPanel);
    }

    private void OnJoinFamilyOpen(GameObject go, PointerEventData eventData)
    {
        OpenSonPanel(RightPanelType.FamilyJoinPanel);

    }

    private void OnFamilyResearchOpen(GameObject go, PointerEventData eventData)
    {
        OpenSonPanel(RightPanelType.FamilySearchPartPanel);
    }

    private void OnCreateFamilyOpen(GameObject go, PointerEventData eventData)
    {
        OpenSonPanel(RightPanelType.FamilyCreateFamilyPartPanel);
    }

    /// <summary>
    /// Treasure and building donation share one child panel; only the selector differs.
    /// </summary>
    private void OnTreasureDonateOpen(GameObject go, PointerEventData eventData)
    {
        nowShowTreasureOrBuildDonate = 1;
        OpenSonPanel(RightPanelType.FamilyDonatePartPanel);
    }

    private void OnBuildingDonateOpen(GameObject go, PointerEventData eventData)
    {
        nowShowTreasureOrBuildDonate = 0;
        OpenSonPanel(RightPanelType.FamilyDonatePartPanel);
    }

    /// <summary>
    /// Walks every child panel, opening the one whose index equals the enum value and closing the
    /// rest, then points the help button at the help entry for that page. OpenPanel is called even
    /// if that panel is already open.
    /// </summary>
    private void OpenSonPanel(RightPanelType pPanelType)
    {
        for (int i = 0; i < sonUiPanels.Length; i++)
        {
            if ((int)pPanelType == i)
            {
                sonUiPanels[(int)pPanelType].OpenPanel();
            }
            else
            {
                // Only active panels are closed, so ClosePanel never runs on a hidden one.
                if (sonUiPanels[i].gameObject.activeSelf)
                    sonUiPanels[i].ClosePanel();
            }

        }

        // Science uses help id 10036, donation 10035, and the other listed pages 10030; a type
        // with no case leaves the previous id in place.
        switch (pPanelType)
        {
            case RightPanelType.FamilyInfoPartPanel:
                ButtonHelp.GetComponent<FunctiondeClaration>().ID = 10030;
                break;
            case RightPanelType.FamilyMemberPartPanel:
                ButtonHelp.GetComponent<FunctiondeClaration>().ID = 10030;
                break;
            case RightPanelType.FamilyScienceResearchPartPanel:
                ButtonHelp.GetComponent<FunctiondeClaration>().ID = 10036;
                break;
            case RightPanelType.FamilySearchPartPanel:
                ButtonHelp.GetComponent<FunctiondeClaration>().ID = 10030;
                break;
            case RightPanelType.FamilySearchResultPartPanel:
                ButtonHelp.GetComponent<FunctiondeClaration>().ID = 10030;
                break;
            case RightPanelType.FamilyCreateFamilyPartPanel:
                ButtonHelp.GetComponent<FunctiondeClaration>().ID = 10030;
                break;
            case RightPanelType.FamilyJoinPanel:
                ButtonHelp.GetComponent<FunctiondeClaration>().ID = 10030;
                break;
            case RightPanelType.FamilyDonatePartPanel:
                ButtonHelp.GetComponent<FunctiondeClaration>().ID = 10035;
                break;


        }
    }

    #endregion

    /// <summary>
    /// 根据不同的状态设置不同的展现页面
    /// </summary>
    private void InitOnOpenOrUpdate()
    {
        // Mode 0 chooses by membership: a member gets GoStatus1 (mode becomes 1), a non-member
        // GoStatus2 (mode becomes 2). Mode 4 only changes the title and keeps the buttons already
        // shown; an unlisted value changes nothing.
        switch (Singleton<FamilyManager>.GetInstance().OpenFromType)
        {
            case 0:
                if (Singleton<FamilyManager>.GetInstance().GetFamilyData().ifInFamily)
                {
                    GoStatus1();
                }
                else
                {
                    GoStatus2();
                }
                TextTitlePromt.text = Common.Base.Lang.GetUIString(17801);
                break;
            case 1:
                GoStatus1();
                TextTitlePromt.text = Common.Base.Lang.GetUIString(17801);
                break;
            case 2:

                GoStatus2();
                TextTitlePromt.text = Common.Base.Lang.GetUIString(17801);
                break;
            case 3:
                GoStatus3();
                TextTitlePromt.text = Common.Base.Lang.GetUIString(17801);
                break;
            case 4:
                TextTitlePromt.text = Common.Base.Lang.GetUIString(18301);
                break;
            case 5:
                GoStatus5();
                TextTitlePromt.text = Common.Base.Lang.GetUIString(17801);
                break;
        }
    }

    /// <summary>
    /// Member layout showing the player's own family; SetShowFamily writes mode 1 together with the
    /// player's family data.
    /// </summary>
    private void GoStatus1()
    {

        SetShowFamily(1, FamilyManager.GetInstance().GetFamilyData());

        BtnFamilyInfo.gameObject.SetActive(true);
        BtnFamilyMemberList.gameObject.SetActive(true);
        BtnScienceProduction.gameObject.SetActive(true);
        // The research tab depends on the player's post row in family_peopleTable; a post whose
        // manage_tech is 0 or less hides it.
        if (Singleton<TableDataManager>.GetInstance().family_peopleTable.GetInt(FamilyManager.GetInstance().GetMyPostInFamily(), "manage_tech") > 0)
        {
            BtnScienceResearch.gameObject.SetActive(true);
        }
        else
        {
            BtnScienceResearch.gameObject.SetActive(false);
        }
        BtnFamilyResearch.gameObject.SetActive(true);
        BtnCreateFamily.gameObject.SetActive(false);
        BtnBuildingDonate.gameObject.SetActive(false);
        BtnTreasureDonate.gameObject.SetActive(false);
        BtnJoinFamily.gameObject.SetActive(false);
        // Highlights the info tab so the selected tab matches the child panel opened next.
        BtnFamilyInfo.GetComponent<UIButtonSignal>().OnSelectThisOne();
        OpenSonPanel(RightPanelType.FamilyInfoPartPanel);
    }

    /// <summary>
    /// Same tabs as GoStatus3, but in mode 5, where the close button closes the panel; unlike
    /// GoStatus1 it leaves the shown family data unchanged.
    /// </summary>
    private void GoStatus5()
    {

        Singleton<FamilyManager>.GetInstance().OpenFromType = 5;

        BtnFamilyInfo.gameObject.SetActive(true);
        BtnFamilyMemberList.gameObject.SetActive(true);
        BtnScienceProduction.gameObject.SetActive(true);
        BtnScienceResearch.gameObject.SetActive(false);
        BtnFamilyResearch.gameObject.SetActive(false);
        BtnCreateFamily.gameObject.SetActive(false);
        BtnJoinFamily.gameObject.SetActive(false);
        BtnBuildingDonate.gameObject.SetActive(false);
        BtnTreasureDonate.gameObject.SetActive(false);
        BtnFamilyInfo.GetComponent<UIButtonSignal>().OnSelectThisOne();
        OpenSonPanel(RightPanelType.FamilyInfoPartPanel);
    }

    /// <summary>
    /// Non-member layout: only search, create and join tabs, with the join panel opened and its tab
    /// highlighted.
    /// </summary>
    private void GoStatus2()
    {

        Singleton<FamilyManager>.GetInstance().OpenFromType = 2;

        BtnFamilyInfo.gameObject.SetActive(false);
        BtnFamilyMemberList.gameObject.SetActive(false);
        BtnScienceProduction.gameObject.SetActive(false);
        BtnScienceResearch.gameObject.SetActive(false);
        BtnFamilyResearch.gameObject.SetActive(true);
        BtnCreateFamily.gameObject.SetActive(true);
        BtnJoinFamily.gameObject.SetActive(true);
        BtnBuildingDonate.gameObject.SetActive(false);
        BtnTreasureDonate.gameObject.SetActive(false);
        BtnJoinFamily.GetComponent<UIButtonSignal>().OnSelectThisOne();
        OpenSonPanel(RightPanelType.FamilyJoinPanel);
    }

    /// <summary>
    /// Same tabs as GoStatus5; mode 3 differs only in that the close button returns to mode 0
    /// instead of closing.
    /// </summary>
    private void GoStatus3()
    {

        Singleton<FamilyManager>.GetInstance().OpenFromType = 3;

        BtnFamilyInfo.gameObject.SetActive(true);
        BtnFamilyMemberList.gameObject.SetActive(true);
        BtnScienceProduction.gameObject.SetActive(true);
        BtnFamilyResearch.gameObject.SetActive(false);
        BtnScienceResearch.gameObject.SetActive(false);
        BtnCreateFamily.gameObject.SetActive(false);
        BtnJoinFamily.gameObject.SetActive(false);
        BtnBuildingDonate.gameObject.SetActive(false);
        BtnTreasureDonate.gameObject.SetActive(false);
        BtnFamilyInfo.GetComponent<UIButtonSignal>().OnSelectThisOne();
        OpenSonPanel(RightPanelType.FamilyInfoPartPanel);
    }

    /// <summary>
    /// Acts only in mode 1; clicks in any other mode are ignored. Each feature opens only when its
    /// open level is at or below the family level; otherwise an alert formats that open level into
    /// string 217841, e.g. open level 3 with a level 2 family shows 3.
    /// </summary>
    private void OnSonItemClick(FmlSonFucnEmum arg1)
    {
        if (GetOpenFromType() == 1)
            switch (arg1)
            {
                case FmlSonFucnEmum.Land:
                    if (FamilyManager.GetInstance().GetSonFuncOpenLv(arg1) <= FamilyManager.GetInstance().GetFamilyData().lv)
                    {
                        
                        // If domain info is already pulled, the map mode is switched and the scene
                        // loaded; otherwise this click only requests the pull and does not load
                        // the scene.
                        if (MonoSingleton<FamilyMapDataManager>.GetInstance().IsFamilyDomainInfoPulled())
                        {
                            MonoSingleton<FamilyMapDataManager>.GetInstance().SetFamilyMapType(FamilyMapType.Family_Domain);
                            Singleton<GSceneManager>.GetInstance().LoadScene("family_map");
                        }
                        else
                        {
                            MonoSingleton<FamilyMapDataManager>.GetInstance().NetFamilyDomainInfoPull();
                        }
                    }
                    else
                    {
                        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Common.Base.Lang.GetUIString(217841), FamilyManager.GetInstance().GetSonFuncOpenLv(arg1)), MessageAlertType.CENTRE);
                    }
                    break;
                case FmlSonFucnEmum.Chancel:
                    if (FamilyManager.GetInstance().GetSonFuncOpenLv(arg1) <= FamilyManager.GetInstance().GetFamilyData().lv)
                    {
                        // The Chancel panel is opened before this one closes.
                        MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Chancel);
                        ClosePanel();
                    }
                    else
                    {
                        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Common.Base.Lang.GetUIString(217841), FamilyManager.GetInstance().GetSonFuncOpenLv(arg1)), MessageAlertType.CENTRE);
                    }
                    break;
                case FmlSonFucnEmum.Shop:
                    if (FamilyManager.GetInstance().GetSonFuncOpenLv(arg1) <= FamilyManager.GetInstance().GetFamilyData().lv)
                    {
                        // Mode and active child panel stay unchanged; the shop opens on top.
                        MFamilyShopPanel.OpenPanel();
                    }
                    else
                    {
                        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Common.Base.Lang.GetUIString(217841), FamilyManager.GetInstance().GetSonFuncOpenLv(arg1)), MessageAlertType.CENTRE);
                    }
                    break;
                case FmlSonFucnEmum.Donate:
                    if (FamilyManager.GetInstance().GetSonFuncOpenLv(arg1) <= FamilyManager.GetInstance().GetFamilyData().lv)
                    {
                        // Switches to mode 4 but keeps the family being shown, and forces the
                        // building half of the donate view before building the donate layout.
                        SetShowFamily(4, GetCurShowFamilyData());
                        nowShowTreasureOrBuildDonate = 0;
                        OpenDonatePart();
                    }
                    else
                    {
                        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Common.Base.Lang.GetUIString(217841), FamilyManager.GetInstance().GetSonFuncOpenLv(arg1)), MessageAlertType.CENTRE);
                    }
                    break;
                case FmlSonFucnEmum.Battle:

                    if (FamilyManager.GetInstance().GetSonFuncOpenLv(arg1) <= FamilyManager.GetInstance().GetFamilyData().lv)
                    {
                        // Asynchronous; the outcome is handled in OnComBatPveLoadResponse.
                        SendComBatPveLoad();
                    }
                    else
                    {
                        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Common.Base.Lang.GetUIString(217841), FamilyManager.GetInstance().GetSonFuncOpenLv(arg1)), MessageAlertType.CENTRE);
                    }
                    break;
            }
    }

    /// <summary>
    /// Mode 0 with the player's own data, so InitOnOpenOrUpdate picks GoStatus1 or GoStatus2 from
    /// the current ifInFamily flag.
    /// </summary>
    private void OnKicked()
    {
        FamilyCanvas.SetShowFamily(0, FamilyManager.GetInstance().GetFamilyData());
        InitOnOpenOrUpdate();
    }
    /// <summary>
    /// Hides every tab except the two donate tabs, selects the building tab to match the selector
    /// reset by the caller, and sets the same title mode 4 uses.
    /// </summary>
    private void OpenDonatePart()
    {
        BtnFamilyInfo.gameObject.SetActive(false);
        BtnFamilyMemberList.gameObject.SetActive(false);
        BtnScienceProduction.gameObject.SetActive(false);
        BtnScienceResearch.gameObject.SetActive(false);
        BtnFamilyResearch.gameObject.SetActive(false);
        BtnCreateFamily.gameObject.SetActive(false);
        BtnJoinFamily.gameObject.SetActive(false);
        BtnBuildingDonate.gameObject.SetActive(true);
        BtnTreasureDonate.gameObject.SetActive(true);
        BtnBuildingDonate.GetComponent<UIButtonSignal>().OnSelectThisOne();
        OpenSonPanel(RightPanelType.FamilyDonatePartPanel);
        if (TaskGuideHandler.GetInstance().CurGuidetype == TaskGuideType.Family_Assistance)
        {
            // Invoke finds the method by its name string, so renaming OnTaskGuide would stop this
            // call without a compile error.
            Invoke("OnTaskGuide", 0.1f);
        }
        TextTitlePromt.text = Common.Base.Lang.GetUIString(18301);

    }
    /// <summary>
    /// Passes the treasure donate button's transform so the guide step can point at it.
    /// </summary>
    void OnTaskGuide()
    {
        Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Family_Assistance, BtnTreasureDonate.transform);
    }

    /// <summary>
    /// The badge counts pending requesters only for a member whose post has manage_join equal to 1;
    /// otherwise the count stays 0 and the badge hides.
    /// </summary>
    private void SetMemNum()
    {
        int reqerNum = 0;
        if (FamilyManager.GetInstance().GetFamilyData().ifInFamily)
        {
            int post = FamilyManager.GetInstance().GetMyPostInFamily();
            bool bexam = TableDataManager.GetInstance().family_peopleTable.GetInt(post, "manage_join") == 1;
            if (bexam && FamilyManager.GetInstance().GetFamilyRequesterDatas().Count > 0)
            {
                reqerNum = FamilyManager.GetInstance().GetFamilyRequesterDatas().Count;
            }
        }
        ImageReqNumBg.gameObject.SetActive(reqerNum > 0);
        // Counts up to 9 are shown as digits, and 10 or more as an ellipsis, e.g. 3 shows "3" and
        // 12 shows "…"; with 0 the text is "0" but the badge is hidden.
        TextReqNum.text = reqerNum >= 10 ? "…" : reqerNum.ToString();
    }
}
