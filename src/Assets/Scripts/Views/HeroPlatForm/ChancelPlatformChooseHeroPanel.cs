/*
 * Lets the player choose which hero sits on one seal platform. InitChancelPlatformChooseHeroPanel
 * builds the grid from every owned hero. A hero is kept only if no other platform holds it and it
 * meets the seal's hero-type requirement, and the kept heroes are sorted before one item is made
 * for each. Item clicks come in through the "Chancel_Select_Hero" message, where OnHeroSelect
 * updates the pending choice and broadcasts it back. Confirm sends a set request only when the
 * choice differs from the saved hero. A successful response updates ChancelManager and closes the
 * panel, which runs the close callback once.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using System.Collections.Generic;
using NetProto;
using System;

public class ChancelPlatformChooseHeroPanel : UIPanel
{
    public Button ButtonClose;
    public Button ButtonConfirm;
    public Transform ChooseHeroGrid;
    private ChancelPlatformData mChancelPlatformData;
    private Callback mCloseCallback;
    /// <summary>
    /// Pending selection, seeded from the platform's saved hero_uid in Init and compared against it
    /// again on confirm.
    /// </summary>
    private uint mCacheHeroID;

    public Text TextPmt;
    public Text TextNoHerosPmt;
    private void Start()
    {

    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    protected override void OnOpenPanel()
    {
        CleanGrid();
    }

    protected override void OnClosePanel()
    {
        CleanGrid();
        // The callback is cleared after it runs, so it fires at most once for each Init.
        if (mCloseCallback != null)
        {
            mCloseCallback();
            mCloseCallback = null;
        }
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonConfirm.gameObject, OnButtonConfirmClick);
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, ClosePanel);
        Messenger.AddListener<int>("Chancel_Select_Hero", OnHeroSelect);
    }

    /// <summary>
    /// Ignored while the panel is hidden or before Init. Clicking the already selected hero
    /// deselects it by storing the platform's no-hero value; any other click selects that hero.
    /// </summary>
    void OnHeroSelect(int arg1)
    {
        if (gameObject.activeSelf && mChancelPlatformData != null)
        {
            if (mCacheHeroID == arg1)
            {
                mCacheHeroID = mChancelPlatformData.GetNoHero();
            }
            else
            {
                mCacheHeroID = (uint)arg1;
            }
            // The confirmed id is broadcast so the grid items can update their highlight.
            Messenger.Broadcast("Chancel_Select_Hero_For_Sure", (int)mCacheHeroID);
        }
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(ButtonConfirm.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonClose.gameObject, null);
        Messenger.RemoveListener<int>("Chancel_Select_Hero", OnHeroSelect);
    }

    public void InitChancelPlatformChooseHeroPanel(ChancelPlatformData pPlatformData, Callback pCloseCallback)
    {
        CleanGrid();
        mChancelPlatformData = pPlatformData;
        mCloseCallback = pCloseCallback;
        if (mChancelPlatformData != null)
        {
            mCacheHeroID = mChancelPlatformData.hero_uid;
            //已经装备的私有槽印由专门的代码提示 所以 ids为 new int[0];
            int[] ids = new int[0];
            if (mChancelPlatformData.seal_uid == mChancelPlatformData.GetNoChancel())
            {
                //提示 槽印为空
                TextPmt.text = Lang.GetUIString(19224);
            }
            else if (ChancelManager.GetInstance().GetChancelDatas().ContainsKey(mChancelPlatformData.seal_uid))
            {
                // The remark text replaces the prompt only when the seal lists required hero
                // types; otherwise TextPmt keeps its previous text.
                ids = ChancelManager.GetInstance().GetChancelDatas()[mChancelPlatformData.seal_uid].GetHeroType();
                if (ids.Length > 0)
                {
                    TextPmt.text = TableDataManager.GetInstance().jiangyinTable.GetString((int)ChancelManager.GetInstance().GetChancelDatas()[mChancelPlatformData.seal_uid].data_id, "jiangyin_remarks");
                }
            }
            Dictionary<int, ArmyHeroData>.Enumerator iterator = ArmyHeroManager.GetInstance().GetHerosDic().GetEnumerator();
            GameObject heroItemPrefab = Util.LoadResource<GameObject>("Prefab/Control/ChancelPlatformChooseHeroItem");
            List<int> ids2 = new List<int>();

            //筛选 已经有槽印的 英雄
            while (iterator.MoveNext())
            {
                // A hero is excluded when some platform holds it, unless the platform compared is
                // this one, so the current occupant stays selectable.
                bool hasSealerVar = false;
                var iterator2 = ChancelManager.GetInstance().GetChancelPlatformDatas().GetEnumerator();
                while (iterator2.MoveNext())
                {

                    if (iterator2.Current.Value.hero_uid == iterator.Current.Value.id)
                    {
                        hasSealerVar = true;
                        if (mChancelPlatformData.id == iterator2.Current.Value.id)
                        {
                            //假设这个槽印是当前平台的 则表示可以选取
                            hasSealerVar = false;
                        }
                    }
                }
                //筛选 与 槽印要求英雄 一致的 英雄
                bool flag = false;
                if (ids.Length > 0)
                {
                    for (int i = 0; i < ids.Length; i++)
                    {
                        // The quotient by 10000 must match and the hundreds pair must be at least
                        // the requirement's. For example, requirement 120305 accepts hero 120512
                        // (12 = 12, 3 ≤ 5) but rejects 120205 (2 < 3) and 130905 (13 ≠ 12).
                        if (ids[i] / 10000 == iterator.Current.Value.heroID / 10000)
                        {
                            if (ids[i] % 10000 / 100 <= iterator.Current.Value.heroID % 10000 / 100)
                            {
                                flag = true;
                            }
                        }
                    }
                }
                else
                {
                    flag = true;
                }
                //将 合适的英雄 插入到 ids2 中
                if (flag && !hasSealerVar)
                {
                    ids2.Add(iterator.Current.Value.id);
                }
            }
            // ids2 holds only ids, so each hero's data is fetched again from the dictionary for
            // sorting.
            List<ArmyHeroData> ids3 = new List<ArmyHeroData>();
            for (int i = 0; i < ids2.Count; i++)
            {
                ids3.Add(ArmyHeroManager.GetInstance().GetHerosDic()[ids2[i]]);
            }
            // Sorted by the ifUseInGuide, grade, level and type members, with the flag given for
            // each key.
            List<ArmyHeroData> heroDatas = Util.AutoSort(ids3,
                                      new MemberInfoStringBool("ifUseInGuide", true),
                                      new MemberInfoStringBool("grade", true),
                                      new MemberInfoStringBool("level", true),
                                      new MemberInfoStringBool("type", false));

            if (heroDatas.Count > 0)
            {
                TextNoHerosPmt.gameObject.SetActive(false);
                for (int i = 0; i < heroDatas.Count; i++)
                {

                    GameObject thisObj = GameObject.Instantiate(heroItemPrefab) as GameObject;
                    thisObj.transform.SetParent(ChooseHeroGrid.transform);
                    thisObj.transform.localPosition = Vector3.zero;
                    thisObj.transform.localScale = Vector3.one;
                    // The "current" mark follows the platform's saved hero, not the pending
                    // selection.
                    thisObj.GetComponent<ChancelPlatformChooseHeroItem>().InitHeroData(heroDatas[i], mChancelPlatformData.hero_uid == heroDatas[i].id);
                }
            }
            else
            {
                TextNoHerosPmt.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// mChancelPlatformData is dereferenced here, so Init must run before the confirm button is
    /// usable.
    /// </summary>
    private void OnButtonConfirmClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (mCacheHeroID == mChancelPlatformData.hero_uid)
        {
            //点击确认 但是 选择的英雄没有改变 则什么都不做
        }
        else
        {
            //英雄改变了 则向服务器 确认
            SendChangePlatformMsg();
        }
    }

    /// <summary>
    /// The request carries the pending hero, the seal and the platform id. The response handler is
    /// registered and the screen is locked until the reply arrives.
    /// </summary>
    private void SendChangePlatformMsg()
    {
        msg_c2g_coc_seal_set_hero_seal pk = new msg_c2g_coc_seal_set_hero_seal();
        pk.guid = PlayerManager.GetInstance().Guid;
        pk.hero_uid = mCacheHeroID;
        pk.seal_uid = mChancelPlatformData.seal_uid;
        pk.plat_id = mChancelPlatformData.id;
        NetController.Send(12374, pk, true);
        NetMsgQueue.AddHandler(22374, OnChangePlatFormResponse);
        LockCanvasManager.GetInstance().LockScreen();
    }

    private void OnChangePlatFormResponse(object sender, EventArgs pk)
    {
        // Unlock and handler removal happen whatever the result. On a nonzero result the panel
        // stays open with its selection.
        LockCanvasManager.GetInstance().UnlockScreen();
        NetMsgQueue.RemoveHandler(22374, OnChangePlatFormResponse);
        msg_g2c_coc_seal_set_hero_seal package = (pk as EventArgsNetPackage).package.GetProtoData<msg_g2c_coc_seal_set_hero_seal>();

        if ((int)package.result == 0)
        {
            // The manager is updated before closing, so the close callback sees the new
            // assignment.
            ChancelManager.GetInstance().Oncoc_seal_set_hero_seal(package);
            ClosePanel(null, null);
        }
    }

    /// <summary>
    /// Runs on open, close and Init so items from a previous platform never pile up in the grid.
    /// </summary>
    private void CleanGrid()
    {
        ChancelPlatformChooseHeroItem[] items = ChooseHeroGrid.GetComponentsInChildren<ChancelPlatformChooseHeroItem>();
        for (int i = 0; i < items.Length; i++)
        {
            Destroy(items[i].gameObject);
        }
    }


}
