/*
 * Lets the player pick the battle commander from the owned commanders. Opening rebuilds one
 * SquadCommandItem per owned commander; their clicks arrive as SQUAD_CHOOSE_CAPTAIN, are stored in
 * chooseCaptainID and echoed back as SQUAD_CHOOSE_COMMANDER_SURE so the items move their check
 * marks. The sure button applies the choice locally in LEGEND mode, or sends it to the server and
 * locks the screen until the reply, which moves ifBattle from the old commander to the new one
 * before closing.
 */
using System;
using System.Collections.Generic;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBattleCommandersListPanel : UIPanel {
    public ShowNowSettingPnl ShowNowSettingPanel;

    public Transform Container;
    public Button BtnClose;
    public Button BtnSure;

    /// <summary>
    /// -1 means no pending choice, in which case the sure button just closes the panel.
    /// </summary>
    private int chooseCaptainID = -1;

    protected override void OnOpenPanel() {
        RefreshList();
        // Delay01 is found by name through Invoke, so renaming it means changing this string too.
        Invoke("Delay01", 0.1f);
    }

    void Delay01() {
        Messenger.Broadcast("NOTIFY_SET_CAPTAIN_OPEN");
    }

    protected override void OnClosePanel() {
        Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.captainPanel, PanelOperation.OnClose);
        Messenger.Broadcast("NOTIFY_SET_CAPTAIN_PANEL_CLOSE");
    }

    protected override void AddEventHandlers() {
        NetMsgQueue.AddHandler(20901, OnSendChooseCaptainIDToServerResponse);
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, SendChooseCaptainIDToServer);
        Messenger.AddListener<int, bool>("SQUAD_CHOOSE_CAPTAIN", OnSquadChooseCaptain);
    }

    protected override void RemoveEventHandlers() {
        NetMsgQueue.RemoveHandler(20901, OnSendChooseCaptainIDToServerResponse);
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, null);
        Messenger.RemoveListener<int, bool>("SQUAD_CHOOSE_CAPTAIN", OnSquadChooseCaptain);
    }

    /// <summary>
    /// Unregisters the network and message handlers when the object is destroyed so they don't
    /// outlive it.
    /// </summary>
    void OnDestroy() {
        RemoveEventHandlers();
    }

    private void RefreshList() {
        //清除已有的Item
        SquadCommandItem[] item = Container.GetComponentsInChildren<SquadCommandItem>();
        foreach (SquadCommandItem i in item) {
            Destroy(i.gameObject);
        }

        List<CommanderHeroData> list = CommanderHeroManager.GetInstance().GetCommandersLists();
        for (int i = 0; i < list.Count; i++) {
            // Only commanders with ifHave get an entry; each is parented to Container with local
            // position zero and scale one, then filled by InitCommander.
            if (list[i].ifHave) {
                GameObject commanderListItem = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/BattleCommanderListItem"));
                commanderListItem.transform.SetParent(Container);
                commanderListItem.transform.localPosition = Vector3.zero;
                commanderListItem.transform.localScale = Vector3.one;
                commanderListItem.GetComponent<SquadCommandItem>().InitCommander(list[i]);
            }
        }
    }

    private void NetCaptainFightReady() {
        msg_c2g_captain_fight_ready msg = new msg_c2g_captain_fight_ready();
        //传递自身ID
        msg.guid = PlayerManager.GetInstance().Guid;
        //传递指挥官ID
        msg.dataid = (uint)chooseCaptainID;
        NetController.Send<msg_c2g_captain_fight_ready>(10901, msg, true);
        // The screen stays locked until the reply handler unlocks it.
        LockCanvasManager.GetInstance().LockScreen();
    }

    void SendChooseCaptainIDToServer(GameObject go, PointerEventData eventData) {
        if (chooseCaptainID != -1) {
            // In LEGEND mode the choice is stored locally with no server request and the panel
            // closes at once.
            if (ShowNowSettingPanel.GetPanelType() == SquadShowType.LEGEND) {
                CommanderHeroManager.GetInstance().SetCurBattleCommanderForLegend(chooseCaptainID);
                AudioPlayer.GetInstance().PlayAudio("snd_captain_use");    
                ClosePanel(null, null);
            } else {
                NetCaptainFightReady();
            }
        } else {
            ClosePanel(null, null);
        }

    }

    void OnSendChooseCaptainIDToServerResponse(object sender, EventArgs pk) {
        // Unlocks before checking the result so a failed reply still frees the screen; on failure
        // the panel stays open.
        LockCanvasManager.GetInstance().UnlockScreen();
        var msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_captain_fight_ready>();
        if (msg.result == msg_g2c_captain_fight_ready.status.success) {
            //将之前选择的取消选中
            CommanderHeroData tempData = CommanderHeroManager.GetInstance().GetCurBattleCommander();
            if (tempData != null) {
                tempData.ifBattle = false;
            }
            //选中新的
            CommanderHeroData data = CommanderHeroManager.GetInstance().GetSpecialCaptainByDataId((int)msg.dataid);
            data.ifBattle = true;

            //通知选中了新的指挥官
            Messenger.Broadcast("CURRENT_BATTLE_COMMANDER_CHANGE");

            AudioPlayer.GetInstance().PlayAudio("snd_captain_use");     


            ClosePanel(null, null);
        }
        // Sent whatever the result, so the red point refreshes after failures too.
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    void OnSquadChooseCaptain(int arg1, bool arg2) {
        // true keeps arg1 as the pending choice and false resets it to -1; either way the value is
        // echoed to all items.
        if (arg2) {
            chooseCaptainID = arg1;
        } else {
            chooseCaptainID = -1;
        }
        Messenger.Broadcast<int>("SQUAD_CHOOSE_COMMANDER_SURE", chooseCaptainID);
        Messenger.Broadcast("NOTIFY_SET_CAPTAIN_BATTLE");
    }
}
