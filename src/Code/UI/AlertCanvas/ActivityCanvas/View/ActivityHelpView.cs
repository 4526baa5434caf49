/*
 * Shows help text in a popup, with literal "/n" turned into line breaks; the close handler is
 * attached on each Show and removed when the popup closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ActivityHelpView : MonoBehaviour 
{
    public GameObject goClose;
    public Text txt;
    public void Show(string str)
    {
        txt.text = str.Replace("/n", "\n");
        gameObject.SetActive(true);
        EventTriggerManager.SetClickHandler(goClose, OnClose);
    }

    private void OnClose(GameObject go,PointerEventData data)
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        gameObject.SetActive(false);
    }
}
