/*
 * Row of the family wish list. A click only broadcasts this treasure's id on FmlMyWishItemClick.
 * Every row listens on FmlMyWishItemClickForSure and shows its mark only when the confirmed id
 * equals its own, so the selection is set by whoever confirms the click.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;

/// <summary>
/// 家族许愿（请求神器碎片）列表项
/// </summary>
public class FamilyMyWishItem : MonoBehaviour
{
    public AtlasImage ImageIcon;
    public Text TextName;
    public GameObject ImageSelected;

    private TreasureData mData;

    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
        Messenger.AddListener<int>("FmlMyWishItemClickForSure", OnSelectChange);
    }

    void OnDestroy()
    {
        // Unsubscribing here stops Messenger from calling into a destroyed row.
        Messenger.RemoveListener<int>("FmlMyWishItemClickForSure", OnSelectChange);
    }

    public void InitMyWishItem(TreasureData data)
    {
        mData = data;
        ImageIcon.spriteName = data.icon;
        TextName.text = data.name;
        // New data clears the mark until the next confirmation.
        ImageSelected.SetActive(false);
    }

    void OnClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast<int>("FmlMyWishItemClick", mData.dataId);
    }

    void OnSelectChange(int treasureId)
    {
        ImageSelected.SetActive(treasureId == mData.dataId);
    }
}
