/*
 * Makes the UIButtonSignal components under one parent act as a single-selection tab set that is
 * restyled together. Selecting one first resets every member, itself included, to the unselected
 * look, then gives the chosen one the selected look. ShowBtnType picks whether that look is a
 * sprite swap alone or a sprite swap plus a height change between low and high. FirstSelectOne and
 * ClearFirstSelectOne touch only the first member found, and disabling any member resets the whole
 * group.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public enum BtnType
{
    BlueToSellotaped,
    HighToShort,
}

public class UIButtonSignal : MonoBehaviour
{
    private bool IsSelected;

    public BtnType ShowBtnType;
    /// <summary>
    /// Vertical size given to the selected button in HighToShort mode; low is the size given to
    /// every other member.
    /// </summary>
    public float high;
    public float low;
    private void Start()
    {
        // Clicks reach the selection logic only when a Button sits on the same GameObject;
        // otherwise a caller must invoke OnSelectThisOne itself.
        if (this.GetComponent<Button>() != null)
            this.GetComponent<Button>().onClick.AddListener(OnSelectThisOne);
    }
    private void OnSelectThisOne(GameObject go, PointerEventData eventData)
    {
        OnSelectThisOne();
    }

    public void OnSelectThisOne()
    {
        // A non-empty WhiteList restricts input: the button reacts only if its GameObject is in
        // the list, while an empty list lets every button through.
        if (EventTriggerManager.WhiteList.Count > 0)
        {
            bool IfInWhiteList = false;
            for (int j= 0; j < EventTriggerManager.WhiteList.Count; ++j)
            {
                if (EventTriggerManager.WhiteList[j] == this.gameObject)
                    IfInWhiteList = true;
            }

            if (IfInWhiteList == false) return;
        }




        // The search starts at the parent, so the array holds every active UIButtonSignal on the
        // parent and beneath it, including this one.
        UIButtonSignal[] allsignals = this.transform.parent.GetComponentsInChildren<UIButtonSignal>();
                switch (ShowBtnType)
                {
                    case BtnType.BlueToSellotaped:
                                    
                              for (int i = 0; i < allsignals.Length; ++i)
                                {
                                    allsignals[i].GetComponent<AtlasImage>().spriteName = "btn_hero02";
                                }
                                // This must run after the loop, because the loop also resets this
                                // button; in the reverse order the selection would be wiped out.
                                this.GetComponent<AtlasImage>().spriteName = "btn_hero01";
                                break;
                    case BtnType.HighToShort:
                    for (int i = 0; i < allsignals.Length; ++i)
                    {
                        allsignals[i].GetComponent<AtlasImage>().spriteName = "hero_fenye02";
                        allsignals[i].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, low);
                    }
                              
                    this.GetComponent<AtlasImage>().spriteName = "hero_fenye03";
                    this.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, high);
                    break;
                }

     }


    public void FirstSelectOne()
    {
        UIButtonSignal[] allsignals = this.transform.parent.GetComponentsInChildren<UIButtonSignal>();
        // Index 0 is the first match in hierarchy order, so the parent needs at least one active
        // UIButtonSignal beneath it.
        switch (ShowBtnType)
        {
            case BtnType.BlueToSellotaped:
                    allsignals[0].GetComponent<AtlasImage>().spriteName = "btn_hero01";
                break;
            case BtnType.HighToShort:
                    allsignals[0].GetComponent<AtlasImage>().spriteName = "hero_fenye03";
                    allsignals[0].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, high);
                    break;
        }
    }

    public void ClearFirstSelectOne()
    {
        UIButtonSignal[] allsignals = this.transform.parent.GetComponentsInChildren<UIButtonSignal>();
        switch (ShowBtnType)
        {
            case BtnType.BlueToSellotaped:
                allsignals[0].GetComponent<AtlasImage>().spriteName = "btn_hero02";
                break;
            case BtnType.HighToShort:
                allsignals[0].GetComponent<AtlasImage>().spriteName = "hero_fenye02";
                allsignals[0].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, low);
                break;
        }
    }
    /// <summary>
    /// Returns the whole group to the unselected look when this member is disabled.
    /// </summary>
    private void OnDisable()
    {
        UIButtonSignal[] allsignals = this.transform.parent.GetComponentsInChildren<UIButtonSignal>();
        switch (ShowBtnType)
        {
            case BtnType.BlueToSellotaped:
                for (int i = 0; i < allsignals.Length; ++i)
                {
                    allsignals[i].GetComponent<AtlasImage>().spriteName = "btn_hero02";
                }
                break;
            case BtnType.HighToShort:
                for (int i = 0; i < allsignals.Length; ++i)
                {
                    allsignals[i].GetComponent<AtlasImage>().spriteName = "hero_fenye02";
                    allsignals[i].GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, low);
                }
                break;
        }
    }

}
