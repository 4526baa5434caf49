/*
 * Runs the seal exchange shop panel for shop ID 120 and refreshes it after each purchase. On
 * opening, it removes old rows and fetches the shop's data from ShoppingMalManager. A coroutine
 * then creates one ChancelExchangeItem per refreshed slot. Each slot becomes a ShoppongMalItemData
 * read from the table that matches the slot's goods type. The panel also shows the player's
 * balance of that shop's currency. A row's buy callback sends a purchase request and locks the
 * screen. The reply unlocks it, and on success it passes money, heroes, items, traps, treasures
 * and seals to their managers. It then shows what was gained and rebuilds the rows and balance.
 * Closing sets ShoppingMalManager.ClickType to 1, while a successful purchase sets it to this
 * shop's ID.
 */
using System.Collections;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChancelExchangePanel : UIPanel
{
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button ButtonClose;

    /// <summary>
    /// 当前资源的图标
    /// </summary>
    public AtlasImage ImageResIcon;

    /// <summary>
    /// 当前持有资源的数量
    /// </summary>
    public Text TextNowHaveRes;

    /// <summary>
    /// 物品上层
    /// </summary>
    public Transform GridRoot;
    
    /// <summary>
    /// 奖印商店ID
    /// </summary>
    private int mShopID = 120;

    private void Start()
    {

    }

    private void OnDestroy()
    {
        // The handlers are also removed here, so the reply handler and close click do not outlive
        // the panel.
        RemoveEventHandlers();
    }

    protected override void OnOpenPanel()
    {
        InitItems();
        InitTotalPart();
    }

    protected override void OnClosePanel()
    {
        // Rows are destroyed on close, so each opening rebuilds them from current shop data.
        CleanGrid();
        Singleton<ShoppingMalManager>.GetInstance().ClickType = 1;
    }

    #region 处理注册的事件

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        // The server's purchase reply is routed to OnBuyItem while the handlers are registered.
        NetMsgQueue.AddHandler(21701, OnBuyItem);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        NetMsgQueue.RemoveHandler(21701, OnBuyItem);
    }

    #endregion

    #region 私有方法

    /// <summary>
    /// 初始化物品
    /// </summary>
    private void InitItems()
    {
        // Clearing before spawning keeps a reopen or a post-purchase refresh from adding a second
        // set of rows.
        CleanGrid();
        ShopData shopdata = Singleton<ShoppingMalManager>.GetInstance().GetShopDataByType(mShopID);
        // Stops a loading pass still running from an earlier call, so it cannot keep adding old
        // rows after the grid was cleared.
        StopAllCoroutines();
        GameObject temp = Util.LoadResource<GameObject>("Prefab/Control/ChancelExchangeItem");
        StartCoroutine(IELoadGoods(shopdata, temp));
    }

    /// <summary>
    /// Builds rows one at a time, yielding before each, so they appear over successive frames.
    /// Because Destroy is deferred to the end of the frame, the first yield also lets rows removed
    /// by CleanGrid vanish before new ones arrive.
    /// </summary>
    private IEnumerator IELoadGoods(ShopData shopdata, GameObject temps)
    {
        // SaleGoodsType, SaleGoodsID, SaleGoodsNum, SaleGoodsCostNum, SaleGoodsCosttype and OnlyID
        // are parallel arrays indexed by slot, and each needs at least RefreshGoodsNum entries.
        for (int i = 0; i < shopdata.RefreshGoodsNum; i++)
        {
            //每个item增加间隔，为了可以更明显的看到出产动画
            yield return new WaitForSeconds(0);

            //表示为英雄
            ShoppongMalItemData tempData = new ShoppongMalItemData();

            // Type 100 reads the heroes table using the goods ID directly as the row ID.
            if (shopdata.SaleGoodsType[i] == 100)
            {
                tempData.Name = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "name");
                tempData.Quality = Singleton<TableDataManager>.GetInstance().heroesTable.GetInt(shopdata.SaleGoodsID[i], "grade");
                tempData.IconPath = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "fighthead");
                tempData.Represent = Singleton<TableDataManager>.GetInstance().heroesTable.GetString(shopdata.SaleGoodsID[i], "represent");
                tempData.AtlasName = AtlasEnum.Herohead.ToString();

                tempData.mTypeImgName = "type_hero";
            }
            else if (shopdata.SaleGoodsType[i] == 101)
            {
                // For types 101 and 103 the goods ID packs two parts: ID/100*100 is the table row
                // and ID%100 is the quality. For example, 30205 reads row 30200 with quality 5.
                int tempTreasureTable = shopdata.SaleGoodsID[i]%100;
                tempData.Name = Singleton<TableDataManager>.GetInstance().treasureTable.GetString(shopdata.SaleGoodsID[i]/100*100, "name");
                tempData.Quality = tempTreasureTable;
                tempData.IconPath = Singleton<TableDataManager>.GetInstance().treasureTable.GetString(shopdata.SaleGoodsID[i]/100*100, "icon");
                // The quality also indexes the remarks array, so the array must have more entries
                // than the quality value; for quality 5 it must have at least 6.
                tempData.Represent = Singleton<TableDataManager>.GetInstance().treasureTable.GetStringArray(shopdata.SaleGoodsID[i]/100*100, "remarks")[tempTreasureTable];
                tempData.AtlasName = AtlasEnum.Teasure.ToString();

                tempData.mTypeImgName = "type_artifact";
            }
            else if (shopdata.SaleGoodsType[i] == 102)
            {
                tempData.Name = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "name");
                tempData.Quality = Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(shopdata.SaleGoodsID[i], "quality");
                tempData.IconPath = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "icon");
                tempData.Represent = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(shopdata.SaleGoodsID[i], "remarks");
                tempData.AtlasName = AtlasEnum.Goods.ToString();

                tempData.mTypeImgName = "type_goods";
            }
            else if (shopdata.SaleGoodsType[i] == 103)
            {
                int tempTriggerTable = shopdata.SaleGoodsID[i]%100;
                tempData.Name = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i]/100*100, "name");
                tempData.Quality = tempTriggerTable;
                // Traps take their icon from the listpic column rather than icon.
                tempData.IconPath = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i]/100*100, "listpic");
                tempData.Represent = Singleton<TableDataManager>.GetInstance().triggerTable.GetString(shopdata.SaleGoodsID[i]/100*100, "represent");
                tempData.AtlasName = AtlasEnum.Totemandtrap.ToString();

                tempData.mTypeImgName = "type_trap";
            }
            else if (shopdata.SaleGoodsType[i] == 104)
            {
                tempData.Name = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "name");
                // Captains always get quality 0.
                tempData.Quality = 0;
                tempData.IconPath = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "portrait");
                tempData.Represent = Singleton<TableDataManager>.GetInstance().captainTable.GetString(shopdata.SaleGoodsID[i], "remarks");
                tempData.AtlasName = AtlasEnum.Squad.ToString();

                tempData.mTypeImgName = "type_hero";
            }
            else if (shopdata.SaleGoodsType[i] == 105)
            {
                tempData.Name = Singleton<TableDataManager>.GetInstance().jiangyinTable.GetString(shopdata.SaleGoodsID[i], "jiangyin_name");
                // Seals take their quality from ID%100 but look up the full ID, unlike types 101
                // and 103.
                tempData.Quality = shopdata.SaleGoodsID[i] % 100;
                tempData.IconPath = Singleton<TableDataManager>.GetInstance().jiangyinTable.GetString(shopdata.SaleGoodsID[i], "jiangyin_icon");
                int[] addition = Singleton<TableDataManager>.GetInstance().jiangyinTable.GetIntArray(shopdata.SaleGoodsID[i], "addition");
                int[] addition_min = Singleton<TableDataManager>.GetInstance().jiangyinTable.GetIntArray(shopdata.SaleGoodsID[i], "addition_min");
                int[] addition_max = Singleton<TableDataManager>.GetInstance().jiangyinTable.GetIntArray(shopdata.SaleGoodsID[i], "addition_max");

                string tempStr = string.Empty;
                // Builds one line per attribute from localized format 19323, filled with the
                // attribute name, minimum and maximum. addition_min and addition_max must be at
                // least as long as addition, and every line, the last included, ends with a
                // newline.
                for (int j = 0; j < addition.Length; j++)
                {
                    string tStr01 = Singleton<TableDataManager>.GetInstance().attributive_Table.GetString(addition[j], "name");
                    string tStr = string.Format(Lang.GetUIString(19323),
                        tStr01,
                        addition_min[j], addition_max[j]);
                    tempStr += tStr + "\n";
                }
                tempData.Represent = tempStr;
                tempData.AtlasName = AtlasEnum.Chancel.ToString();

                tempData.mTypeImgName = "type_hero";
            }
            else
            {
                // Any type not matched above is treated as a resource, and its name is also used
                // as its description.
                tempData.Name = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "name");
                tempData.Represent = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "name");
                tempData.Quality = 0;
                tempData.IconPath = Singleton<TableDataManager>.GetInstance().resource.GetString(shopdata.SaleGoodsID[i], "icon_bg");
                tempData.AtlasName = AtlasEnum.Currency.ToString();

                tempData.mTypeImgName = "type_resources";
            }
            tempData.Num = shopdata.SaleGoodsNum[i];
            tempData.CostNum = shopdata.SaleGoodsCostNum[i];
            // Id is the slot index, not the goods ID; OnItemBuy uses it to index SaleGoodsType and
            // as the slot in the purchase request.
            tempData.Id = i;
            tempData.CostType = shopdata.SaleGoodsCosttype[i];
            tempData.OnlyId = shopdata.OnlyID[i];
            // SetParent keeps the world position by default, so scale and local position are reset
            // afterwards to sit the row properly in the grid.
            ChancelExchangeItem shoppingMalItem = UnityEngine.Object.Instantiate(temps).GetComponent<ChancelExchangeItem>();
            shoppingMalItem.InitChancelExchangeItem(tempData, OnItemBuy);
            shoppingMalItem.transform.SetParent(GridRoot.transform);
            shoppingMalItem.transform.localScale = Vector3.one;
            shoppingMalItem.transform.localPosition = Vector3.zero;
        }
        yield return null;
    }

    private void OnItemBuy(ShoppongMalItemData arg1)
    {
        // Shop data is fetched again at click time, so the slot index is read against the current
        // shop state.
        ShopData shopdata = Singleton<ShoppingMalManager>.GetInstance().GetShopDataByType(mShopID);
        // The screen is locked only when the request was handed off, so a refused send leaves
        // nothing to unlock.
        if (UIHellper.SendC2g_shop_buy_goods(mShopID, arg1.Id, arg1.Num, shopdata.SaleGoodsType[arg1.Id]))
        {
            Singleton<LockCanvasManager>.GetInstance().LockScreen();
        }
    }

    private void OnBuyItem(object sender, System.EventArgs pk)
    {
        // Unlocks on every reply, before the result is checked, so a failed purchase also frees
        // the screen.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_shop_buy_goods msg = ((EventArgsNetPackage) pk).package.GetProtoData<msg_g2c_shop_buy_goods>();
        // On failure nothing else changes: rows, balance and ClickType stay as they were.
        if (msg.result == msg_g2c_shop_buy_goods.status.succeed)
        {
            Singleton<ShoppingMalManager>.GetInstance().ClickType = mShopID;
            // Every reward field is passed to its manager, whatever was bought; a field may hold
            // nothing for a given purchase.
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.shop_buy_goods, 0);
            Singleton<ArmyHeroManager>.GetInstance().AddHero(msg.hero, FirebaseAnalytics.Param.shop_buy_goods);
            Singleton<ItemManager>.GetInstance().SetItemsFormServer(msg.item, true, "商店购买");
            Singleton<PlayerData>.GetInstance().SetData(msg.trap, "商店购买");
            Singleton<TreasureManager>.GetInstance().SetTreasuresFormServer(msg.trea, "商店购买");
            Singleton<ChancelManager>.GetInstance().AddSeals(msg.coc_seal);

            //调用展示acquire的数据
            Queue<GetObj> objQueue = UIHellper.GetDataQueue(msg.item, msg.hero, msg.trap, msg.trea, msg.coc_seal);
            // The gained things are collected in the order item, hero, trap, treasure, seal and
            // then shown.
            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(objQueue);

            // Rows and balance are rebuilt so that the new shop state and the spent currency show
            // at once.
            InitItems();
            InitTotalPart();
        }
    }

    /// <summary>
    /// 下半部分的物品数量
    /// </summary>
    private void InitTotalPart()
    {
        TableInfo shopTable = Singleton<TableDataManager>.GetInstance().shopTable;
        // The currency displayed is set by the shopTable row for this shop, not by any row's cost
        // type.
        int shopResType = shopTable.GetInt(mShopID, "shopcurrency");
        ImageResIcon.spriteName = Singleton<TableDataManager>.GetInstance().resource.GetString(shopResType, "icon");
        TextNowHaveRes.text = Singleton<PlayerManager>.GetInstance().GetMoney((SourceType) shopResType).ToString();
    }

    private void CleanGrid()
    {
        // The default GetComponentsInChildren call finds only active rows, and each found row's
        // whole GameObject is destroyed.
        ChancelExchangeItem[] items = GridRoot.GetComponentsInChildren<ChancelExchangeItem>();
        foreach (ChancelExchangeItem chancelExchangeItem in items)
        {
            Object.Destroy(chancelExchangeItem.gameObject);
        }
    }
    #endregion

}
