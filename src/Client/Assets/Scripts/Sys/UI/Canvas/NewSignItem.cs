/*
 * Draws one sign-in day and its rewards, and sends the claim request. Init stores the
 * NewSignItemVo, sets the day label, applies the state and then clones one ItemSlot for each
 * reward entry. RefreshState can be called again after the canvas changes Data.State. Claim
 * replies go to NewSignCanvas, not to this row. OnDispose destroys the cloned slots.
 */
using UnityEngine;
using UnityEngine.UI;
using NetProto;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;
using Common.Base;

public class NewSignItem : MonoBehaviour
{
    public Text txtDay;
    public Button btnGet;
    public Image imageGet;
    public GameObject imgSigned;
    public Transform gridTf;
    public ItemSlot itemSlot;
    public NewSignItemVo Data;
    /// <summary>
    /// This list holds every ItemSlot that CloneItem created, so that OnDispose can destroy them.
    /// </summary>
    private List<ItemSlot> mCacheList;
    public void Init(NewSignItemVo data)
    {
        Data = data;
        // The day id fills the first placeholder of the localized label.
        txtDay.text = string.Format(Lang.GetUIString(17422), data.Id);
            RefreshState();
        ShowList();
    }

    /// <summary>
    /// State 0 shows a grayed, disabled button with no click handler. State 1 enables the button
    /// and hooks OnGetHandler. State 2, or any other value, hides the button and shows the signed
    /// image.
    /// </summary>
    public void RefreshState()
    {
        if(Data.State == 0)
        {
            btnGet.interactable = false;
            imageGet.material = Util.LoadResource<Material>("Materials/ImageGray");
            // The click handler is cleared so that a row that was claimable before cannot send a
            // request after being set back to state 0.
            EventTriggerManager.SetClickHandler(btnGet.gameObject, null);
            btnGet.gameObject.SetActive(true);
            imgSigned.SetActive(false);
        }
        else if(Data.State ==1)
        {
            btnGet.interactable = true;
            imageGet.material = null;
            btnGet.gameObject.SetActive(true);
            EventTriggerManager.SetClickHandler(btnGet.gameObject, OnGetHandler);
            imgSigned.SetActive(false);
        }
        else
        {
            btnGet.gameObject.SetActive(false);
            imgSigned.SetActive(true);
        }
    }

    /// <summary>
    /// The slots are created in this order: resources, items, treasures, heroes, triggers. Each id
    /// at index i is paired with the count at the same index of its count array. The list is
    /// created here because CloneItem adds to it.
    /// </summary>
    void ShowList()
    {
        mCacheList= new List<ItemSlot>();
        for (int i = 0; i < Data.ResourceID.Length; i++)
        {
            ItemSlot item = CloneItem();
            item.InitResourse((SourceType)Data.ResourceID[i], Data.ResourceNum[i], Data.Tf);
            UIHellper.SetClickTip(item.gameObject, TipTypes.Resource, Data.ResourceID[i]);
        }
        for (int i = 0; i < Data.ItemId.Length; i++)
        {
            ItemSlot item = CloneItem();
            item.InitItem(Data.ItemId[i], true, Data.ItemNum[i], Data.Tf);
            UIHellper.SetClickTip(item.gameObject, TipTypes.Item, Data.ItemId[i]);
        }
        for (int i = 0; i < Data.TreasureId.Length; i++)
        {
            ItemSlot item = CloneItem();
            item.InitTreasure(Data.TreasureId[i], Data.TreasureNum[i], Data.Tf);
            UIHellper.SetClickTip(item.gameObject, TipTypes.Treasure, Data.TreasureId[i]);
        }
        for (int i = 0; i < Data.HeroId.Length; i++)
        {
            ItemSlot item = CloneItem();
            item.InitHero(Data.HeroId[i], Data.HeroNum[i], Data.Tf);
            UIHellper.SetClickTip(item.gameObject, TipTypes.Hero, Data.HeroId[i]);
        }
        for (int i = 0; i < Data.TriggerId.Length; i++)
        {
            ItemSlot item = CloneItem();
            item.InitTrigger(Data.TriggerId[i], Data.TriggerNum[i], Data.Tf);
            UIHellper.SetClickTip(item.gameObject, TipTypes.Trigger, Data.TriggerId[i]);
        }
    }

    /// <summary>
    /// Each clone is parented to gridTf with an identity local transform and recorded in
    /// mCacheList.
    /// </summary>
    ItemSlot CloneItem()
    {
        ItemSlot item =Object.Instantiate<ItemSlot>(itemSlot);
        item.transform.SetParent(gridTf);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;
        mCacheList.Add(item);
        return item;
    }

    /// <summary>
    /// The request carries only the player guid, not the day. The canvas matches the reply's
    /// sign_day to a row and unlocks the screen.
    /// </summary>
    void OnGetHandler(GameObject go, PointerEventData eventData)
    {
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        msg_c2g_new_signin_award req = new msg_c2g_new_signin_award();
        req.guid = Singleton<PlayerManager>.GetInstance().Guid;
        NetController.Send((ushort)MSG_C2G.MSG_C2G_NEW_SIGNIN_AWARD, req, true);
    }

    /// <summary>
    /// Data is cleared, and every cloned reward slot is destroyed. The row's own GameObject is left
    /// for the caller to destroy.
    /// </summary>
    public void OnDispose()
    {
        Data = null;
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                Destroy(mCacheList[i].gameObject);
            }
            mCacheList.Clear();
            mCacheList = null;
        }
    }
}
/// <summary>
/// Id is the day number. State is 0 (not reached), 1 (claimable) or 2 (claimed). Each id array has
/// a count array at the same indexes, and Tf is the canvas transform passed to the slots.
/// </summary>
public class NewSignItemVo
{
    public int Id;
    public int State;
    public Transform Tf;
    public int[] ResourceID;
    public int[] ResourceNum;
    public int[] ItemId;
    public int[] ItemNum;
    public int[] TreasureId;
    public int[] TreasureNum;
    public int[] HeroId;
    public int[] HeroNum;
    public int[] TriggerId;
    public int[] TriggerNum;
}
