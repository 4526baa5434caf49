/*
 * Holds one ShopData per id in the shop table, built when the singleton is constructed. Server
 * goods messages overwrite the slots of the shop chosen by ClickType, so ClickType must be set to
 * the shop being shown before either SetShopData is called. The list overload writes message j
 * into slot j. The single-goods overload finds the slot whose OnlyID matches and rewrites it.
 */
using System.Collections.Generic;
using NetProto;
using Common.Base;
public class ShoppingMalManager : Singleton<ShoppingMalManager>
{
    Dictionary<int, ShopData> mShopDataDic;
    /// <summary>
    /// Selects which shop receives server updates; it starts at 1 and is also the key both
    /// SetShopData overloads check.
    /// </summary>
    public int ClickType = 1;
    public ShoppingMalManager()
    {
        mShopDataDic = new Dictionary<int, ShopData>();
        TableInfo shopTable = TableDataManager.GetInstance().shopTable;
        List<int> IDlist = shopTable.GetIDList();
        for (int i = 0; i < IDlist.Count; i++)
        {
            ShopData temp = new ShopData();
            temp.Init(IDlist[i]);
            mShopDataDic.Add(IDlist[i], temp);
        }
    }

    public void SetShopData(List<msg_goods> msggoods)
    {
        // Message positions map straight onto ShopData array slots, so those arrays must be at
        // least as long as the list.
        for (int j = 0; j < msggoods.Count; j++)
        {
            // If ClickType is not a shop id, the whole list is skipped without error.
            if (mShopDataDic.ContainsKey(ClickType))
            {
                mShopDataDic[ClickType].SaleGoodsType[j] = (int)msggoods[j].goods_t;

                // A goods type below 100 stores goods_v as the amount and leaves the slot's goods
                // id unchanged. Otherwise goods_v is the goods id and goods_n is the amount. For
                // example, type 105 with v 3001 and n 2 gives id 3001 and amount 2.
                if ((int)msggoods[j].goods_t < 100)
                {
                    mShopDataDic[ClickType].SaleGoodsNum[j] = (int)msggoods[j].goods_v;
                }
                else
                {
                    mShopDataDic[ClickType].SaleGoodsID[j] = (int)msggoods[j].goods_v;
                    mShopDataDic[ClickType].SaleGoodsNum[j] = (int)msggoods[j].goods_n;
                }
                mShopDataDic[ClickType].SaleGoodsCosttype[j] = (int)msggoods[j].money_t;
                mShopDataDic[ClickType].SaleGoodsCostNum[j] = (int)msggoods[j].money_v;
                mShopDataDic[ClickType].OnlyID[j] = (int)msggoods[j].goods_id;
            }
        }
    }

    public void SetShopData(msg_goods good)
    {
        if (mShopDataDic.ContainsKey(ClickType))
        {
            // The loop length comes from SaleGoodsID, and slots are matched by OnlyID, which this
            // overload never rewrites.
            for (int j = 0; j < mShopDataDic[ClickType].SaleGoodsID.Length; j++)
            {
                if (mShopDataDic[ClickType].OnlyID[j] == (int)good.goods_id)
                {
                    mShopDataDic[ClickType].SaleGoodsType[j] = (int)good.goods_t;

                    if ((int)good.goods_t < 100)
                    {
                        mShopDataDic[ClickType].SaleGoodsNum[j] = (int)good.goods_v;
                    }
                    else
                    {
                        mShopDataDic[ClickType].SaleGoodsID[j] = (int)good.goods_v;
                        mShopDataDic[ClickType].SaleGoodsNum[j] = (int)good.goods_n;
                    }
                    mShopDataDic[ClickType].SaleGoodsCosttype[j] = (int)good.money_t;
                    mShopDataDic[ClickType].SaleGoodsCostNum[j] = (int)good.money_v;
                }
            }
        }
    }

    public ShopData GetShopDataByType(int type)
    {
        if (mShopDataDic.ContainsKey(type))
        {
            return mShopDataDic[type];
        }
        // Unknown shop types return null.
        return null;
    }
    
    public int GetShopDataCount()
    {
        return mShopDataDic.Count;
    }

    public Dictionary<int, ShopData> GetShopDataDic()
    {
        // Returns the live dictionary, so changes by callers alter the manager's own data.
        return mShopDataDic;
    }

}
