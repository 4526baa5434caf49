/*
 * Shows the goods of the shop whose id is in mShopType and handles buying and paid refreshes.
 * Opening the panel asks the server for the shop's goods. The reply is stored in
 * ShoppingMalManager, and Init rebuilds the grid one ShoppingMalItem per frame. Picking a row
 * raises SET_SHOP_CUR_GOODS, which sets mCurShoppingMalItem and opens the buy sub-panel, where
 * mBuyNum is adjusted. Buying checks the player's balance of the shop's currency, may offer a
 * diamond top-up, then sends the request with the screen locked until the reply. Buy and refresh
 * replies update the shop data and the player's holdings, then call Init again.
 */
using UnityEngine;
using System.Collections;
using NetProto;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;
using Common.Tools;
using Common.Base;
using UnityEngine.EventSystems;
using LitJson;
using System.Text;
public class FamilyShopPanel : UIPanel
{
    public GameObject mListGrid;
    public GameObject mBuyPanel;
    public GameObject mBuyBtn;
    public GameObject mAddBtn;
    public GameObject mDelBtn;
    public GameObject mMaxBtn;
    public GameObject mCloseBuyBtn;
    public GameObject mCloseBtn;
    public AtlasImage mCocContributeImg;
    public Text mCocContributeNumText;
    public Text ItemName;
    public Text mTotalText;
    public Text mItemBuyNumText;
    public Text mItemInfo;
    public Text mItemHaveNumText;
    public AtlasImage mItemImg;
    public AtlasImage mItemFreamImg;
    public AtlasImage mTotalCostTypeImg;
    public Text RefTimeText;
    public GameObject mRefBrn;
    /// <summary>
    /// Static, so every instance shares it. It is both the shop table row for the currency lookup
    /// and the shop_id sent in load, buy and refresh requests.
    /// </summary>
    public static int mShopType = 101;
    /// <summary>
    /// Set only by SetCurGoods. The buy, add, del and max handlers and InitBuyPanel all read it, so
    /// they depend on a goods row having been picked first.
    /// </summary>
    private ShoppongMalItemData mCurShoppingMalItem;
    /// <summary>
    /// Unit cost times quantity, recomputed before each balance check rather than kept between
    /// clicks.
    /// </summary>
    private int mNeedSourceNum;
    /// <summary>
    /// Quantity chosen in the buy panel. InitBuyPanel resets it to 1, and the add, del and max
    /// handlers keep it between 0 and the item's Num.
    /// </summary>
    private int mBuyNum = 1;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Registers one messenger event, three server replies and seven button clicks.
    /// RemoveEventHandlers undoes each one, so any handler added here needs a matching removal
    /// there.
    /// </summary>
    protected override void AddEventHandlers()
    {
        Messenger.AddListener<ShoppongMalItemData>(EventName.SET_SHOP_CUR_GOODS, SetCurGoods);


        NetMsgQueue.AddHandler((int)MsgIDDefine.MSG_G2C_SHOP_LOAD_GOODS, OnLoadShopData);
        NetMsgQueue.AddHandler((int)MsgIDDefine.MSG_G2C_SHOP_BUY_GOODS, OnBuyItem);
        NetMsgQueue.AddHandler((int)MsgIDDefine.MSG_G2C_SHOP_REFRESH_GOODS, OnRefreshGoods);

        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(mCloseBuyBtn, OnCloseBuyPanel);
        EventTriggerManager.SetClickHandler(mBuyBtn, OnClickBuyBtn);
        EventTriggerManager.SetClickHandler(mAddBtn, OnClickAddBtn);
        EventTriggerManager.SetClickHandler(mDelBtn, OnClickDelBtn);
        EventTriggerManager.SetClickHandler(mMaxBtn, OnClickMaxBtn);
        EventTriggerManager.SetClickHandler(mRefBrn, OnClickRefBtn);
    }

