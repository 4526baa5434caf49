/*
 * Shows one sub-function entry of the family screen. InitSonFuncsData fills the icon, name and
 * open level from FamilyManager, and a click broadcasts FmlSonFuncClick with the entry's type.
 * During the Family_Assistance guide, the Donate entry reports its transform to the guide.
 */
using Common.Base;
using Common.Tools;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FmlSonFuncItem : MonoBehaviour
{
    FmlSonFucnEmum mType;
    public AtlasImage ImageIcon;
    public Text TextOpenLevel;
    public Text TextItemDes;
    public Text TextItemName;
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnItemClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// ptyte must hold a boxed int; the unboxing cast throws on any other boxed type.
    /// </summary>
    internal void InitSonFuncsData(object ptyte)
    {
        mType = (FmlSonFucnEmum)((int)ptyte);
        ImageIcon.spriteName = Singleton<FamilyManager>.GetInstance().GetSonFuncSpriteName(mType);
        TextOpenLevel.text = string.Format(Lang.GetUIString(17811), Singleton<FamilyManager>.GetInstance().GetSonFuncOpenLv(mType));
        TextItemName.text = Singleton<FamilyManager>.GetInstance().GetSonFuncName(mType);
        TextItemDes.text = string.Empty;
        if (mType == FmlSonFucnEmum.Donate && Singleton<TaskGuideHandler>.GetInstance().CurGuidetype == TaskGuideType.Family_Assistance)
        {
            // Delayed 0.1 s and invoked by method name, so renaming OnTaskGuide would silently
            // stop the guide step.
            Invoke("OnTaskGuide", 0.1f);
        }
        // The open-level hint is cleared once the shown family's level reaches the requirement.
        if (Singleton<FamilyManager>.GetInstance().GetSonFuncOpenLv(mType) <= FamilyCanvas.GetCurShowFamilyData().lv)
        {
            TextOpenLevel.text = string.Empty;
        }

    }

    void OnTaskGuide()
    {
        Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Family_Assistance, transform);
    }

    void OnItemClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast<FmlSonFucnEmum>(EventName.FmlSonFuncClick, mType);
    }
}
