/*
 * Detail pane for one warehouse item, with Use, Compose and Sell buttons. InitItemData fills the
 * icon, frame and texts, and uses rightuse to choose which buttons are shown or greyed. It also
 * sets the ifUseOk, ifComposeOk and ifSellOk flags that the click handlers check. When a flag
 * allows it, a click broadcasts OPEN_USE_ITEMS, OPEN_COMPOSE_ITEMS or OPEN_SAILINGITEMS, which
 * WarehouseCanvas turns into the matching sub-panel. An empty placeholder shows the no-items
 * prompt, with Use and Sell greyed and disabled.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using UnityEngine;
using UnityEngine.UI;

public class WarehouseItemInformation : UIPanel
{
	public AtlasImage ImageItemKuang;

	public AtlasImage ImageItemIcon;

	public Text TextItemName;

	public Text TextItemNumber;

	public Text TextItemRemarks;

	public Text TextNoItemsPmt;

	public Text TextItemAccessPmt;

	public Text TextItemAccess;

	public Button ButtonComposeItem;

	private bool ifComposeOk;

	public Button ButtonUseItem;

	private bool ifUseOk;

	public Button ButtonSellItem;

	private bool ifSellOk;

	public BuildingsEnoughPanel buildingsEnoughPanel;

	private ItemData mData;

	private void Start()
	{
		EventTriggerManager.SetClickHandler(this.ButtonComposeItem.gameObject, new VoidPointerDataDelegate(this.OnComposeButtonClick));
		EventTriggerManager.SetClickHandler(this.ButtonUseItem.gameObject, new VoidPointerDataDelegate(this.OnUseThisItemButtonClick));
		EventTriggerManager.SetClickHandler(this.ButtonSellItem.gameObject, new VoidPointerDataDelegate(this.OnSellThisItemClick));
	}

	private void OnDestroy()
	{
		EventTriggerManager.SetClickHandler(this.ButtonComposeItem.gameObject, null);
		EventTriggerManager.SetClickHandler(this.ButtonUseItem.gameObject, null);
		EventTriggerManager.SetClickHandler(this.ButtonSellItem.gameObject, null);
	}

	public void InitItemData(ItemData data)
	{
		// A null argument is ignored, and the previously shown item stays in mData.
		if (data != null)
		{
			this.mData = data;
			if (this.mData.type != ItemType.GET_EMPTY)
			{
				this.TextItemNumber.text = this.mData.GetItemCount().ToString();
				this.ButtonSellItem.enabled = true;
				this.ImageItemIcon.gameObject.SetActive(true);
				this.TextItemAccessPmt.gameObject.SetActive(true);
				this.TextNoItemsPmt.gameObject.SetActive(false);
				this.ImageItemIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Goods);
				this.ImageItemIcon.spriteName = this.mData.icon;
				this.ImageItemKuang.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)this.mData.quality);
				this.TextItemName.text = this.mData.name;
				this.TextItemRemarks.text = this.mData.remarks;
				this.TextItemAccess.text = this.mData.access;
				// rightuse 0 shows Use greyed and disabled, 1 enables Use, and 2 swaps Use for an
				// enabled Compose. Any other value leaves the buttons as the previous item set
				// them.
				switch (this.mData.rightuse)
				{
				case 0:
					this.ButtonUseItem.gameObject.SetActive(true);
					this.ChangeButtonState(this.ButtonUseItem, true);
					this.ifUseOk = false;
					this.ButtonComposeItem.gameObject.SetActive(false);
					this.ButtonSellItem.gameObject.SetActive(true);
					// A price of -1 marks the item unsellable, so Sell is greyed and its click
					// does nothing.
					this.ifSellOk = (this.mData.price != -1);
					this.ChangeButtonState(this.ButtonSellItem, !this.ifSellOk);
					break;
				case 1:
					this.ButtonUseItem.gameObject.SetActive(true);
					this.ChangeButtonState(this.ButtonUseItem, false);
					this.ifUseOk = true;
					this.ButtonComposeItem.gameObject.SetActive(false);
					this.ButtonSellItem.gameObject.SetActive(true);
					this.ifSellOk = (this.mData.price != -1);
					this.ChangeButtonState(this.ButtonSellItem, !this.ifSellOk);
					break;
				case 2:
					this.ButtonUseItem.gameObject.SetActive(false);
					this.ButtonComposeItem.gameObject.SetActive(true);
					this.ChangeButtonState(this.ButtonComposeItem, false);
					this.ifComposeOk = true;
					this.ButtonSellItem.gameObject.SetActive(true);
					this.ifSellOk = (this.mData.price != -1);
					this.ChangeButtonState(this.ButtonSellItem, !this.ifSellOk);
					break;
				}
			}
			else
			{
				this.ButtonUseItem.gameObject.SetActive(true);
				this.ChangeButtonState(this.ButtonUseItem, true);
				this.ifUseOk = false;
				this.ButtonComposeItem.gameObject.SetActive(false);
				this.ButtonSellItem.gameObject.SetActive(true);
				this.ChangeButtonState(this.ButtonSellItem, true);
				this.ifSellOk = false;
				this.TextNoItemsPmt.gameObject.SetActive(true);
				this.TextItemRemarks.text = string.Empty;
				this.ImageItemIcon.gameObject.SetActive(false);
				this.TextItemAccessPmt.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Greys a button by giving its Image the ImageGray material and disabling the Button
	/// component. If that material fails to load, the button is left enabled and ungreyed even when
	/// isGray is true.
	/// </summary>
	private void ChangeButtonState(Button btn, bool isGray)
	{
		Material material = Util.LoadResource<Material>("Materials/ImageGray");
		if (material != null && isGray)
		{
			btn.GetComponent<Image>().material = material;
			btn.enabled = false;
		}
		else
		{
			btn.GetComponent<Image>().material = null;
			btn.enabled = true;
		}
	}

	public void OnUseThisItemButtonClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (this.ifUseOk)
		{
			// Items whose gradebelow is above the player's base building level show a centred
			// alert instead of opening the use panel.
			if (this.mData.gradebelow > Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel())
			{
				MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(string.Format(Lang.GetUIString(210516), new object[0]), MessageAlertType.CENTRE);
			}
			else
			{
				Messenger.Broadcast<ItemData>("OPEN_USE_ITEMS", this.mData);
			}
		}
	}

	private void OnComposeButtonClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (this.ifComposeOk)
		{
			Messenger.Broadcast<ItemData>("OPEN_COMPOSE_ITEMS", this.mData);
		}
	}

	private void OnSellThisItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
	{
		if (this.ifSellOk)
		{
			Messenger.Broadcast<ItemData>("OPEN_SAILINGITEMS", this.mData);
		}
	}
}
