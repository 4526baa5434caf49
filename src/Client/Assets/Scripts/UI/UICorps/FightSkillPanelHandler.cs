/*
 * Shows a skill's detail tip while its button is held: pointer down broadcasts
 * SHOW_SKILL_DETAIL_TIP with the data set by Init, and pointer up broadcasts it with null.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FightSkillPanelHandler : MonoBehaviour
{
    private SkillBaseData mData;
    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetDownHandler(gameObject, OnTouchDown);
        EventTriggerManager.SetUpHandler(gameObject, OnTouchUp);
    }

    void OnTouchDown(GameObject obj, PointerEventData data)
    {
        Messenger.Broadcast<SkillBaseData>("SHOW_SKILL_DETAIL_TIP", mData);
    }

    void OnTouchUp(GameObject obj, PointerEventData data)
    {
        Messenger.Broadcast<SkillBaseData>("SHOW_SKILL_DETAIL_TIP", null);
    }

    public void Init(SkillBaseData data)
    {
        mData = data;
    }
}
