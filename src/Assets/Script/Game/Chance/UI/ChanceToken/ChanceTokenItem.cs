/*
 * A list entry that shows one token item's quality frame, icon, name and count, and highlights
 * itself when selected. A click only broadcasts the item id on "Chancel_Select_Token" and changes
 * nothing locally. The highlight changes only when an id arrives on
 * "Chancel_Select_Token_For_Sure", which every live entry compares against its own id. Both
 * subscriptions are made in Start and removed in OnDestroy.
 */
using UnityEngine;
using Common.Base;
using NetProto;
using UnityEngine.UI;
using Common.Tools;

public class ChanceTokenItem : MonoBehaviour
{
    public AtlasImage ChanceTokenQulity;
    public AtlasImage ChanceTokenIcon;
    public Text ChanceTokenName;
    public Text ChanceTokenNum;
    public Image ImageSelectSignal;
    ItemData mItemData;
    bool mIfSelected = false;
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnItemClick);
        Messenger.AddListener<int>("Chancel_Select_Token_For_Sure", OnSelect_Token_For_Sure);
    }
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener<int>("Chancel_Select_Token_For_Sure", OnSelect_Token_For_Sure);
    }

    internal void InitChancelTokenItem(ItemData current)
    {
        this.mItemData = current;
        ChanceTokenQulity.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)this.mItemData.quality);
        this.ChanceTokenIcon.spriteName = this.mItemData.icon;
        this.ChanceTokenName.text = this.mItemData.name;
        this.ChanceTokenNum.text = this.mItemData.GetItemCount().ToString() ;
        // The current flag is applied as is, so a reused entry keeps its previous highlight until
        // the next confirmation broadcast.
        this.ImageSelectSignal.gameObject.SetActive(mIfSelected);
    }

    void OnItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        Messenger.Broadcast<int>("Chancel_Select_Token", mItemData.itemID);
    }

    /// <summary>
    /// Each entry receives the same id, so entries holding that id light up and all others switch
    /// off.
    /// </summary>
    void OnSelect_Token_For_Sure(int arg1)
    {
        if(arg1 == mItemData.itemID)
        {
            mIfSelected = true;
        }
        else
        {
            mIfSelected = false;
        }
        this.ImageSelectSignal.gameObject.SetActive(mIfSelected);
    }
}
