/*
 * Lets the player pick which heroes go into the battle slots. It builds a sorted list of hero
 * items and keeps a working list of chosen hero IDs, which grows and shrinks as SQUAD_CHOOSE_HERO
 * messages arrive. The list is committed on confirm. Slot capacity comes from the buildings table
 * row for the knights hall level. In LEGEND mode the choice is stored locally and the panel closes
 * at once; otherwise the IDs go to the server, and the list is committed only when the reply
 * reports success. Closing the panel tells the squad canvas to return to its main panel.
 */
using Common.Base;
using NetProto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBattleHerosListPanel : UIPanel
{
    #region 外部组件
    public ShowNowSettingPnl ShowNowSettingPanel;
    public Transform Container;
    public GameObject BtnClose;
    public Button BtnSure;
    public Text TextHeroLimit;
    #endregion

    #region 内部变量
    private int HeroHallLevel = 0;
    /// <summary>
    /// Number of unlocked hero slots, read from the first value of the "heroslots" column. It caps
    /// both adding heroes and the shown limit.
    /// </summary>
    private int CurSlotHeroNumber = 0;
    private int mCurrentHeroId;

    /// <summary>
    /// Working selection: it starts as the manager's current battle hero IDs and reaches
    /// ArmyHeroManager only through SetCurBattleHeroIds on confirm.
    /// </summary>
    private List<int> mCacheBattleHeroIDs = new List<int>();
    #endregion

    protected override void OnOpenPanel()
    {
        //计算解锁上阵栏数量
        HeroHallLevel = PlayerData.GetInstance().GetKnightsHallLevel();
        // A hall level of 0 is treated as 1, so the lookup key is never below 60101; levels 0 and
        // 1 both read row 60101.
        if (HeroHallLevel == 0)
        {
            HeroHallLevel = 1;
        }
        CurSlotHeroNumber = TableDataManager.GetInstance().buildingsTable.GetIntArray(60100 + HeroHallLevel, "heroslots")[0];

        // The mismatch is only logged and the panel still opens with every current hero in its
        // selection; LEGEND mode skips the check.
        if (ArmyHeroManager.GetInstance().GetCurBattleHeroCount() > CurSlotHeroNumber && ShowNowSettingPanel.GetPanelType() != SquadShowType.LEGEND)
        {
            GLogger.LogErrInfo("LHY", "上阵英雄数量大于解锁数量");
        }

        mCacheBattleHeroIDs = ArmyHeroManager.GetInstance().GetCurBattleHeroIds();

        // Type 0 lists heroes of every type.
        RefreshList(0);

        // guide finger
        Messenger.Broadcast("NOTIFY_HIDE_FINGER");
    }

    void Delay01()
    {
        Messenger.Broadcast("NOTIFY_OPEN_SQUAD_SET_HERO_PANEL");
    }

    protected override void OnClosePanel()
    {
        Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.heroPanel, PanelOperation.OnClose);
        Messenger.Broadcast("NOTIFY_CLOSE_SQUAD_SET_HERO_PANEL");
    }

    protected override void AddEventHandlers()
    {
        NetMsgQueue.AddHandler(20210, OnSureResponse);
        Messenger.AddListener<int, bool>("SQUAD_CHOOSE_HERO", OnBattleHeroChoose);

        EventTriggerManager.SetClickHandler(BtnClose.gameObject, this.ClosePanel);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, this.OnButtonSettingSureClick);
    }

    void OnBattleHeroChoose(int arg1, bool arg2)
    {
        // When arg2 is true, arg1 is added to the selection; when false, it is removed.
        if (arg2)
        {
            bool canAdd = true;
            Dictionary<int, ArmyHeroData> ds = ArmyHeroManager.GetInstance().GetHerosDic();
            // A hero is refused if any selected hero has the same first-level hero ID. The lookups
            // assume every ID involved is a key in the heroes dictionary.
            foreach (var curBattleHeroID in mCacheBattleHeroIDs)
            {
                if (ds[curBattleHeroID].GetfisrtLevelHeroID() == ds[arg1].GetfisrtLevelHeroID())
                {
                    canAdd = false;
                    break;
                }
            }

            if (canAdd)
            {
                AddACasheBattleHero(arg1);
            }
            else
            {
                MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211550), MessageAlertType.CENTRE);
            }
        }
        else
        {
            RemoveACasheBattleHero(arg1);
        }

        // Listeners get the selection after every choice, including a refused one. The shown limit
        // is the smaller of count and slots, so 5 chosen with 4 slots shows "4/4".
        Messenger.Broadcast<List<int>>("SQUAD_CHOOSE_HERO_SURE", mCacheBattleHeroIDs);
        TextHeroLimit.text = ((mCacheBattleHeroIDs.Count <= CurSlotHeroNumber) ? mCacheBattleHeroIDs.Count : CurSlotHeroNumber).ToString() + "/" + CurSlotHeroNumber.ToString();
    }

    protected override void RemoveEventHandlers()
    {
        NetMsgQueue.RemoveHandler(20210, OnSureResponse);
        Messenger.RemoveListener<int, bool>("SQUAD_CHOOSE_HERO", OnBattleHeroChoose);

        EventTriggerManager.SetClickHandler(BtnClose.gameObject, null);
        EventTriggerManager.SetClickHandler(BtnSure.gameObject, null);
    }

    public void RefreshList(int type = 0)
    {
        // Destroys children from the last index down, so the remaining indices stay valid during
        // the loop.
        for (int i = Container.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(Container.transform.GetChild(i).gameObject);
        }

        List<ArmyHeroData> HerosNow = ArmyHeroManager.GetInstance().GetHeros();

        List<ArmyHeroData> newlist = Util.AutoSort<ArmyHeroData>(HerosNow,
            new MemberInfoStringBool("grade", true), new MemberInfoStringBool("level", true), new MemberInfoStringBool("type", true));

        GameObject temp = Util.LoadResource<GameObject>("Prefab/Control/BattleHeroListItem");

        // The coroutine builds items over later frames, while the slot count below is recomputed
        // at once, so the limit text updates before the list has filled.
        StartCoroutine(IEBattleHeroListLoad(type, newlist, temp));

        HeroHallLevel = PlayerData.GetInstance().GetKnightsHallLevel();
        if (HeroHallLevel == 0)
        {
            HeroHallLevel = 1;
        }
        CurSlotHeroNumber = TableDataManager.GetInstance().buildingsTable.GetIntArray(60100 + HeroHallLevel, "heroslots")[0];
        TextHeroLimit.text = ((mCacheBattleHeroIDs.Count <= CurSlotHeroNumber) ? mCacheBattleHeroIDs.Count : CurSlotHeroNumber).ToString() + "/" + CurSlotHeroNumber.ToString();
    }

    IEnumerator IEBattleHeroListLoad(int type, List<ArmyHeroData> newlist, GameObject temp)
    {
        for (int i = 0; i < newlist.Count; i++)
        {
            // In LEGEND mode, heroes whose IDs are in GetLegendNeedHeros are left out of the list.
            if (ShowNowSettingPanel.GetPanelType() == SquadShowType.LEGEND)
            {
                if (ArmyHeroManager.GetInstance().GetLegendNeedHeros().Contains(newlist[i].id))
                {
                    continue;
                }
            }

            if (newlist[i].type == type || type == 0)
            {
                // Yields before each instantiation, so items appear spread over frames rather than
                // all in one frame.
                yield return new WaitForSeconds(0f);
                GameObject heroListItem = Instantiate(temp);

                heroListItem.GetComponent<BattleHeroListItem>().InitHero(newlist[i]);

                heroListItem.transform.SetParent(Container.transform);
                heroListItem.transform.localScale = Vector3.one;
                heroListItem.transform.localPosition = Vector3.zero;
                heroListItem.transform.localRotation = new Quaternion(0, 0, 0, 0);

                heroListItem.name = "heroListItem" + newlist[i].heroID;
            }
        }

        // Once all items exist, Delay01 runs 0.2 s later and broadcasts that the set-hero panel is
        // open.
        Invoke("Delay01", 0.2f);
        yield return null;
    }

    void NetRequestHeroFighting()
    {
        msg_c2g_request_hero_fighting msg = new msg_c2g_request_hero_fighting();

        foreach (var heroID in mCacheBattleHeroIDs)
        {
            msg.heroid.Add(heroID);
        }

        msg.guid = PlayerManager.GetInstance().Guid;
     
        // The reply arrives as message 20210 and is handled by OnSureResponse, which lifts the
        // screen lock set below.
        NetController.Send<msg_c2g_request_hero_fighting>(10210, msg, true);

        LockCanvasManager.GetInstance().LockScreen();
    }

    public void OnButtonSettingSureClick(GameObject go, PointerEventData eventData)
    {
        // Legend squads are committed locally with no server round trip.
        if (ShowNowSettingPanel.GetPanelType() == SquadShowType.LEGEND)
        {
            //list 赋值 curbattlelist
            ArmyHeroManager.GetInstance().SetCurBattleHeroIds(mCacheBattleHeroIDs);
            ClosePanel(null, null);
            return;
        }
        else
        {
            NetRequestHeroFighting();
        }
    }

    public void OnSureResponse(object sender, EventArgs pk)
    {
        LockCanvasManager.GetInstance().UnlockScreen();
        NetProto.msg_g2c_sync_hero_fighting sendPackage = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_sync_hero_fighting>();

        // On failure the panel stays open with the selection unchanged, but the screen is still
        // unlocked and the red-point refresh still fires.
        if (sendPackage.result == msg_g2c_sync_hero_fighting.status.success)
        {
            ArmyHeroManager.GetInstance().SetCurBattleHeroIds(mCacheBattleHeroIDs);
            ClosePanel(null, null);
        }

        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
    }

    public void AddACasheBattleHero(int battleid)
    {
        // Adds only an ID not already chosen, and only while a slot is free; otherwise the call
        // does nothing and shows no alert.
        if (!mCacheBattleHeroIDs.Contains(battleid) && mCacheBattleHeroIDs.Count < CurSlotHeroNumber)
        {
            Messenger.Broadcast("NOTIFY_SET_HERO_BATTLE");
            mCurrentHeroId = battleid;
            ArmyHeroData data = ArmyHeroManager.GetInstance().GetAHeroFromList(mCurrentHeroId);
            if (data != null)
            {
                // The select sound plays only if the hero is found in the manager's list; the ID
                // is added either way.
                MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(data.selectAudio);
            }

            mCacheBattleHeroIDs.Add(battleid);
        }
    }

    public void RemoveACasheBattleHero(int battleID)
    {
        if (!mCacheBattleHeroIDs.Contains(battleID))
        {
            return;
        }

        // Builds a new list holding every entry other than battleID, so after a removal the field
        // refers to a fresh list instead of the one it held before.
        List<int> tempids = new List<int>();
        for (int i = 0; i < mCacheBattleHeroIDs.Count; i++)
        {
            if (mCacheBattleHeroIDs[i] != battleID)
            {
                tempids.Add(mCacheBattleHeroIDs[i]);
            }
        }

        mCacheBattleHeroIDs = tempids;
    }
}
