/*
 * Shows one choice in a family icon picker. A click broadcasts ColorChooseItemSelect with the
 * item's icon index and type 2, and the item listens on ColorChooseItemSelectForSure for the
 * matching confirmation.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using UnityEngine.EventSystems;

public class FmlIconChooseItem : MonoBehaviour {
    public Image mBg;
    public AtlasImage ImageIcon;
    int mIconIndex;
    bool ifSelected = false;

	// Use this for initialization
	void Start () {
        EventTriggerManager.SetClickHandler(gameObject, OnItemClick);
        Messenger.AddListener<int, int>("ColorChooseItemSelectForSure", OnItemClickForSure);
	}

    /// <summary>
    /// Removes the click handler and listener added in Start.
    /// </summary>
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener<int, int>("ColorChooseItemSelectForSure", OnItemClickForSure);
    }

    void OnItemClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast<int, int>("ColorChooseItemSelect", mIconIndex,2);
    }

    void OnItemClickForSure(int pColorIndex, int pType)
    {
        // Reacts only when this item is active, the type is 2 and the index is its own.
        if (gameObject.activeSelf && pType == 2 && pColorIndex == mIconIndex)
        {
        }
    }

    /// <summary>
    /// The index is the family_iconTable row that supplies the sprite, and it is also the value
    /// sent on click.
    /// </summary>
    public void InitIcon(int pIconIndex)
    {
        mIconIndex = pIconIndex;
        ImageIcon.spriteName = Singleton<TableDataManager>.GetInstance().family_iconTable.GetString(mIconIndex, "icon");
    }
	
}