    protected override void RemoveEventHandlers()
    {
        Messenger.RemoveListener<ShoppongMalItemData>(EventName.SET_SHOP_CUR_GOODS, SetCurGoods);

        NetMsgQueue.RemoveHandler((int)MsgIDDefine.MSG_G2C_SHOP_LOAD_GOODS, OnLoadShopData);
        NetMsgQueue.RemoveHandler((int)MsgIDDefine.MSG_G2C_SHOP_BUY_GOODS, OnBuyItem);
        NetMsgQueue.RemoveHandler((int)MsgIDDefine.MSG_G2C_SHOP_REFRESH_GOODS, OnRefreshGoods);

        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mCloseBuyBtn, null);
        EventTriggerManager.SetClickHandler(mBuyBtn, null);
        EventTriggerManager.SetClickHandler(mAddBtn, null);
        EventTriggerManager.SetClickHandler(mDelBtn, null);
        EventTriggerManager.SetClickHandler(mMaxBtn, null);
        EventTriggerManager.SetClickHandler(mRefBrn, null);
    }

    /// <summary>
    /// The list is not built here; it appears only when the load reply reaches OnLoadShopData,
    /// which calls Init.
    /// </summary>
    protected override void OnOpenPanel()
    {

        GetServerShopData();
    }
    protected override void OnClosePanel()
    {
        // Puts ClickType back to 1 after GetServerShopData set it to mShopType.
        Singleton<ShoppingMalManager>.GetInstance().ClickType = 1;
    }

    private void OnCloseBuyPanel(GameObject go, PointerEventData eventData)
    {
        mBuyPanel.SetActive(false);
    }
    private void OnClickBuyBtn(GameObject go, PointerEventData eventData)
    {
        // The currency checked comes from the shop table's shopcurrency for mShopType, not from
        // the item's CostType that InitBuyPanel shows as the icon.
        int costType = Singleton<TableDataManager>.GetInstance().shopTable.GetInt(mShopType, "shopcurrency");
        // A resource row whose buy column is 1 takes the path where a shortfall can be covered
        // with diamonds. Any other currency must already be held in full.
        if (Singleton<TableDataManager>.GetInstance().resource.GetInt(costType, "buy") == 1)
        {
            //购买资源****************
            mNeedSourceNum = mCurShoppingMalItem.CostNum * mBuyNum;
            // Example: CostNum 50 and mBuyNum 3 give 150. With 100 held, the lack of 50 is priced
            // in diamonds by DiamondManeger, and that price is shown in the confirm box.
            if (mNeedSourceNum > Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)costType))
            {
                int lcakInt = mNeedSourceNum - Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)costType);
                int needDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(lcakInt, (SourceType)costType);
                string str = string.Format(Lang.GetUIString(214104), needDiamond);
                Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(str, OnUseDiamondSupplyCheck, SourceType.Diamond, needDiamond);
            }
            else
            {
                // The buy panel closes at once. The screen lock taken in SendBuyItem lasts until
                // OnBuyItem.
                SendBuyItem();
                mBuyPanel.SetActive(false);
            }
        }
        else
        {
            //购买材料*************
            mNeedSourceNum = mCurShoppingMalItem.CostNum * mBuyNum;
            // On this path a shortfall is never topped up. It shows a centre alert built from the
            // quantity, item name and currency name.
            if (mNeedSourceNum <= Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)costType))
            {
                SendBuyItem();
                mBuyPanel.SetActive(false);
            }
            else
            {
                string costName = Singleton<TableDataManager>.GetInstance().resource.GetString(costType, "name");
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(18256), mBuyNum, mCurShoppingMalItem.Name, costName), MessageAlertType.CENTRE);
            }
        }
    }

    /// <summary>
    /// Confirm-box callback; false means the player declined. It recomputes need, lack and diamond
    /// price instead of reusing the figures from OnClickBuyBtn, so any balance change in between is
    /// taken into account.
    /// </summary>
    private void OnUseDiamondSupplyCheck(bool Tempb)
    {
        if (!Tempb)
            return;
        mNeedSourceNum = mCurShoppingMalItem.CostNum * mBuyNum;
        int costType = Singleton<TableDataManager>.GetInstance().shopTable.GetInt(mShopType, "shopcurrency");
        int lackNum = mNeedSourceNum - Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)costType);
        int needDiamond = Singleton<DiamondManeger>.GetInstance().GetNeedDiamondOneSource(lackNum, (SourceType)costType);
        // If diamonds are short, the player is offered the diamond purchase box and the buy panel
        // closes without sending anything.
        if (needDiamond > Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond))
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

    /// <summary>
    /// RefreshCostType -1 marks a shop with no paid refresh. Init also hides this button in that
    /// case.
    /// </summary>
    private void OnClickRefBtn(GameObject go, PointerEventData eventData)
    {
        ShopData data = Singleton<ShoppingMalManager>.GetInstance().GetShopDataByType(mShopType);
        if (data.RefreshCostType == -1)
            return;
        string str = string.Format(Lang.GetUIString(217410), data.RefreshCostNum);
        Singleton<MessageBoxManager>.GetInstance().ShowMessageBoxSelectAddIcon(str, OnRefShop, SourceType.Diamond, data.RefreshCostNum);
    }


    /// <summary>
    /// Confirm callback for the refresh. A RefreshCostNum of 0 sends nothing; otherwise the diamond
    /// balance must cover the cost before the request goes out.
    /// </summary>
    public void OnRefShop(bool b)
    {
        if (b)
        {
            ShopData data = Singleton<ShoppingMalManager>.GetInstance().GetShopDataByType(mShopType);
            if (data.RefreshCostNum != 0)
            {
                if (Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond) < data.RefreshCostNum)
                {
                    UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
                }
                else
                {
                    SendRefreshGoods();
                }
            }
        }
    }




    /// <summary>
    /// Rebuilds the whole panel from the data cached in ShoppingMalManager. It runs after every
    /// load, buy and successful refresh reply.
    /// </summary>
    public void Init()
    {
        ClearList();
        ShopData data = Singleton<ShoppingMalManager>.GetInstance().GetShopDataByType(mShopType);
        //加载联盟捐献
        mCocContributeNumText.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Coc_Donate).ToString();
        // The contribution icon is read from resource table row 14.
        mCocContributeImg.spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(14, "icon");
        //刷新信息
        if (data.RefreshCostType == -1)
        {
            RefTimeText.gameObject.SetActive(false);
            mRefBrn.SetActive(false);
        }
        else
        {
            RefTimeText.gameObject.SetActive(true);
            mRefBrn.SetActive(true);
            // Shows the next scheduled refresh hour; see GetNowTime.
            RefTimeText.text = GetNowTime();
        }
        //加载物品
        StopAllCoroutines();
        // The prefab is loaded once per Init and passed to the coroutine to be cloned for each
        // slot.
        GameObject tem = Util.LoadResource<GameObject>("Prefab/Control/ShoppingMalItem");
        StartCoroutine(IELoadGoods(data, tem));
    }

    /// <summary>
    /// Adds one row per frame, since WaitForSeconds(0) yields until the next frame, for
    /// RefreshGoodsNum slots. It reads the parallel arrays SaleGoodsType, SaleGoodsID,
    /// SaleGoodsNum, SaleGoodsCostNum, SaleGoodsCosttype and OnlyID by slot index, so each must
    /// hold at least RefreshGoodsNum entries.
    /// </summary>
    IEnumerator IELoadGoods(ShopData shopdata, GameObject tem)
    {
        for (int i = 0; i < shopdata.RefreshGoodsNum; i++)
        {
            yield return new WaitForSeconds(0);
            ShoppongMalItemData data = new ShoppongMalItemData();

            // The goods type decides which table supplies the name, quality, icon and description,
            // and which atlas and type badge the row uses.
            if (shopdata.SaleGoodsType[i] == (int)ShopItemType.Hero)
            {
                //英雄类型
                data.Name = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "name");
                data.Quality = Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(shopdata.SaleGoodsID[i], "grade");
                data.IconPath = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "fighthead");
                data.Represent = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "represent");
                data.AtlasName = "Herohead";
                data.mTypeImgName = "type_hero";
            }
            else if (shopdata.SaleGoodsType[i] == (int)ShopItemType.Treasure)
            {
                //锦囊类型

                int quality = shopdata.SaleGoodsID[i] % 100;
                // The ID packs a table row and a quality. For example, 1203 gives quality 3 and
                // row 1200, and quality also indexes the remarks array.
                data.Name = Singleton<TableDataManager>.GetInstance().treasureTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "name");
                data.Quality = quality;
                data.IconPath = Singleton<TableDataManager>.GetInstance().treasureTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "icon");
                data.Represent = Singleton<TableDataManager>.GetInstance().treasureTable.GetStringArray(shopdata.SaleGoodsID[i] / 100 * 100, "remarks")[quality];
                data.AtlasName = "Teasure";
                data.mTypeImgName = "type_artifact";
            }
            else if (shopdata.SaleGoodsType[i] == (int)ShopItemType.Item)
            {
                //物资类型
                data.Name = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "name");
                data.Quality = Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(shopdata.SaleGoodsID[i], "quality");
                data.IconPath = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "icon");
                data.Represent = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "remarks");
                data.AtlasName = "Goods";
                data.mTypeImgName = "type_goods";
            }
            else if (shopdata.SaleGoodsType[i] == (int)ShopItemType.Trap)
            {
                int quality = shopdata.SaleGoodsID[i] % 100;
                // Traps split their ID into a row and a quality the same way as treasures.
                data.Name = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "name");
                data.Quality = quality;
                data.IconPath = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "listpic");
                data.Represent = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i] / 100 * 100, "represent");
                data.AtlasName = "Totemandtrap";
                data.mTypeImgName = "type_trap";
            }
            else if (shopdata.SaleGoodsType[i] == (int)ShopItemType.Squad)
            {

                // Squads carry no quality, so 0 is used for the frame.
                data.Name = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "name");
                data.Quality = 0;
                data.IconPath = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "portrait");
                data.Represent = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "remarks");
                data.AtlasName = "Squad";
                data.mTypeImgName = "type_hero";
            }
            else
            {
                //主资源类型
                data.Name = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "name");
                // Any type not matched above is treated as a main resource, and its name doubles
                // as its description.
                data.Represent = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "name");
                data.Quality = 0;
                data.IconPath = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "icon_bg");
                data.AtlasName = "Currency";
                data.mTypeImgName = "type_resources";

            }
            data.Num = shopdata.SaleGoodsNum[i];
            data.CostNum = shopdata.SaleGoodsCostNum[i];
            // Id is the slot index i, not the goods ID. SendBuyItem uses it to index SaleGoodsType
            // and as the slot in the buy request.
            data.Id = i;
            data.CostType = shopdata.SaleGoodsCosttype[i];
            data.OnlyId = shopdata.OnlyID[i];

            // SetParent keeps the world transform by default, so local scale and position are
            // reset afterwards to let the grid lay the row out at normal size.
            ShoppingMalItem item = GameObject.Instantiate(tem).GetComponent<ShoppingMalItem>();
            item.Init(data);
            item.transform.SetParent(mListGrid.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }
        yield return null;
    }

    public void InitBuyPanel()
    {
        // The item's quality, cast to QualityEnum, picks the frame sprite.
        mItemFreamImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mCurShoppingMalItem.Quality);

        mItemImg.atlas = Singleton<AtlasManager>.GetInstance().GetAtlas(string.Format("{0}", mCurShoppingMalItem.AtlasName));
        mItemImg.spriteName = mCurShoppingMalItem.IconPath;
        ItemName.text = mCurShoppingMalItem.Name;
        mItemInfo.text = mCurShoppingMalItem.Represent;

        // Every opening of the buy panel starts at a quantity of 1.
        mBuyNum = 1;
        // Shows selected count over available count, for example "1/5".
        mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);//购买界面
        mItemHaveNumText.text = string.Format(Lang.GetUIString(217302), mCurShoppingMalItem.Num);//可售界面

        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();

        mTotalCostTypeImg.spriteName = _GetCostImgName(mCurShoppingMalItem.CostType);//购买资源种类
    }

    /// <summary>
    /// Adds one up to the item's Num. The texts refresh even at the cap; for example CostNum 50 at
    /// quantity 2 shows 100.
    /// </summary>
    private void OnClickAddBtn(GameObject go, PointerEventData eventData)
    {
        if (mBuyNum < mCurShoppingMalItem.Num)
        {
            mBuyNum++;
        }
        mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
    }
    /// <summary>
    /// The lower bound here is 0, not 1.
    /// </summary>
    private void OnClickDelBtn(GameObject go, PointerEventData eventData)
    {
        if (mBuyNum > 0)
        {
            mBuyNum--;
        }
        mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
    }
    /// <summary>
    /// Jumps straight to the item's Num; it does nothing when the quantity is already there.
    /// </summary>
    private void OnClickMaxBtn(GameObject go, PointerEventData eventData)
    {
        if (mBuyNum < mCurShoppingMalItem.Num)
        {
            mBuyNum = mCurShoppingMalItem.Num;
        }
        mItemBuyNumText.text = string.Format("{0}/{1}", mBuyNum, mCurShoppingMalItem.Num);
        mTotalText.text = (mCurShoppingMalItem.CostNum * mBuyNum).ToString();
    }


    private string _GetCostImgName(int type)
    {
        string imgName = Singleton<TableDataManager>.GetInstance().resource.GetString(type, "icon");
        return imgName;
    }


    /// <summary>
    /// Walks the children from last to first.
    /// </summary>
    private void ClearList()
    {
        for (int i = mListGrid.transform.childCount - 1; i >= 0; i--)
            GameObject.Destroy(mListGrid.transform.GetChild(i).gameObject);
    }
    /// <summary>
    /// Handler for SET_SHOP_CUR_GOODS. It must run before any buy-panel button works, because those
    /// buttons read mCurShoppingMalItem.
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
        msg.shop_id = (uint)mShopType;
        // ClickType keeps this shop id while the panel is open; OnClosePanel resets it.
        Singleton<ShoppingMalManager>.GetInstance().ClickType = mShopType;
        NetController.Send<msg_c2g_shop_load_goods>((int)MsgIDDefine.MSG_C2G_SHOP_LOAD_GOODS, msg);
    }

    void OnLoadShopData(object sender, EventArgs pk)
    {

        msg_g2c_shop_load_goods msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_shop_load_goods>();
        if ((int)msg.result == (int)retcode_enum.RE_SUCCESS)
        {
            Singleton<ShoppingMalManager>.GetInstance().SetShopData(msg.goods);
        }

        // Init runs even when the result is not success, rebuilding from whatever shop data is
        // already cached.
        Init();
    }
    private void SendBuyItem( )
    {
        ShopData shopdata = Singleton<ShoppingMalManager>.GetInstance().GetShopDataByType(mShopType);
        // The screen is locked only when the helper reports the request as sent. OnBuyItem
        // releases the lock.
        if (UIHellper.SendC2g_shop_buy_goods(mShopType, mCurShoppingMalItem.Id,mBuyNum, shopdata.SaleGoodsType[mCurShoppingMalItem.Id]))
        {
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
        }
     
    }

    void OnBuyItem(object sender, EventArgs pk)
    {
        // Unlocked before the result is checked, so a failed purchase also frees the screen.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();

        msg_g2c_shop_buy_goods msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_shop_buy_goods>();
        if ((int)msg.result == (int)retcode_enum.RE_SUCCESS)
        {
            // On success the reply replaces the shop data and money and adds the heroes, items,
            // traps and treasures received.
            Singleton<ShoppingMalManager>.GetInstance().SetShopData(msg.goods);

            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.shop_buy_goods);
            
            Singleton<ArmyHeroManager>.GetInstance().AddHero(msg.hero, FirebaseAnalytics.Param.shop_buy_goods);
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(msg.item, true, "商店购买");
            Singleton<PlayerData>.GetInstance().SetData(msg.trap, "商店购买");
            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msg.trea, "商店购买");
        }

        // The reward popup and Init run whatever the result, building the queue from the reply's
        // item, hero, trap and treasure lists.
        Queue<GetObj> queue = UIHellper.GetDataQueue(msg.item, msg.hero, msg.trap, msg.trea);
        MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(queue);
        Init();
    }

    /// <summary>
    /// Returns the first refresh hour from shop table row 1 that is later than the current local
    /// hour. For example, hours [6, 12, 18] at 20:00 wrap to 6. The wrap happens only when there
    /// are at least two hours; otherwise the result is an empty string.
    /// </summary>
    string GetNowTime()
    {
        int hour = System.DateTime.Now.Hour;

        int[] time = Singleton<TableDataManager>.GetInstance().shopTable.GetIntArray(1, "refreshtime");
        for (int i = 0; i < time.Length; i++)
        {
            if (hour < time[i])
            {
                return string.Format(Lang.GetUIString(17302), time[i]);
            }
        }
        if (time.Length > 1)
        {
            return string.Format(Lang.GetUIString(17302), time[0]);
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Unlike SendBuyItem, this request does not lock the screen.
    /// </summary>
    void SendRefreshGoods()
    {
        msg_c2g_shop_refresh_goods msg = new msg_c2g_shop_refresh_goods();
        msg.charguid = Singleton<PlayerManager>.GetInstance().Guid;
        msg.shop_id = (uint)mShopType;
        NetController.Send<msg_c2g_shop_refresh_goods>((int)MsgIDDefine.MSG_C2G_SHOP_REFRESH_GOODS, msg);
    }
    /// <summary>
    /// Only a successful reply changes anything, including the list; a failure leaves the panel as
    /// it was.
    /// </summary>
    void OnRefreshGoods(object sender, EventArgs pk)
    {

        msg_g2c_shop_refresh_goods msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_shop_refresh_goods>();
        if ((int)msg.result == (int)retcode_enum.RE_SUCCESS)
        {
            Singleton<ShoppingMalManager>.GetInstance().SetShopData(msg.goods);
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.shop_refresh_goods);
            Init();
        }
    }
}
