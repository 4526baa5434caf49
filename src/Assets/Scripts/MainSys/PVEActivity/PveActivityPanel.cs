/*
 * Panel for the PVE activity. It lists the available levels, shows the selected level's rewards,
 * and handles refreshing the level list, buying attack attempts and starting a fight. OnEnable
 * wires button handlers, two network responses and a selection message, and OnDisable removes the
 * same set. Each server request locks the screen, and its response unlocks it. On result 0, the
 * response updates PlayerManager and PveActivityManager and then redraws. RefreshList rebuilds the
 * level grid through a coroutine, and the first created item is selected automatically. Update
 * keeps the fight cooldown label ticking while a cooldown remains.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using Common.Base;
using Common.Tools;
using UnityEngine.EventSystems;
using Common.Utils;
using NetProto;

public class PveActivityPanel : UIPanel
{
    public GameObject mCloseBtn;
    public GameObject mHowtoplayBtn;
    public GameObject mRefreshBtn;
    public GameObject mAddNumBtn;
    public GameObject mHelpBtn;
    public GameObject mHelpPanel;
    public GameObject mStartFughtBtn;
    public GameObject mCloseRefreshBtn;
    public GameObject mOkRefreshBtn;
    public GameObject mRefreshOKPanel;
    public GameObject mBuyNumOkBtn;
    public GameObject mBuyNumCloseBtn;
    public GameObject mBuyNumPanel;
    public GameObject mPveHowToPlayPanel;
    public GameObject mListGrid;
    public GameObject mDropGrid;
    public Text mRefreshTimeText;
    public Text mAttacksNumText;
    public Text mShowNameText;
    public Text mShowInfoText;
    public Text mRefreshOkText;
    public Text mBuyNumText;
    public Text mHowtoPlayText;
    public GameObject mBtnText;
    public Text mCDText;
    public AtlasImage mShowImg;
    public AtlasImage[] mResIconImg;
    public Text[] mResNameText;
    public Text[] mResNum;
    private List<uint> mLevelIds;
    private Vector3 mAttackTargetPos;
    /// <summary>
    /// Count of selected-level rewards that would push the player's amount past its cap. Recomputed
    /// on each selection.
    /// </summary>
    private int mOverproof = 0;

    void Start()
    {
    }
    /// <summary>
    /// Broadcasts on open so other systems can react to the panel being shown.
    /// </summary>
    protected override void OnOpenPanel()
    {
        base.OnOpenPanel();
        Messenger.Broadcast("NOTIFY_OPEN_PVE_BATTLE_PANEL");
    }
    protected override void OnClosePanel()
    {
    }
    /// <summary>
    /// Handlers registered here must match those cleared in OnDisable, or a hidden panel would
    /// still receive clicks and network replies. RefreshList runs on every enable, so reopening
    /// always redraws from manager data.
    /// </summary>
    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
        EventTriggerManager.SetClickHandler(mRefreshBtn, OnRefreshBtnClick);
        EventTriggerManager.SetClickHandler(mCloseRefreshBtn, OnCloseRefreshBtn);
        EventTriggerManager.SetClickHandler(mOkRefreshBtn, OnOkRefreshBtn);
        EventTriggerManager.SetClickHandler(mStartFughtBtn, OnStartFightBtn);
        EventTriggerManager.SetClickHandler(mPveHowToPlayPanel, OnCloseHowToPlayBtn);
        EventTriggerManager.SetClickHandler(mAddNumBtn, OnBuyBtn);
        EventTriggerManager.SetClickHandler(mBuyNumOkBtn, OnBuyOkBtn);
        EventTriggerManager.SetClickHandler(mBuyNumCloseBtn, OnBuyCloseBtn);
        EventTriggerManager.SetDownHandler(mHelpBtn, OnHelpBtnDown);
        EventTriggerManager.SetUpHandler(mHelpBtn, OnHelpBtnUp);
        // Response ids are paired with the request ids sent in SendRefresh and SendBuyAttNum.
        NetMsgQueue.AddHandler(21414, OnRefreshResponse);
        NetMsgQueue.AddHandler(21413, OnBuyAttNumResponse);
        Messenger.AddListener<int, int>("REFRESH_PVE_CUR_ACT", SetItemClick);
        RefreshList();
        //镜头移动目标点
        mAttackTargetPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.y - 200f));
    }
    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
        EventTriggerManager.SetClickHandler(mRefreshBtn, null);
        EventTriggerManager.SetClickHandler(mCloseRefreshBtn, null);
        EventTriggerManager.SetClickHandler(mOkRefreshBtn, null);
        EventTriggerManager.SetClickHandler(mStartFughtBtn, null);
        EventTriggerManager.SetClickHandler(mPveHowToPlayPanel, null);
        EventTriggerManager.SetClickHandler(mAddNumBtn, null);
        EventTriggerManager.SetClickHandler(mBuyNumOkBtn, null);
        EventTriggerManager.SetClickHandler(mBuyNumCloseBtn, null);
        EventTriggerManager.SetDownHandler(mHelpBtn, null);
        EventTriggerManager.SetUpHandler(mHelpBtn, null);
        NetMsgQueue.RemoveHandler(21414, OnRefreshResponse);
        NetMsgQueue.RemoveHandler(21413, OnBuyAttNumResponse);
        Messenger.RemoveListener<int, int>("REFRESH_PVE_CUR_ACT", SetItemClick);
    }
    /// <summary>
    /// The screen stays locked until OnRefreshResponse unlocks it.
    /// </summary>
    void SendRefresh()
    {
        msg_c2g_pveact_refresh msg = new msg_c2g_pveact_refresh();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetController.Send<msg_c2g_pveact_refresh>(11414, msg, true);
    }
    void OnRefreshResponse(object Sender, System.EventArgs Pack)
    {
        // Unlocks before checking the result, so a failed refresh still releases the screen.
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_pveact_refresh msg = new msg_g2c_pveact_refresh();
        msg = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_pveact_refresh>();
        if (msg.result == 0)
        {
            // On success the server returns the new money balance and a new level id list. The
            // list is stored in the manager and then redrawn.
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.pveact_refresh, 0);
            Singleton<PveActivityManager>.GetInstance().SetLevelIds(msg.level_ids);
            RefreshList();
        }
    }
    /// <summary>
    /// Moves the main camera to the point captured in OnEnable over 0.5 seconds, then runs the
    /// callback.
    /// </summary>
    void DoMoveToTarget1(TweenCallback cb)
    {
        Tweener tween = Camera.main.transform.DOMove(mAttackTargetPos, 0.5f);
        tween.OnComplete<Tweener>(cb);
    }
    void SendBuyAttNum()
    {
        msg_c2g_pveact_buy_times msg = new msg_c2g_pveact_buy_times();
        msg.guid = Singleton<PlayerManager>.GetInstance().Guid;
        Singleton<LockCanvasManager>.GetInstance().LockScreen();
        NetController.Send<msg_c2g_pveact_buy_times>(11413, msg, true);
    }
    void OnBuyAttNumResponse(object Sender, System.EventArgs Pack)
    {
        Singleton<LockCanvasManager>.GetInstance().UnlockScreen();
        msg_g2c_pveact_buy_times msg = new msg_g2c_pveact_buy_times();
        msg = (Pack as EventArgsNetPackage).package.GetProtoData<msg_g2c_pveact_buy_times>();
        // Only remaining attempts are redrawn here. The list itself is unchanged by a purchase.
        if (msg.result == 0)
        {
            Singleton<PveActivityManager>.GetInstance().SetBuyNum((int)msg.buy_times);
            Singleton<PveActivityManager>.GetInstance().SetAttNum((int)msg.remain_times);
            Singleton<PlayerManager>.GetInstance().SetMoney(msg.money, FirebaseAnalytics.Param.pveact_buy_times, 0);
            mAttacksNumText.text = string.Format(Lang.GetUIString(217202), msg.remain_times);
        }
    }
    void ClearListGrid()
    {
        // Walks children from last to first so the index stays valid while removing.
        for (int i = mListGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mListGrid.transform.GetChild(i).gameObject);
        }
    }

    void ClearDorpGrid()
    {
        for (int i = mDropGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mDropGrid.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// True while a fight cooldown is running. Update then recomputes the countdown every frame
    /// until RefreshTime finds it at zero.
    /// </summary>
    bool mRun;
    void Update()
    {
        if(mRun)
        {
            RefreshTime();
        }
    }
    public void RefreshList()
    {
        mRefreshTimeText.text = GetNowTime();
        mAttacksNumText.text = string.Format(Lang.GetUIString(217202), Singleton<PveActivityManager>.GetInstance().GetAttNum());
        // Stops any earlier loading coroutine first, so a previous list cannot keep adding items
        // into the grid just cleared.
        StopAllCoroutines();
        ClearListGrid();
        GameObject itemPrefab = Util.LoadResource<GameObject>("Prefab/Control/ActivityItem");
        StartCoroutine(IELoadActivityItem(Singleton<PveActivityManager>.GetInstance().GetLevelIds(), itemPrefab));
        RefreshTime();
    }

    public void RefreshTime()
    {
        // A cooldown of zero shows the button text. Otherwise the countdown is shown, scaled by
        // 1000 before formatting, e.g. 90 becomes 90000.
        int pveCdTime = Singleton<PlayerData>.GetInstance().GetCurFightCDTime();
        if (pveCdTime == 0)
        {
            mBtnText.SetActive(true);
            mCDText.gameObject.SetActive(false);
            mRun = false;
        }
        else
        {
            mBtnText.SetActive(false);
            mCDText.gameObject.SetActive(true);
            mRun = true;
            mCDText.text = AttachmentRender.FormatTimeStr(pveCdTime * 1000);
        }
    }

    IEnumerator IELoadActivityItem(List<uint> list, GameObject obj) //加载功能区玩法元素
    {
        // Only the first entry is created focused and has its details shown. An empty list creates
        // nothing and leaves the detail area as it was.
        bool bFocus = true;
        for (int i = 0; i < list.Count; i++)
        {
            // Yields before each item, so items appear spread over frames instead of all in one
            // frame.
            yield return new WaitForSeconds(0.0f);
            GameObject item = Instantiate(obj) as GameObject;
            item.transform.SetParent(mListGrid.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localRotation = Quaternion.identity;
            item.transform.localPosition = Vector3.zero;
            ActivityItem itemScripts = item.GetComponent<ActivityItem>();
            itemScripts.Init((int)list[i], i, bFocus);
            if (bFocus)
            {
                SetItemClick((int)list[i],i);
            }
            bFocus = false;
        }
    }
    void OnRefreshBtnClick(GameObject go, PointerEventData eventData)    //点击刷新按钮
    {
        mRefreshOKPanel.SetActive(true);
        // The refresh cost comes from a config value. int.Parse throws if that text is not an
        // integer.
        int tempnumber = int.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100105, "value"));
        mRefreshOkText.text = string.Format(Lang.GetUIString(217203), tempnumber);
    }
    void OnCloseRefreshBtn(GameObject go, PointerEventData eventData)    //点击关闭刷新确定面板/点击刷新取消按钮
    {
        mRefreshOKPanel.SetActive(false);
    }
    void OnOkRefreshBtn(GameObject go, PointerEventData eventData)    //点击刷新确定面板中确定按钮
    {
        SendRefresh();
        mRefreshOKPanel.SetActive(false);
    }
    /// <summary>
    /// id is the level table id and onlyid is its position in the list. Both are stored in
    /// MapDataManager for the fight request. Called for the first list item and through the
    /// "REFRESH_PVE_CUR_ACT" message. Shows the map name and level text, an optional rare drop, and
    /// up to four resource rewards.
    /// </summary>
    void SetItemClick(int id,int onlyid)
    {
        TableInfo pveTable = Singleton<TableDataManager>.GetInstance().pveTable;
        TableInfo mapidTable = Singleton<TableDataManager>.GetInstance().mapidTable;
        TableInfo resourceTable = Singleton<TableDataManager>.GetInstance().resource;
        TableInfo itemTable = Singleton<TableDataManager>.GetInstance().itemsTable;
        MonoSingleton<MapDataManager>.GetInstance().SetPveActiveCurId(id);
        MonoSingleton<MapDataManager>.GetInstance().SetPveActiveOnlyId(onlyid);
        int curMapId = pveTable.GetInt(id, "mapid");
        mShowNameText.text = mapidTable.GetString(curMapId, "name");
        mShowInfoText.text = pveTable.GetString(id, "levelinformation");
        
        int[] reward_type = mapidTable.GetIntArray(curMapId, "gaintype");
        int[] reward_num = mapidTable.GetIntArray(curMapId, "gainamount");
        //稀有掉落展示
        ClearDorpGrid();
        int iRareRewardType = pveTable.GetInt(id, "rarerewardtype");
        // Types 101, 102 and 103 choose fixed icons and labels. Any other positive type still
        // creates an entry with empty icon and name. Only type 102 reads quality and count from
        // the items table and adds a tap tip. Others keep the table grade and pass a count of -1.
        if (iRareRewardType > 0)
        {
            int iRewarItem = pveTable.GetInt(id, "rarerewarditemid");
            int iRewardGrade = pveTable.GetInt(id, "rarerewardgrade");
            int iRewardNum = -1;
            GameObject itemPrefab = Util.LoadResource<GameObject>("Prefab/Control/ActivityDropItem");
            GameObject item = Instantiate(itemPrefab) as GameObject;
            string strIcon = string.Empty;
            string strRewardName = string.Empty;
            if (iRareRewardType == 101)//宝藏
            {
                strIcon = "Treasure_suiji";
                strRewardName = "Teasure";
            }
            else if (iRareRewardType == 102)//物品
            {
                strIcon = itemTable.GetString(iRewarItem, "icon");
                strRewardName = "Goods";
                iRewardGrade = itemTable.GetInt(iRewarItem, "quality");
                iRewardNum = pveTable.GetInt(id, "rarerewarditemnumber");
                UIHellper.SetClickTip(item.gameObject, TipTypes.Item, iRewarItem);
            }
            else if (iRareRewardType == 103)//图腾
            {
                strIcon = "xj_suiji";
                strRewardName = "Totemandtrap";
            }
            item.transform.SetParent(mDropGrid.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localRotation = Quaternion.identity;
            item.transform.localPosition = Vector3.zero;
            ActivityDropItem itemScripts = item.GetComponent<ActivityDropItem>();
            itemScripts.Info(iRewardGrade, strIcon, strRewardName, iRewardNum);
        }
        mOverproof = 0;
        // Four fixed slots. A slot is shown only if the map has a reward there that is not -1.
        // Unused slots are hidden and their tips cleared.
        for (int i = 0; i < 4; i++)
        {
            if (i < reward_type.Length && reward_type[i] != -1)
            {
                mResIconImg[i].gameObject.SetActive(true);
                mResNameText[i].gameObject.SetActive(true);
                mResNum[i].gameObject.SetActive(true);
                mResIconImg[i].spriteName = resourceTable.GetString(reward_type[i], "icon");
                mResNameText[i].text = resourceTable.GetString(reward_type[i], "name");
                mResNum[i].text = reward_num[i].ToString();
                UIHellper.SetClickTip(mResIconImg[i].gameObject, TipTypes.Resource, reward_type[i]);
                // Example: reward 500, current 9800, cap 10000. 10300 is over the cap, so the
                // count increases.
                if (reward_num[i] + Singleton<PlayerManager>.GetInstance().GetMoney((SourceType)reward_type[i]) > Singleton<PlayerManager>.GetInstance().GetMoneyMax((SourceType)reward_type[i]))
                {
                    mOverproof++;
                }
            }
            else
            {
                mResIconImg[i].gameObject.SetActive(false);
                UIHellper.SetClickTip(mResIconImg[i].gameObject, string.Empty, string.Empty);
                mResNameText[i].gameObject.SetActive(false);
                mResNum[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// The broadcast happens before the check. While a cooldown remains, the button goes to the
    /// cooldown-clearing flow instead of fighting.
    /// </summary>
    void OnStartFightBtn(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast("NOTIFY_OnPveStartStartBtnClick");
        if (Singleton<PlayerData>.GetInstance().GetCurFightCDTime() != 0)
        {
            Singleton<PlayerData>.GetInstance().OnClearFightCDClick();
            return;
        }
        Attack();
    }
    /// <summary>
    /// Continues to the fight only when the confirmation result is true.
    /// </summary>
    void OnContinueCheck(bool tempb)
    {
        if (!tempb)
            return;
        Attack();
    }
    void Attack()
    {
        // Opens squad selection for the PVE activity. The fight start on MapDataManager is passed
        // as the callback to run after a squad is chosen.
        MonoSceneSingleton<SquadUIBridge>.GetInstance().ShowSquad(SquadShowType.Activity_pve, MonoSingleton<MapDataManager>.GetInstance().NetDoActivePveStartFight, null);
        mRefreshOKPanel.SetActive(false);
    }
    void OnHowToPlayBtn(GameObject go, PointerEventData eventData)
    {
        mPveHowToPlayPanel.SetActive(true);
    }
    void OnCloseHowToPlayBtn(GameObject go, PointerEventData eventData)
    {
        mPveHowToPlayPanel.SetActive(false);
    }
    void OnBuyBtn(GameObject go, PointerEventData eventData)
    {
        mBuyNumPanel.SetActive(true);
        float num = 0;
        // The first purchase costs the base price from config. Later ones cost base times
        // (rate/100) to the power of purchases made. Example: base 50, rate 150, two bought gives
        // 50 × 1.5² = 112.5.
        if (Singleton<PveActivityManager>.GetInstance().GetBuyNum() == 0)
        {
            num = float.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100102, "value"));
        }
        else
        {
            num = (float)System.Math.Pow(double.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100103, "value")) / 100, Singleton<PveActivityManager>.GetInstance().GetBuyNum()) * float.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100102, "value"));
        }

        mBuyNumText.text = string.Format(Lang.GetUIString(217220), num);
    }
    void OnBuyOkBtn(GameObject go, PointerEventData eventData)
    {
        mBuyNumPanel.SetActive(false);
        SendBuyAttNum();
    }
    void OnBuyCloseBtn(GameObject go, PointerEventData eventData)
    {
        mBuyNumPanel.SetActive(false);
    }
    /// <summary>
    /// The help panel is visible only while the button is held down.
    /// </summary>
    void OnHelpBtnDown(GameObject go, PointerEventData eventData)
    {
        mHelpPanel.SetActive(true);
    }
    void OnHelpBtnUp(GameObject go, PointerEventData eventData)
    {
        mHelpPanel.SetActive(false);
    }
    //顶部刷新时间描述
    string GetNowTime()
    {
        // The config holds '|'-separated hours. The first hour later than the current hour is
        // shown. Example "6|12|18" at 14h gives 18. At 20h none is later, so it wraps to 6. A
        // single entry already passed gives an empty string.
        int hours = System.DateTime.Now.Hour;
        string[] strTable = Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100104, "value").Split('|');
        for (int i = 0; i < strTable.Length; i++)
        {
            if (hours < int.Parse(strTable[i]))
            {
                return string.Format(Lang.GetUIString(217221), strTable[i]);
            }
        }
        if (strTable.Length > 1)
        {
            return string.Format(Lang.GetUIString(217221), strTable[0]);
        }
        return string.Empty;
    }
}
