/*
 * Drives a recharge promotion page with two halves. The first is a grid of task rows sorted by
 * target amount, with title, progress and remaining-time texts chosen by the activity's ShowID.
 * The second is a featured reward whose kind, id and count are unpacked from one packed award
 * value, and the ArmyHeroData built from that id feeds both hero displays. mChargeState is set
 * while drawing the lower panel and decides what the charge button does: nothing, send a claim
 * request, or open the diamond shop. A successful claim reply applies the rewards, marks the award
 * claimed and redraws the lower panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;
using NetProto;

public class PromotionView_2 : PromotionViewBse
{
    public GameObject mGrid;
    public Text mTextInfo;
    public Text mResidualTime;

    public Text mProgressText;
    public AtlasImage mResIcon;

    public GameObject MHeroListItem;
    public AtlasImage ImageHeroIconBG;
    public AtlasImage ImageHeroIcon;
    public AtlasImage ImageHeroJobIcon;
    public Text TextHeroLevel;
    public Text TextHeroName;
    public StarsItem MLeftStars;
    public AtlasImage ImageHeroTalentIcon;
    //列表下方的充值
    public Text TextDes;
    public AtlasImage DImageHeroIconBG;
    public AtlasImage DImageHeroIcon;
    public Text DTextHeroLevel;
    public StarsItem DMLeftStars;
    public Button DButtonCharge;
    public Text TextBtnState;
    /// <summary>
    /// Charge-activity state fetched from PromontionManager in Show. Its is_award flag is also set
    /// locally after a successful claim.
    /// </summary>
    NetProto.msg_act_charge_ex mActCharge;
    /// <summary>
    /// Built in Show from the unpacked reward id. Both hero displays and the hero click read it, so
    /// Show must have run first.
    /// </summary>
    ArmyHeroData mHeroData;
    /// <summary>
    /// 0 means already claimed, 1 means requirements met and claimable, 2 means days or amount
    /// still missing. Only UpDateDownPart writes it.
    /// </summary>
    int mChargeState;

    protected override void AddEvent()
    {
    }

    protected override void OnDispose()
    {
        // Destroys the task rows spawned into mGrid.
        Clear();
    }

    protected override void RemoveEvent()
    {
        Clear();
    }

    void OnEnable()
    {
        // Listeners are added on enable and removed on disable in matching pairs, so a hidden view
        // stops reacting to tab loads and to the charge window closing.
        Messenger.AddListener<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", Show);
        Messenger.AddListener("CloseChargeOver", ShowReflesh);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", Show);
        Messenger.RemoveListener("CloseChargeOver", ShowReflesh);
    }

    /// <summary>
    /// Redraws both hero parts when the charge window closes. It needs mHeroData and mActCharge
    /// from an earlier Show.
    /// </summary>
    void ShowReflesh()
    {
        UpDateLeftPart();
        UpDateDownPart();
    }
    protected override void Show(PromontionTabTogVo data)
    {
        // These four read mData rather than the data argument, so they run even when data is null.
        // The hero and charge parts below are drawn only when data is present and the hero icon is
        // assigned.
        UpDataGrid();
        UpDataProgressText();
        UpDataTitle();
        UpDataTime();
        if (data == null)
        {

            return;
        }
        if (ImageHeroIcon == null)
        {
            return;
        }

        EventTriggerManager.SetClickHandler(MHeroListItem.gameObject, OnLeftHeroClick);
        EventTriggerManager.SetClickHandler(DButtonCharge.gameObject, OnDButtonChargeClick);
        mActCharge = Common.Base.Singleton<PromontionManager>.GetInstance().GetChangeExMsg();
        // pay_award packs three fields: bits 48-63 hold the asset type, bits 16-47 an id and bits
        // 0-15 a count. For example, type 0x0065, id 0x00002775 and count 0x0003 unpack to 101,
        // 10101 and 3.
        ulong type = (mActCharge.pay_award >> 48) & 0xffff;
        ulong itemID = (mActCharge.pay_award >> 16) & 0xffffffff;
        ulong itemNum = (mActCharge.pay_award) & 0xffff;
        PromontionAward proAward = new PromontionAward();
        proAward.Type = (PromontionAward.AssetType)type;
        PromontionAward.AssetType assType = ((PromontionAward.AssetType)type);
        // Types below 100 read the resource table and currency atlas. The type itself is the row
        // and the middle field is the amount; the low 16-bit count is not read here.
        if (type < 100)
        {
            proAward.Id = (int)type;
            proAward.Num = (long)itemID;

            TableInfo temp = Singleton<TableDataManager>.GetInstance().resource;
            proAward.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
            proAward.Icon = temp.GetString(proAward.Id, "icon_bg");
            proAward.Name = temp.GetString(proAward.Id, "name");
            proAward.Remark = temp.GetString(proAward.Id, "application");
            proAward.Quality = 0;
        }
        else
        {
            // Other types take the middle field as the id and the low field as the count, then
            // look up a table per kind. A type matching no branch leaves icon and name unset.
            proAward.Id = (int)itemID;
            proAward.Num = (long)itemNum;

            if (assType == PromontionAward.AssetType.EAT_HERO)
            {
                // Hero rows are read at the converted id's hundred block plus 1, and the level is
                // the raw id's last two digits. For example, a converted id 20305 from a raw id
                // ending in 05 reads row 20301 and ends as Id 20305 with Level 5.
                proAward.Id = Util.HeroIdConvert((int)itemID);

                TableInfo temp = Singleton<TableDataManager>.GetInstance().heroesTable;
                proAward.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
                proAward.Icon = temp.GetString(proAward.Id / 100 * 100 + 1, "fighthead");
                proAward.Name = temp.GetString(proAward.Id / 100 * 100 + 1, "name");
                proAward.Quality = temp.GetInt(proAward.Id / 100 * 100 + 1, "grade");

                proAward.Remark = temp.GetString(proAward.Id / 100 * 100 + 1, "represent");
                proAward.Level = (int)itemID % 100;
                proAward.Id = proAward.Id / 100 * 100 + proAward.Level;
            }
            else if (assType == PromontionAward.AssetType.EAT_TREASURE)
            {
                // The digit in the second position is zeroed before lookup, so the id needs at
                // least two digits. For example, 3512 becomes 3012, reads row 3000 and gets
                // Quality 12, which also indexes the remarks array, so that array must be longer
                // than the quality.
                char[] outC = proAward.Id.ToString().ToCharArray();
                int level = int.Parse(outC[1].ToString());
                outC[1] = '0';
                proAward.Id = int.Parse(new string(outC));

                TableInfo temp = Singleton<TableDataManager>.GetInstance().treasureTable;
                proAward.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Teasure);
                proAward.Icon = temp.GetString(proAward.Id / 100 * 100, "icon");
                proAward.Name = temp.GetString(proAward.Id / 100 * 100, "name");
                proAward.Quality = proAward.Id % 100;
                proAward.Remark = temp.GetStringArray(proAward.Id / 100 * 100, "remarks")[proAward.Quality];
            }
            else if (assType == PromontionAward.AssetType.EAT_ITEM)
            {
                TableInfo temp = Singleton<TableDataManager>.GetInstance().itemsTable;
                proAward.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                proAward.Icon = temp.GetString(proAward.Id, "icon");
                proAward.Name = temp.GetString(proAward.Id, "name");
                proAward.Quality = temp.GetInt(proAward.Id, "quality");
                proAward.Remark = temp.GetString(proAward.Id, "remarks");
            }
            else if (assType == PromontionAward.AssetType.EAT_TRAPTOTEM)
            {
                // Uses the same second-digit reduction as treasures: 4705 becomes 4005, reads row
                // 4000 and gets Quality 5.
                char[] outC = proAward.Id.ToString().ToCharArray();
                int level = int.Parse(outC[1].ToString());
                outC[1] = '0';
                proAward.Id = int.Parse(new string(outC));
                TableInfo temp = Singleton<TableDataManager>.GetInstance().triggerTable;
                proAward.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);
                proAward.Icon = temp.GetString(proAward.Id / 100 * 100, "listpic");
                proAward.Name = temp.GetString(proAward.Id / 100 * 100, "name");
                proAward.Remark = temp.GetString(proAward.Id / 100 * 100, "remarks");
                proAward.Quality = proAward.Id % 100;
            }
            else if (assType == PromontionAward.AssetType.EAT_CAPTAIN)
            {
                TableInfo temp = Singleton<TableDataManager>.GetInstance().captainTable;
                proAward.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
                proAward.Icon = temp.GetString(proAward.Id, "portrait");
                proAward.Name = temp.GetString(proAward.Id, "name");
                proAward.Remark = temp.GetString(proAward.Id, "introduction");
                proAward.Quality = 0;
            }
        }

        // Whatever the award kind, its final id seeds a new ArmyHeroData, and both hero parts are
        // drawn from it.
        mHeroData = new ArmyHeroData();
        mHeroData.InitById(0, proAward.Id);
        UpDateLeftPart();
        UpDateDownPart();
    }

    void UpDataGrid()
    {
        // Old rows are destroyed first, so repeated Show calls do not stack duplicates.
        Clear();
        if (mData != null && mData.TaskDic.Count > 0)
        {
            List<PromontionTaskData> list = new List<PromontionTaskData>();
            list.AddRange(mData.TaskDic.Values);
            _sortPrinceDataList(list);

            GameObject reward;
            reward = Util.LoadResource<GameObject>("Prefab/Control/PromotionItem");
            for (int i = 0; i < list.Count; i++)
            {
                GameObject obj = Instantiate(reward);
                // SetParent keeps the world transform by default, so scale, rotation and position
                // are reset to local defaults under the grid.
                obj.transform.SetParent(mGrid.transform);

                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localPosition = Vector3.zero;

                PromotionItem pro = obj.GetComponent<PromotionItem>();
                pro.Init(list[i], mData.ShowID);
            }
        }
    }

    /// <summary>
    /// Exchange sort in place, ascending by MaxNum: position i swaps with any later entry that has
    /// a smaller MaxNum. For example, 30,10,20 becomes 10,30,20 and then 10,20,30.
    /// </summary>
    private void _sortPrinceDataList(List<PromontionTaskData> listvalue)
    {
        if (listvalue.Count <= 1)
        {
            return;
        }
        for (int i = 0; i < listvalue.Count - 1; i++)
        {
            for (int j = (i + 1); j < listvalue.Count; j++)
            {
                if (listvalue[i].MaxNum > listvalue[j].MaxNum)
                {
                    PromontionTaskData pd = listvalue[i];
                    listvalue[i] = listvalue[j];
                    listvalue[j] = pd;
                }
            }
        }
    }
    public void Clear()
    {
        // Walks children from last to first. Destroy takes effect at the end of the frame, so
        // childCount and every index stay valid through the loop.
        for (int i = mGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    void UpDataProgressText()
    {
        string s = string.Empty;
        if (mData != null)
        {
            // ShowIDs 2, 7 and 8 hide the resource icon, and 2 sets no progress text. The other
            // listed IDs format mData.Process into their own template, and unlisted IDs leave the
            // text empty. Nothing here shows the icon again.
            switch (mData.ShowID)
            {
                case 2:
                    mResIcon.gameObject.SetActive(false);
                    break;
                case 4:
                    s = string.Format(Lang.GetUIString(218953), mData.Process);
                    break;
                case 5:
                    s = string.Format(Lang.GetUIString(218963), mData.Process);
                    break;
                case 7:
                    mResIcon.gameObject.SetActive(false);
                    s = string.Format(Lang.GetUIString(218983), mData.Process);
                    break;
                case 8:
                    s = string.Format(Lang.GetUIString(218993), mData.Process);
                    mResIcon.gameObject.SetActive(false);
                    break;
                case 10:
                    s = string.Format(Lang.GetUIString(219013), mData.Process);
                    break;
                case 11:
                    s = string.Format(Lang.GetUIString(219023), mData.Process);
                    break;
                case 12:
                    s = string.Format(Lang.GetUIString(219033), mData.Process);
                    break;
                default:
                    break;
            }
        }
        mProgressText.text = s;
    }
    void UpDataTitle()
    {
        string s = string.Empty;
        if (mData != null)
        {
            switch (mData.ShowID)
            {
                case 2:
                    // Table strings store line breaks as a literal backslash-n, which is turned
                    // into a real newline.
                    s = Lang.GetUIString(218931).Replace("\\n", "\n");
                    break;
                case 4:
                    s = Lang.GetUIString(218951).Replace("\\n", "\n");
                    break;
                case 5:
                    s = Lang.GetUIString(218961).Replace("\\n", "\n");
                    break;
                case 7:
                    s = Lang.GetUIString(218981).Replace("\\n", "\n");
                    break;
                case 8:
                    s = Lang.GetUIString(218991).Replace("\\n", "\n");
                    break;
                case 10:
                    s = Lang.GetUIString(219011).Replace("\\n", "\n");
                    break;
                case 11:
                    s = Lang.GetUIString(219021).Replace("\\n", "\n");
                    break;
                case 12:
                    s = Lang.GetUIString(219031).Replace("\\n", "\n");
                    break;
                default:
                    break;
            }
        }
        mTextInfo.text = s;
    }

    void UpDataTime()
    {
        string s = string.Empty;
        long endTime = (long)mData.CloseTime[0];
        long curTime = (long)Singleton<ServerTimer>.GetInstance().GetServerTime();
        // Same scaling and clamp as the end-time math: CloseTime seconds times 1000 minus server
        // milliseconds, never below 0.
        long detaTime = System.Math.Max(endTime * 1000 - curTime, 0L);
        if (mData != null)
        {
            // Every listed ShowID uses the same template, and unlisted IDs leave the text empty.
            switch (mData.ShowID)
            {
                case 2:
                    s = string.Format(Lang.GetUIString(218932).Replace("\\n", "\n"), Util.GetNeedTimeStr((ulong)detaTime));
                    break;
                case 4:
                    s = string.Format(Lang.GetUIString(218932).Replace("\\n", "\n"), Util.GetNeedTimeStr((ulong)detaTime));
                    break;
                case 5:
                    s = string.Format(Lang.GetUIString(218932).Replace("\\n", "\n"), Util.GetNeedTimeStr((ulong)detaTime));
                    break;
                case 7:
                    s = string.Format(Lang.GetUIString(218932).Replace("\\n", "\n"), Util.GetNeedTimeStr((ulong)detaTime));
                    break;
                case 8:
                    s = string.Format(Lang.GetUIString(218932).Replace("\\n", "\n"), Util.GetNeedTimeStr((ulong)detaTime));
                    break;
                case 10:
                    s = string.Format(Lang.GetUIString(218932).Replace("\\n", "\n"), Util.GetNeedTimeStr((ulong)detaTime));
                    break;
                case 11:
                    s = string.Format(Lang.GetUIString(218932).Replace("\\n", "\n"), Util.GetNeedTimeStr((ulong)detaTime));
                    break;
                case 12:
                    s = string.Format(Lang.GetUIString(218932).Replace("\\n", "\n"), Util.GetNeedTimeStr((ulong)detaTime));
                    break;
                default:
                    break;
            }
        }
        mResidualTime.text = s;
    }

    void UpDateLeftPart()
    {
        // Icon and background both use the herorect atlas. The frame sprite is picked by grade,
        // which also sets the star count.
        ImageHeroIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.herorect);
        ImageHeroIcon.spriteName = mHeroData.headIcon_rect;
        ImageHeroIconBG.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)mHeroData.grade);
        MLeftStars.MStar = mHeroData.grade;
        TextHeroName.text = mHeroData.name;
        ImageHeroTalentIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.HeroTalent);
        ImageHeroTalentIcon.spriteName = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mHeroData.talentID, "icon");
        TextHeroLevel.text = string.Format("Lv.{0}", mHeroData.level.ToString());
        ImageHeroIconBG.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.herorect);
        ImageHeroJobIcon.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
    }

    void UpDateDownPart()
    {
        DMLeftStars.MStar = mHeroData.grade;
        DImageHeroIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        DImageHeroIcon.spriteName = mHeroData.headIcon_square;
        DImageHeroIconBG.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)mHeroData.grade);
        DTextHeroLevel.text = string.Format("Lv.{0}", mHeroData.level.ToString());

        // Both counts start at 0 and stay 0 when the award is already claimed, so the description
        // then shows zeros.
        int leftDay = 0;
        int leftMount = 0;
        if (mActCharge.is_award == true)
        {
            TextBtnState.text = Lang.GetUIString(219102);
            mChargeState = 0;
        }
        else
        {
            // Comparing before subtracting keeps the remaining counts from going below zero. For
            // example, max_pay_day 7 with pay_day 3 leaves 4 days, while pay_value 120 against max
            // 100 leaves 0.
            if (mActCharge.max_pay_day > mActCharge.pay_day)
            {
                leftDay = (int)(mActCharge.max_pay_day - mActCharge.pay_day);
            }
            else
            {
                leftDay = 0;
            }

            if (mActCharge.max_pay_value > mActCharge.pay_value)
            {
                leftMount = (int)(mActCharge.max_pay_value - mActCharge.pay_value);
            }
            else
            {
                leftMount = 0;
            }
            // The award is claimable only when both counts are 0. In the example above, the 4
            // remaining days keep state 2.
            if (leftDay == 0 && leftMount == 0)
            {
                TextBtnState.text = Lang.GetUIString(219101);
                mChargeState = 1;
            }
            else
            {
                TextBtnState.text = Lang.GetUIString(219100);
                mChargeState = 2;
            }
        }
        TextDes.text = string.Format(Lang.GetUIString(218935).Replace("\\n", "\n"), leftDay, leftMount);
        // The button is grayed only in state 0.
        Util.SetMaterialNormalOrGray(DButtonCharge.gameObject, mChargeState != 0);
    }
    void OnLeftHeroClick(GameObject go, PointerEventData eventData)
    {
        // talentCurrentLv is set to the skill limit on the data that is broadcast, after the hero
        // panel has been opened.
        ArmyHeroData bcData = mHeroData;
        bcData.talentCurrentLv = bcData.GetUpSkillLimit();
        Common.Base.MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.Hero);
        Messenger.Broadcast<ArmyHeroData>("HERO_DETAIL_BTN_CLICK_FROM_Activity", bcData);
    }

    void OnDButtonChargeClick(GameObject go, PointerEventData eventData)
    {
        switch (mChargeState)
        {
            case 0:
                break;
            case 1:
                msg_c2g_act_charge_ex netMsg = new msg_c2g_act_charge_ex();
                netMsg.guid = Singleton<PlayerManager>.GetInstance().Guid;
                // The reply handler is registered and the screen locked before sending, so the
                // reply is caught and no input lands while waiting.
                NetMsgQueue.AddHandler(22604, GetAwardResponse);
                Singleton<LockCanvasManager>.GetInstance().LockScreen();
                NetController.Send(12604, netMsg, true);
                break;
            case 2:
                UIHellper.GoToBuyDiamond(RechargeTabType.ZS);
                break;
        }
    }
    void GetAwardResponse(object sender, System.EventArgs pk)
    {
        // Unlocks and unregisters before reading the result, so a failed claim also frees the
        // screen and the handler does not fire again.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22604, GetAwardResponse);
        msg_g2c_act_charge_ex receNetMsg = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_act_charge_ex>();
        if (receNetMsg.result == 0)
        {
            // With result 0, the reply's money, heroes, items, traps and treasures update their
            // managers, and the combined queue is shown in the rewards popup.
            Singleton<PlayerManager>.GetInstance().SetMoney(receNetMsg.money, FirebaseAnalytics.Param.shop_buy_goods, 0);
            Singleton<ArmyHeroManager>.GetInstance().AddHero(receNetMsg.hero, FirebaseAnalytics.Param.shop_buy_goods);
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(receNetMsg.item, true, "运营活动领取");
            Singleton<PlayerData>.GetInstance().SetData(receNetMsg.trap, "运营活动领取");
            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(receNetMsg.treasure, "运营活动领取");
            var QueData = UIHellper.GetDataQueue(receNetMsg.item, receNetMsg.hero, receNetMsg.trap, receNetMsg.treasure, receNetMsg.reward_res); 
            Common.Base.MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(QueData, null);
            // The flag is set locally, so the redraw lands in state 0 and grays the button; the
            // broadcast then notifies other listeners.
            mActCharge.is_award = true;
            UpDateDownPart();
            Messenger.Broadcast("UPDATA_PROMOINTION_TIP");
        }
    }
}
