/*
 * Help popup whose close object calls ClosePanel. Show activates it and replaces the description
 * only when given a non-empty string; otherwise the previous text stays.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;
using NetProto;
using UnityEngine.EventSystems;

public class SetHelpView : UIPanel
{
    public GameObject goClose;
    public Text txtDesc;

    void Start()
    {
        EventTriggerManager.SetClickHandler(goClose, ClosePanel);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(goClose, null);
    }

    public void Show(string str = null)
    {
        gameObject.SetActive(true);
        if (!string.IsNullOrEmpty(str))
        {
            txtDesc.text = str;
        }
    }
}
