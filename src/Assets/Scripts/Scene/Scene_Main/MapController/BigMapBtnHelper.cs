/*
 * Turns a click on this GameObject into a "CLICK_MAP_CLOUD" broadcast carrying BigMapCloudId,
 * which BigMap.OnCloudClick receives; OnDestroy clears the handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BigMapBtnHelper : MonoBehaviour {

    public int BigMapCloudId;
	// Use this for initialization
	void Start () {
        EventTriggerManager.SetClickHandler(gameObject, OnThisClick);
	}

    private void OnThisClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast<int>("CLICK_MAP_CLOUD", BigMapCloudId);
    }
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, null);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
