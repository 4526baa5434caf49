/*
 * Shows one donation request row. Init writes what is asked for, the requesting member's name
 * looked up by guid (empty when that member is not known) and the got/needed count, such as 3/10.
 * It also stores the callback that the help button runs; the button's click handler is set in
 * Start and cleared in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>家族捐赠的一条请求：求助的成员、求的东西、已得/所需，出力按钮</summary>
public class FamilyDonateItem : MonoBehaviour
{
    public Text TextName;
    public Text TextMemberName;
    public Text TextCount;
    public GameObject ButtonHelp;
    private Callback mOnHelp;

    void Start()
    {
        EventTriggerManager.SetClickHandler(ButtonHelp, OnHelpClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonHelp, null);
    }

    public void Init(string what, ulong guid, uint getCount, uint maxCount, Callback onHelp)
    {
        FamilyMemberData member = FamilyManager.GetInstance().GetMemberDataByGuid(guid);
        TextName.text = what;
        TextMemberName.text = member != null ? member.name : string.Empty;
        TextCount.text = string.Format("{0}/{1}", getCount, maxCount);
        mOnHelp = onHelp;
    }

    private void OnHelpClick(GameObject go, PointerEventData eventData)
    {
        mOnHelp();
    }
}
