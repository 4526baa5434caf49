/*
 * One cell of the warehouse grid. Init shows either the item's icon and count or an empty
 * placeholder, plus a quality frame and a red point for new items. A click broadcasts
 * ON_BAG_ITEM_CLICK; WarehouseCanvas answers with ON_BAG_ITEM_CLICK_FOR_SURE carrying the itemID,
 * which every live cell receives. The matching cell shows its selection mark and marks a new item
 * as old; every other cell clears its mark.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using UnityEngine;
using UnityEngine.UI;

public class WarehouseListItem : MonoBehaviour
{
	public AtlasImage imageItemIcon;

	public AtlasImage imgQuality;

	public GameObject goNull;

	public Text TextItemCount;

	private ItemData mData;

	public GameObject RedPoint;

	public GameObject ChoseNode;

	private void Start()
	{
		EventTriggerManager.SetClickHandler(base.gameObject, new VoidPointerDataDelegate(this.OnClick));
		// Registered in Start and removed in OnDestroy, so cells destroyed during a grid rebuild
		// stop receiving selection messages.
		Messenger.AddListener<int>("ON_BAG_ITEM_CLICK_FOR_SURE", new Callback<int>(this.OnBagItemClickForSure));
	}

	private void OnDestroy()
	{
		EventTriggerManager.SetClickHandler(base.gameObject, null);
		Messenger.RemoveListener<int>("ON_BAG_ITEM_CLICK_FOR_SURE", new Callback<int>(this.OnBagItemClickForSure));
	}

	public void Init(ItemData data)
	{
		this.mData = data;
		if (this.mData.type != ItemType.GET_EMPTY)
		{
			this.TextItemCount.text = this.mData.GetItemCount().ToString();
			this.ChoseNode.SetActive(false);
			this.imageItemIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
			this.imageItemIcon.spriteName = this.mData.icon;
			if (this.goNull.activeSelf)
			{
				this.goNull.SetActive(false);
			}
		}
		else
		{
			// A placeholder hides the icon and count, but the quality frame below is still set
			// from the placeholder's quality value.
			this.imageItemIcon.gameObject.SetActive(false);
			this.goNull.SetActive(true);
			this.TextItemCount.text = string.Empty;
		}
		this.imgQuality.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
		this.imgQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)this.mData.quality);
		if (this.mData.isNesItem)
		{
			this.RedPoint.SetActive(true);
		}
		else
		{
			this.RedPoint.SetActive(false);
		}
	}

	public void OnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (this.mData.type == ItemType.GET_EMPTY)
		{
			return;
		}
		Messenger.Broadcast<ItemData>("ON_BAG_ITEM_CLICK", this.mData);
	}

	private void OnBagItemClickForSure(int arg1)
	{
		if (this.mData.type == ItemType.GET_EMPTY)
		{
			return;
		}
		// Selection is matched by itemID, while SetToOld below is given the data's id.
		if (this.mData.itemID == arg1)
		{
			if (this.mData.isNesItem)
			{
				this.RedPoint.SetActive(false);
				// Clearing the new flag happens only when the cell is actually selected, not when
				// it is merely displayed.
				Singleton<ItemManager>.GetInstance().SetToOld(this.mData.id);
			}
			this.ChoseNode.SetActive(true);
		}
		else
		{
			this.ChoseNode.SetActive(false);
		}
	}
}
