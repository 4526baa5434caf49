/*
 * A treasure screen that switches between a list subpanel and an upgrade subpanel in response to
 * Messenger events. Listeners are added each time it opens and removed on close and on destroy. On
 * opening it also opens the first child panel and broadcasts "NOTIFY_OpenTreasureCanvas".
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;
using NetProto;

public class TreasureCanvas : UIPanel
{
    public UITreasureList mTreasureListPanel;
    public TreasureUpgradePanel mTreasureUpgradePanel;
    public UIPanel[] SonPanels;

    protected override void OnOpenPanel()
    {
        Messenger.AddListener("OPEN_TREASURELIST_PANEL", OpenTreasureListPanel);
        Messenger.AddListener<TreasureData>("OPEN_TREASUREUP_PANEL", OpenTreasureUpgradePanel);
        // Any sender of "CLOSE_TREASURE" closes this canvas through the base ClosePanel.
        Messenger.AddListener<GameObject, PointerEventData>("CLOSE_TREASURE", base.ClosePanel);
        // SonPanels needs at least one entry, since the first is opened on every open.
        SonPanels[0].OpenPanel();
        Messenger.Broadcast("NOTIFY_OpenTreasureCanvas");
    }

    void Start()
    {
    }

    void OpenTreasureListPanel()
    {
        mTreasureListPanel.gameObject.SetActive(true);
        mTreasureUpgradePanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the upgrade subpanel for the given treasure and hides the list; InitInfo runs after
    /// activation.
    /// </summary>
    void OpenTreasureUpgradePanel(TreasureData data)
    {
        mTreasureUpgradePanel.gameObject.SetActive(true);
        mTreasureListPanel.gameObject.SetActive(false);
        mTreasureUpgradePanel.InitInfo(data);
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("OPEN_TREASURELIST_PANEL", OpenTreasureListPanel);
        Messenger.RemoveListener<TreasureData>("OPEN_TREASUREUP_PANEL", OpenTreasureUpgradePanel);
        Messenger.RemoveListener<GameObject, PointerEventData>("CLOSE_TREASURE", base.ClosePanel);
    }


    /// <summary>
    /// Removes the listeners added in OnOpenPanel so that reopening the canvas does not register
    /// them twice.
    /// </summary>
    protected override void OnClosePanel()
    {
        base.OnClosePanel();
        Messenger.RemoveListener("OPEN_TREASURELIST_PANEL", OpenTreasureListPanel);
        Messenger.RemoveListener<TreasureData>("OPEN_TREASUREUP_PANEL", OpenTreasureUpgradePanel);
        Messenger.RemoveListener<GameObject, PointerEventData>("CLOSE_TREASURE", base.ClosePanel);
    }
}
