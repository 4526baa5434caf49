/*
 * Shows a timed promotion shop: a countdown to the promotion's close, a grid of goods and a buy
 * panel. Show runs on the LOAD_PROMOINTION_BASE1 broadcast while the view is enabled. It binds the
 * buttons, listens for SET_SHOP_CUR_GOODS, draws the countdown and requests the goods of shop 250.
 * The reply is stored in PromontionManager, and InitGoods rebuilds the grid one XSGMItem per
 * frame. A clicked cell broadcasts its data to SetCurGoods, which opens the buy panel for choosing
 * a quantity. A purchase sends the chosen index and count, and a successful reply updates the
 * player's holdings and reruns Show.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class PromotionView_6 : PromotionViewBse
{
    /// <summary>
    /// Parent of the goods cells; Clear empties it before each rebuild, so every rebuild starts
    /// from an empty grid.
    /// </summary>
    public GameObject mGrid;
    public Text mName;
    public Text mText;
    public Text ItemName;
    public Text mTotalText;
    public Text mItemBuyNumText;
    public Text mItemInfo;
    public Text mItemHaveNumText;

    public AtlasImage mItemImg;
    public AtlasImage mItemFreamImg;
    public AtlasImage mTotalCostTypeImg;

    public GameObject mBuyBtn;
    public GameObject mAddBtn;
    public GameObject mDelBtn;
    public GameObject mMaxBtn;

    /// <summary>
    /// Buy panel root; SetCurGoods opens it, and its close button or a sent purchase hides it
    /// again.
    /// </summary>
    public GameObject mBuyPanel;
    public GameObject mCloseBuyBtn;
    /// <summary>
    /// Quantity on the buy panel. It resets to 1 whenever a good is selected, and the buttons keep
    /// it between 0 and the good's Num.
    /// </summary>
    private int mBuyNum = 1;
    /// <summary>
    /// Good currently on the buy panel. Only SetCurGoods sets it, so the panel buttons and
    /// SendBuyItem rely on a good having been selected first.
    /// </summary>
    ShoppongMalItemData mCurShoppingMalItem;
    /// <summary>
    /// Shop data the grid was built from. Each cell's Id is an index into these arrays, so a
    /// purchase reads the sale type from here.
    /// </summary>
    ShopData shopdata;

    protected override void AddEvent() 
    { 
    
    }
    /// <summary>
    /// Unbinds the panel buttons and drops the goods-selection listener that Show registered.
    /// </summary>
    protected override void OnDispose()
    {
        EventTriggerManager.SetClickHandler(mAddBtn, null);
        EventTriggerManager.SetClickHandler(mCloseBuyBtn, null);
        EventTriggerManager.SetClickHandler(mBuyBtn, null);
        EventTriggerManager.SetClickHandler(mAddBtn, null);
        EventTriggerManager.SetClickHandler(mDelBtn, null);
        EventTriggerManager.SetClickHandler(mMaxBtn, null);
        Messenger.RemoveListener<ShoppongMalItemData>("SET_SHOP_CUR_GOODS", SetCurGoods);
    }
    /// <summary>
    /// Undoes the same bindings as OnDispose.
    /// </summary>
    protected override void RemoveEvent()
    {
        EventTriggerManager.SetClickHandler(mAddBtn, null);
        EventTriggerManager.SetClickHandler(mCloseBuyBtn, null);
        EventTriggerManager.SetClickHandler(mBuyBtn, null);
        EventTriggerManager.SetClickHandler(mAddBtn, null);
        EventTriggerManager.SetClickHandler(mDelBtn, null);
        EventTriggerManager.SetClickHandler(mMaxBtn, null);
        Messenger.RemoveListener<ShoppongMalItemData>("SET_SHOP_CUR_GOODS", SetCurGoods);
    }

    /// <summary>
    /// Runs on each LOAD_PROMOINTION_BASE1 broadcast and again after each successful purchase. Each
    /// run rebinds the handlers, draws the countdown and requests fresh goods.
    /// </summary>
    protected override void Show(PromontionTabTogVo data)
    {
        EventTriggerManager.SetClickHandler(mAddBtn, OnClickAddBtn);
        EventTriggerManager.SetClickHandler(mCloseBuyBtn, OnCloseBuyPanel);
        EventTriggerManager.SetClickHandler(mBuyBtn, OnClickBuyBtn);
        EventTriggerManager.SetClickHandler(mAddBtn, OnClickAddBtn);
        EventTriggerManager.SetClickHandler(mDelBtn, OnClickDelBtn);
        EventTriggerManager.SetClickHandler(mMaxBtn, OnClickMaxBtn);
        Messenger.AddListener<ShoppongMalItemData>("SET_SHOP_CUR_GOODS", SetCurGoods);
        mName.text = data.Name;
        int endTime = (int)mData.CloseTime[0];
        ulong nowt = Common.Base.Singleton<ServerTimer>.GetInstance().GetServerTime();
        // The close time is multiplied by 1000 so it can be compared with server time. A deadline
        // that has passed gives 0 rather than wrapping the unsigned subtraction. Example: close
        // 2000 and now 1999400 give 600.
        ulong timerem = (ulong)endTime * 1000 > nowt ? (ulong)endTime * 1000 - nowt : 0;
        // The localized template may contain literal backslash-n sequences; they become real line
        // breaks before the remaining time is inserted.
        mText.text = string.Format(Common.Base.Lang.GetUIString(218972).Replace("\\n", "\n"),Util.GetNeedTimeStr(timerem));
        GetServerShopData();
    }
    private void GetServerShopData()
    {
        NetProto.msg_c2g_shop_load_goods package = new NetProto.msg_c2g_shop_load_goods();
        package.charguid = Common.Base.Singleton<PlayerManager>.GetInstance().Guid;
        package.shop_id = 250;
        // The reply handler is registered before the send, and the screen stays locked until
        // OnLoadShopData unlocks it. SendBuyItem uses the same shop id 250.
        NetMsgQueue.AddHandler(NetProto.SERVER_MSG_CODE.GC_SHOP_LOAD_GOODS, OnLoadShopData);
        LockCanvasManager.GetInstance().LockScreen();
        NetController.Send<NetProto.msg_c2g_shop_load_goods>(NetProto.CLIENT_MSG_CODE.CG_SHOP_LOAD_GOODS, package, true);
    }
    void OnLoadShopData(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        // One-shot reply: the handler removes itself, so a later load does not run it twice.
        NetMsgQueue.RemoveHandler(NetProto.SERVER_MSG_CODE.GC_SHOP_LOAD_GOODS, OnLoadShopData);
        NetProto.msg_g2c_shop_load_goods package = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_shop_load_goods>();
        if (package.result == 0)
        {
            Common.Base.Singleton<PromontionManager>.GetInstance().SetShopData(package.goods);
        }
        // Runs whatever the result. On failure the manager keeps its earlier shop data, and the
        // grid is rebuilt from that.
        InitGoods();
    }
    void Start()
    {
    }
    void Update()
    {
    }

    void OnEnable()
    {
        Messenger.AddListener<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", Show);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", Show);
    }
    void ClearList()
    {
        for (int i = this.mGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(this.mGrid.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Rebuilds the grid from the manager's current shop data. Stopping coroutines first keeps an
    /// unfinished earlier load from adding cells after the grid is cleared.
    /// </summary>
    public void InitGoods()
    {
        shopdata = Common.Base.Singleton<PromontionManager>.GetInstance().GetShopDataByType();
        StopAllCoroutines();
        Clear();
        GameObject temps = Util.LoadResource<GameObject>("Prefab/Control/XSGMItem");
        StartCoroutine(IELoadGoods(shopdata, temps));
    }
    /// <summary>
    /// Creates one cell per refreshed good and waits between cells, so a long list is spread over
    /// several frames. The sale type picks the table and atlas that supply name, quality, icon and
    /// description. Any other type falls back to the resource table.
    /// </summary>
    IEnumerator IELoadGoods(ShopData shopdata, GameObject temps)
    {
        for (int i = 0; i < shopdata.RefreshGoodsNum; i++)
        {
            yield return new WaitForSeconds(0);
            ShoppongMalItemData data = new ShoppongMalItemData();
            if (shopdata.SaleGoodsType[i] == 100)
            {
                data.Name = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "name");
                data.Quality = Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(shopdata.SaleGoodsID[i], "grade");
                data.IconPath = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "fighthead");
                data.Represent = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "represent");
                data.AtlasName = "Herohead";
                data.mTypeImgName = "type_hero";
            }
            else if (shopdata.SaleGoodsType[i] == 101)
            {
                // Treasure ids keep the quality in their last two digits. For example, 12305 reads
                // row 12300 with quality 5, and that quality also indexes the remarks array.
                int qulity = shopdata.SaleGoodsID[i] % 100;
                data.Name = Singleton<TableDataManager>.GetInstance().treasureTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "name");
                data.Quality = qulity;
                data.IconPath = Singleton<TableDataManager>.GetInstance().treasureTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "icon");
                data.Represent = Singleton<TableDataManager>.GetInstance().treasureTable.GetStringArray(shopdata.SaleGoodsID[i] / 100 * 100, "remarks")[qulity];
                data.AtlasName = "Teasure";
                data.mTypeImgName = "type_artifact";
            }
            else if (shopdata.SaleGoodsType[i] == 102)
            {
                data.Name = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "name");
                data.Quality = Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(shopdata.SaleGoodsID[i], "quality");
                data.IconPath = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "icon");
                data.Represent = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "remarks");
                data.AtlasName = "Goods";
                data.mTypeImgName = "type_goods";
            }
            else if (shopdata.SaleGoodsType[i] == 103)
            {
                // Trap ids are split like treasure ids, but the description comes from a single
                // field rather than being picked by quality.
                int qulity = shopdata.SaleGoodsID[i] % 100;
                data.Name = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "name");
                data.Quality = qulity;
                data.IconPath = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "listpic");
                data.Represent = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "represent");
                data.AtlasName = "Totemandtrap";
                data.mTypeImgName = "type_trap";
            }
            else if (shopdata.SaleGoodsType[i] == 104)
            {
                data.Name = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "name");
                data.Quality = 0;
                data.IconPath = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "portrait");
                data.Represent = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "remarks");
                data.AtlasName = "Squad";
                data.mTypeImgName = "type_hero";
            }
            else
            {
                // Fallback for every other sale type: the name also serves as the description, and
                // quality is 0.
                data.Name = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "name");
                data.Represent = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "name");
                data.Quality = 0;
                data.IconPath = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "icon_bg");
                data.AtlasName = "Currency";
                data.mTypeImgName = "type_resources";
            }
            data.Num = shopdata.SaleGoodsNum[i];
            data.CostNum = shopdata.SaleGoodsCostNum[i];
            // Id is the position in shopdata's arrays, not a goods id. SendBuyItem uses it to
            // index SaleGoodsType.
            data.Id = i;
            data.CostType = shopdata.SaleGoodsCosttype[i];
            data.OnlyId = shopdata.OnlyID[i];
            XSGMItem shoppingMalItem = GameObject.Instantiate(temps).GetComponent<XSGMItem>();
            shoppingMalItem.Init(data);
            // SetParent keeps the world transform by default, so local scale and position are
            // reset afterwards.
            shoppingMalItem.transform.SetParent(mGrid.transform);
            shoppingMalItem.transform.localScale = Vector3.one;
            shoppingMalItem.transform.localPosition = Vector3.zero;
        }
        yield return null;
    }
    /// <summary>
    /// Destroys cells from the last child backwards. Destroy is deferred to the end of the frame,
    /// so the children still count until then.
    /// </summary>
    public void Clear()
    {
        for (int i = this.mGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(this.mGrid.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Fills the buy panel from mCurShoppingMalItem and starts at quantity 1. Both the quantity
    /// label and the owned-count text use the good's Num.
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
        // Total is unit cost times quantity. For example, 50 per unit at 3 units shows 150.
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
        mTotalCostTypeImg.spriteName = _GetCostImgName(mCurShoppingMalItem.CostType);
    }

    void OnClickAddBtn(GameObject go, PointerEventData eventData)
    {
        // Capped at the good's Num, so taps beyond the stock leave the count and total unchanged.
        if (mBuyNum < mCurShoppingMalItem.Num)
        {
            mBuyNum++;
        }
        mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
    }
    void OnClickDelBtn(GameObject go, PointerEventData eventData)
    {
        // The count can drop to 0, one below the starting quantity of 1; at 0 the total shows 0.
        if (mBuyNum > 0)
        {
            mBuyNum--;
        }
        mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
    }

    void OnClickMaxBtn(GameObject go, PointerEventData eventData)
    {
        // Jumps straight to the full stock; if the count is already at or above it, nothing
        // changes.
        if (mBuyNum < mCurShoppingMalItem.Num)
        {
            mBuyNum = mCurShoppingMalItem.Num;
        }
        mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
    }

    /// <summary>
    /// The currency icon is the icon field of the resource-table row whose key is the cost type.
    /// </summary>
    string _GetCostImgName(int type)
    {
        string name = Singleton<TableDataManager>.GetInstance().resource.GetString(type, "icon");
        return name;
    }

    void OnCloseBuyPanel(GameObject go, PointerEventData eventData)
    {
        mBuyPanel.SetActive(false);
    }
    void OnClickBuyBtn(GameObject go, PointerEventData eventData)
    {
        SendBuyItem();
        // The panel closes at once; the purchase result arrives later in OnBuyItem.
        mBuyPanel.SetActive(false);
    }

    /// <summary>
    /// Reached through the SET_SHOP_CUR_GOODS broadcast that a clicked grid cell sends.
    /// </summary>
    public void SetCurGoods(ShoppongMalItemData goods)
    {
        mCurShoppingMalItem = goods;
        mBuyPanel.SetActive(true);
        InitBuyPanel();
    }

    private void SendBuyItem()
    {
        // Sends shop 250, the good's array index, the chosen quantity and its sale type. The lock
        // and reply handler are set only when the send helper returns true, so a refused send
        // leaves the screen usable.
        if (UIHellper.SendC2g_shop_buy_goods(250, mCurShoppingMalItem.Id, mBuyNum, shopdata.SaleGoodsType[mCurShoppingMalItem.Id]))
        {
            LockCanvasManager.GetInstance().LockScreen();
            NetMsgQueue.AddHandler(NetProto.SERVER_MSG_CODE.GC_SHOP_BUY_GOODS, new System.EventHandler(OnBuyItem));
        }
    }
    void OnBuyItem(object sender, System.EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(NetProto.SERVER_MSG_CODE.GC_SHOP_BUY_GOODS, OnBuyItem);
        NetProto.msg_g2c_shop_buy_goods msg = ((EventArgsNetPackage)pk).package.GetProtoData<NetProto.msg_g2c_shop_buy_goods>();
        // On success, the reply's goods, money, heroes, items, traps and treasures are applied and
        // the gains are queued for display. Show then reruns to reload the shop and countdown. A
        // failed result only unlocks the screen.
        if (msg.result == 0)
        {
            Common.Base.Singleton<PromontionManager>.GetInstance().SetShopData(msg.goods);
            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.shop_buy_goods);
            Common.Base.Singleton<ArmyHeroManager>.GetInstance().AddHero(msg.hero, FirebaseAnalytics.Param.shop_buy_goods);
            Common.Base.Singleton<ItemManager>.GetInstance().SetItemsFormServer(msg.item, true, "商店购买");
            PlayerData.GetInstance().SetData(msg.trap, "商店购买");
            Common.Base.Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msg.trea, "商店购买");
            Queue<GetObj> mGetObjsQueue = UIHellper.GetDataQueue(new object[] { msg.item, msg.hero, msg.trap, msg.trea });
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(mGetObjsQueue, null);
            Show(mData);
        }
    }
}
