/*
 * A bag slot that draws either an empty placeholder or a filled item (quality frame and icon) and
 * shows selection markers driven by broadcast messages. A mode value, set at init and updated
 * through "Chancel_SetShowBagType", decides what a click does. Mode 0 is single selection, so a
 * click broadcasts the uid on "Chancel_Bag_Select_One". Any other mode is multi-selection: the
 * slot shows the marker background, and a click broadcasts on "Chancel_Bag_Select_Many" only when
 * ifUseInPlatform is 0, otherwise it raises an alert. Confirmation messages carry the chosen uid
 * or uid list, from which each filled slot recomputes its flags and redraws.
 */
using UnityEngine;
using NetProto;
using UnityEngine.UI;
using Common.Tools;
using System.Collections.Generic;
using Common.Base;

public class ChancelBagItem : MonoBehaviour
{
    public Image ImageHaveBg;
    public AtlasImage Qulity;
    public AtlasImage ImageItemIcon;
    public Image ImageCurSelect;
    public Image ImageHaveSelectSignalBG;
    public Image ImageHaveSelectSignal;
    public Image ImageEmpty;
    /// <summary>
    /// Null marks an empty slot; clicks and both confirmation handlers do nothing while it is null.
    /// </summary>
    ChancelData mChancelData = null;
    /// <summary>
    /// This flag drives the single-selection highlight, while ifManySelected drives the
    /// multi-selection check mark.
    /// </summary>
    bool ifCurSelected = false;
    int nowItemType;
    bool ifManySelected = false;
    void Start()
    {
        Messenger.AddListener<int>("Chancel_SetShowBagType", OnShowTypeChange);
        Messenger.AddListener<int>("Chancel_Bag_Select_One_For_Sure", OnBag_Select_One_For_Sure);
        Messenger.AddListener<List<uint>>("Chancel_Bag_Select_Many_For_Sure", OnBag_Select_Many_For_Sure);
        EventTriggerManager.SetClickHandler(gameObject, OnItemClick);
    }
    void OnDestroy()
    {
        Messenger.RemoveListener<int>("Chancel_SetShowBagType", OnShowTypeChange);
        Messenger.RemoveListener<int>("Chancel_Bag_Select_One_For_Sure", OnBag_Select_One_For_Sure); 
        Messenger.RemoveListener<List<uint>>("Chancel_Bag_Select_Many_For_Sure", OnBag_Select_Many_For_Sure);
        EventTriggerManager.SetClickHandler(gameObject, null);
    }
    internal void IniChancelBagItem(ChancelData value, int pNowShowValue)
    {
        mChancelData = value;
        nowItemType = pNowShowValue;
        // For an empty slot the selection images are left untouched, because SetSelectedStatus is
        // reached only in the filled branch.
        if (mChancelData == null)
        {
            ImageEmpty.gameObject.SetActive(true);
            ImageHaveBg.gameObject.SetActive(false);
        }
        else
        {
            ImageEmpty.gameObject.SetActive(false);
            ImageHaveBg.gameObject.SetActive(true);
            Qulity.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mChancelData.GetGrade());
            ImageItemIcon.spriteName = mChancelData.GetChancelIcon();
            // The flags are not reset here, so a slot given a different item keeps its old markers
            // until the next confirmation arrives.
            SetSelectedStatus();
        }
    }

    void SetSelectedStatus()
    {
        ImageCurSelect.gameObject.SetActive(ifCurSelected);
        // The background shows for every nonzero mode, but the check mark depends only on
        // ifManySelected, whatever the mode.
        ImageHaveSelectSignalBG.gameObject.SetActive(nowItemType==0?false:true);
        ImageHaveSelectSignal.gameObject.SetActive(ifManySelected);
    }

    void OnShowTypeChange(int arg1)
    {
        nowItemType = arg1;
        SetSelectedStatus();
    }

    void OnBag_Select_Many_For_Sure(List<uint> arg1)
    {
        if(mChancelData!=null)
        {
            if(arg1.Contains(mChancelData.uid))
            {
                ifManySelected = true;
            }else
            {
                ifManySelected = false;
            }
            SetSelectedStatus();
        }
    }

    void OnBag_Select_One_For_Sure(int arg1) 
    {
        if (mChancelData != null)
        {
            // The int argument and the uint uid are both widened to long for this comparison, so a
            // negative argument never matches.
            if (arg1 == mChancelData.uid)
            {
                ifCurSelected = true;
            }
            else
            {
                ifCurSelected = false;
            }
            SetSelectedStatus();
        }     
    }

    void OnItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if(mChancelData != null)
        {
            if(nowItemType == 0)
            {
                Messenger.Broadcast<int>("Chancel_Bag_Select_One", (int)mChancelData.uid);
            }
            else
            {
                // A nonzero ifUseInPlatform blocks multi-selection; the user sees a centred alert
                // with a localized UI string instead.
                if(mChancelData.ifUseInPlatform == 0)
                {
                    Messenger.Broadcast<int>("Chancel_Bag_Select_Many", (int)mChancelData.uid);
                }
                else
                {
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Common.Base.Lang.GetUIString(219223), MessageAlertType.CENTRE);
                }
            }
        }       
    }
}
