/*
 * Wires the buttons for a selected building. The defense setup button broadcasts
 * FAMILY_DOMAIN_BUILDING_DEFENSE_BTN_CLICK for other listeners, and the optional enter button
 * reads the currently selected building ID.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.EventSystems;

public class FamilyBuildingHandleButtonControl : MonoBehaviour 
{
    //进入玩法按钮
    public GameObject EnterButton;
    //防守设置按钮
    public GameObject DefenseSetButton;

	// Use this for initialization
	void Start () 
    {
        EventTriggerManager.SetClickHandler(DefenseSetButton, OnDefenseSet);
        // EnterButton may be left unassigned; DefenseSetButton has no such check.
        if(EnterButton != null)
        {
            EventTriggerManager.SetClickHandler(EnterButton, OnEnterBuilding);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    void OnEnterBuilding(GameObject obj, PointerEventData data)
    {
        uint id = MonoSingleton<FamilyMapDataManager>.GetInstance().GetCurSelectedBuildingID();
        if (id == 0)
            return;
    }

    void OnDefenseSet(GameObject obj, PointerEventData data)
    {
        Messenger.Broadcast("FAMILY_DOMAIN_BUILDING_DEFENSE_BTN_CLICK");
    }
}
