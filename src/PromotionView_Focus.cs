/*
 * Lists the contents of a gift package as a grid of item slots. Show takes the package id from a
 * shared-config value and reads that row of the present table. It adds slots for heroes,
 * treasures, triggers, items and resources, in that order, and gives each slot a click tip. The
 * grid is emptied on disable, on remove and on dispose.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PromotionView_Focus : PromotionViewBse
{
    public GameObject mGrid;
    void Start()
    {
        
    }
    void Update()
    {
    }


    /// <summary>
    /// Destroys every slot in the grid, so slots from the last showing do not remain once the view
    /// is disabled or torn down.
    /// </summary>
    public void Clear()
    {
        for (int i = this.mGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(this.mGrid.transform.GetChild(i).gameObject);
        }
    }

    protected override void AddEvent() 
    { 
    
    }
    protected override void OnDispose()
    {
        Clear();
    }
    protected override void RemoveEvent()
    {
        Clear();
    }

    void OnEnable()
    {
        Messenger.AddListener<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", Show);
    }

    void OnDisable()
    {
        Clear();
        Messenger.RemoveListener<PromontionTabTogVo>("LOAD_PROMOINTION_BASE1", Show);
    }

    protected override void Show(PromontionTabTogVo data)
    {
        // Package id from shared config; int.Parse throws if the value is not an integer.
        int id = int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100250, "value"));
        TableInfo tableInfo = Common.Base.Singleton<TableDataManager>.GetInstance().presentTable;
        // Each id array runs in parallel with its amount array: the amount at index i belongs to
        // the id at index i.
        int[] ihero = tableInfo.GetIntArray(id, "heroid");
        int[] nhero = tableInfo.GetIntArray(id, "heroamount");
        int[] itreasure = tableInfo.GetIntArray(id, "treasureid");
        int[] ntreasure = tableInfo.GetIntArray(id, "treasureamount");
        int[] itrigger = tableInfo.GetIntArray(id, "triggerid");
        int[] ntrigger = tableInfo.GetIntArray(id, "triggeramount");
        int[] iitem = tableInfo.GetIntArray(id, "itemid");
        int[] nitem = tableInfo.GetIntArray(id, "itemamount");
        int[] ires = tableInfo.GetIntArray(id, "resid");
        int[] nres = tableInfo.GetIntArray(id, "resamount");

        ItemSlot mItemPrefab = Util.LoadResource<ItemSlot>("Prefab/Control/ItemSlot");
        // Each list ends at its first -1. For example, heroid [5, 7, -1] with heroamount [1, 2, 0]
        // gives two slots with amounts 1 and 2. A list with no -1 is read to its end.
        for (int i = 0; i < ihero.Length; i++)
        {
            if (ihero[i] == -1) break;
            ItemSlot slot = GameObject.Instantiate<ItemSlot>(mItemPrefab);
            // SetParent keeps the world transform by default, so position, scale and rotation are
            // reset to fit the grid.
            slot.transform.SetParent(mGrid.transform);
            slot.transform.localPosition = Vector3.zero;
            slot.transform.localScale = Vector3.one;
            slot.transform.localRotation = Quaternion.identity;
            slot.InitHero(ihero[i], nhero[i]);
            // Turns off the slot's own mouse events; the click tip registered next identifies the
            // entry by type and id.
            slot.AddMouseEvent = false;
            UIHellper.SetClickTip(slot.gameObject, TipTypes.Hero, ihero[i]);
        }
        for (int i = 0; i < itreasure.Length; i++)
        {
            if (itreasure[i] == -1) break;
            ItemSlot slot = GameObject.Instantiate<ItemSlot>(mItemPrefab);
            slot.transform.SetParent(mGrid.transform);
            slot.transform.localPosition = Vector3.zero;
            slot.transform.localScale = Vector3.one;
            slot.transform.localRotation = Quaternion.identity;
            slot.InitTreasure(itreasure[i], ntreasure[i]);
            slot.AddMouseEvent = false;
            UIHellper.SetClickTip(slot.gameObject, TipTypes.Treasure, itreasure[i]);
        }
        for (int i = 0; i < itrigger.Length; i++)
        {
            if (itrigger[i] == -1) break;
            ItemSlot slot = GameObject.Instantiate<ItemSlot>(mItemPrefab);
            slot.transform.SetParent(mGrid.transform);
            slot.transform.localPosition = Vector3.zero;
            slot.transform.localScale = Vector3.one;
            slot.transform.localRotation = Quaternion.identity;
            slot.InitTrigger(itrigger[i], ntrigger[i]);
            slot.AddMouseEvent = false;
            UIHellper.SetClickTip(slot.gameObject, TipTypes.Trigger, itrigger[i]);
        }
        for (int i = 0; i < iitem.Length; i++)
        {
            if (iitem[i] == -1) break;
            ItemSlot slot = GameObject.Instantiate<ItemSlot>(mItemPrefab);
            slot.transform.SetParent(mGrid.transform);
            slot.transform.localPosition = Vector3.zero;
            slot.transform.localScale = Vector3.one;
            slot.transform.localRotation = Quaternion.identity;
            slot.InitItem(iitem[i],true, nitem[i]);
            slot.AddMouseEvent = false;
            UIHellper.SetClickTip(slot.gameObject, TipTypes.Item, iitem[i]);
        }
        for (int i = 0; i < ires.Length; i++)
        {
            if (ires[i] == -1) break;
            ItemSlot slot = GameObject.Instantiate<ItemSlot>(mItemPrefab);
            slot.transform.SetParent(mGrid.transform);
            slot.transform.localPosition = Vector3.zero;
            slot.transform.localScale = Vector3.one;
            slot.transform.localRotation = Quaternion.identity;
            // Resource ids are cast to SourceType, and the grid transform is passed along with the
            // amount.
            slot.InitResourse((SourceType)ires[i], nres[i], mGrid.transform, true);
            slot.AddMouseEvent = false;
            UIHellper.SetClickTip(slot.gameObject, TipTypes.Resource, ires[i] );
        }
    }
}
