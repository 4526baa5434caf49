/*
 * Shows a family's technology list and the detail of one chosen technology, and sends the two
 * kinds of upgrade request. Opening the panel clears the grid and asks the server for the tech
 * list. On success, InitFamilyScienceResearchPartPanel builds one FamilyScienceItem per entry and
 * selects the first. Item clicks arrive through the "FmlTechItemClick" message, and InitSelectPart
 * redraws the detail area for mShowTechData. mShowType, read from FamilyCanvas, chooses between
 * raising the family's cap (coc_tech_id, type 0) and studying up to that cap (char_tech_id, type
 * 1). Each upgrade reply writes the new id back into mShowTechData, redraws and broadcasts
 * "FmlTechItemDataChange".
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine.UI;
using Common.Base;
using UnityEngine.EventSystems;
using Common.Tools;

public class FamilyScienceResearchPartPanel : UIPanel
{

    public Transform ScienceGrid;
    public AtlasImage FamilySelectScienceBg;
    public AtlasImage FamilySelectScienceIcon;
    public Text TextFamilySelectScienceLevel;

    public Text TextFamilySelectScienceDes;
    public Text TextFamilySelectScienceName;

    public Text TextBeforeLevel;
    public Text TextNowDes;
    public Text TextAfterLevel;
    public Text TextAfterDes;

    public Button ButtonUpLevelLimit;
    public Button ButtonUplevel;


    public GameObject[] ImageCostPmtBgs;
    public Text[] TextCostValues;
    public AtlasImage[] ImageCostIcons;

    public GameObject ImageUpLevelCostPmtBg;

    /// <summary>
    /// The technology whose details fill the selection area; shared by InitSelectPart, both button
    /// handlers and both upgrade replies, and set to null when the list comes back empty.
    /// </summary>
    FamilyTechData mShowTechData;

    /// <summary>
    /// 0 selects the cap view driven by coc_tech_id, 1 the study view driven by char_tech_id; any
    /// other value leaves the level, description and cost areas untouched.
    /// </summary>
    int mShowType;

    protected override void OnOpenPanel()
    {
        // Clearing before the request keeps items from an earlier opening from being duplicated
        // when the reply rebuilds the grid.
        CleanGrid();
        Sendcoc_tech_listMsg();
    }

    protected override void OnClosePanel()
    {
        CleanGrid();
    }

    void CleanGrid()
    {
        // Only children carrying a FamilyScienceItem are destroyed, so other grid children stay.
        FamilyScienceItem[] FamilyScienceItems = ScienceGrid.GetComponentsInChildren<FamilyScienceItem>(); 
        for (int i = 0; i < FamilyScienceItems.Length; i++)
        {
            Destroy(FamilyScienceItems[i].gameObject);
        }
    }


    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonUplevel.gameObject, OnButtonUplevelClick);
        EventTriggerManager.SetClickHandler(ButtonUpLevelLimit.gameObject, OnButtonUpLevelLimitClick);
        // The listener lives from Start to OnDestroy, so it also fires while the panel is closed;
        // OnItemClick filters on activeSelf.
        Messenger.AddListener<FamilyTechData>("FmlTechItemClick", OnItemClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonUplevel.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonUpLevelLimit.gameObject, null);
        Messenger.RemoveListener<FamilyTechData>("FmlTechItemClick", OnItemClick);
    }

    void OnItemClick(FamilyTechData arg1)
    {
        // Ignored while the panel is hidden or when null arrives, so mShowTechData keeps its last
        // value.
        if (gameObject.activeSelf && arg1 != null)
        {
            mShowTechData = arg1;
            // Re-broadcast under the same name DelayFunc1 uses, so the same listeners see both a
            // user's pick and the default first pick.
            Messenger.Broadcast<FamilyTechData>("FmlTechItemClickForSure", mShowTechData);
            InitSelectPart();
        }
    }

    #region msg 科技列表
    void Sendcoc_tech_listMsg()
    {
        msg_c2g_coc_tech_list pkt = new msg_c2g_coc_tech_list();
        pkt.guid = PlayerManager.Instance.Guid;
        pkt.coc_id = FamilyCanvas.GetCurShowFamilyData().coc_id;
        // The handler is added before sending so the reply has somewhere to land; the response
        // removes it again, making each request one-shot.
        NetMsgQueue.AddHandler((int)msg_g2c.g2c_coc_tech_list, Sendcoc_tech_listMsgResponse);
        NetController.Send<msg_c2g_coc_tech_list>((int)msg_c2g.c2g_coc_tech_list, pkt, true);
        // Input stays locked until Sendcoc_tech_listMsgResponse runs.
        LockCanvasManager.Instance.LockScreen();
    }

    void Sendcoc_tech_listMsgResponse(object sender, EventArgs pk)
    {
        // Unlock and handler removal come before the result check, so a nonzero result also frees
        // the screen but leaves the grid empty.
        LockCanvasManager.Instance.UnlockScreen();
        NetMsgQueue.RemoveHandler((int)msg_g2c.g2c_coc_tech_list, Sendcoc_tech_listMsgResponse);

        var rep = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_tech_list>();
        if (rep.result == 0)
        {
            // The manager stores the list first because InitFamilyScienceResearchPartPanel reads
            // it back through GetFamilyTechDatas.
            FamilyManager.Instance.Oncoc_tech_list(rep);
            InitFamilyScienceResearchPartPanel();
        }
    }
    #endregion
    public void InitFamilyScienceResearchPartPanel()
    {
        // Read before the items are built because every item is initialised with this same show
        // type.
        mShowType = FamilyCanvas.GetNowShowStudyOrResearch();

        GameObject ScienceItem = Util.LoadResource<GameObject>("Prefab/Control/FamilyScienceItem");

        List<FamilyTechData> TempTechDatas = FamilyManager.Instance.GetFamilyTechDatas();

        // Util.AutoSort orders by ifUnLock and then coc_tech_id with the flags given; whichever
        // entry ends up first becomes the default selection below.
        List<FamilyTechData> TechDatas = Util.AutoSort(TempTechDatas, new MemberInfoStringBool("ifUnLock", true),
            new MemberInfoStringBool("coc_tech_id", false));

        foreach (FamilyTechData item in TechDatas)
        {
            GameObject tmp = GameObject.Instantiate(ScienceItem);
            tmp.transform.SetParent(ScienceGrid);
            tmp.transform.localScale = Vector3.one;
            tmp.transform.localPosition = Vector3.zero;
            tmp.GetComponent<FamilyScienceItem>().InitTechData(item, mShowType);
        }

        if (TechDatas.Count > 0)
        {
            mShowTechData = TechDatas[0];
            // Only the default selection's broadcast waits 0.1 s; InitSelectPart below fills the
            // detail area at once.
            Invoke("DelayFunc1", 0.1f);
        }
        else
        {
            mShowTechData = null;
        }
        InitSelectPart();
    }

    void DelayFunc1()
    {
        // Checked again because during the delay mShowTechData can be replaced by a click or
        // cleared by a rebuild.
        if (mShowTechData != null)
        {
            Messenger.Broadcast<FamilyTechData>("FmlTechItemClickForSure", mShowTechData);        
        }
    }
    void InitSelectPart()
    {
        // Rows are keyed by the full tech id, whose last two decimal digits are the level: id 1005
        // is level 5, and row 1006 describes level 6.
        TableInfo ti = TableDataManager.Instance.family_technologyTable;


        // With no selection nothing is redrawn, so the previous texts stay on screen.
        if (mShowTechData != null)
        {
            FamilySelectScienceIcon.spriteName = ti.GetString((int)mShowTechData.coc_tech_id, "tech_icon");

            TextFamilySelectScienceName.text = ti.GetString((int)mShowTechData.coc_tech_id, "tech_name");

            TextFamilySelectScienceDes.text = ti.GetString((int)mShowTechData.coc_tech_id, "tech_explain");



            // Each button appears only in its own mode and only when the family window was opened
            // as FamilyCanvas; other open types show neither.
            ButtonUpLevelLimit.gameObject.SetActive(mShowType == 0 && FamilyCanvas.GetOpenFromType() == (int)FamilyOpenFromType.FamilyCanvas);
            ButtonUplevel.gameObject.SetActive(mShowType == 1 && FamilyCanvas.GetOpenFromType() == (int)FamilyOpenFromType.FamilyCanvas);
            if (mShowType == 0)
            {
                
                // Cap view shows the cap level against the family level, e.g. coc_tech_id 1007 in
                // a level 9 family reads Lv.7/9.
                TextFamilySelectScienceLevel.text = string.Format("Lv.{0}/{1}",
                    (int)(mShowTechData.coc_tech_id % 100), FamilyCanvas.GetCurShowFamilyData().lv);

                TextBeforeLevel.text = "Lv." + (mShowTechData.coc_tech_id % 100);
                // Table text holds line breaks as a literal backslash-n, turned into real newlines
                // here.
                TextNowDes.text = ti.GetString((int)mShowTechData.coc_tech_id, "tech_property").Replace("\\n", "\n");

                // Level 20 is treated as the top: the next-level text becomes UI string 18027 and
                // the cost row is hidden.
                if ((mShowTechData.coc_tech_id % 100) == 20)
                {
                    TextAfterLevel.text = string.Empty;
                    TextAfterDes.text = Lang.GetUIString(18027);
                    ImageUpLevelCostPmtBg.gameObject.SetActive(false);
                }
                else
                {
                    // The next level is the row coc_tech_id + 1; e.g. 1019 gives row 1020 and the
                    // label Lv.20.
                    TextAfterLevel.text = "Lv." + ((mShowTechData.coc_tech_id + 1) % 100);
                    TextAfterDes.text = ti.GetString((int)(mShowTechData.coc_tech_id + 1), "tech_property").Replace("\\n", "\n");


                    ImageUpLevelCostPmtBg.gameObject.SetActive(true);

                    // Cap costs come from the techmax_ columns of the next level's row and are
                    // priced in family resources; resources and nums are read as parallel arrays,
                    // index by index.
                    int[] resources = ti.GetIntArray((int)(mShowTechData.coc_tech_id + 1), "techmax_resource");
                    int[] nums = ti.GetIntArray((int)(mShowTechData.coc_tech_id + 1), "techmax_cost");

                    TableInfo resource = TableDataManager.Instance.family_resourceTable;

                    // Only logs; costs beyond the available slots are not shown.
                    if (resources.Length > ImageCostPmtBgs.Length)
                    {
                        GLogger.LogError("超出支持");
                    }

                    // Slots up to the number of resources are filled and the rest hidden, so a
                    // shorter cost list leaves no stale slots.
                    for (int i = 0; i < ImageCostPmtBgs.Length; i++)
                    {
                        if (i < resources.Length)
                        {
                            ImageCostPmtBgs[i].gameObject.SetActive(true);

                            ImageCostIcons[i].spriteName = resource.GetString(resources[i], "icon");
                            // White when the family holds at least the cost of that resource, red
                            // otherwise.
                            if (FamilyCanvas.GetCurShowFamilyData().GetFmlSource((FmlSourceType)resources[i]) >= nums[i])
                            {
                                TextCostValues[i].color = Color.white;
                            }
                            else
                            {
                                TextCostValues[i].color = Color.red;
                            }
                            TextCostValues[i].text = nums[i].ToString();
                        }
                        else
                        {
                            ImageCostPmtBgs[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
            else if (mShowType == 1)
            {
                // Study view shows the studied level against the cap level, e.g. char_tech_id 1003
                // with coc_tech_id 1007 reads Lv.3/7.
                TextFamilySelectScienceLevel.text = string.Format("Lv.{0}/{1}",
                    (int)(mShowTechData.char_tech_id % 100), (int)(mShowTechData.coc_tech_id % 100));

                TextBeforeLevel.text = "Lv." + (mShowTechData.char_tech_id % 100);
                TextNowDes.text = ti.GetString((int)mShowTechData.char_tech_id, "tech_property").Replace("\\n", "\n");

                if ((mShowTechData.char_tech_id % 100) == 20)
                {
                    TextAfterLevel.text = string.Empty;
                    TextAfterDes.text = Lang.GetUIString(18027);
                    ImageUpLevelCostPmtBg.gameObject.SetActive(false);

                }
                else
                {
                    TextAfterLevel.text = "Lv." + ((mShowTechData.char_tech_id + 1) % 100);
                    TextAfterDes.text = ti.GetString((int)(mShowTechData.char_tech_id + 1), "tech_property").Replace("\\n", "\n");

                    ImageUpLevelCostPmtBg.gameObject.SetActive(true);

                    // Study costs use the tech_ columns and the general resource table, and below
                    // are compared with the player's own money rather than the family's.
                    int[] resources = ti.GetIntArray((int)(mShowTechData.char_tech_id + 1), "tech_resource");
                    int[] nums = ti.GetIntArray((int)(mShowTechData.char_tech_id + 1), "tech_cost");

                    TableInfo resource = TableDataManager.Instance.resource;

                    if (resources.Length > ImageCostPmtBgs.Length)
                    {
                        GLogger.LogError("超出支持");
                    }

                    for (int i = 0; i < ImageCostPmtBgs.Length; i++)
                    {
                        if (i < resources.Length)
                        {
                            ImageCostPmtBgs[i].gameObject.SetActive(true);

                            ImageCostIcons[i].spriteName = resource.GetString(resources[i], "icon");
                            if (PlayerManager.Instance.GetMoney((SourceType)resources[i]) >= nums[i])
                            {
                                TextCostValues[i].color = Color.white;
                            }
                            else
                            {
                                TextCostValues[i].color = Color.red;
                            }
                            TextCostValues[i].text = nums[i].ToString();
                        }
                        else
                        {
                            ImageCostPmtBgs[i].gameObject.SetActive(false);
                        }
                    }
                }
               
            }

        }
    }

    /// <summary>
    /// A cap raise is allowed only while the family level is above the current cap level; otherwise
    /// UI string 217821 is shown.
    /// </summary>
    void OnButtonUpLevelLimitClick(GameObject go, PointerEventData eventData)
    {
        var ti = TableDataManager.Instance.family_technologyTable;
        if (FamilyCanvas.GetCurShowFamilyData().lv > (mShowTechData.coc_tech_id % 100))
        {
            bool enough = true;
            string name = string.Empty;

            int[] resources = ti.GetIntArray((int)(mShowTechData.coc_tech_id + 1), "techmax_resource");
            int[] nums = ti.GetIntArray((int)(mShowTechData.coc_tech_id + 1), "techmax_cost");

            TableInfo resource = TableDataManager.Instance.family_resourceTable;
            // Stops at the first short resource; its name and the next level's tech name fill UI
            // string 217823.
            for (int i = 0; i < resources.Length; i++)
            {
                if (FamilyCanvas.GetCurShowFamilyData().GetFmlSource((FmlSourceType)resources[i]) < nums[i])
                {
                    enough = false;
                    name = resource.GetString(resources[i], "name");
                    break;
                }
            }

            if (enough)
            {
                SendUpLevelLimitMsg();
            }
            else
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(
                    string.Format(Lang.GetUIString(217823), ti.GetString((int)(mShowTechData.coc_tech_id + 1), "tech_name"), name),
                    MessageAlertType.CENTRE);
            }
            // Returning here means the level alert below is reached only when the cap is not below
            // the family level.
            return;
        }
        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217821), MessageAlertType.CENTRE);
    }

    #region msg 升级科技上限
    void SendUpLevelLimitMsg()
    {
        NetMsgQueue.AddHandler((int)msg_g2c.g2c_coc_tech_lvup, SendUpLevelLimitMsgResponse);

        var pkt = new msg_c2g_coc_tech_lvup();
        pkt.guid = PlayerManager.Instance.Guid;
        // Sends the current id, not the next one; the reply carries the new id.
        pkt.tech_id = mShowTechData.coc_tech_id;

        NetController.Send<msg_c2g_coc_tech_lvup>((int)msg_c2g.c2g_coc_tech_lvup, pkt, true);

        LockCanvasManager.Instance.LockScreen();
    }

    void SendUpLevelLimitMsgResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.Instance.UnlockScreen();
        NetMsgQueue.RemoveHandler((int)msg_g2c.g2c_coc_tech_lvup, SendUpLevelLimitMsgResponse);
        var rep = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_tech_lvup>();
        if (rep.result == 0)
        {
            // The new id goes into mShowTechData before the redraw so InitSelectPart reads the
            // raised cap.
            mShowTechData.coc_tech_id = rep.coc_tech_id;
            mShowTechData.UpdateIfUnLock();

            FamilyManager.Instance.UpdateBaseInfo(rep.base_info);

            InitSelectPart();
            // The broadcast carries char_tech_id even after a cap raise.
            Messenger.Broadcast<uint>("FmlTechItemDataChange", mShowTechData.char_tech_id);
        }
    }

    #endregion

    void OnButtonUplevelClick(GameObject go, PointerEventData eventData)
    {
        var ti = TableDataManager.Instance.family_technologyTable;
        // Study is allowed only while the studied level is below the cap level; otherwise UI
        // string 217822 is shown.
        if ((mShowTechData.coc_tech_id % 100) > (mShowTechData.char_tech_id % 100))
        {
            bool enough = true;
            int unEnoughSourceID = 0;

            int[] resources = ti.GetIntArray((int)(mShowTechData.char_tech_id + 1), "tech_resource");
            int[] nums = ti.GetIntArray((int)(mShowTechData.char_tech_id + 1), "tech_cost");

            TableInfo resource = TableDataManager.Instance.resource;
            // Only the first resource the player lacks is recorded; it alone decides which path is
            // taken below.
            for (int i = 0; i < resources.Length; i++)
            {
                int money = PlayerManager.Instance.GetMoney((SourceType)resources[i]);
                if (money < nums[i])
                {
                    enough = false;
                    unEnoughSourceID = resources[i];
                    break;
                }
            }

            if (enough)
            {
                SendUpLevelMsg();
                return;
            }

            // When that resource's buy column is 0 an alert names it; any other value opens the
            // shortage message box, whose answer arrives in IfUseDiamond.
            if (resource.GetInt(unEnoughSourceID, "buy") == 0)
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(
                    string.Format(Lang.GetUIString(217824), ti.GetString((int)(mShowTechData.coc_tech_id), "tech_name"),
                    resource.GetString(unEnoughSourceID, "name")), MessageAlertType.CENTRE);
            }
            else
            {
                MessageBoxManager.Instance.ShowMessageBoxWhenSourcesShort(IfUseDiamond, resources, nums);
            }
            return;
        }
        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(217822), MessageAlertType.CENTRE);
    }

    /// <summary>
    /// Costs are read again from the table because the message box callback passes only the yes/no
    /// answer.
    /// </summary>
    void IfUseDiamond(bool arg1)
    {
        var ti = TableDataManager.Instance.family_technologyTable;
        int[] resources = ti.GetIntArray((int)(mShowTechData.char_tech_id + 1), "tech_resource");
        int[] nums = ti.GetIntArray((int)(mShowTechData.char_tech_id + 1), "tech_cost");
        if (arg1)
        {
            // DiamondManeger prices all listed costs in diamonds; if that price is below the
            // player's diamonds the study is sent, otherwise the diamond purchase tab opens. A
            // "no" answer does nothing.
            if (DiamondManeger.Instance.GetNeedDiamondMultipleSources(resources, nums, 1) < PlayerManager.Instance.GetMoney(SourceType.Diamond))
            {
                SendUpLevelMsg();
            }
            else ///钻石不足
            {
                UIHellper.GoToBuyDiamond(RechargeTabType.ZS);
            }
        }
    }


    #region msg 升级研究科技
    void SendUpLevelMsg()
    {
        NetMsgQueue.AddHandler((int)msg_g2c.g2c_coc_tech_study, SendUpLevelMsgResponse);

        var pkt = new msg_c2g_coc_tech_study();
        pkt.guid = PlayerManager.Instance.Guid;
        // Study requests carry the current char_tech_id; the reply returns the new one.
        pkt.tech_id = mShowTechData.char_tech_id;

        NetController.Send<msg_c2g_coc_tech_study>((int)msg_c2g.c2g_coc_tech_study, pkt, true);

        LockCanvasManager.Instance.LockScreen();
    }

    void SendUpLevelMsgResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.Instance.UnlockScreen();
        NetMsgQueue.RemoveHandler((int)msg_g2c.g2c_coc_tech_study, SendUpLevelMsgResponse);
        var rep = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_tech_study>();
        if (rep.result == 0)
        {
            mShowTechData.char_tech_id = rep.char_tech_id;

            // The money in the reply replaces the player's balance, which accounts for what the
            // study spent.
            PlayerManager.Instance.SetMoney(rep.money, FirebaseAnalytics.Param.coc_learn_Tech, 0);

            mShowTechData.UpdateIfUnLock();

            InitSelectPart();

            // Sent after the redraw so listeners see the studied level already stored in
            // mShowTechData.
            Messenger.Broadcast<uint>("FmlTechItemDataChange", mShowTechData.char_tech_id);
        }
    }
    #endregion
}
