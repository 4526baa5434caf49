/*
 * Popup for one pack. Show scales the view in, fills the icon, name, description and price, and
 * lists the pack's items. The buy button broadcasts PAY_HANDLER and closes the view, and a
 * background click only closes it. Closing scales the view out, then destroys the cloned item
 * slots and hides the view.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RechargeDetailsView : MonoBehaviour
{
    public GameObject btnBg;
    public Image btnImg;
    public AtlasImage imgIcon;
    public Text txtName;
    public Text txtDesc;
    public ItemSlot itemSlot;
    public GameObject btnBuy;
    public Text txtBtnBuy;

    private List<ItemSlot> mCacheList;
    private RechargeData mData;
    public void Show(RechargeData data)
    {
        mData = data;
        transform.localScale = Vector3.zero;
        gameObject.SetActive(true);
        transform.DOScale(1f, 0.3f).SetEase(Ease.InCubic);
        imgIcon.spriteName = data.Icon;
        txtName.text = data.Name;
        txtDesc.text = data.Represent;
        txtBtnBuy.text = data.cashsymbol + data.FrontShow;
        // The template slot shows the first item, and clones under the same parent show the rest.
        // Only the clones go into mCacheList, so Clear leaves the template alone. ItemsNum needs
        // at least as many entries as ItemsId. With no items, the template keeps whatever it
        // showed before.
        var num = data.ItemsId.Length;
        mCacheList = new List<ItemSlot>();
        var mGridTf = itemSlot.transform.parent;
        if (num > 0)
        {
            itemSlot.InitItem(data.ItemsId[0], true, 0, data.TipsTf);
            itemSlot.txtNum.text = string.Format("x{0}", data.ItemsNum[0]);
        }
        for (int i = 1; i < data.ItemsId.Length; i++)
        {
            var g = Instantiate(itemSlot);
            g.transform.SetParent(mGridTf);
            g.transform.localScale = Vector3.one;
            g.transform.localPosition = Vector3.zero;
            g.transform.localRotation = Quaternion.identity;
            g.InitItem(data.ItemsId[i], true, 0, data.TipsTf);
            g.txtNum.text = string.Format("x{0}", data.ItemsNum[i]);
            mCacheList.Add(g);
        }
        // The buy button follows the player's can-buy flag and is greyed and unbound when buying
        // is not allowed.
        SetBtnEnble();
        EventTriggerManager.SetClickHandler(btnBg, OnClose);
    }

    private void SetBtnEnble()
    {
        if (Singleton<PlayerManager>.GetInstance().CanBuyrPoduct)
        {
            EventTriggerManager.SetClickHandler(btnBuy, OnBuyHandler);
            btnImg.material = null;
        }
        else
        {
            EventTriggerManager.SetClickHandler(btnBuy, null);
            btnImg.material = Util.LoadResource<Material>("Materials/ImageGray");
        }
    }

    private void OnBuyHandler(GameObject go, PointerEventData data)
    {
        Messenger.Broadcast<RechargeData>("PAY_HANDLER", mData);
        OnClose(null, null);
    }

    private void OnClose(GameObject go, PointerEventData data)
    {
        EventTriggerManager.SetClickHandler(btnBuy, null);
        EventTriggerManager.SetClickHandler(btnBg, null);
        // Handlers are removed before the scale-out, so a click during the 0.2-second animation
        // cannot buy or close again.
        transform.DOScale(0f, 0.2f).OnComplete(OnComplete);
    }

    private void OnComplete()
    {
        Clear();
        mData = null;
        gameObject.SetActive(false);
    }

    private void Clear()
    {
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
