/*
 * Drives the shop screen: it builds one tab per shop, asks the server for the selected shop's
 * goods, lists them, and runs the buy and refresh flows. The selected shop is held in
 * ShoppingMalManager.ClickType, which every request and lookup reads, so it must be set before
 * GetServerShopData or Init runs. Tab and goods clicks arrive as Messenger broadcasts and server
 * replies arrive through NetMsgQueue handlers. Each reply stores the goods in ShoppingMalManager
 * and then calls Init to rebuild the list. Requests lock the screen and the reply handlers unlock
 * it, while ShoppongMalItemData carries one listed good from the list to its item view and the buy
 * panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;
using NetProto;
using Common.Base;

public class ShopCanvas : UIPanel
{
    public GameObject mPartitionGrid;
    public GameObject mListGrid;
    public GameObject mRefreshBtn;
    public GameObject mBuyPanel;
    public GameObject mBuyFrontBg;
    public GameObject mBuyBtn;
	public GameObject mAddBtn;
	public GameObject mDelBtn;
	public GameObject mMaxBtn;
    public GameObject mCloseBuyBtn;
    public GameObject mCloseBtn;
    public AtlasImage mDimImg;
    public Text mDimNumText;
    public AtlasImage mIntegralImg;
    public Text mIntegralNumText;
    public AtlasImage mHonorImg;
    public Text mHonorNumText;
    public AtlasImage mSoulStoneImg;
    public Text mSoulStoneNumText;

    public Text ItemName;
	public Text mTotalText;
	public Text mItemBuyNumText;
    public Text mItemInfo;
	public Text mItemHaveNumText;
	public AtlasImage mItemImg;
	public AtlasImage mItemFreamImg;
    public AtlasImage mTotalCostTypeImg;
    public Text HaveResText;

    public Text RefTimeText;
    public GameObject mRefBrn;

    /// <summary>
    /// Goods chosen in the list. SetCurGoods sets it, and the buy panel, the add, remove and max
    /// buttons and the purchase flow all read it, so none of them may run before a good is chosen.
    /// </summary>
    private ShoppongMalItemData mCurShoppingMalItem;

	/// <summary>
	/// Quantity in the buy panel. The buttons keep it between 0 and the good's Num, and
	/// InitBuyPanel resets it to 1.
	/// </summary>
	private int mBuyNum = 1;
    /// <summary>
    /// Wood needed for the current purchase, recomputed as CostNum × mBuyNum before each check.
    /// </summary>
    private int mNeedWood;

    void Start()
    {
        
    }

    /// <summary>
    /// Registers the shop's listeners. RemoveEventHandlers undoes the same set so that no handler
    /// outlives the panel.
    /// </summary>
    protected override void AddEventHandlers() 
    {
        Messenger.AddListener<PartitionItem>("SET_SHOP_CUR_PARTITION", SetCurItem);
        Messenger.AddListener<ShoppongMalItemData>("SET_SHOP_CUR_GOODS", SetCurGoods);

		// These handlers parse the load, buy and refresh replies; the load and refresh requests
		// are sent below with ids 11700 and 11702.
		NetMsgQueue.AddHandler(21700, OnLoadShopData);
		NetMsgQueue.AddHandler(21701, OnBuyItem);
        NetMsgQueue.AddHandler(21702, OnRefreshGoods);

        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(mCloseBuyBtn, OnCloseBuyPanel);
        EventTriggerManager.SetClickHandler(mBuyBtn, OnClickBuyBtn);
		EventTriggerManager.SetClickHandler(mAddBtn, OnClickAddBtn);
		EventTriggerManager.SetClickHandler(mDelBtn, OnClickDelBtn);
		EventTriggerManager.SetClickHandler(mMaxBtn, OnClickMaxBtn);
        EventTriggerManager.SetClickHandler(mRefBrn, OnClickRefBtn);
        EventTriggerManager.SetClickHandler(mBuyPanel, OnCloseBuyPanel);
        EventTriggerManager.SetClickHandler(mBuyFrontBg, null);
    }

    protected override void RemoveEventHandlers() 
    {
        Messenger.RemoveListener<PartitionItem>("SET_SHOP_CUR_PARTITION", SetCurItem);
        Messenger.RemoveListener<ShoppongMalItemData>("SET_SHOP_CUR_GOODS", SetCurGoods);

		NetMsgQueue.RemoveHandler(21700, OnLoadShopData);
		NetMsgQueue.RemoveHandler(21701, OnBuyItem);
        NetMsgQueue.RemoveHandler(21702, OnRefreshGoods);

        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mCloseBuyBtn, null);
        EventTriggerManager.SetClickHandler(mBuyBtn, null);
		EventTriggerManager.SetClickHandler(mAddBtn, null);
		EventTriggerManager.SetClickHandler(mDelBtn, null);
		EventTriggerManager.SetClickHandler(mMaxBtn, null);
        EventTriggerManager.SetClickHandler(mRefBrn, null);
        EventTriggerManager.SetClickHandler(mBuyPanel, null);
        EventTriggerManager.SetClickHandler(mBuyFrontBg, null);
    }

    /// <summary>
    /// Requests goods for the current ClickType and builds the tabs. The goods list itself is drawn
    /// later, by Init, when the load reply arrives.
    /// </summary>
    protected override void OnOpenPanel()
    {
        GetServerShopData();
        InifShopType();
        Messenger.Broadcast("NOTIFY_Shop_Open");
        MonoSingleton<GuideCanvasController>.GetInstance().ClearArrow();
    }

    protected override void OnClosePanel()
    {
        // Resets the selected shop to 1, so the next opening starts on that shop whatever tab was
        // last chosen.
        Singleton<ShoppingMalManager>.GetInstance().ClickType = 1;
    }

    private void OnCloseBuyPanel(GameObject go, PointerEventData eventData)
    {
        mBuyPanel.SetActive(false);
    }

    private void OnClickBuyBtn(GameObject go, PointerEventData eventData)
    {

        // Only shop type 3 checks wood before buying; any other shop sends the request straight
        // away without a local balance check.
        if (Singleton<ShoppingMalManager>.GetInstance().ClickType == 3)
        {
            mNeedWood = mCurShoppingMalItem.CostNum * mBuyNum;
            // Example: CostNum 40 and mBuyNum 3 need 120 wood. With 100 owned, the missing 20 are
            // priced in diamonds and the player is asked to pay them.
            if (mNeedWood > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Wood))
            {
                int diamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(mNeedWood - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Wood)
                    , SourceType.Wood);
                string message = string.Format(Lang.GetUIString(214104), diamond);
                // The player's answer comes back in OnUseDiamondSupplyCheck, and the purchase
                // waits until then.
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(message, OnUseDiamondSupplyCheck
                    , SourceType.Diamond, diamond);
            }
            else
            {
                SendBuyItem();
                mBuyPanel.SetActive(false);
            }
        }
        else
        {
            SendBuyItem();
            mBuyPanel.SetActive(false);
        }
    }

    private void OnUseDiamondSupplyCheck(bool Tempb)
    {
        //点的是取消
        if (!Tempb)
        {
            return;
        }

        // Recomputed because the dialog ran in between. If the diamonds needed for the missing
        // wood exceed the player's balance, the go-buy-diamonds prompt is shown and nothing is
        // bought.
        mNeedWood = mCurShoppingMalItem.CostNum * mBuyNum;
        int diamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(mNeedWood - Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Wood)
                , SourceType.Wood);
        if (diamond > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
        {
            UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(214104), string.Empty);
            mBuyPanel.SetActive(false);
        }
        else
        {
            SendBuyItem();
            mBuyPanel.SetActive(false);
        }
    }

    private void OnClickRefBtn(GameObject go, PointerEventData eventData)
    {
        ShopData NowData = Singleton<ShoppingMalManager>.GetInstance().GetShopDataByType(Singleton<ShoppingMalManager>.GetInstance().ClickType);
        // A RefreshCostType of -1 gives no refresh here; Init also hides the refresh button and
        // time for such shops.
        if (NowData.RefreshCostType == -1)
        {
            return;
        }
        string message = string.Format(Lang.GetUIString(217410), NowData.RefreshCostNum);
        // The confirmation shows the diamond price, and OnRefShop runs with the player's choice.
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(message, OnRefShop, SourceType.Diamond, NowData.RefreshCostNum);
    }

    public void OnRefShop(bool b)
    {
        if (b)
        {
            ShopData NowData = Singleton<ShoppingMalManager>.GetInstance().GetShopDataByType(Singleton<ShoppingMalManager>.GetInstance().ClickType);
            // A RefreshCostNum of 0 sends no refresh request. Otherwise the diamond balance must
            // cover the cost before SendRefreshGoods runs.
            if (NowData.RefreshCostNum != 0)
            {
                if (NowData.RefreshCostNum > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
                {
                    UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
                    return;
                }

                    SendRefreshGoods();
            }
        }
    }

	private void InifShopType()
	{
        // Tabs are destroyed and rebuilt from every shop in the manager's dictionary, in its
        // enumeration order.
        ClearShopTypeList();
		Dictionary<int, ShopData> shops = Singleton<ShoppingMalManager>.GetInstance().GetShopDataDic();
		PartitionItem tempp = Util.LoadResource<PartitionItem>("Prefab/Control/PartitionItem");
		foreach (var shop in shops)
		{
		    // Shops with id 101 or 120 get no tab.
		    if (shop.Value.mID == 101 || shop.Value.mID == 120)
		    {
		        continue;
		    }

            PartitionItem temppartitionitem = GameObject.Instantiate<PartitionItem>(tempp);
			temppartitionitem.Init(shop.Value);
			temppartitionitem.transform.SetParent(mPartitionGrid.transform);
			temppartitionitem.transform.localPosition = Vector3.zero;
			temppartitionitem.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Rebuilds the header and goods list for the shop in ClickType, using the data
	/// ShoppingMalManager currently holds; called after server replies.
	/// </summary>
	public void Init()
	{
        ClearList();
		ShopData NowData = Singleton<ShoppingMalManager>.GetInstance().GetShopDataByType(Singleton<ShoppingMalManager>.GetInstance().ClickType);

        // The header shows the Diamond, HONOR and Hero_EXP balances, and each icon gets a resource
        // tip with its own id.
        UIHellper.SetClickTip(mDimImg.gameObject, TipTypes.Resource, 0);
        mDimNumText.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond).ToString();
        UIHellper.SetClickTip(mHonorImg.gameObject, TipTypes.Resource, 11);
        mHonorNumText.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.HONOR).ToString();
        UIHellper.SetClickTip(mSoulStoneImg.gameObject, TipTypes.Resource, 5);
        mSoulStoneNumText.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Hero_EXP).ToString();

        // The refresh time and button are shown only for shops whose refresh cost type is not -1.
        if (NowData.RefreshCostType == -1)
        {
            RefTimeText.gameObject.SetActive(false);
            mRefBrn.SetActive(false);
        }
        else
        {
            RefTimeText.gameObject.SetActive(true);
            mRefBrn.SetActive(true);
            RefTimeText.text = GetNowTime();
        }
        
        // Stops any goods load still running from an earlier Init, so it cannot keep adding items
        // to the list that was just cleared.
        StopAllCoroutines();

        GameObject tempgo = Util.LoadResource<GameObject>("Prefab/Control/ShoppingMalItem");
        
        StartCoroutine(IELoadGoods(NowData, tempgo));
	}

    /// <summary>
    /// Builds one list item per index from 0 to RefreshGoodsNum-1, so every SaleGoods array and
    /// OnlyID needs at least RefreshGoodsNum entries. The sale type picks which table supplies the
    /// name, quality, icon and text, and which atlas and type badge are used.
    /// </summary>
    private IEnumerator IELoadGoods(ShopData shopdata, GameObject temps)
    {
        for (int i = 0; i < shopdata.RefreshGoodsNum; i++)
        {
            // Yields before each item, so the list fills over successive frames rather than all at
            // once.
            yield return new WaitForSeconds(0.0f);
            ShoppongMalItemData temp = new ShoppongMalItemData();
            // Type 100 reads heroesTable by the raw goods id.
            if (shopdata.SaleGoodsType[i] == 100)
            {
                temp.Name = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i],
                    "name");
                temp.Quality = Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(shopdata.SaleGoodsID[i],
                    "grade");
                temp.IconPath = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i],
                    "fighthead");
                temp.Represent = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i],
                    "represent");
                temp.AtlasName = "Herohead";
                temp.mTypeImgName = "type_hero";
            }
            else if (shopdata.SaleGoodsType[i] == 101)
            {
                // Types 101 and 103 pack quality into the last two digits: id 30205 gives quality
                // 5 and table row 30200. For type 101 the description is entry [quality] of that
                // row's remarks array, so the array must be longer than the quality.
                int quality = shopdata.SaleGoodsID[i] % 100;
                temp.Name = Singleton<TableDataManager>.GetInstance().treasureTable.GetString(
                shopdata.SaleGoodsID[i] / 100 * 100, "name");
                temp.Quality = quality;
                temp.IconPath = Singleton<TableDataManager>.GetInstance().treasureTable.GetString(
                    shopdata.SaleGoodsID[i] / 100 * 100, "icon");
                temp.Represent = Singleton<TableDataManager>.GetInstance().treasureTable.GetStringArray(
                    shopdata.SaleGoodsID[i] / 100 * 100, "remarks")[quality];
                temp.AtlasName = "Teasure";
                temp.mTypeImgName = "type_artifact";
            }
            else if (shopdata.SaleGoodsType[i] == 102)
            {
                temp.Name = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "name");
                temp.Quality = Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(shopdata.SaleGoodsID[i],
                    "quality");
                temp.IconPath = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i],
                    "icon");
                temp.Represent = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i],
                    "remarks");
                temp.AtlasName = "Goods";
                temp.mTypeImgName = "type_goods";
            }
            else if (shopdata.SaleGoodsType[i] == 103)
            {
                int quality = shopdata.SaleGoodsID[i] % 100;
                temp.Name = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(
                            shopdata.SaleGoodsID[i] / 100 * 100, "name");
                temp.Quality = quality;
                temp.IconPath = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(
                    shopdata.SaleGoodsID[i] / 100 * 100, "listpic");
                temp.Represent = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(
                    shopdata.SaleGoodsID[i] / 100 * 100, "represent");
                temp.AtlasName = "Totemandtrap";
                temp.mTypeImgName = "type_trap";
            }
            else if (shopdata.SaleGoodsType[i] == 104)
            {
                // Type 104 has no quality and reads captainTable.
                temp.Name = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i],
                    "name");
                temp.Quality = 0;
                temp.IconPath = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i],
                    "portrait");
                temp.Represent = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i],
                    "remarks");
                temp.AtlasName = "Squad";
                temp.mTypeImgName = "type_hero";
            }
            else
            {
                // Any other type is a resource: its name doubles as the description, and its icon
                // comes from icon_bg.
                temp.Name = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "name");
                temp.Represent = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "name");
                temp.Quality = 0;
                temp.IconPath = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i],
                    "icon_bg");
                temp.AtlasName = "Currency";
                temp.mTypeImgName = "type_resources";
            }
            temp.Num = shopdata.SaleGoodsNum[i];
            temp.CostNum = shopdata.SaleGoodsCostNum[i];
            // Id is the index into the shop's arrays, which SendBuyItem uses both to send the
            // purchase and to look up the sale type.
            temp.Id = i;
            temp.CostType = shopdata.SaleGoodsCosttype[i];
            temp.OnlyId = shopdata.OnlyID[i];
            ShoppingMalItem ttttt = GameObject.Instantiate<GameObject>(temps).GetComponent<ShoppingMalItem>();
            ttttt.Init(temp);
            ttttt.transform.SetParent(mListGrid.transform);
            ttttt.transform.localScale = Vector3.one;
            ttttt.transform.localPosition = Vector3.zero;
        }
        yield return null;
    }
    
	/// <summary>
	/// Fills the buy panel for mCurShoppingMalItem and starts the quantity at 1. Example: with
	/// CostNum 50 and Num 3 it shows 1/3 and a total of 50; Add then gives 2/3 and 100, and Max
	/// gives 3/3 and 150.
	/// </summary>
	public void InitBuyPanel()
	{
        mItemFreamImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mCurShoppingMalItem.Quality);
        mItemImg.atlas = Singleton<AtlasManager>.GetInstance().GetAtlas(string.Format("{0}", mCurShoppingMalItem.AtlasName));
		mItemImg.spriteName = mCurShoppingMalItem.IconPath;
		ItemName.text = mCurShoppingMalItem.Name;
		mItemInfo.text = mCurShoppingMalItem.Represent;
		mBuyNum = 1;
		mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
		mItemHaveNumText.text = string.Format(Lang.GetUIString(217302), mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
        mTotalCostTypeImg.spriteName = _GetCostImgName(mCurShoppingMalItem.CostType);
	}

	// 加1
	private void OnClickAddBtn(GameObject go, PointerEventData eventData)
	{
		if (mBuyNum < mCurShoppingMalItem.Num)
			++mBuyNum;
		mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
	}

	// 减1
	private void OnClickDelBtn(GameObject go, PointerEventData eventData)
	{
		// The quantity can go down to 0, which shows a total of 0.
		if (mBuyNum > 0)
			--mBuyNum;
		mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
	}

	// 加到最大
	private void OnClickMaxBtn(GameObject go, PointerEventData eventData)
	{
		// Max only ever raises the quantity, to the good's Num.
		if (mBuyNum < mCurShoppingMalItem.Num)
			mBuyNum = mCurShoppingMalItem.Num;
		mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
	}

    private string _GetCostImgName( int type )
    {
        string iconPath = Singleton<TableDataManager>.GetInstance().resource.GetString((int)type, "icon");
        return iconPath;
    }

	private void ClearList()
	{
		// Removes every goods item from the list grid.
		for (int i = mListGrid.transform.childCount - 1; i >= 0; --i)
		{
			Destroy(mListGrid.transform.GetChild(i).gameObject);
		}
	}

	private void ClearShopTypeList()
	{
		for (int i = mPartitionGrid.transform.childCount - 1; i >= 0; --i)
		{
			Destroy(mPartitionGrid.transform.GetChild(i).gameObject);
		}
	}

    /// <summary>
    /// Handles a tab click: stores the tab id as the selected shop and requests its goods. The list
    /// is rebuilt when the reply arrives.
    /// </summary>
    public void SetCurItem(PartitionItem curitem)
    {
        Singleton<ShoppingMalManager>.GetInstance().ClickType = curitem.GetId();
        GetServerShopData();
    }

    /// <summary>
    /// Handles a goods click from ShoppingMalItem: opens the buy panel and fills it for that good.
    /// </summary>
    public void SetCurGoods(ShoppongMalItemData goods)
    {
        mCurShoppingMalItem = goods;
        mBuyPanel.SetActive(true);
        InitBuyPanel();
    }

    private void GetServerShopData()
    {
		msg_c2g_shop_load_goods msg = new msg_c2g_shop_load_goods();
        msg.charguid = Singleton<PlayerManager>.GetInstance().Guid;
        msg.shop_id = (uint)Singleton<ShoppingMalManager>.GetInstance().ClickType;
        // Locks input until OnLoadShopData unlocks it.
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
		NetController.Send<msg_c2g_shop_load_goods>(11700, msg, true);
    }

	private void OnLoadShopData(System.Object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
		msg_g2c_shop_load_goods msg = (msg_g2c_shop_load_goods)((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_shop_load_goods>();
		// The manager's goods are replaced only on a zero result, but Init redraws in every case,
		// using the previous data if the load did not succeed.
		if ((int)msg.result == 0)
        {
            Singleton<ShoppingMalManager>.GetInstance().SetShopData(msg.goods);
        }
        Init();
    }

    private void SendBuyItem()
    {
        ShopData NowData = Singleton<ShoppingMalManager>.GetInstance().GetShopDataByType(Singleton<ShoppingMalManager>.GetInstance().ClickType);
        // The screen is locked only when the helper reports the request as sent; OnBuyItem unlocks
        // it.
        if (UIHellper.SendC2g_shop_buy_goods(Singleton<ShoppingMalManager>.GetInstance().ClickType, mCurShoppingMalItem.Id, mBuyNum, NowData.SaleGoodsType[mCurShoppingMalItem.Id]))
        {
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
        }
    }

    private void OnBuyItem(System.Object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_shop_buy_goods msg = (msg_g2c_shop_buy_goods)((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_shop_buy_goods>();
        // On a zero result the goods, balances, heroes, items, traps and treasures are all updated
        // from the reply.
        if ((int)msg.result == 0)
        {
            Singleton<ShoppingMalManager>.GetInstance().SetShopData(msg.goods);
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.shop_buy_goods, 0);
            Singleton<ArmyHeroManager>.GetInstance().AddHero(msg.hero, FirebaseAnalytics.Param.shop_buy_goods);
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(msg.item, true, "商店购买");
            Singleton<PlayerData>.GetInstance().SetData(msg.trap, "商店购买");
            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msg.trea, "商店购买");
        }
        // The received objects are shown and the list is rebuilt even when the result is not 0.
        var list = UIHellper.GetDataQueue(msg.item, msg.hero, msg.trap, msg.trea);
        MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(list, null);
        Init();
    }

    /// <summary>
    /// Returns the text for the next refresh hour, read from row 1 of the shop table whatever shop
    /// is selected. Example: with hours [9,12,21], 14 o'clock gives 21, while at 22 no hour is
    /// later, so it wraps to 9. A one-entry array whose hour has passed gives an empty string.
    /// </summary>
    private string GetNowTime()
    {
        int hour = System.DateTime.Now.Hour;
        int[] refreshtiem = Singleton<TableDataManager>.GetInstance().shopTable.GetIntArray(1, "refreshtime");
        for (int i = 0; i < refreshtiem.Length; i++)
        {
            if (hour < refreshtiem[i])
            {
                return string.Format(Lang.GetUIString(17302), refreshtiem[i]);
            }
        }
        if (refreshtiem.Length > 1)
        {
            return string.Format(Lang.GetUIString(17302), refreshtiem[0]);
        }
        return string.Empty;
    }

    private void SendRefreshGoods()
    {
        msg_c2g_shop_refresh_goods msg = new msg_c2g_shop_refresh_goods();
        msg.charguid = Singleton<PlayerManager>.GetInstance().Guid;
        msg.shop_id = (uint)Singleton<ShoppingMalManager>.GetInstance().ClickType;
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetController.Send<msg_c2g_shop_refresh_goods>(11702, msg, true);
    }

    private void OnRefreshGoods(System.Object sender, System.EventArgs pk)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_shop_refresh_goods msg = (msg_g2c_shop_refresh_goods)((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_shop_refresh_goods>();
        if ((int)msg.result == 0)
        {
            // Unlike the load and buy replies, this one rebuilds the list only on a zero result;
            // the screen is unlocked either way.
            Singleton<ShoppingMalManager>.GetInstance().SetShopData(msg.goods);
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.shop_refresh_goods, 0);
            Init();
        }
    }
}

public class ShoppongMalItemData
{
    public int Quality;
    public string Name;
    public string IconPath;
    public string Represent;
    public int CostNum;
    public int Num;
    public int CostType;
    public int Id;
    public int OnlyId;
    public string AtlasName;
    public string mTypeImgName;
}
