/*
 * One row of a resource building list. Every row listens for the same click message. A click on
 * one row broadcasts that row's data, and each row then shows its selection mark only when the
 * broadcast data is the data it holds, so one row is selected at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;

/// <summary>
/// 内政厅（资源建筑升级）列表项
/// </summary>
public class BuildingListItem : MonoBehaviour
{
    public Image ImageBeenSelected;
    public AtlasImage ImageIcon;
    public Text TextName;
    public Text TextLevel;

    private ResourceBuildingData mData;

    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
        Messenger.AddListener<ResourceBuildingData>("RSBUILDING_ITEM_CLICK", OnItemClick);
    }

    void OnDestroy()
    {
        // Unregistering here stops later broadcasts from reaching this row once it is destroyed.
        Messenger.RemoveListener<ResourceBuildingData>("RSBUILDING_ITEM_CLICK", OnItemClick);
    }

    public void InitBuildinglistItem(ResourceBuildingData data)
    {
        mData = data;
        ImageIcon.spriteName = data.icon;
        TextName.text = data.name;
        TextLevel.text = "Lv." + data.level;
    }

    void OnClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast<ResourceBuildingData>("RSBUILDING_ITEM_CLICK", mData);
    }

    void OnItemClick(ResourceBuildingData data)
    {
        ImageBeenSelected.gameObject.SetActive(data == mData);
    }
}
