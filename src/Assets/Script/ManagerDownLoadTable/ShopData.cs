/*
 * Holds one shop's configuration, which Init reads from the shop table row whose id is passed in.
 * The SaleGoods arrays are parallel: entry i of each array describes the i-th good, and ShopCanvas
 * reads all of them by that same index. OnlyID is sized to match SaleGoodsID and is left at zero
 * here.
 */
using UnityEngine;
using Common.Base;

public class ShopData{
    public int mID;

    public string ShopName;
    public int ShopCurrency;
    public int ShopType;
    public int[] ResfreshTime;
    public int RefreshCostType;
    public int RefreshCostNum;
    public int RefreshGoodsNum;
    public int[] SaleGoodsType;
    public int[] SaleGoodsID;
    public int[] SaleGoodsCosttype;
    public int[] SaleGoodsCostNum;
    public int[] SaleGoodsNum;
    public int[] OnlyID;
    //初始化
    public void Init(int id)
    {
        TableInfo tableinfo = Singleton<TableDataManager>.GetInstance().shopTable;
        mID = id;
        ShopName = tableinfo.GetString(id, "shopname");
        ShopCurrency = tableinfo.GetInt(id, "shopcurrency");
        ShopType= tableinfo.GetInt(id, "shoptype");
        ResfreshTime = tableinfo.GetIntArray(id, "refreshtime");
        RefreshGoodsNum = tableinfo.GetInt(id, "refreshgoodsnum");
        RefreshCostType = tableinfo.GetInt(id, "refreshcosttype");
        RefreshCostNum = tableinfo.GetInt(id, "refreshcostnum");
        SaleGoodsType = tableinfo.GetIntArray(id, "salegoodstype");
        SaleGoodsID = tableinfo.GetIntArray(id, "salegoodsid");
        SaleGoodsCosttype = tableinfo.GetIntArray(id, "salegoodscosttype");
        SaleGoodsCostNum = tableinfo.GetIntArray(id, "salegoodscostnum");
        SaleGoodsNum = tableinfo.GetIntArray(id, "salegoodsnum");
        OnlyID = new int[SaleGoodsID.Length];
    }
}
