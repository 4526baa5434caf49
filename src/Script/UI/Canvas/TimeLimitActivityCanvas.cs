/*
 * A time-limited offer panel: it shows one activity's background, texts, up to four rewards, price
 * and countdown, and lets the player buy it. Tapping Buy first totals the rewards and compares
 * them with hero, trap, weapon and resource caps, asking for confirmation if any cap would be
 * exceeded. It then checks the price currency, possibly covering a shortfall with diamonds, and
 * sends the buy request. The server reply grants the rewards and shows them. The activity is
 * removed and the panel closed either after that display or when the countdown runs out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Common.Tools;
using NetProto;
using System;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// Holds the activity in mActivityData, which InitTimeLimitActivityData must set before any reward,
/// buy or expiry method runs, since they read it without a null check except in UpDataAward.
/// </summary>
public class TimeLimitActivityCanvas : UIPanel 
{
    public RectTransform ImageFrontBg;
    public Text TextTitle;
    public Button ButtonClose;
    public Text TextCongratulate;

    /// <summary>
    /// The four parallel arrays below are indexed by reward slot, and UpDataAward writes slots 0 to
    /// 3, so each needs at least four entries.
    /// </summary>
    public AtlasImage[] mFreams;
    public AtlasImage[] mItemIcons;
    public Text[] mNums;
    public Text[] mLevels;
    public StarsItem[] MStarsItems;
    /// <summary>
    /// Every entry gets the same price-currency icon, so several price labels can share one
    /// currency.
    /// </summary>
    public AtlasImage[] ImageCostIcons;

   
    public Text TextFrontPricePmt;
    public Text TextFrontPrice;
    public Text TextNowPriceDes;
    public Text TextNowPrice;
    public Button ButtonBuy;

    public Text TextLeftTimePmt;
    /// <summary>
    /// Counts down to the activity's expiry and calls OverCount when it reaches zero.
    /// </summary>
    public CountDown TextLeftTime;


    /// <summary>
    /// The activity being shown, replaced on each InitTimeLimitActivityData call.
    /// </summary>
    private TimeLimitActivityData mActivityData;
    void Start () {
	
	}

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    /// <summary>
    /// Clears any background prefab left from an earlier activity, both on open and on close.
    /// </summary>
    protected override void OnOpenPanel()
    {
        CleanImageFrontBg();
    }

    protected override void OnClosePanel()
    {
        CleanImageFrontBg();
    }

    /// <summary>
    /// Besides the two buttons, this registers for network message 22603, the reply to the 12603
    /// buy request sent by SendBuyItem.
    /// </summary>
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(ButtonBuy.gameObject, OnButtonBuyClick);
        NetMsgQueue.AddHandler(22603, SendBuyItemResponse);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonBuy.gameObject, null);
        NetMsgQueue.RemoveHandler(22603, SendBuyItemResponse);
    }

    /// <summary>
    /// Sets up the whole panel for one activity, and should be called after the panel is opened so
    /// the old background is already cleared.
    /// </summary>
    public void InitTimeLimitActivityData(TimeLimitActivityData pData)
    {
        // Removes the previous background so that repeated calls do not stack prefabs under
        // ImageFrontBg.
        CleanImageFrontBg();
        mActivityData = pData;

        // The prefab suffix rounds the id down to its hundred and adds one, so id 1203 loads
        // TimeLimitActivityBg1201 and every id in 1200–1299 shares that background.
        GameObject go = Util.LoadResource<GameObject>(string.Format("Prefab/Control/TimeLimitActivityBg{0}", mActivityData.id / 100 * 100 + 1));
        GameObject goClone = Instantiate<GameObject>(go);
        goClone.transform.SetParent(ImageFrontBg);
        goClone.transform.localPosition = Vector3.zero;
        goClone.transform.localScale = Vector3.one;
        goClone.transform.rotation = Quaternion.identity;

        SetText(TextTitle,mActivityData.titlenote);
        UpDataAward();
        // All cost icons come from the Currency atlas and use the icon column of the resource row
        // for the price type.
        for (int i = 0; i < ImageCostIcons.Length; i++)
        {
            ImageCostIcons[i].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
            ImageCostIcons[i].spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(mActivityData.pricetype, "icon");
        }
        SetTextCongratulation(TextCongratulate, mActivityData.represent);
        SetText(TextFrontPricePmt,mActivityData.pricenote);
        // The config fields oriprice, discountnote and discountprice are format strings that take
        // the numeric values as {0}, and each passes through SetText so any leading bracket tag is
        // split off.
        SetText(TextFrontPrice,string.Format(mActivityData.oriprice,mActivityData.originalprice));
        // The type value is multiplied by ten before formatting, so type 8 is shown as 80.
        SetText(TextNowPriceDes,string.Format(mActivityData.discountnote,mActivityData.type*10.0f));
        SetText(TextNowPrice,string.Format(mActivityData.discountprice,mActivityData.presentprice));
        SetText(TextLeftTimePmt, mActivityData.eventnote);

        // expir_tm is scaled by 1000 before the current server time is subtracted, giving the
        // countdown length.
        TextLeftTime.GetComponent<CountDown>().StartCountDown((uint)(mActivityData.expir_tm*1000 - Singleton<ServerTimer>.GetInstance().GetServerTime()), OverCount);
    }

    /// <summary>
    /// Runs on countdown expiry and after a successful purchase: it removes the activity from the
    /// manager, broadcasts "OnAct_limit_push" so listeners can refresh, and closes this panel.
    /// </summary>
    void OverCount()
    {
        Singleton<TimeLimitActivityManager>.GetInstance().RemoveActivity(mActivityData.id);
        Messenger.Broadcast("OnAct_limit_push");
        ClosePanel(null,null);
    }

    /// <summary>
    /// Fills the four reward slots from GetAwards in the order items, resources, heroes, treasures,
    /// traps; rewards past the fourth are not shown and unused slots are hidden.
    /// </summary>
    public void UpDataAward()
    {
        if (mActivityData == null)
        {
            return;
        }

        List<PromontionAward> mPromontionAward = GetAwards();
        int i = 0;
        for (; i < 4; i++)
        {
            if (i < mPromontionAward.Count)
            {
                mFreams[i].gameObject.SetActive(true);
                mItemIcons[i].atlas = mPromontionAward[i].MyAtlas;
                mItemIcons[i].spriteName = mPromontionAward[i].Icon;
                mFreams[i].atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
                // The frame sprite follows the reward's Quality, which is -1 for resources and
                // comes from the id's last two digits for treasures and traps.
                mFreams[i].spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mPromontionAward[i].Quality);
                mNums[i].text = mPromontionAward[i].Num.ToString();
                if (mPromontionAward[i].Type == PromontionAward.AssetType.EAT_HERO)
                {
                    mLevels[i].text = string.Format("Lv.{0}", mPromontionAward[i].Level);
                }
                else
                {
                    mLevels[i].text = string.Empty;
                }
                // Only hero rewards show a level label and stars, and the star count comes from
                // the hero's grade stored in Quality.
                if (mPromontionAward[i].Type == PromontionAward.AssetType.EAT_HERO)
                {
                    MStarsItems[i].gameObject.SetActive(true);
                    MStarsItems[i].MStar = mPromontionAward[i].Quality;
                }
                else
                {
                    MStarsItems[i].gameObject.SetActive(false);
                }


                // The tip component is added only once per slot and reused, and hidden slots lose
                // it so they show no stale tooltip.
                if (mFreams[i].GetComponent<GeneralTipController>() == null)
                {
                    mFreams[i].gameObject.AddComponent<GeneralTipController>();
                }
                mFreams[i].gameObject.GetComponent<GeneralTipController>().SetTips(mPromontionAward[i].Remark, mPromontionAward[i].Name);
            }
            else
            {
                if (mFreams[i].GetComponent<GeneralTipController>() != null)
                {
                    Destroy(mFreams[i].GetComponent<GeneralTipController>());
                }
                mFreams[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds the reward list from five parallel id/amount array pairs in activity data, looking
    /// each id up in its config table, and the resulting order fixes the slot order in UpDataAward.
    /// </summary>
    List<PromontionAward> GetAwards()
    {
        List<PromontionAward> result = new List<PromontionAward>();
        TableInfo itemsTableInfo = Singleton<TableDataManager>.GetInstance().itemsTable;
        TableInfo resourceTableInfo = Singleton<TableDataManager>.GetInstance().resource;
        TableInfo heroesTableInfo = Singleton<TableDataManager>.GetInstance().heroesTable;
        TableInfo treasureTableInfo = Singleton<TableDataManager>.GetInstance().treasureTable;
        TableInfo trapTableInfo = Singleton<TableDataManager>.GetInstance().triggerTable;
        // Each category is skipped when its id array is empty or starts with -1, and the amount
        // arrays are read at the same index, so they must be at least as long as the id arrays.
        if (mActivityData.itemid.Length > 0 && mActivityData.itemid[0] != -1)
        {
            for (int i = 0; i < mActivityData.itemid.Length; i++)
            {
                PromontionAward part = new PromontionAward();
                part.Type = PromontionAward.AssetType.EAT_ITEM;
                part.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
                part.Num = mActivityData.itemamount[i];
                part.Icon = itemsTableInfo.GetString(mActivityData.itemid[i], "icon");
                part.Id = mActivityData.itemid[i];
                part.Level = -1;
                part.Remark = itemsTableInfo.GetString(mActivityData.itemid[i], "remarks");
                part.Name = itemsTableInfo.GetString(mActivityData.itemid[i], "name");
                part.Quality = itemsTableInfo.GetInt(mActivityData.itemid[i], "quality");
                result.Add(part);
            }
        }
        if (mActivityData.resourcetype.Length > 0 && mActivityData.resourcetype[0] != -1)
        {
            for (int i = 0; i < mActivityData.resourcetype.Length; i++)
            {
                PromontionAward part = new PromontionAward();
                // The resource id is cast straight to AssetType, which is how
                // JudgeIfAfterGetMoreThanLimit later recognises gold, wood, stone and crystal
                // rewards.
                part.Type = (PromontionAward.AssetType)mActivityData.resourcetype[i];
                part.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Currency);
                part.Num = mActivityData.resourcequantity[i];
                part.Icon = resourceTableInfo.GetString(mActivityData.resourcetype[i], "icon_bg");
                part.Id = mActivityData.resourcetype[i];
                part.Level = -1;
                part.Remark = resourceTableInfo.GetString(mActivityData.resourcetype[i], "application");
                part.Name = resourceTableInfo.GetString(mActivityData.resourcetype[i], "name");
                part.Quality = -1;
                result.Add(part);
            }
        }
        // A hero id packs a row and a level: 10315 reads table row 10301 (rounded to the hundred
        // plus one) and gets level 15 from the last two digits.
        if (mActivityData.heroid.Length > 0 && mActivityData.heroid[0] != -1)
        {
            for (int i = 0; i < mActivityData.heroid.Length; i++)
            {
                PromontionAward part = new PromontionAward();
                part.Type = PromontionAward.AssetType.EAT_HERO;
                part.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
                part.Num = mActivityData.heroamount[i];
                part.Icon = heroesTableInfo.GetString(mActivityData.heroid[i] / 100 * 100 + 1, "fighthead");
                part.Id = mActivityData.heroid[i];
                part.Level = mActivityData.heroid[i] % 100;
                part.Remark = heroesTableInfo.GetString(mActivityData.heroid[i] / 100 * 100 + 1, "represent");
                part.Name = heroesTableInfo.GetString(mActivityData.heroid[i] / 100 * 100 + 1, "name");
                part.Quality = heroesTableInfo.GetInt(mActivityData.heroid[i] / 100 * 100 + 1, "grade");
                result.Add(part);
            }
        }

        // A treasure id packs row and quality: 50203 reads row 50200 and quality 3, and quality
        // then indexes the remarks array, so that array must have an entry for it.
        if (mActivityData.treasureid.Length > 0 && mActivityData.treasureid[0] != -1)
        {
            for (int i = 0; i < mActivityData.treasureid.Length; i++)
            {
                PromontionAward part = new PromontionAward();
                part.Type = PromontionAward.AssetType.EAT_TREASURE;
                part.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Teasure);
                part.Quality = mActivityData.treasureid[i] % 100;
                part.Num = mActivityData.treasureamount[i];
                part.Icon = treasureTableInfo.GetString(mActivityData.treasureid[i] / 100 * 100, "icon");
                part.Id = mActivityData.treasureid[i];
                part.Level = treasureTableInfo.GetInt(mActivityData.treasureid[i] / 100 * 100, "level");
                part.Remark = treasureTableInfo.GetStringArray(mActivityData.treasureid[i] / 100 * 100, "remarks")[part.Quality];
                part.Name = treasureTableInfo.GetString(mActivityData.treasureid[i] / 100 * 100, "name");
                result.Add(part);
            }
        }

        // Trap ids are split like treasures, with row id/100*100 and the last two digits stored as
        // Quality.
        if (mActivityData.trapid.Length > 0 && mActivityData.trapid[0] != -1)
        {
            for (int i = 0; i < mActivityData.trapid.Length; i++)
            {
                PromontionAward part = new PromontionAward();
                part.Type = PromontionAward.AssetType.EAT_TRAPTOTEM;
                part.MyAtlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Totemandtrap);
                part.Num = mActivityData.trapamount[i];
                part.Icon = trapTableInfo.GetString(mActivityData.trapid[i] / 100 * 100, "listpic");
                part.Id = mActivityData.trapid[i];
                part.Level = -1;
                part.Remark = trapTableInfo.GetString(mActivityData.trapid[i] / 100 * 100, "represent");
                part.Name = trapTableInfo.GetString(mActivityData.trapid[i] / 100 * 100, "name");
                part.Quality = mActivityData.trapid[i] % 100;
                result.Add(part);
            }
        }
        return result;
    }

    /// <summary>
    /// Checks whether buying would exceed the hero, trap, weapon or resource caps. If nothing
    /// overflows it continues straight to SendGetMails; otherwise it shows one confirmation box for
    /// the first failing check, and confirming still proceeds to SendGetMails(true).
    /// </summary>
    void JudgeIfAfterGetMoreThanLimit()
    {
        List<PromontionAward> mPromontionAward = GetAwards();//获得的所有东西。

        // mOneItems and trap count trap/totem rewards split at id 20000000, because the two groups
        // are checked against different entries of the building's heroamounts array.
        int mOneItems = 0;
        int mPersons = 0;
        int trap = 0;
        // Keyed by resource id (gold 1, wood 2, stone 3, crystal 4), and several rewards of the
        // same resource are summed under one key.
        Dictionary<int, long> restMoney = new Dictionary<int, long>();//需要增加的资源
        for (int i = 0; i < mPromontionAward.Count; i++)
        {
            PromontionAward.AssetType type = mPromontionAward[i].Type;
            switch (type)
            {
                case PromontionAward.AssetType.EAT_TREASURE://可以直接发，宝箱不需要判断
                    break;
                case PromontionAward.AssetType.EAT_ITEM://可以直接发
                    break;
                case PromontionAward.AssetType.EAT_GOLD://需要判断
                    if (restMoney.ContainsKey(1))
                    {
                        restMoney[1] += mPromontionAward[i].Num;
                    }
                    else
                    {
                        restMoney.Add(1, mPromontionAward[i].Num);
                    }
                    break;
                case PromontionAward.AssetType.EAT_WOOD:
                    if (restMoney.ContainsKey(2))
                    {
                        restMoney[2] += mPromontionAward[i].Num;
                    }
                    else
                    {
                        restMoney.Add(2, mPromontionAward[i].Num);
                    }
                    break;
                case PromontionAward.AssetType.EAT_CRYSTAL:
                    if (restMoney.ContainsKey(4))
                    {
                        restMoney[4] += mPromontionAward[i].Num;
                    }
                    else
                    {
                        restMoney.Add(4, mPromontionAward[i].Num);
                    }
                    break;
                case PromontionAward.AssetType.EAT_STONE:
                    if (restMoney.ContainsKey(3))
                    {
                        restMoney[3] += mPromontionAward[i].Num;
                    }
                    else
                    {
                        restMoney.Add(3, mPromontionAward[i].Num);
                    }
                    break;
                case PromontionAward.AssetType.EAT_HERO:
                    mPersons += (int)mPromontionAward[i].Num;
                    break;
                case PromontionAward.AssetType.EAT_TRAPTOTEM:
                    if (mPromontionAward[i].Id > 20000000)
                    {
                        trap += (int)mPromontionAward[i].Num;
                    }
                    else
                    {
                        mOneItems += (int)mPromontionAward[i].Num;
                    }
                    break;
                default:
                    break;
            }
        }



        //策略：发送之前先判断 获得以后是否会超出限制
        {
            //判断是否可以领取1 武将
            bool mIsHaveSpaceForHeros = true;
            // Example: 2 hero rewards with 49 heroes owned and a cap of 50 gives 51 > 50, so the
            // hero check fails and message 210030 is shown.
            if (mPersons > 0)
            {
                int mCurHeroCount = Singleton<ArmyHeroManager>.GetInstance().CurHerosCount;
                int mCanRecruitHeroMaxCount = Singleton<ArmyHeroManager>.GetInstance().GetTotalHeroCount();
                mIsHaveSpaceForHeros = mPersons + mCurHeroCount <= mCanRecruitHeroMaxCount;
            }

            //判断是否可以领取2 陷阱道具
            bool mIsHaveSpaceForTraps1 = true;
            bool mIsHaveSpaceForTraps2 = true;
            // When GetTieJiangPuBuildingID returns 0, both trap flags are cleared; otherwise the
            // rewards plus the current pitfall count must fit within heroamounts[0] of that
            // building's row.
            if (mOneItems > 0)
            {
                int mTieJiangPuID = Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingID();
                if (mTieJiangPuID == 0)
                {
                    mIsHaveSpaceForTraps1 = false;
                    mIsHaveSpaceForTraps2 = false;
                }
                else
                {
                    int[] mCountArray = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(mTieJiangPuID, "heroamounts");

                    int curTrapsAmount = Singleton<PlayerData>.GetInstance().GetMyAllPitfall().Count;
                    int weaponsBaseAmount = mCountArray[0];

                    mIsHaveSpaceForTraps2 = mOneItems + curTrapsAmount <= weaponsBaseAmount;
                }
            }

            //3 武器
            bool mIsHaveSpaceForWeapons = true;
            // Rewards with ids above 20000000 use the same building lookup but compare against
            // heroamounts[1], still counted against the total pitfall count.
            if (trap > 0)
            {
                int mTieJiangPuID = Singleton<PlayerData>.GetInstance().GetTieJiangPuBuildingID();
                if (mTieJiangPuID == 0)
                {
                    mIsHaveSpaceForTraps1 = false;
                    mIsHaveSpaceForWeapons = false;
                }
                else
                {
                    int[] mCountArray = Singleton<TableDataManager>.GetInstance().buildingsTable.GetIntArray(mTieJiangPuID, "heroamounts");

                    int curWeaponsAmount = Singleton<PlayerData>.GetInstance().GetMyAllPitfall().Count;
                    int weaponsBaseAmount = mCountArray[1];

                    mIsHaveSpaceForWeapons = trap + curWeaponsAmount <= weaponsBaseAmount;
                }
            }

            //4 资源是否已经领到最后
            int mResouceID = -1;
            // Stops at the first resource that would exceed its maximum, leaving its id in
            // mResouceID; a maximum of -1 means no cap and resets the result to -1.
            if (restMoney.Count > 0)
            {
                //证明可能会领到

                var e = restMoney.GetEnumerator();
                while (e.MoveNext())
                {
                    int mMoney = Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)e.Current.Key);
                    int mMaxMoney = Singleton<PlayerManager>.GetInstance().GetMoneyMax((SourceType)e.Current.Key);
                    // Example: 500 gold with 9800 held and a maximum of 10000 gives 10300 > 10000,
                    // so mResouceID becomes 1.
                    mResouceID = e.Current.Value + mMoney > mMaxMoney ? e.Current.Key : -1;
                    if (mMaxMoney == -1)
                    {
                        //证明不限制
                        mResouceID = -1;
                    }
                    if (mResouceID >= 0)
                    {
                        //有一个不行了，就不能领取
                        break;
                    }
                }
            }

            //开始判断
            if (mIsHaveSpaceForHeros && mIsHaveSpaceForTraps2 && mIsHaveSpaceForWeapons && mResouceID < 0)
            {
                // Every check passed, so the purchase goes ahead at once; all the blocks below are
                // then false and none of them shows a box.
                SendGetMails(true);
            }

            //武将
            if (mIsHaveSpaceForHeros == false)
            {
                // Only the first failing check shows a box, in the order heroes, missing building,
                // trap space, weapon space, resource, and each box uses SendGetMails as its
                // callback.
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(210030), SendGetMails);
                return;
            }
            //道具
            if (mIsHaveSpaceForTraps1 == false)
            {
                //思路，天工铺不存在
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString(210031)), SendGetMails);
                return;
            }

            if (mIsHaveSpaceForTraps2 == false)
            {
                //道具不足
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString(210032)), SendGetMails);
                return;
            }
            if (mIsHaveSpaceForWeapons == false)
            {
                //武器不足
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString(210033)), SendGetMails);
                return;
            }

            //资源
            if (mResouceID >= 0)
            {
                // The resource id found above is used as a row in the resource table to name the
                // resource in message 210034.
                string mResourName = Singleton<TableDataManager>.GetInstance().resource.GetString(mResouceID, "name");
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelect(string.Format(Lang.GetUIString(210034), mResourName), SendGetMails);
                return;
            }
        }
    }

    /// <summary>
    /// Called with true to start payment; false (a declined box) does nothing. Price type 0 is paid
    /// in diamonds after a confirmation, and any other type is paid from that resource.
    /// </summary>
    void SendGetMails(bool arg1)
    {
        if (!arg1)
        {
            return;
        }

        int pricetype = mActivityData.pricetype;
        if (pricetype != 0)
        {
            // The resource row's "buy" column set to 1 means a shortfall in this currency can be
            // made up with diamonds; otherwise a shortfall only shows alert 19701.
            bool mBuyType = Singleton<TableDataManager>.GetInstance().resource.GetInt(pricetype, "buy") == 1;
            if (mBuyType)
            {
                //可以购买
                if (mActivityData.presentprice > Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)pricetype))
                {
                    //不足时弹框询问是否用钻石补充

                    int lackGold = mActivityData.presentprice - Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)pricetype);

                    // Example: price 1000 with 700 held leaves 300 short, and
                    // GetNeedDiamondOneSource converts those 300 into the diamond cost shown in
                    // message 214104.
                    int needDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(lackGold, (SourceType)pricetype);

                    string msg = string.Format(Lang.GetUIString(214104), needDiamond);
                    Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(msg, OnUseDiamondSupplyCheck, SourceType.Diamond, needDiamond);
                    return;
                }
                else
                {
                    SendBuyItem();
                }
            }
            else
            {
                //不能购买

                if (mActivityData.presentprice > Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)pricetype))
                {
                    //货币不足
                    string mResourceName = Singleton<TableDataManager>.GetInstance().resource.GetString(pricetype, "name");
                    string mMsg = string.Format(Lang.GetUIString(19701), mResourceName);
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(mMsg, MessageAlertType.CENTRE);
                    return;
                }
                else
                {
                    SendBuyItem();
                }
            }
        }
        else
        {
            //钻石购买
            string msg = string.Format(Lang.GetUIString(19702), mActivityData.presentprice);
            // The confirmation shows the diamond price, and the balance is checked only after the
            // player accepts, in OnUseDiamondSupplyCheck01.
            Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(msg, OnUseDiamondSupplyCheck01, SourceType.Diamond, mActivityData.presentprice);
        }
    }

    /// <summary>
    /// Callback for the diamond-price box: on accept it sends the purchase if enough diamonds are
    /// held, otherwise it offers to buy diamonds.
    /// </summary>
    void OnUseDiamondSupplyCheck01(bool arg1)
    {
        SourceType mSrcType = SourceType.Diamond;
        int NeedDiamond = mActivityData.presentprice;
        if (arg1)
        {
            if (NeedDiamond > Singleton<PlayerManager>.GetInstance().GetMoney(mSrcType))
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), string.Empty, string.Empty);
            }
            else
            {
                SendBuyItem();
            }
        }
    }

    /// <summary>
    /// Callback for the shortfall box: it recomputes the missing amount and diamond cost from
    /// current balances, since they may have changed while the box was open, then sends or offers
    /// to buy diamonds.
    /// </summary>
    void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (Tempb)
        {
            int pricetype = mActivityData.pricetype;
            int lackGold = mActivityData.presentprice - Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)pricetype);
            int needDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(lackGold, (SourceType)pricetype);
            if (needDiamond > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), string.Empty, string.Empty);
                return;
            }
            SendBuyItem();
        }
    }

    /// <summary>
    /// Sends buy request 12603 with the player guid and activity id, and locks the screen until
    /// SendBuyItemResponse unlocks it.
    /// </summary>
    void SendBuyItem()
    {
        msg_c2g_act_limit_buy mMsg = new msg_c2g_act_limit_buy()
        {
            guid = Singleton<PlayerManager>.GetInstance().Guid,
            id = mActivityData.id,
        };
        NetController.Send<msg_c2g_act_limit_buy>(12603, mMsg, true);

        Singleton<LockCanvasManager>.GetInstance().LockScreen();
    }

    void SendBuyItemResponse(object sender, EventArgs pk)
    {
         // Unlocks first, so a failed result (non-zero) still releases the screen, and it leaves
         // the panel open with nothing granted.
         Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_act_limit_buy retMsg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_act_limit_buy>();
        // On success it grants items, heroes, treasures and traps from the reply and sets the
        // money totals before showing the rewards.
        if (retMsg.result == 0)
        {
            for (int i = 0; i < retMsg.item.Count; i++)
            {
                Singleton<ItemManager>.GetInstance().GetSpecialItem(retMsg.item[i].itemid).AddItemCount((int)retMsg.item[i].count);
                Singleton<ItemManager>.GetInstance().GetSpecialItem(retMsg.item[i].itemid).isNesItem = retMsg.item[i].isnew;
            }

            if (retMsg.hero != null && retMsg.hero.Count > 0)
            {
                Singleton<ArmyHeroManager>.GetInstance().AddHero(retMsg.hero, FirebaseAnalytics.Param.items_compose_and_use);
            }

            if (retMsg.treasure != null && retMsg.treasure.Count > 0)
            {
                Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(retMsg.treasure, "使用道具");
            }

            if (retMsg.trap != null && retMsg.trap.Count > 0)
            {
                Singleton<PlayerData>.GetInstance().SetData(retMsg.trap, "使用道具");
            }
 
            Singleton<PlayerManager>.GetInstance().SetMoney(retMsg.money, "购买限时礼包", 0);

            // The reward display is built from the reply's items, resources, heroes, traps and
            // treasures, and when it finishes ClosePanelNorParas removes the activity and closes
            // the panel.
            Queue<GetObj> _datas = UIHellper.GetDataQueue(new object[]{retMsg.item,retMsg.reward_res,
                retMsg.hero,retMsg.trap,retMsg.treasure});
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(_datas, ClosePanelNorParas);
        }
    }

    /// <summary>
    /// Adapter that lets the parameterless reward-display callback run OverCount.
    /// </summary>
    void ClosePanelNorParas()
    {
        OverCount();
    }

    /// <summary>
    /// Splits a config string at its first "]": "[tag]Hello" sends "[tag]" to the outline/shadow
    /// styling and displays "Hello". Without any "]", the style part is empty and the whole string
    /// is shown.
    /// </summary>
    void SetText(Text pText,string pStr)
    {
        UIHellper.SetTextOutlineAndShadow(pText.gameObject,pStr.Substring(0,pStr.IndexOf("]")+1));
        pText.text = pStr.Substring(pStr.IndexOf("]") + 1, pStr.Length - pStr.IndexOf("]") - 1);
    }

    void SetTextCongratulation(Text pText, string pStr)
    {
        UIHellper.SetTextOutlineAndShadow(pText.gameObject,pStr.Substring(0, pStr.IndexOf("]")+1));
        pText.text = pStr.Substring(pStr.IndexOf("]") + 1, pStr.Length - pStr.IndexOf("]") - 1);
    }

    /// <summary>
    /// A Buy tap only starts the cap checks; payment and sending happen later in SendGetMails.
    /// </summary>
    void OnButtonBuyClick(GameObject go, PointerEventData eventData)
    {
        JudgeIfAfterGetMoreThanLimit();
    }

    /// <summary>
    /// Destroys every TimeLimitActivityBg found under ImageFrontBg, including inactive ones.
    /// </summary>
    void CleanImageFrontBg()
    {
        TimeLimitActivityBg[] ttlabgs = ImageFrontBg.GetComponentsInChildren<TimeLimitActivityBg>();

        for (int i = 0; i < ttlabgs.Length; i++)
        {
            Destroy(ttlabgs[i].gameObject);
        }
    }
}
