/*
 * Top-level chancel window that switches between three child panels: platforms, bag and token
 * promotion. Each tab click closes the other two panels before opening the chosen one, so only one
 * is shown after any tab change. Opening the window starts on the platform panel, and closing it
 * closes all three. Tab and close handlers are set in AddEventHandlers and cleared in
 * RemoveEventHandlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChancelCanvas : UIPanel {

    public Text TextTitlePromt;
    public Button ButtonClose;
    public Button ButtonHelp;

    // Right
    public Button BtnChancelPlatform;
    public Button BtnChancelBag;
    public Button BtnTokenPromotion;
    // Left
    public ChancelPlatformPanel MChancelPlatformPanel;
    public ChancelBagPanel MChancelBagPanel;
    public TokenUpLevelPanel MTokenUpLevelPanel;

	// Use this for initialization
	void Start () 
    {
	}

    void OnDestroy()
    {
        // Unregisters the four click handlers set in AddEventHandlers.
        RemoveEventHandlers();
    }

    /// <summary>
    /// Opening always lands on the platform panel, whichever tab was last active.
    /// </summary>
    protected override void OnOpenPanel()
    {
        MChancelBagPanel.ClosePanel(null, null);
        MTokenUpLevelPanel.ClosePanel(null, null);
        MChancelPlatformPanel.OpenPanel(null);
    }

    protected override void OnClosePanel()
    {
        MChancelBagPanel.ClosePanel(null, null);
        MTokenUpLevelPanel.ClosePanel(null, null);
        MChancelPlatformPanel.ClosePanel(null, null);
    }


    protected override void AddEventHandlers()
    {
        // The close button is wired straight to the inherited ClosePanel.
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(BtnChancelPlatform.gameObject, OnBtnChancelPlatformClick);
        EventTriggerManager.SetClickHandler(BtnChancelBag.gameObject, OnBtnChancelBagClick);
        EventTriggerManager.SetClickHandler(BtnTokenPromotion.gameObject, OnBtnTokenPromotionClick);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnChancelPlatform.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnChancelBag.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnTokenPromotion.gameObject, null);
    }

    /// <summary>
    /// The other two panels are closed first, then the chosen one is opened; the two tab handlers
    /// below follow the same order.
    /// </summary>
    void OnBtnChancelPlatformClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        MChancelBagPanel.ClosePanel(null, null);
        MTokenUpLevelPanel.ClosePanel(null, null);
        MChancelPlatformPanel.OpenPanel(null);
    }

    void OnBtnChancelBagClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        MChancelPlatformPanel.ClosePanel(null, null);
        MTokenUpLevelPanel.ClosePanel(null, null);
        MChancelBagPanel.OpenPanel(null);
    }

    void OnBtnTokenPromotionClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        MChancelPlatformPanel.ClosePanel(null, null);
        MChancelBagPanel.ClosePanel(null, null);
        MTokenUpLevelPanel.OpenPanel(null);
    }
}
