/*
 * Popup that fills in a resource's name, two descriptive texts and hourly production from the
 * resource table and PlayerManager, then destroys itself on the next left-mouse release unless the
 * EventSystem's selected object is the popup itself.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;

public class ResouceInfomationPopup : MonoBehaviour
{
    /// <summary>
    /// Filled from the "name" column by InitPlayerSourceType.
    /// </summary>
    public Text TextName;
    public Text TextSourceProduceValue;
    public Text TextAccess;
    public Text TextUse;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonUp(0))
        {
            // Releasing the button over the popup keeps it open; the null checks cover a scene
            // without an EventSystem or with nothing selected.
            if (UnityEngine.EventSystems.EventSystem.current != null && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject!= null && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject != null && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject == this.gameObject)
                return;
            GameObject.Destroy(this.gameObject);
        }
    }

    internal void InitPlayerSourceType(SourceType p)
    {
        // The enum value of p is used directly as the row id in the resource table.
        TextName.text = Common.Base.Singleton<TableDataManager>.GetInstance().resource.GetString((int)p, "name"); ; 
        TextAccess.text = Common.Base.Singleton<TableDataManager>.GetInstance().resource.GetString((int)p, "application"); 
        TextUse.text = Common.Base.Singleton<TableDataManager>.GetInstance().resource.GetString((int)p, "obtain"); 
        // Production per hour is formatted through UIHellper.ConvertInt and shown with a "/h"
        // suffix.
        TextSourceProduceValue.text = string.Format("{0}/h", UIHellper.ConvertInt(Common.Base.Singleton<PlayerManager>.GetInstance().GetSourceProducePerHour((int)p)));
    }
}
