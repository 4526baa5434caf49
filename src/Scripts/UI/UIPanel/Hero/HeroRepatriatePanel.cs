/*
 * Shows a confirmation panel for sending a list of heroes away, totals the skill stones they
 * return, and sends the request to the server. InitHeroRepatriatePanel runs after the panel opens:
 * it stores the hero id list and callback, fills the reward grid, and shows either the free-use
 * tip or a diamond price built from config values. The OK button sends the list at once while free
 * uses remain; otherwise it sends only when the player's diamonds cover needDiamond. The screen
 * stays locked until OnRepatriationResponse, which on success updates heroes, money and items and
 * then closes the panel, so OnClosePanel clears the grid and runs the callback.
 */
using System.Collections.Generic;
using System.Security.Authentication;
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HeroRepatriatePanel : UIPanel
{
    public Text TextRepatriateDesc;

    /// <summary>
    /// Maps each skill stone id to its total count across all listed heroes; cleared and rebuilt on
    /// every InitHeroRepatriatePanel call.
    /// </summary>
    private Dictionary<int, int> mRepatriteGetDic = new Dictionary<int, int>();
    
    public Button ButtonCancel;
    public Button ButtonOk;
    
    public GameObject GoFreeTips;
    public GameObject GoNoFree;
    public Text TextNeedDiamond;
    /// <summary>
    /// Diamond price that is shown and then checked on OK; recomputed from config whenever no free
    /// use remains.
    /// </summary>
    private int needDiamond = 20;

    private List<int> mList;

    public Transform RepatriateGetGrid;

    private Callback mCallback;

	/// <summary>
	/// Handlers are bound once per object here, not in AddEventHandlers, so the response handler
	/// stays bound while the panel is closed; only OnDestroy removes them.
	/// </summary>
	void Start ()
	{
        EventTriggerManager.SetClickHandler(ButtonCancel.gameObject, ClosePanel);
	    EventTriggerManager.SetClickHandler(ButtonOk.gameObject, OnBtnOkClick);
	    NetMsgQueue.AddHandler((ushort)msg_g2c.msg_hero_repatriate, OnRepatriationResponse);
	}

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(ButtonCancel.gameObject, null);
        EventTriggerManager.SetClickHandler(ButtonOk.gameObject, null);
        NetMsgQueue.RemoveHandler((ushort)msg_g2c.msg_hero_repatriate, OnRepatriationResponse);
    }

    protected override void OnOpenPanel()
    {
        CleanGrid();
    }

    void CleanGrid()
    {
        // Destroy takes effect at the end of the frame, so the previous opening's items are gone
        // by the next frame.
        var cloneTargets = RepatriateGetGrid.GetComponentsInChildren<ImageRepatriateGetItemBg>();
        for (int i = 0; i < cloneTargets.Length; i++)
        {
            Destroy(cloneTargets[i].gameObject);
        }
    }

    protected override void OnClosePanel()
    {
        CleanGrid();
        if (mCallback != null)
        {
            mCallback();
        }
    }

    protected override void AddEventHandlers()
    {
    }

    protected override void RemoveEventHandlers()
    {
    }

    internal void InitHeroRepatriatePanel(List<int> pList, Callback pCallback)
    {
        mList = pList;
        bool tIfHighAttribute = false;
        mRepatriteGetDic.Clear();

        mCallback = pCallback;

        for (int i = 0; i < mList.Count; i++)
        {
            ArmyHeroData tHeroData = ArmyHeroManager.GetInstance().GetAHeroFromList(mList[i]);

            // Two heroes with stone id 7 giving 2 and 3 stones produce one entry, 7 → 5, so the
            // grid gets one item per distinct stone id.
            if (mRepatriteGetDic.ContainsKey(tHeroData.skillstoneid))
            {
                mRepatriteGetDic[tHeroData.skillstoneid] += tHeroData.skillstonenum;
            }
            else
            {
                mRepatriteGetDic.Add(tHeroData.skillstoneid, tHeroData.skillstonenum);
            }

            // Any hero above level 1 or above grade 2 switches the text to the alternate warning.
            if (tHeroData.level > 1 || tHeroData.grade > 2)
            {
                tIfHighAttribute = true;
            }
        }

        if (tIfHighAttribute)
        {
            TextRepatriateDesc.text = Lang.GetUIString(211605);
        }
        else
        {
            TextRepatriateDesc.text = Lang.GetUIString(211604);
        }

        var clone = Util.LoadResource<GameObject>("Prefab/Control/ImageRepatriateGetItemBg");

        var tDic = mRepatriteGetDic.GetEnumerator();
       
        while (tDic.MoveNext())
        {
            GameObject tItemGo = Instantiate(clone);
            // Each item reads the enumerator's current key and count.
            tItemGo.GetComponent<ImageRepatriateGetItemBg>().InitItem(tDic);

            tItemGo.transform.SetParent(RepatriateGetGrid.transform);
            tItemGo.transform.localScale = Vector3.one;
            tItemGo.transform.localPosition = Vector3.zero;
            tItemGo.transform.localRotation = Quaternion.identity;
        }



        if (ArmyHeroManager.GetInstance().GetFreeRepatriateTimes() > 0)
        {
            GoFreeTips.gameObject.SetActive(true);
            GoNoFree.gameObject.SetActive(false);
        }
        else
        {
            GoFreeTips.gameObject.SetActive(false);
            GoNoFree.gameObject.SetActive(true);

            // With config values base 10, step 5, offset 2, interval 3 and 8 past uses, (8 - 2) /
            // 3 = 2 and the cost is 10 + 5 × 2 = 20, capped by row 100213; RoundToInt sends exact
            // halves to the even integer.
            int tCost = GetTemgStr(100211) +
                    GetTemgStr(100212)*Mathf.RoundToInt((ArmyHeroManager.GetInstance().mReparationTimes - GetTemgStr(100215))*1.0f/GetTemgStr(100214));

            needDiamond = Mathf.Min(tCost, GetTemgStr(100213));
            TextNeedDiamond.text = needDiamond.ToString();
        }
    }

    public void SendMsgToServer()
    {
        var msg = new msg_c2g_hero_repatriate();
        msg.guid = PlayerManager.GetInstance().Guid;

        for (int i = 0; i < mList.Count; i++)
        {
            msg.hero_arr.Add((uint)mList[i]);

        }

        NetController.Send((uint)msg_c2g.msg_hero_repatriate, msg);
        LockCanvasManager.GetInstance().LockScreen();
    }


    public void OnBtnOkClick(GameObject go, PointerEventData eventData)
    {
        // The price is recomputed here, and the diamond check is then called directly with true,
        // with no confirmation box.
        if (ArmyHeroManager.GetInstance().GetFreeRepatriateTimes() > 0)
        {
            SendMsgToServer();
        }
        else
        {
            needDiamond = 0;
            int tCost = GetTemgStr(100211) +
                    GetTemgStr(100212)*Mathf.RoundToInt((ArmyHeroManager.GetInstance().mReparationTimes - GetTemgStr(100215))*1.0f/GetTemgStr(100214));

            needDiamond = Mathf.Min(tCost, GetTemgStr(100213));

            OnSureUseDiamondUpSkill(true);
        }
    }

    void OnSureUseDiamondUpSkill(bool arg1)
    {
        MessageBoxManager.GetInstance().CloseMessageBox();
        if (arg1)
        {
            if (this.needDiamond <= PlayerManager.GetInstance().GetMoney(SourceType.Diamond))
            {
                SendMsgToServer();
            }
            else
            {
                UIHellper.ShowIfGoToBuyDiamondMessageBox(Lang.GetUIString(214102), Lang.GetUIString(14103), string.Empty);
            }
        }
    }

    /// <summary>
    /// Reads the value column of a shareconfig row as an int; int.Parse throws if the text isn't a
    /// number.
    /// </summary>
    private int GetTemgStr(int pKey)
    {
        return int.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(pKey, "value"));
    }

    public void OnRepatriationResponse(object sender, System.EventArgs pk)
    {
        // Unlocked before the result is read, so a failed response also releases the screen.
        LockCanvasManager.GetInstance().UnlockScreen();

        msg_g2c_hero_repatriate msg = ((EventArgsNetPackage)pk).package.GetProtoData<msg_g2c_hero_repatriate>();

        if (msg.result == msg_g2c_hero_repatriate.status.success)
        {
            for (int i = 0; i < msg.del_hero.Count; i++)
            {
                ArmyHeroManager.GetInstance().RemoveHeroById((int)msg.del_hero[i], FirebaseAnalytics.Event.HEROES_REPATRIATE);
            }

            PlayerManager.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.hero_repatriate);

            if (msg.item != null && msg.item.Count > 0)
            {
                ItemManager.GetInstance().SetItemsFormServer(msg.item, false, Lang.GetUIString(211602));
            }
            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_hero_return");

            Messenger.Broadcast("HERO_REPATRIATE_DONE");

            Queue<GetObj> getList = UIHellper.GetDataQueue(new object[] { msg.item});

            MonoSceneSingleton<GeneralGetObjsCanvas>.GetInstance().StartShow(getList);

            ChancelManager.GetInstance().RefleshPlatForm();

            // The count from the server feeds the next price calculation.
            ArmyHeroManager.GetInstance().mReparationTimes = (int)msg.repat_times;

            ClosePanel(null, null);
        }
        // Server time and the red point events are refreshed on every response, not only on
        // success.
        ServerTimer.GetInstance().UpdateTime(msg.server_timestamps);
        
        Messenger.Broadcast("RED_POINT_SQUAD_CHANGE");
        Messenger.Broadcast("REFRESH_HAND_BOOK_RED_POINT_IN_MAIN");
    }
}
