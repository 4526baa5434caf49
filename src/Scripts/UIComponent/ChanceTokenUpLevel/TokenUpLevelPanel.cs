/*
 * Lists every token the player holds and drives the compose panel for the selected token. Opening
 * rebuilds the list, selects the first token, broadcasts that choice and sets up the compose
 * panel. A token click arrives as the Chancel_Select_Token message and repeats the broadcast and
 * the compose setup for that id. Closing destroys the list entries.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

public class TokenUpLevelPanel : UIPanel
{
    public Transform ChanceTokenRoot;
    public DebrisComposePanel MDebrisComposePanel;
    private int mCurSelectItemID;
    
	// Use this for initialization
	void Start () {
	    
	}

    void OnDestroy()
    {
        RemoveEventHandlers();
    }
    protected override void OnOpenPanel()
    {
        InitTokenUpLevelPanel();
    }

    protected override void OnClosePanel()
    {
        CleanGrid();
    }

    protected override void AddEventHandlers()
    {
        Messenger.AddListener<int>("Chancel_Select_Token",OnTokenItemClick);
    }

    protected override void RemoveEventHandlers()
    {
        Messenger.RemoveListener<int>("Chancel_Select_Token", OnTokenItemClick);
    }

    void InitTokenUpLevelPanel()
    {
        // Clears the old entries first, so a rebuild doesn't duplicate items.
        CleanGrid();
        List<ItemData> allTokens = ItemManager.GetInstance().GetAllTokens();
        int itemCount = 0;
        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Control/ChanceTokenItem");
        foreach (var item in allTokens)
        {
            GameObject obj = Instantiate(prefab);
            obj.transform.SetParent(ChanceTokenRoot);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.GetComponent<ChanceTokenItem>().InitChancelTokenItem(item);
            itemCount = itemCount + 1;
        }
        if (itemCount > 0)
        {
            mCurSelectItemID = allTokens[0].itemID;
            Messenger.Broadcast<int>("Chancel_Select_Token_For_Sure", mCurSelectItemID);
            MDebrisComposePanel.OpenPanel();
            // Passes InitTokenUpLevelPanel as the callback. Whenever the compose panel invokes it,
            // the list is rebuilt and the selection resets to the first token.
            MDebrisComposePanel.InitItemData(
                   ItemManager.GetInstance()
                       .GetSpecialItem(mCurSelectItemID), 2, InitTokenUpLevelPanel);
        }
        else
        {
            // With no tokens there is nothing to compose, so the compose panel is closed.
            MDebrisComposePanel.ClosePanel();
        }
    }

    void OnTokenItemClick(int itemId)
    {
        mCurSelectItemID = itemId;
        Messenger.Broadcast<int>("Chancel_Select_Token_For_Sure", mCurSelectItemID);
        MDebrisComposePanel.OpenPanel();
        MDebrisComposePanel.InitItemData(
            ItemManager.GetInstance()
                .GetSpecialItem(mCurSelectItemID), 2, InitTokenUpLevelPanel);
    }

    void CleanGrid()
    {
        // Only children carrying ChanceTokenItem are destroyed; other objects under the root stay.
        foreach (var VARIABLE in ChanceTokenRoot.GetComponentsInChildren<ChanceTokenItem>())
        {
            Destroy(VARIABLE.gameObject);
        }
    }
}
