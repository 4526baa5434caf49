/*
 * Describes one item type from the items table together with how many of it the player holds.
 * InitById copies a table row into public fields. The count is private and changes only through
 * SetItemCount, AddItemCount and ReduceItemCount; the first two also raise the bag red-point event
 * for items whose rightuse is 1.
 */
using UnityEngine;
using Common.Base;

public class ItemData
{
    /// <summary>
    /// Position of this item in ItemManager's warehouse list, distinct from itemID, which is the
    /// table row.
    /// </summary>
    public int id;
    public int itemID;   // 物品基本ID
    private int itemCount; //剩余的物品数量
    public string name;
    public string remarks;
    public string icon;
    public string iconnobackground;
    public int quality;
    public ItemType type;
    public int rightuse;
    public int[] necessarypropsid;
    public int[] necessarypropnum;
    public int gradebelow;
    public int[] consumer;
    public int[] consumernum;

    public int[] wupin; //物品
    public int[] wupinamount;

    public int[] resourcetype; //可获得的资源类型
    public int[] resourcequantity;
    public int price;
    public string useaudio;
    public bool isNesItem = false; //是新物品

    public int[] heroid;
    public int[] heroamount;

    public int[] treasureid;
    public int[] treasureamount;
    public int[] trapid;
    public int[] trapamount;
    public int[] statueid;
    public int[] statueamount;
    public int skilldegree;
    public string access; //获取描述
    public int storagetype;
    public int heroExp;

    public ItemData()
    {
        
    }

    public void InitById(int id, int dataId)
    {
        TableInfo itemTable = Singleton<TableDataManager>.GetInstance().itemsTable;
        // With no items table loaded, every field keeps its default, including id and itemID.
        if (itemTable != null)
        {
            this.id = id;
            this.itemID = dataId;
            name = itemTable.GetString(itemID, "name");
            remarks = itemTable.GetString(itemID, "remarks");
            icon = itemTable.GetString(itemID, "icon");
            iconnobackground = itemTable.GetString(itemID, "iconnobackground");
            quality = itemTable.GetInt(itemID, "quality");
            type = (ItemType)itemTable.GetInt(itemID, "type");
            rightuse = itemTable.GetInt(itemID, "rightuse");
            necessarypropsid = itemTable.GetIntArray(itemID, "necessarypropsid");
            necessarypropnum = itemTable.GetIntArray(itemID, "necessarypropnum");
            gradebelow = itemTable.GetInt(itemID, "gradebelow");
            consumer = itemTable.GetIntArray(itemID, "consumer");
            consumernum = itemTable.GetIntArray(itemID, "consumernum");
            wupin = itemTable.GetIntArray(itemID, "wupin");
            wupinamount = itemTable.GetIntArray(itemID, "wupinamount");
            resourcetype = itemTable.GetIntArray(itemID, "resourcetype");
            resourcequantity = itemTable.GetIntArray(itemID, "resourcequantity");
            price = itemTable.GetInt(itemID, "price");

            useaudio = itemTable.GetString(itemID, "useaudio");

            heroid = itemTable.GetIntArray(itemID, "heroid");
            heroamount = itemTable.GetIntArray(itemID, "heroamount");
            treasureid = itemTable.GetIntArray(itemID, "treasureid");
            treasureamount = itemTable.GetIntArray(itemID, "treasureamount");
            trapid = itemTable.GetIntArray(itemID, "trapid");
            trapamount = itemTable.GetIntArray(itemID, "trapamount");
            statueid = itemTable.GetIntArray(itemID, "statueid");
            statueamount = itemTable.GetIntArray(itemID, "statueamount");
            skilldegree = itemTable.GetInt(itemID, "skilldegree");
            // access is filled from the table's obtain column.
            access = itemTable.GetString(itemID, "obtain");
            storagetype = itemTable.GetInt(itemID, "storagetype");
            heroExp = itemTable.GetInt(itemID, "heroexp");
        }
    }


    public int GetItemCount()
    {
        return itemCount;
    }

    public void SetItemCount(int count = 0)
    {
        // Raises the red-point event only when a usable item's count goes up: setting 5 while
        // holding 3 fires it, setting 2 does not.
        if (count > itemCount && rightuse == 1)
        {
            Messenger.Broadcast("RED_POINT_BAG_CHANGE");
        }
        itemCount = count;
    }

    public void AddItemCount(int count)
    {
        // Unlike SetItemCount, this fires for any count, even zero or negative, as long as
        // rightuse is 1.
        if (rightuse == 1)
        {
            Messenger.Broadcast("RED_POINT_BAG_CHANGE");
        }
        itemCount += count;
    }

    public void ReduceItemCount(int count)
    {
        // Clamped at zero: holding 3 and reducing by 5 leaves 0, not -2. No event is raised on a
        // decrease.
        itemCount -= count;
        if (itemCount < 0)
        {
            itemCount = 0;
        }
    }
}
