/*
 * Hosts the trap and totem screens and switches between a list view, a strengthen view and a
 * confirmation box, driven by Messenger events that are registered in AddEventHandlers and removed
 * in RemoveEventHandlers. Opening the canvas always shows the trap list, and each switch closes
 * the other view and hides the message box. The static TrapTotemLevelUpComplete is called by
 * UplevelPanel when the server confirms an instant or sped-up upgrade. It moves the item's data to
 * the next entry, clears its timer, rebuilds the placed object in the main scene through
 * RefreshPitfallAndTotemInMainScene, and broadcasts TOTEM_TRAP_LEVELUP_COMPLETE.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Common.Tools;
using NetProto;
using EventHandler = System.EventHandler;
using UnityEngine.EventSystems;
using Common.Base;

public class UITechupgradeCanvas : UIPanel {
    public TrapListPanel mTrapListPanel;        //图纸和陷阱界面
    public StrengthenPanel mStrengthenPanel;
    public MsgBoxPanel mMsgBoxPanel;
    public GameObject mCloseBtn;
    public Button GoShopBtn;    //商店界面

    /// <summary>
    /// Listeners are also removed on destroy, so Messenger holds no delegates pointing at a
    /// destroyed panel even if it was never closed.
    /// </summary>
    private void OnDestroy() {
        RemoveEventHandlers();
    }

    #region
    /// <summary>
    /// Opening always lands on the list view, whatever screen was shown last, before other
    /// listeners hear about the open.
    /// </summary>
    protected override void OnOpenPanel() {
        OnOpenTrapListPanel(OpenTrapListType.TRAP);
        Messenger.Broadcast("NOTIFY_OpenTotemCanvas");
    }

    protected override void OnClosePanel() {
        mTrapListPanel.ClosePanel();
        mStrengthenPanel.ClosePanel();
    }

    protected override void AddEventHandlers() {
        // The two OnOpenStrengthenPanel overloads are told apart by the generic parameters: the
        // int form looks the item up by id, and the TrapAndStatueBase form shows a data object
        // that is passed in.
        Messenger.AddListener<OpenTrapListType, int>("OPEN_TOTEM_SREENGTHEN_PANEL", OnOpenStrengthenPanel);
        Messenger.AddListener<OpenTrapListType, TrapAndStatueBase>("SET_TOTEM_UPLEVELOREVOLUTION", OnOpenStrengthenPanel);
        Messenger.AddListener<OpenTrapListType>("OPEN_TOTEM_LIST_PANEL", OnOpenTrapListPanel);
        Messenger.AddListener<int, string, string, Callback<bool>>("SHOW_EVOLUTIONCHENCK_PANEL", ShowEvolutionChenckPanel);
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(GoShopBtn.gameObject, OnGoShopClick);
    }

    protected override void RemoveEventHandlers() {
        Messenger.RemoveListener<OpenTrapListType, int>("OPEN_TOTEM_SREENGTHEN_PANEL", OnOpenStrengthenPanel);
        Messenger.RemoveListener<OpenTrapListType, TrapAndStatueBase>("SET_TOTEM_UPLEVELOREVOLUTION", OnOpenStrengthenPanel);        
        Messenger.RemoveListener<OpenTrapListType>("OPEN_TOTEM_LIST_PANEL", OnOpenTrapListPanel);
        Messenger.RemoveListener<int, string, string, Callback<bool>>("SHOW_EVOLUTIONCHENCK_PANEL", ShowEvolutionChenckPanel);
        // Passing null clears the click bindings made in AddEventHandlers.
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(GoShopBtn.gameObject, null);
    }
    /// <param name="type">指定操作类型</param>
    /// <param name="id">-1: 新建  其它: 升级或者进化</param>
    public void OnOpenStrengthenPanel(OpenTrapListType type, int id = -1)
    {
        // The canvas is activated here, so the call also works when it comes in directly through
        // OnBuildOpenStrengthen while the canvas is hidden.
        gameObject.SetActive(true);
        TrapAndStatueBase data = null;
        // With id >= 0, trap types read from the pitfall collection and totem types read from the
        // totem collection. Any other type, or a negative id, leaves data null. The indexer
        // lookups expect the id to be present.
        if (id >= 0)
        {
            if (type == OpenTrapListType.UPLEVELTRAP || type == OpenTrapListType.EVOTRAP)
            {
                data = Singleton<PlayerData>.GetInstance().GetMyAllPitfall()[id];
            }
        }
        if (id >= 0)
        {
            if (type == OpenTrapListType.UPLEVELTOTEM || type == OpenTrapListType.EVOTOTEM)
            {
                data = Singleton<PlayerData>.GetInstance().GetMyAllTotem()[id];
            }
        }
        // The strengthen view is filled before it opens, and the list is closed, so only one of
        // the two views is visible.
        mStrengthenPanel.RefreshTraps(type, data);
        mTrapListPanel.ClosePanel();
        mStrengthenPanel.OpenPanel();

        mMsgBoxPanel.gameObject.SetActive(false);
    }

    public void OnBuildOpenStrengthen(OpenTrapListType type, int id = -1)
    {
        OnOpenStrengthenPanel(type, id);
        // The strengthen panel's close button is rebound so that closing it also closes this whole
        // canvas.
        EventTriggerManager.SetClickHandler(mStrengthenPanel.mCloseBtn, OnCloseStrengthenPanel);
    }

    private void OnCloseStrengthenPanel(GameObject go, PointerEventData eventdata)
    {
        // The handler unbinds itself first, so the whole-canvas close applies only to the opening
        // that set it.
        EventTriggerManager.SetClickHandler(mStrengthenPanel.mCloseBtn, null);
        mStrengthenPanel.ClosePanel();
        ClosePanel();
    }

    public void OnOpenStrengthenPanel(OpenTrapListType type, TrapAndStatueBase data)
    {
        // This overload always passes OpenTrapListType.NONE and does not activate the canvas. It
        // opens the strengthen view before refreshing it.
        TrapAndStatueBase createData = data;
        mStrengthenPanel.OpenPanel();
        mStrengthenPanel.RefreshTraps(OpenTrapListType.NONE, createData);
        mTrapListPanel.ClosePanel();

        mMsgBoxPanel.gameObject.SetActive(false);
    }

    //打开陷阱图纸界面
    private void OnOpenTrapListPanel(OpenTrapListType type)
    {
        gameObject.SetActive(true);

        mTrapListPanel.OpenPanel();
        mStrengthenPanel.ClosePanel();

        mMsgBoxPanel.gameObject.SetActive(false);
    }

    private void ShowEvolutionChenckPanel(int qt, string icon, string name, Callback<bool> callback)
    {
        // The message box is made visible before ShowPanel gets qt, icon, name and the caller's
        // callback unchanged.
        mMsgBoxPanel.gameObject.SetActive(true);
        mMsgBoxPanel.ShowPanel(qt, icon, name, callback);
    }

    public void OnButtonCloseClick()
    {
        // This calls the close hook directly instead of ClosePanel, so only the two child views
        // are closed here.
        this.OnClosePanel();
    }

    //陷阱升级完成
    public static void TrapTotemLevelUpComplete(int trapTotemID) {
        // Pitfalls are checked first, and the method returns after a match. An id found in both
        // collections is therefore handled only as a trap, and an id found in neither does
        // nothing.
        if (Singleton<PlayerData>.GetInstance().GetMyAllPitfall().ContainsKey(trapTotemID)) {
            TrapAndStatueBase pitfallData = Singleton<PlayerData>.GetInstance().GetMyAllPitfall()[trapTotemID];
            // The same instance is re-initialised in place from the entry at dataId + 100, which
            // UplevelPanel also shows as the next level. OnlyId is kept. For example, dataId 1203
            // becomes 1303.
            pitfallData.InitById(pitfallData.OnlyId, pitfallData.dataId + 100);
            // Zero marks the item as not upgrading. UplevelPanel's countdown and button state
            // check LevelUPTime > 0.
            pitfallData.LevelUPTime = 0;
            // Only items placed in the main scene get their GameObject rebuilt; elsewhere only the
            // data changes.
            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main) {
                if (pitfallData.IsSet) {
                    // The same object is passed as old and new, because the data was changed in
                    // place and its id still finds the existing GameObject.
                    RefreshPitfallAndTotemInMainScene(pitfallData, pitfallData);
                }
            }
            // UplevelPanel listens for this event and re-inits when the id matches its current
            // item.
            Messenger.Broadcast<int, MapBuilding>("TOTEM_TRAP_LEVELUP_COMPLETE", trapTotemID, pitfallData);
            return;
        }
        if (Singleton<PlayerData>.GetInstance().GetMyAllTotem().ContainsKey(trapTotemID)) {
            TrapAndStatueBase totemData = Singleton<PlayerData>.GetInstance().GetMyAllTotem()[trapTotemID];
            totemData.InitById(totemData.OnlyId, totemData.dataId + 100);
            totemData.LevelUPTime = 0;
            if (MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Main) {
                if (totemData.IsSet) {
                    RefreshPitfallAndTotemInMainScene(totemData, totemData);
                }
            }
            Messenger.Broadcast<int, MapBuilding>("TOTEM_TRAP_LEVELUP_COMPLETE", trapTotemID, totemData);
            return;
        }
    }

    //替换主城场景的陷阱或图腾
    public static void RefreshPitfallAndTotemInMainScene(MapBuilding oldBuilding, MapBuilding newBuilding) {
        // The scene object is swapped by id. The old GameObject's attached UI is hidden, its
        // progress bar destroyed, its selection state remembered, and the object destroyed; a new
        // one is then built from newBuilding and registered under the old id.
        int oldBuildingID = oldBuilding.id;
        bool selected = false;
        Dictionary<int, GameObject> panOrTotemGo = MonoSceneSingleton<BuildingManager>.GetInstance().GetPitfallAndTotem();
        if (panOrTotemGo.ContainsKey(oldBuildingID)) {
            //对选中建筑的处理
            if (panOrTotemGo[oldBuildingID] != null) {
                panOrTotemGo[oldBuildingID].GetComponent<AttachmentRender>().SetAttachmentUIActive(false);  //先隐藏它
                panOrTotemGo[oldBuildingID].GetComponent<AttachmentRender>().DestroyRemainTimeProgress(); //进度条存在则销毁
                // The selection is recorded so that it can be moved to the replacement after the
                // old object is gone.
                if (panOrTotemGo[oldBuildingID] == Singleton<BuildingEditor>.GetInstance().GetCurSelectedBuilding()) {
                    selected = true;
                }
            }
            // Unity's Destroy takes effect at the end of the frame, so the entry is removed from
            // the dictionary right away. This frees the key for BuildingAdd below.
            Destroy(panOrTotemGo[oldBuildingID]); //先把原来的陷阱或者图腾销毁掉，然后再创建一个
            panOrTotemGo.Remove(oldBuildingID);
        }
        GameObject go = Singleton<BuildingFactory>.GetInstance().createBuilding(newBuilding, 0);
        // The replacement is selected again only when the old object was selected, and the
        // attached UI hidden above is shown again on the new object.
        if (selected) {
            Singleton<BuildingEditor>.GetInstance().SetCurSelectedBuilding(go);
            if (go != null) {
                go.GetComponent<AttachmentRender>().SetAttachmentUIActive(true);
            }
        }
        // Registering under oldBuildingID keeps the dictionary key stable across the swap.
        MonoSceneSingleton<BuildingManager>.GetInstance().BuildingAdd(oldBuildingID, go, newBuilding.type);
    }
    private void OnGoShopClick(GameObject go, PointerEventData eventData)
    {
        // The canvas closes before the shop opens. ClickType is set before OpenPanel, so it is
        // already in place when the shop opens.
        ClosePanel();
        Singleton<ShoppingMalManager>.GetInstance().ClickType = 2;
        MonoSceneSingleton<UIMain>.GetInstance().GetUiPanel(PanelName.Shop).OpenPanel();
    }
    #endregion
}
