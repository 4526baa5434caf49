/*
 * One row in the seal choice list. InitChancelChooseItem stores the seal, whether it sits on the
 * platform now (mIfUse) and whether it is highlighted, then fills the icon, texts, button label
 * and highlight. Clicking the row broadcasts "Chancel_Select_Chancel" with the seal uid, and every
 * row listens for "Chancel_Select_Chancel_For_Sure" to set its own highlight. The select button
 * hands the owner's callback the uid with false to take the seal off, or true to put it on.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class ChancelChooseItem : MonoBehaviour {

    public AtlasImage ImageChancelQuality;
    public AtlasImage ImageChancelIcon;
    public Image ImageIfNowChoose;
    public Text TextChancelName;
    public Text TextChancelQuality;
    public Text TextChancelDes;
    public Button ButtonSelect;
    public Text TextBtnPmt;
    public Image ImageSelectSignal;


    ChancelData mChancelData;
    /// <summary>
    /// The owner's callback, taking the seal uid and true to equip or false to unequip.
    /// </summary>
    Callback<uint, bool> mChooseCallBack;
    bool mIfUse;
    bool mIfSelected;
	// Use this for initialization
	void Start () 
    {
        EventTriggerManager.SetClickHandler(this.gameObject, OnItemClick);
        EventTriggerManager.SetClickHandler(ButtonSelect.gameObject, OnButtonSelectClick);

        // Every live row subscribes, so each selection confirmation reaches all rows; OnDestroy
        // removes the subscription.
        Messenger.AddListener<uint>("Chancel_Select_Chancel_For_Sure", OnChancelSelectForSure);
	}

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonSelect.gameObject, null);
        Messenger.RemoveListener<uint>("Chancel_Select_Chancel_For_Sure", OnChancelSelectForSure);
    }

    public void InitChancelChooseItem(ChancelData pChancelData, bool pIfUse, bool pIfSelected, Callback<uint, bool> pCallback)
    {
        mChancelData = pChancelData;
        mChooseCallBack = pCallback;
        mIfUse = pIfUse;
        mIfSelected = pIfSelected;
        if (mChancelData != null)
        {
            ImageChancelQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mChancelData.GetGrade());
            ImageChancelIcon.spriteName = mChancelData.GetChancelIcon();
            ImageIfNowChoose.gameObject.SetActive(mIfUse);
            TextChancelName.text = mChancelData.GetChancelName();
            TextChancelQuality.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)mChancelData.GetGrade());
            TextChancelDes.text = mChancelData.GetChancelDes();
            // The button label depends on whether this seal is the one now on the platform.
            if (mIfUse)
            {
                TextBtnPmt.text = Common.Base.Lang.GetUIString(19218);
            }
            else 
            {
                TextBtnPmt.text = Common.Base.Lang.GetUIString(19217);
            }
            ImageSelectSignal.gameObject.SetActive(mIfSelected);
        }
    }

    void OnItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (mChancelData != null)
        {
            Messenger.Broadcast<uint>("Chancel_Select_Chancel", mChancelData.uid);
        }
    }

    void OnChancelSelectForSure(uint pID) 
    {
        if (mChancelData != null)
        {
            // A row turns its highlight on only when the confirmed uid equals its own seal uid,
            // and turns it off otherwise.
            mIfSelected = pID == mChancelData.uid;
            ImageSelectSignal.gameObject.SetActive(mIfSelected);
        }
    }

    void OnButtonSelectClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (mChancelData != null)
        {
            // A seal already in use sends false, meaning remove it; any other seal reaches the
            // callback below with true.
            if (mIfUse)
            {
                // 脱下
                mChooseCallBack(this.mChancelData.uid, false);
            }
            else
            {
                // 穿上
                mIfUse = false;
                if (mIfUse)
                {
                    TextBtnPmt.text = Common.Base.Lang.GetUIString(19218);
                }
                else
                {
                    TextBtnPmt.text = Common.Base.Lang.GetUIString(19217);
                }
                mChooseCallBack(this.mChancelData.uid, true);
            }
        }
    }
}
