/*
 * Lets the player choose which treasures go into battle, up to a slot count read from the building
 * table by the BachelorTowerID level or, at level 0, from a shared config value. Opening copies
 * the current battle treasure list into cacheBattleTreasureIDs, which holds all edits; item clicks
 * arrive as SQUAD_CHOOSE_TREASURE, change the cache within the slot limit, and the whole cache is
 * broadcast back as SQUAD_CHOOSE_TREASURE_SURE. RefreshList rebuilds the items in a coroutine, one
 * every 0.01 s. Confirming writes the cache to TreasureManager and resets skills, directly in
 * LEGEND mode or after a successful server reply otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBattbleTreasureListPanel : UIPanel {
    public ShowNowSettingPnl ShowNowSettingPanel;

    public Transform Container;
    public GameObject BtnClose;
    public Button BtnSure;
    public Text TextTreasureLimit;

    /// <summary>
    /// The value GetBachelorTowerID % 100, raised to 1 when it is 0 so the table lookup has a row.
    /// </summary>
    int BachelorHallLevel = 0;
    int CurSlotTreasureNumber = 0;
    /// <summary>
    /// Working copy of the battle treasure ids; TreasureManager receives it only when the choice is
    /// confirmed.
    /// </summary>
    private List<int> cacheBattleTreasureIDs = new List<int>();

    protected override void OnOpenPanel() {
        BachelorHallLevel = PlayerData.GetInstance().GetBachelorTowerID() % 100;

        //没解锁，第一级
        if (BachelorHallLevel == 0) BachelorHallLevel = 1;

        // Slot count is the first element of heroslots in row 60500 + level; e.g. level 3 reads
        // row 60503.
        CurSlotTreasureNumber = TableDataManager.GetInstance().buildingsTable.GetIntArray(60500 + BachelorHallLevel, "heroslots")[0];
        //如果等于0，说明还没建造
        if (PlayerData.GetInstance().GetBachelorTowerID() % 100 == 0) {
            // At tower level 0 the table value is replaced by the shared config value parsed as an
            // int.
            CurSlotTreasureNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100050, "value"));
        }
        // Only logged, not corrected, and not checked at all in LEGEND mode.
        if (TreasureManager.GetInstance().GetBattleTreasureList().Count > CurSlotTreasureNumber && ShowNowSettingPanel.GetPanelType() != SquadShowType.LEGEND) {
            GLogger.LogErrInfo("DEV", "上阵宝物数量大于解锁数量");
        }

        // A new list filled element by element, so edits made in the panel never touch the list
        // object GetBattleTreasureList returned.
        cacheBattleTreasureIDs = new List<int>();
        for (int i = 0; i < TreasureManager.GetInstance().GetBattleTreasureList().Count; i++) {
            cacheBattleTreasureIDs.Add(TreasureManager.GetInstance().GetBattleTreasureList()[i]);
        }

        // The default type 0 lists treasures of every type.
        RefreshList();


    }

    protected override void OnClosePanel() {
        Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.treasurePanel, PanelOperation.OnClose);
    }

    protected override void AddEventHandlers() {
        NetMsgQueue.AddHandler(20501, OnSureResponse);
        Messenger.AddListener<int, bool>("SQUAD_CHOOSE_TREASURE", OnBattleTreasureChoose);
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, ClosePanel);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, OnButtonSettingSureClick);
    }

    private void OnBattleTreasureChoose(int arg1, bool arg2) {
        if (arg2) {
            AddACasheBattleTreasure(arg1);
        }
        else {
            RemoveACasheBattleTreasure(arg1);
        }
        // Broadcasts the whole cache, even when the add was refused, so items can match their
        // state to it.
        Messenger.Broadcast<List<int>>("SQUAD_CHOOSE_TREASURE_SURE", cacheBattleTreasureIDs);
    }

    protected override void RemoveEventHandlers() {
        NetMsgQueue.RemoveHandler(20501, OnSureResponse);
        Messenger.RemoveListener<int, bool>("SQUAD_CHOOSE_TREASURE", OnBattleTreasureChoose);
        EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, null);
    }
    void OnDestroy() {
        RemoveEventHandlers();
    }

    public void RefreshList(int type = 0) {
        // Recomputes the slot count the same way as OnOpenPanel, so RefreshList can also run on
        // its own.
        BachelorHallLevel = PlayerData.GetInstance().GetBachelorTowerID() % 100;

        //没解锁，第一级
        if (BachelorHallLevel == 0) BachelorHallLevel = 1;

        CurSlotTreasureNumber = TableDataManager.GetInstance().buildingsTable.GetIntArray(60500 + BachelorHallLevel, "heroslots")[0];

        //如果等于0，说明还没建造
        if (PlayerData.GetInstance().GetBachelorTowerID() % 100 == 0) {
            CurSlotTreasureNumber = int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100050, "value"));
        }

        //清除之前已有Item
        BattleTreasureListItem[] item = Container.GetComponentsInChildren<BattleTreasureListItem>();
        foreach (BattleTreasureListItem i in item) {
            Destroy(i.gameObject);
        }

        List<TreasureData> Alllist = TreasureManager.GetInstance().GetTreasures();
        // Sorts by ifInBattle, then quality, level and equipid, each key carrying its own bool
        // flag for AutoSort.
        List<TreasureData> newlist = Util.AutoSort<TreasureData>(Alllist, new MemberInfoStringBool("ifInBattle", true), new MemberInfoStringBool("quality", true), new MemberInfoStringBool("level", true), new MemberInfoStringBool("equipid", false));
        var selectTemp = Util.LoadResource<GameObject>("Prefab/Control/BattleTreasureListItem");
        // Items appear over the following frames, so the list is not complete when RefreshList
        // returns.
        StartCoroutine(IEBatttleTreasureListLoad(type, newlist, selectTemp));

        //设置数量上限
        //当前库存可设置最大数量取“可解锁的宝物上限”和“当前已拥有宝物数量”两者最小值
        {
            // Shows the smaller of cache count and slot count; e.g. 5 cached with 3 slots shows
            // "3/3".
            int limitCount = (cacheBattleTreasureIDs.Count <= CurSlotTreasureNumber) ? cacheBattleTreasureIDs.Count : CurSlotTreasureNumber;
            TextTreasureLimit.text = limitCount.ToString() + "/" + CurSlotTreasureNumber.ToString();
        }
    }

    /// <summary>
    /// 生成Item，延时加载防止卡顿
    /// </summary>
    private IEnumerator IEBatttleTreasureListLoad(int type, List<TreasureData> newlist, GameObject temp) {
        for (int i = 0; i < newlist.Count; i++) {
            // In LEGEND mode treasures listed by GetLegendNeedTreasures are left out of the list.
            if (ShowNowSettingPanel.GetPanelType() == SquadShowType.LEGEND && TreasureManager.GetInstance().GetLegendNeedTreasures().Contains(newlist[i].equipid)) {
                continue;
            }
            // type 0 lets every treasure through; any other value keeps only treasures of that
            // type.
            if (newlist[i].type == type || type == 0) {
                //延时生成，避免卡主线程
                yield return new WaitForSeconds(0.01f);
                //生成
                GameObject treasureListItem = GameObject.Instantiate(temp);
                //加载宝物列表时设置宝物选择状态
                if (cacheBattleTreasureIDs.Contains(newlist[i].equipid)) {
                    treasureListItem.GetComponent<BattleTreasureListItem>().isselected = true;
                }
                treasureListItem.GetComponent<BattleTreasureListItem>().InitTreasure(newlist[i]);
                treasureListItem.transform.SetParent(Container.transform);
                treasureListItem.transform.localScale = Vector3.one;
                treasureListItem.transform.localPosition = Vector3.zero;
                treasureListItem.transform.localRotation = new Quaternion(0, 0, 0, 0);
            }
        }

        yield return null;
    }

    private void NetTreasuresEquip() {
        msg_c2g_treasures_equip msg = new msg_c2g_treasures_equip();
        // Sends every cached id, in cache order, as the full new set.
        for (int i = 0; i < cacheBattleTreasureIDs.Count; i++) {
            msg.uniqueid.Add(cacheBattleTreasureIDs[i]);
        }

        msg.guid = PlayerManager.GetInstance().Guid;
        NetController.Send<msg_c2g_treasures_equip>(10501, msg, true);
        // Locked until OnSureResponse unlocks it.
        LockCanvasManager.GetInstance().LockScreen();
    }

    public void OnButtonSettingSureClick(GameObject go, PointerEventData eventData) {
        // LEGEND mode saves the cache locally without a server request and closes at once.
        if (ShowNowSettingPanel.GetPanelType() == SquadShowType.LEGEND) {
            TreasureManager.GetInstance().SetBattleTreasureList(cacheBattleTreasureIDs);
            SkillManager.GetInstance().SettingSkills();
            AudioPlayer.GetInstance().PlayAudio("snd_treasure_use");  
            ClosePanel(null, null);
            return;
        }
        NetTreasuresEquip();
    }

    public void OnSureResponse(object sender, EventArgs pk) {
        // Unlocks before checking the result; on failure the panel stays open and the cache keeps
        // its edits.
        LockCanvasManager.GetInstance().UnlockScreen();
        var msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_treasures_equip>();

        //成功
        if (msg.result == msg_g2c_treasures_equip.status.success) {
            TreasureManager.GetInstance().SetBattleTreasureList(cacheBattleTreasureIDs);
            SkillManager.GetInstance().SettingSkills();
            AudioPlayer.GetInstance().PlayAudio("snd_treasure_use");
            ClosePanel(null, null);
        }
        //红点
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    public void AddACasheBattleTreasure(int battleuid) {
        // Adds only ids not yet cached and only while a slot is free; a click beyond the limit is
        // ignored here and only the label would be left unchanged.
        if (!cacheBattleTreasureIDs.Contains(battleuid) && cacheBattleTreasureIDs.Count < CurSlotTreasureNumber) {
            cacheBattleTreasureIDs.Add(battleuid);
            TextTreasureLimit.text = cacheBattleTreasureIDs.Count.ToString() + "/" + CurSlotTreasureNumber.ToString();
        }
    }

    public void RemoveACasheBattleTreasure(int battleUID) {
        if (!cacheBattleTreasureIDs.Contains(battleUID)) {
            return;
        }
        // Removes every occurrence of the id by building a new list and swapping it into the
        // field, then updates the count label.
        List<int> newTmpBattleTreasure = new List<int>();
        for (int i = 0; i < cacheBattleTreasureIDs.Count; i++) {
            if (cacheBattleTreasureIDs[i] != battleUID) {
                newTmpBattleTreasure.Add(cacheBattleTreasureIDs[i]);
            }
        }
        cacheBattleTreasureIDs = newTmpBattleTreasure;
        TextTreasureLimit.text = cacheBattleTreasureIDs.Count.ToString() + "/" + CurSlotTreasureNumber.ToString();
    }
}
