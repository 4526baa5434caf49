/*
 * One shop entry. Init picks the month-card layout for RType 1 and the normal layout otherwise,
 * fills the texts, and applies the player's can-buy state. SetState greys or restores the button
 * and binds or unbinds clicks on both the entry and its button. On a click, an active month card
 * or a used quota shows an alert instead of buying. QUOTA offers go to the click callback, and
 * everything else broadcasts PAY_HANDLER. RechargeData carries one table row plus its derived
 * display fields.
 */
using Common.Base;
using Common.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RechargeCanvasItem : MonoBehaviour
{
    public Image imgBaseBg;
    public GameObject goNomal;
    public Text txtName;
    public AtlasImage imgIcon;
    public Text txtDiamod;
    public GameObject btnRecharge;
    public Text txtRecharge;
    public Image btnImage;

    public GameObject goMonBg;
    public Text txtMonCardDesc;
    public Text txtMonName;

    public GameObject goMark;
    public Text txtMark;
    public GameObject goBanner;
    public Text txtBannerDesc;
    public RechargeData Data;

    private List<ItemSlot> mCacheList;
    private Callback<RechargeData> mClickCallback;
    public void Init(RechargeData vo, Callback<RechargeData> callback)
    {
        Data = vo;
        mClickCallback = callback;
        var canBuy = Singleton<PlayerManager>.GetInstance().CanBuyrPoduct;
        if (vo.RType == 1)
        {
            imgBaseBg.enabled = false;
            goMonBg.SetActive(true);
            goNomal.SetActive(false);
            txtMonCardDesc.enabled = true;
            // Table strings contain a literal backslash followed by n, which is turned into a real
            // line break here.
            txtMonCardDesc.text = vo.Represent.Replace("\\n", "\n");
            txtMonName.text = vo.Name;
            var remain = Singleton<PlayerManager>.GetInstance().RemainMonCardDay;
            // While the remaining month-card days reach the card's duration, the button shows days
            // instead of a price. Three days or fewer use string 210802 and longer counts use
            // 210803. For example, with duration 1, 2 days gives 210802 and 10 days gives 210803.
            if (remain >= vo.Duration)
            {
                var day = string.Empty;
                if (remain <= 3)
                {
                    day = string.Format(Lang.GetUIString(210802), remain);
                }
                else
                {
                    day = string.Format(Lang.GetUIString(210803), remain);
                }
                txtRecharge.text = day;
            }
            else
            {
                txtRecharge.text = vo.cashsymbol + vo.FrontShow;
            }
        }
        else
        {
            imgBaseBg.enabled = true;
            goMonBg.SetActive(false);
            goNomal.SetActive(true);
            txtMonCardDesc.enabled = false;
            // FIRST shows both the corner mark and the banner, QUOTA shows only the banner, and
            // any other state shows neither.
            if (vo.CurOfferType == RechargeOfferType.FIRST)
            {
                goMark.SetActive(true);
                goBanner.SetActive(true);
                txtMark.text = Lang.GetUIString(10804).Replace("\\n", "\n");
                txtBannerDesc.text = vo.Represent.Replace("\\n", "\n");
            }
            else
            {
                if (vo.CurOfferType == RechargeOfferType.QUOTA)
                {
                    goMark.SetActive(false);
                    goBanner.SetActive(true);
                    txtBannerDesc.text = vo.Represent.Replace("\\n", "\n");
                }
                else
                {
                    goMark.SetActive(false);
                    goBanner.SetActive(false);
                }
            }
            txtName.text = vo.Name;
            imgIcon.spriteName = vo.Icon;
            txtDiamod.text = vo.DiamondNum.ToString();
            txtRecharge.text = vo.cashsymbol + vo.FrontShow;
        }

        // The clickable state is read from PlayerManager each time Init runs.
        SetState(canBuy);
    }

    /// <summary>
    /// The handler goes on both the entry root and its button, so the whole entry is clickable or
    /// neither part is.
    /// </summary>
    public void SetState(bool can)
    {
        if (can)
        {
            btnImage.material = null;
            EventTriggerManager.SetClickHandler(gameObject, OnRechargeHandler);
            EventTriggerManager.SetClickHandler(btnRecharge, OnRechargeHandler);
        }
        else
        {
            btnImage.material = Util.LoadResource<Material>("Materials/ImageGray");
            EventTriggerManager.SetClickHandler(gameObject, null);
            EventTriggerManager.SetClickHandler(btnRecharge, null);
        }
    }

    private void OnRechargeHandler(GameObject go, PointerEventData eventData)
    {
        // The month-card check comes before the offer checks. An active card therefore blocks the
        // purchase even when an offer applies.
        if (Data.RType == 1 && Singleton<PlayerManager>.GetInstance().RemainMonCardDay >= Data.Duration)
        {
            MyAlert.Instance.Show(Lang.GetUIString(210805), MessageAlertType.CENTRE);
            return;
        }
        if(Data.CurOfferType == RechargeOfferType.QUOTA_YET)
        {
            MyAlert.Instance.Show(Lang.GetUIString(210806), MessageAlertType.CENTRE);
            return;
        }
        // The canvas passes ShowDetailsView as this callback, so QUOTA offers open the details
        // view instead of paying directly.
        if (Data.CurOfferType == RechargeOfferType.QUOTA)
        {
            mClickCallback.Invoke(Data);
        }
        else
        {
            Messenger.Broadcast<RechargeData>("PAY_HANDLER", Data);
        }
    }

    /// <summary>
    /// Called by the canvas pool's clear action before the entry is destroyed.
    /// </summary>
    public void OnDispose()
    {
        EventTriggerManager.SetClickHandler(btnRecharge, null);
        Data = null;
        mClickCallback = null;
    }
}

/// <summary>
/// Filled by RechargeCanvas.SetRechargeData. OfferType holds the raw table value, and CurOfferType
/// holds the state derived from it and the purchase history.
/// </summary>
public class RechargeData
{
    public int ID;
    public string SdKId;
    public string Name;
    public int RType;
    public string Front;
    public string FrontShow;
    public int DiamondNum;
    public int OfferType;
    public int DiamondAdd;
    public string Represent;
    public string NoSymbolDesc;
    public string Icon;
    public int Duration;
    public int ReturnNum;
    public int[] ItemsId;
    public int[] ItemsNum;
    public RechargeOfferType CurOfferType;
    public int BuyType;
    public int ifShow;
    public string cashsymbol;
    public Transform TipsTf;
}
