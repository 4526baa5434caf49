/*
 * Hosts four squad sub-panels and switches between them in response to SQUAD_CANVAS_PANEL_CONTROL
 * messages. Index 0 is the main display. When a child asks to open, panel 1, 2 or 3 is shown; when
 * a child closes, panel 0 reopens with that child's index in the dialog data. When the main
 * display closes, the whole canvas shuts.
 */
using Common.Base;
using NetProto;
using UnityEngine;

public class UISquadCanvas : UIPanel
{
    /// <summary>
    /// Order matters: 0 is the main display and must be a ShowNowSettingPnl, then 1 captain, 2
    /// hero, 3 treasure, matching the branches below.
    /// </summary>
    public UIPanel[] FourSonPanels;

    protected override void OnOpenPanel()
    {
        DialogData data0 = new DialogData();
        // Opening from the canvas itself passes 0, while returns from a child pass 1, 2 or 3.
        data0.Data = new object[] { 0 };
        FourSonPanels[0].OpenPanel(data0);
    }


    protected override void OnClosePanel()
    {
        Messenger.Broadcast("RED_POINT_HERO_CHANGE");
    }

    protected override void AddEventHandlers()
    {
        Messenger.AddListener<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", OnSquadPanelOpenOrClose);
    }

    protected override void RemoveEventHandlers()
    {
        Messenger.RemoveListener<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", OnSquadPanelOpenOrClose);
    }

    /// <summary>
    /// Forwards to panel 0. If that panel is not a ShowNowSettingPnl, the cast gives null and the
    /// call throws.
    /// </summary>
    public void SetShowType(SquadShowType type, Callback callback)
    {
        (FourSonPanels[0] as ShowNowSettingPnl).SetShowType(type, callback);
    }

    void OnSquadPanelOpenOrClose(SquadCanvasSonPanels from, PanelOperation type)
    {
        // Each check is a separate if, and the sources are distinct values, so one message runs at
        // most one branch.
        if (from == SquadCanvasSonPanels.showNow)
        {
            if (type == PanelOperation.OnClose)
            {
                ClosePanel(null, null);
            }

            if (type == PanelOperation.ToOpen)
            {
                DialogData data0 = new DialogData();
                data0.Data = new object[] { 0 };
                FourSonPanels[0].OpenPanel(data0);
            }
        }

        if (from == SquadCanvasSonPanels.captainPanel)
        {
            if (type == PanelOperation.ToOpen)
            {
                FourSonPanels[1].OpenPanel(null);
            }

            if (type == PanelOperation.OnClose)
            {
                DialogData data = new DialogData();
                data.Data = new object[] { 1 };
                FourSonPanels[0].OpenPanel(data);
            }
        }

        if (from == SquadCanvasSonPanels.heroPanel)
        {
            if (type == PanelOperation.ToOpen)
            {
                FourSonPanels[2].OpenPanel(null);
            }
            if (type == PanelOperation.OnClose)
            {
                DialogData data = new DialogData();
                data.Data = new object[] { 2 };
                FourSonPanels[0].OpenPanel(data);
            }
        }

        if (from == SquadCanvasSonPanels.treasurePanel)
        {
            if (type == PanelOperation.ToOpen)
            {
                FourSonPanels[3].OpenPanel(null);
            }
            if (type == PanelOperation.OnClose)
            {
                DialogData data = new DialogData();
                data.Data = new object[] { 3 };
                FourSonPanels[0].OpenPanel(data);
            }
        }
    }
}
