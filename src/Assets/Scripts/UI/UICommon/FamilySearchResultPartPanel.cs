/*
 * Shows the families from the last search as a grid of item prefabs, with their count in a label.
 * On open, the grid is cleared and refilled from FamilyManager. The search button broadcasts a
 * request to reopen the search panel. Clicking an item closes this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Common.Base;

public class FamilySearchResultPartPanel : UIPanel
{

    public Text TextsearchResult;
    public Button ButtonFriendSearch;
    public Transform MemberGrid;

    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonFriendSearch.gameObject, OnButtonFriendSearchClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonFriendSearch.gameObject, null);
    }
    protected override void OnOpenPanel()
    {
        CleanGrid();
        InitFamilySearchResultPartPanel( Singleton<FamilyManager>.GetInstance().GetSearchFamilySimpleDatas());
    }
    protected override void OnClosePanel()
    {
        CleanGrid();
    }
    private void OnButtonFriendSearchClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast<RightPanelType>("FmlOpenSonPanel", RightPanelType.FamilySearchPartPanel);
    }

    /// <summary>
    /// Creates one FamilySearchItem per dictionary entry, and the label shows the entry count. An
    /// empty dictionary leaves the grid empty and the label showing 0.
    /// </summary>
    public void InitFamilySearchResultPartPanel(Dictionary<ulong, FamilySimpleData> msgG2CCocSearch)
    {
        TextsearchResult.text = msgG2CCocSearch.Count.ToString();
        GameObject itemPrefab = Util.LoadResource<GameObject>("Prefab/Control/FamilySearchItem");
        Dictionary<ulong, FamilySimpleData>.Enumerator Enumerator = msgG2CCocSearch.GetEnumerator();
        while (Enumerator.MoveNext())
        {
            GameObject item = GameObject.Instantiate(itemPrefab);
            // Each item is parented to the grid, then its scale and position are reset so it sits
            // at the grid's own scale.
            item.transform.SetParent(MemberGrid);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            // OnItemClick is passed in so the item can close this panel.
            item.GetComponent<FamilySearchItem>().InitFamilySearchItem(Enumerator.Current.Value, new Callback(OnItemClick));
        }

    }

    void OnItemClick()
    {
        ClosePanel();
    }

    /// <summary>
    /// Destroys each FamilySearchItem under the grid. This runs on both open and close so items
    /// from a previous result are not shown again.
    /// </summary>
    void CleanGrid()
    {
        FamilySearchItem[] items = MemberGrid.GetComponentsInChildren<FamilySearchItem>();
        for (int i = 0; i < items.Length; i++)
        {
            GameObject.Destroy(items[i].gameObject);
        }
    }
}
