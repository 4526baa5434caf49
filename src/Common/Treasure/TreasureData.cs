/*
 * Holds one treasure. equipid is the owned item's unique id, or 0 for a placeholder that is not
 * owned, and dataId encodes both the table row and the quality. InitById reads the row's fields
 * and the next row's upgrade costs, and IsMaxLevel and GreaterTreasure build on the same encoding
 * and fields.
 */
using UnityEngine;
using System;
using Common.Base;

public class TreasureData
{
    public int equipid = 0;
    public int currHaveExp = 0;                                        //激活神器当前装备的经验
    public int upcosttype = 0;                                        //下一阶段神器升级消耗资源类型
    public int upcostamount = 0;                                      //下一阶段神器升级消耗资源数量
    public int quality = 0;
    public int ifInBattle = 0;
    public int dataId = 0;
    public string name;
    public string[] remarks;
    public int ifupgrade = 0;
    public string icon;
    public int[] skillid;
    public int price = 0;
    public int type = 0;
    public int level = 0;
    public string source;
    public int improvecostitemtype = 0;
    public int[] improvecostitemamount;
    public int upcostresourceamountl = 0;
    public int upcostitemtype = 0;
    public int upcostitemamount = 0;
    public string[] Upgradechange;
    public TreasureData()
    {

    }

    public void InitById(int id, int dataID)
    {
        equipid = id;
        dataId = dataID;
        int baseId = 0;
        // The last two digits of dataID are the quality and the rest picks the table row, so 30205
        // gives row 30200 and quality 5.
        baseId = (dataID / 100) * 100;
        quality = dataID % 100;
        TableInfo table = TableDataManager.GetInstance().treasureTable;
        // With no table loaded, only equipid, dataId and quality are set.
        if (null != table)
        {
            name = table.GetString(baseId, "name");
            remarks = table.GetStringArray(baseId, "remarks");
            ifupgrade = table.GetInt(baseId, "ifupgrade");
            icon = table.GetString(baseId, "icon");
            skillid = table.GetIntArray(baseId, "skillid");
            price = table.GetInt(baseId, "price");
            type = table.GetInt(baseId, "type");
            level = table.GetInt(baseId, "level");
            source = table.GetString(baseId, "source");
            improvecostitemtype = table.GetInt(baseId, "improvecostitemtype");
            improvecostitemamount = table.GetIntArray(baseId, "improvecostitemamount");
            Upgradechange = table.GetStringArray(baseId, "upgradechange");

            // The row 100 above is the next upgrade step, and its costs are copied here. When that
            // row does not exist, all three costs are 0.
            if (table.HasId(baseId + 100))
            {
                upcostresourceamountl = table.GetInt(baseId + 100, "upcostresourceamount");
                upcostitemtype = table.GetInt(baseId + 100, "upcostitemtype");
                upcostitemamount = table.GetInt(baseId + 100, "upcostitemamount");
            }
            else
            {
                upcostresourceamountl = 0;
                upcostitemtype = 0;
                upcostitemamount = 0;
            }
        }
       
    }

    /// <summary>
    /// True when equipid is in TreasureManager's battle list.
    /// </summary>
    public bool GetTreasureState()
    {
        if (TreasureManager.GetInstance().GetBattleTreasureList().Contains(equipid))
        {
            return true;
        }

        return false;
    }

    public bool IsMaxLevel
    {
        get
        {
            TableInfo table = TableDataManager.GetInstance().treasureTable;
            if (null != table)
            {
                // Max level means no row exists 100 above the base row; without a table it counts
                // as max.
                return !table.HasId(dataId / 100 * 100 + 100);
            }
        
            return true;
        }
    }

    /// <summary>
    /// Owned beats unowned, two unowned treasures compare level only, and two owned ones compare
    /// quality, then level on a tie. A tie on every compared field returns true, so a treasure
    /// compared with itself counts as greater.
    /// </summary>
    public bool GreaterTreasure(TreasureData obj)
    {
        if (equipid == 0 && obj.equipid == 0)
        {
            if (level >= obj.level)
                return true;
            else
                return false;
        }
        else if (equipid == 0 && obj.equipid != 0)
            return false;
        else if (equipid != 0 && obj.equipid == 0)
            return true;
        else if (equipid != 0 && obj.equipid != 0)
        {
            if (quality > obj.quality)
                return true;
            else if (quality == obj.quality)
            {
                if (level >= obj.level)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }
        return true;
    }
}
