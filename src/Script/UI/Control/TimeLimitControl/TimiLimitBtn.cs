/*
 * An entry button for one time-limited activity: Init stores the activity, sets its icon and
 * starts a countdown that broadcasts "OnAct_limit_push" on expiry. A click opens the activity
 * panel and passes it this activity, so Init must run before the button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Tools;
using Common.Base;

public class TimiLimitBtn : MonoBehaviour{
    private TimeLimitActivityData mActivityData;
    public Text TextName;
    public CountDown MCountDown;
    public AtlasImage MImageIcon;
		
	void Start () {
        EventTriggerManager.SetClickHandler(gameObject, OnBtnClick);
	}

    void OnBtnClick(GameObject go, PointerEventData eventData)
    {
        // The panel is opened before InitTimeLimitActivityData, because opening it clears the
        // background prefab that the init call then creates.
        MonoSceneSingleton<UIMain>.GetInstance().OpenPanel(PanelName.TimeLimitActivity);
        MonoSceneSingleton<UIMain>.GetInstance().GetUiPanel(PanelName.TimeLimitActivity).GetComponent<TimeLimitActivityCanvas>().InitTimeLimitActivityData(mActivityData);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject,null);
    }

    public void Init(TimeLimitActivityData pActivityData)
    {
        mActivityData = pActivityData;
        MImageIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.UIMain);
        // The activity's entry field is used directly as a sprite name in the UIMain atlas.
        MImageIcon.spriteName = mActivityData.entry; 
        
        // The countdown uses the same expir_tm × 1000 minus server time calculation as the
        // activity panel, so both expire together.
        MCountDown.StartCountDown((uint)(mActivityData.expir_tm * 1000 - Singleton<ServerTimer>.GetInstance().GetServerTime()), OnTimeOver);
        TextName.text = string.Empty;
    }

    public uint GetID()
    {
        return mActivityData.id;
    }

    void OnTimeOver()
    {
        Messenger.Broadcast("OnAct_limit_push");
    }
}
