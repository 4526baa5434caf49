/*
 * Warehouse panel that lists the player's items for one storage tab in a grid padded with empty
 * slots, and routes item actions to sub-panels. Tab clicks and REFRESH_WAREHOUSE messages both go
 * through RefreshList. It records the tab in mCacheShowStorageType, rebuilds the grid in a
 * coroutine, and shows the selected item in the information panel. WarehouseItemInformation raises
 * OPEN_* messages, which open the matching sub-panel here. A cell click arrives as
 * ON_BAG_ITEM_CLICK and is re-broadcast as ON_BAG_ITEM_CLICK_FOR_SURE, so every cell can update
 * its selection and red point. AddEventHandlers and RemoveEventHandlers register and unregister
 * the same messages and click handlers.
 */
using Common.Base;
using Common.Utils;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class WarehouseCanvas : UIPanel
{
	public WarehouseItemInformation mWarehouseItemInformationPanel;

	public DebrisComposePanel mDebrisComposePanel;

	public UISailingItemsCanvas mUISailingItemsPanel;

	public WareHouseUseItemPanel MWareHouseUseItemPanel;

	public GameObject ListContainer;

	public UnityEngine.UI.Button BtnClose;

	public UnityEngine.UI.Button ButtonUpObj;

	public UnityEngine.UI.Button ButtonAward;

	public UnityEngine.UI.Button ButtonItem;

	public UnityEngine.UI.Image ImageRedUpObjPoint;

	public UnityEngine.UI.Image ImageRedAwardPoint;

	public UnityEngine.UI.Image ImageRedItemPoint;

	private ItemData mChooseData;

	/// <summary>
	/// Storage type of the tab on show. It is reset to 2 on both open and close, so the panel
	/// always reopens on that tab.
	/// </summary>
	private int mCacheShowStorageType = 2;

	protected override void OnOpenPanel()
	{
		mCacheShowStorageType = 2;
		RefreshList(new ItemType[1], mCacheShowStorageType);
		OnBagRedPointChange();
	}

	protected override void OnClosePanel()
	{
		mCacheShowStorageType = 2;
		// Lets every RED_POINT_BAG_CHANGE listener recompute its new-item indicator once the panel
		// is closed.
		Messenger.Broadcast("RED_POINT_BAG_CHANGE");
	}

	protected override void AddEventHandlers()
	{
		Messenger.AddListener<ItemData>("OPEN_WAREHOUSE_INFORMATION", new Callback<ItemData>(OpenInformationPanel));
		Messenger.AddListener<ItemData>("OPEN_SAILINGITEMS", new Callback<ItemData>(OpenSailingItems));
		Messenger.AddListener<ItemData>("OPEN_USE_ITEMS", new Callback<ItemData>(OpenUseItems));
		Messenger.AddListener<ItemData>("OPEN_COMPOSE_ITEMS", new Callback<ItemData>(OpenComposeItems));
		Messenger.AddListener<ItemType[]>("REFRESH_WAREHOUSE", new Callback<ItemType[]>(RefreshListOutSide));
		Messenger.AddListener<ItemData>("ON_BAG_ITEM_CLICK", new Callback<ItemData>(OnWareListItemClick));
		EventTriggerManager.SetClickHandler(BtnClose.gameObject, ClosePanel);
		Messenger.AddListener("RED_POINT_BAG_CHANGE", new Callback(OnBagRedPointChange));
		EventTriggerManager.SetClickHandler(ButtonUpObj.gameObject, OnButtonUpObjClick);
		EventTriggerManager.SetClickHandler(ButtonAward.gameObject, OnButtonAwardClick);
		EventTriggerManager.SetClickHandler(ButtonItem.gameObject, OnButtonItemClick);
	}

	/// <summary>
	/// The three tab buttons map to storage types: ButtonItem 3, ButtonAward 2, ButtonUpObj 1.
	/// </summary>
	private void OnButtonItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		RefreshList(new ItemType[1], 3);
	}

	private void OnButtonAwardClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		RefreshList(new ItemType[1], 2);
	}

	private void OnButtonUpObjClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		RefreshList(new ItemType[1], 1);
	}

	protected override void RemoveEventHandlers()
	{
		Messenger.RemoveListener("RED_POINT_BAG_CHANGE", new Callback(OnBagRedPointChange));
		Messenger.RemoveListener<ItemData>("OPEN_WAREHOUSE_INFORMATION", new Callback<ItemData>(OpenInformationPanel));
		Messenger.RemoveListener<ItemData>("OPEN_SAILINGITEMS", new Callback<ItemData>(OpenSailingItems));
		Messenger.RemoveListener<ItemData>("OPEN_USE_ITEMS", new Callback<ItemData>(OpenUseItems));
		Messenger.RemoveListener<ItemData>("OPEN_COMPOSE_ITEMS", new Callback<ItemData>(OpenComposeItems));
		Messenger.RemoveListener<ItemData>("ON_BAG_ITEM_CLICK", new Callback<ItemData>(OnWareListItemClick));
		Messenger.RemoveListener<ItemType[]>("REFRESH_WAREHOUSE", new Callback<ItemType[]>(RefreshListOutSide));
		EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonUpObj.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonAward.gameObject, null);
		EventTriggerManager.SetClickHandler(ButtonItem.gameObject, null);
	}

	private void OnBagRedPointChange()
	{
		if (base.gameObject.activeSelf)
		{
			List<ItemData> itemData = Singleton<ItemManager>.GetInstance().GetItemData();
			// One flag per storage type, indexed by storagetype-1, so this expects storagetype in
			// 1..3.
			bool[] array = new bool[3];
			for (int i = 0; i < itemData.Count; i++)
			{
				if (itemData[i].isNesItem)
				{
					array[itemData[i].storagetype - 1] = true;
				}
			}
			// Only the storage-type-2 flag drives a red point; the other two are always hidden
			// here.
			this.ImageRedUpObjPoint.gameObject.SetActive(false);
			this.ImageRedAwardPoint.gameObject.SetActive(array[1]);
			this.ImageRedItemPoint.gameObject.SetActive(false);
		}
	}

	private void OpenInformationPanel(ItemData data)
	{
		if (data != null)
		{
			this.mWarehouseItemInformationPanel.OpenPanel(null);
			this.mWarehouseItemInformationPanel.InitItemData(data);
		}
	}

	private void OpenComposeItems(ItemData arg1)
	{
		if (arg1 != null)
		{
			this.mDebrisComposePanel.OpenPanel(null);
			this.mDebrisComposePanel.InitItemData(arg1, 0, null);
		}
	}

	private void OpenUseItems(ItemData arg1)
	{
		if (arg1 != null)
		{
			this.MWareHouseUseItemPanel.OpenPanel(null);
			this.MWareHouseUseItemPanel.InitItemData(arg1);
		}
	}

	private void OpenSailingItems(ItemData arg1)
	{
		if (arg1 != null)
		{
			this.mUISailingItemsPanel.OpenPanel(null);
			this.mUISailingItemsPanel.InitItemData(arg1);
		}
	}

	/// <summary>
	/// A refresh from outside keeps whichever tab is currently shown.
	/// </summary>
	private void RefreshListOutSide(ItemType[] arg1)
	{
		this.RefreshList(arg1, this.mCacheShowStorageType);
	}

	private void RefreshList(ItemType[] type, int pStorageType = 1)
	{
		this.mCacheShowStorageType = pStorageType;
		// Stops any earlier IEItemListLoad, so it cannot keep adding cells to the container being
		// cleared.
		base.StopAllCoroutines();
		for (int i = this.ListContainer.transform.childCount - 1; i >= 0; i--)
		{
			// DestroyImmediate, rather than Destroy, removes the old cells at once, before the new
			// list is built. The loop runs backwards because each removal shifts the child
			// indices.
			UnityEngine.Object.DestroyImmediate(this.ListContainer.transform.GetChild(i).gameObject);
		}
		List<ItemData> itemData = Singleton<ItemManager>.GetInstance().GetItemData();
		List<ItemData> list = new List<ItemData>();
		// Sorted by rightuse, then quality, then id, using the flags passed to Util.AutoSort,
		// before filtering to the current tab.
		itemData = Util.AutoSort<ItemData>(itemData, new MemberInfoStringBool[]
		{
			new MemberInfoStringBool("rightuse", true),
			new MemberInfoStringBool("quality", true),
			new MemberInfoStringBool("id", true)
		});
		for (int j = 0; j < itemData.Count; j++)
		{
			if (itemData[j].storagetype == this.mCacheShowStorageType)
			{
				list.Add(itemData[j]);
			}
		}
		// Pads the grid with GET_EMPTY placeholders to at least 25 slots, then up to a multiple of
		// 5. For example, 3 items gets 22 blanks, 27 items gets 5-2=3 blanks for 30 slots, and 0
		// items gives 25 blanks. So list[0] below always exists.
		if (list.Count < 25)
		{
			int num = 25 - list.Count;
			for (int k = 0; k < num; k++)
			{
				ItemData itemData2 = new ItemData();
				itemData2.type = ItemType.GET_EMPTY;
				list.Add(itemData2);
			}
		}
		else if (list.Count % 5 != 0)
		{
			int num3 = 5 - list.Count % 5;
			for (int l = 0; l < num3; l++)
			{
				ItemData itemData3 = new ItemData();
				itemData3.type = ItemType.GET_EMPTY;
				list.Add(itemData3);
			}
		}
		// Keeps the previous selection if it is still held and belongs to this tab. Otherwise it
		// selects the first entry, which is an empty placeholder when the tab has no items.
		if (this.mChooseData != null && this.mChooseData.GetItemCount() > 0 && this.mChooseData.storagetype == this.mCacheShowStorageType)
		{
		}
		else
		{
			this.mChooseData = list[0];
		}
		GameObject temp = Util.LoadResource<GameObject>("Prefab/Control/WarehouseListItem");
		base.StartCoroutine(this.IEItemListLoad(list, temp));
		// The information panel shows the selection at once, while the grid is still filling in
		// over later frames.
		OpenInformationPanel(mChooseData);
	}

	/// <summary>
	/// Adds one cell per frame, since WaitForSeconds(0) yields before each one. Real items with a
	/// count of 0 are skipped, although they still counted toward the padding above.
	/// </summary>
	private System.Collections.IEnumerator IEItemListLoad(List<ItemData> itemlist, GameObject temp)
	{
		List<ItemData>.Enumerator enumerator = itemlist.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				ItemData item = enumerator.Current;
				if (item.GetItemCount() > 0 || item.type == ItemType.GET_EMPTY)
				{
					yield return new UnityEngine.WaitForSeconds(0f);
					GameObject WarehouseListItem = Object.Instantiate(temp) as GameObject;
					WarehouseListItem.GetComponent<WarehouseListItem>().Init(item);
					WarehouseListItem.transform.SetParent(this.ListContainer.transform);
					WarehouseListItem.transform.localScale = Vector3.one;
					// After reparenting, the cell's z, scale and rotation are reset so it sits
					// flat in the container's UI plane.
					WarehouseListItem.transform.localPosition = new Vector3(WarehouseListItem.transform.localPosition.x, WarehouseListItem.transform.localPosition.y, 0f);
					WarehouseListItem.transform.localRotation = Quaternion.identity;
					// The cell is marked selected by matching itemID; empty placeholders are never
					// marked.
					if (item.itemID == this.mChooseData.itemID && item.type != ItemType.GET_EMPTY)
					{
						WarehouseListItem.GetComponent<WarehouseListItem>().ChoseNode.SetActive(true);
					}
					else
					{
						WarehouseListItem.GetComponent<WarehouseListItem>().ChoseNode.SetActive(false);
					}
				}
			}
		}
		finally
		{
			enumerator.Dispose();
		}
		yield return null;
	}

	private void OnWareListItemClick(ItemData arg1)
	{
		// Clicks on empty placeholders are ignored. The re-broadcast reaches every live
		// WarehouseListItem, so only the matching cell keeps its selection mark.
		if (arg1.type != ItemType.GET_EMPTY)
		{
			Messenger.Broadcast<int>("ON_BAG_ITEM_CLICK_FOR_SURE", arg1.itemID);
			OpenInformationPanel(arg1);
		}
	}
}
