/*
 * Singleton that keeps one ItemData per row of the items table, built in the constructor, and
 * serves them as the player's warehouse. Server updates find an entry by itemID and change its
 * count. Queries filter the same list by count, skill degree or ID range. Only the constructor
 * adds entries, so an itemID absent from the table has no entry.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using NetProto;

public class ItemManager: Singleton<ItemManager>
{
    private List<ItemData> mWarehouseList; //总的仓库ID列表
    private List<int> ItemIdList; 

    public ItemManager()
    {
        mWarehouseList = new List<ItemData>();
        List<int> ids = Singleton<TableDataManager>.GetInstance().itemsTable.GetIDList();
        for (int i = 0; i < ids.Count; i++)
        {
            ItemData item = new ItemData();
            // Each item's id is its index in this list, and that is what SetToOld matches on.
            item.InitById(i, ids[i]);
            mWarehouseList.Add(item);
        }
    }
     

    /// <summary>
    /// 设置非新物品
    /// </summary>
    /// <param name="id"></param>
    public void SetToOld(int id)
    {
        // i holds the count and max walks the index; the first entry whose id matches is marked
        // old and one red-point event is raised.
        for (int i = mWarehouseList.Count, max = 0; max < i; max++)
        {
            if (mWarehouseList[max].id == id)
            {
                mWarehouseList[max].isNesItem = false;
                Messenger.Broadcast("RED_POINT_BAG_CHANGE");
                break;
            }
        }
    }

    //道具
    public void SetItemsFormServer(List<msg_item> items, bool isNew = true, string reason = null)
    {
        bool bIsPlayAudio = false;
        for (int i = 0; i < items.Count; i++)
        {
            // An itemid with no table row gives null here and the next line throws, leaving
            // earlier items in the batch already counted.
            ItemData data = GetSpecialItem(items[i].itemid);
            data.isNesItem = isNew;
            // Server counts are added to what is held, not assigned.
            data.AddItemCount((int)items[i].count);
        }

        if (bIsPlayAudio == true)
        {
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_item_get");
        }
    }

    public void SetItemFormServer(msg_item items, bool isNew = true, string reason = null)
    {
        bool bIsPlayAudio = false;
        ItemData data = GetSpecialItem(items.itemid);
        data.isNesItem = isNew;
        data.AddItemCount((int)items.count);

        if (bIsPlayAudio == true)
        {
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_item_get");
        }
    }


    public void RomoveItems(List<msg_item> items, string reason)
    {
        for (int i = 0; i < items.Count; i++)
        {
            ItemData data = GetSpecialItem(items[i].itemid);
            // Counts stop at zero through ReduceItemCount.
            data.ReduceItemCount((int) items[i].count);
        }
    }

    /// <summary>
    /// 获取改装备数据
    /// 用于生成仓库
    /// </summary>
    /// <returns></returns>
    public List<ItemData> GetItemData()
    {
        List<ItemData> dataList = new List<ItemData>();
        for (int i = mWarehouseList.Count, max = 0; max < i; max++)
        {
            // Keeps only items actually held, in table order.
            if (mWarehouseList[max].GetItemCount() > 0)
            {
                dataList.Add(mWarehouseList[max]);
            }
        }
        return dataList;
    }

    public List<ItemData> GetWarehouses()
    {
        return mWarehouseList;
    }

    internal ItemData GetSpecialItem(int itemID)
    {
        // Linear scan that returns the first match, or null.
        foreach (ItemData item in mWarehouseList)
        {
            if (item.itemID == itemID)
            {
                return item;
            }
        }

        return null;
    }

    public int GetSpecialItemNumber(int itemID)
    {
        ItemData item = GetSpecialItem(itemID);
        if (item == null)
        {
            // An unknown item counts as 0 instead of failing.
            return 0;
        }

        return item.GetItemCount();
    }

    public override void OnUninitSingleton()
    {
    }



    public ItemType GetItemType(int itemId)
    {
        // Reads the table directly by row ID rather than going through the warehouse list.
        return (ItemType)Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(itemId, "type");
    }

    public List<ItemData> GetAllUpSkillStone()
    {
        List<ItemData> itemDatas = new List<ItemData>();

        foreach (ItemData itemData in mWarehouseList)
        {
            // Count is not checked, so stones the player does not hold are included.
            if (itemData.skilldegree > 0)
            {
                itemDatas.Add(itemData);
            }
        }

        return itemDatas;
    }

    public List<ItemData> GetAllTokens()
    {
        List<ItemData> itemDatas = new List<ItemData>();

        foreach (ItemData itemData in mWarehouseList)
        {
            // Selects by ID range alone, strictly above 600000, regardless of count.
            if (itemData.itemID > 600000)
            {
                itemDatas.Add(itemData);
            }
        }

        return itemDatas;
    }
}
