/*
 * Recharge shop panel with two tabs, diamonds (ZS) and packs (LB). On open, InitData reads the
 * recharge table into one list per tab, and the current tab is shown. ShowList schedules one timer
 * per visible entry, and each timer draws an item from the object pool into mCacheList. Messenger
 * events drive the items: PAY_HANDLER greys every item, IOS_BUY_COMPLETE re-enables them, and
 * REFRESH_RECHARGE_VIEW re-initialises them. A player-data change animates the diamond counter.
 * OnClosePanel drops the cache, pool and data, and OnDestroy runs it again after unbinding
 * handlers.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RechargeCanvas : UIPanel
{
    public GameObject goClose;
    public Text txtCurNum;
    public Transform mGridTf;
    public GameObject[] togs;
    public Image[] togBgs;
    public Image[] togMarks;
    public Text[] togTexts;
    public GameObject btnMorePay;
    public RechargeDetailsView rechargeDetailsView;

    private bool mIOS;
    private TableInfo rechargeTable;
    private List<RechargeCanvasItem> mCacheList;
    private int mDiamondNum;
    public RechargeTabType mCurTabType;
    private Dictionary<RechargeTabType, List<RechargeData>> mDataDic;
    private ObjectPool<RechargeCanvasItem> mObjectPool;
    private RechargeCanvasItem mRechargeCanvasItem;
    /// <summary>
    /// Order matters here. The table must be read before any tab is shown, and the pool must exist
    /// before ClearView or any timer draws from it. NON and ZS both open the diamond tab.
    /// </summary>
    protected override void OnOpenPanel()
    {
        btnMorePay.SetActive(GalrinexSDK.IsMorePayShow);
        txtCurNum.text = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond).ToString();
        InitData();
        mRechargeCanvasItem = Util.LoadResource<RechargeCanvasItem>("Prefab/Control/RechargeCanvasItem");
        mObjectPool = new ObjectPool<RechargeCanvasItem>(OnCreatItem, OnClearItem);
        ClearView();
        switch (mCurTabType)
        {
            case RechargeTabType.NON:
                OnZHChange(null, null);
                break;
            case RechargeTabType.ZS:
                OnZHChange(null, null);
                break;
            case RechargeTabType.LB:
                OnLBChange(null, null);
                break;
        }
    }

    /// <summary>
    /// Pool factory. It clones the prefab loaded in OnOpenPanel under the grid with an identity
    /// local transform.
    /// </summary>
    private RechargeCanvasItem OnCreatItem()
    {
        var g = Instantiate(mRechargeCanvasItem);
        g.transform.SetParent(mGridTf);
        g.transform.localScale = Vector3.one;
        g.transform.localRotation = Quaternion.identity;
        g.transform.localPosition = Vector3.zero;
        return g;
    }

    /// <summary>
    /// Pool clear action. It disposes the item's bindings and destroys its GameObject.
    /// </summary>
    private void OnClearItem(RechargeCanvasItem item)
    {
        if (item != null)
        {
            item.OnDispose();
            Destroy(item.gameObject);
            item = null;
        }
    }

    /// <summary>
    /// Rebuilds both tab lists from scratch, reusing the dictionary if it already exists.
    /// </summary>
    private void InitData()
    {
        if (mDataDic != null)
        {
            mDataDic.Clear();
        }
        else
        {
            mDataDic = new Dictionary<RechargeTabType, List<RechargeData>>();
        }
        var list = new List<RechargeData>();
        rechargeTable = Singleton<TableDataManager>.GetInstance().rechargeTable;
        var tableIDList = rechargeTable.GetIDList();
        for (int i = 0; i < tableIDList.Count; i++)
        {
            // The thousands part of an ID selects the platform group. For example, 10005 * 0.001f
            // truncates to 10 and 11020 truncates to 11. Group 10 is kept when mIOS is false and
            // group 11 when it is true; any other ID is skipped.
            var type = (int)(tableIDList[i] * 0.001f);
            RechargeData vo = null;
            if (type == 10 && !mIOS)
            {
                vo = SetRechargeData(tableIDList[i]);
            }
            else if (type == 11 && mIOS)
            {
                vo = SetRechargeData(tableIDList[i]);
            }

            if (vo != null)
            {
                list.Add(vo);
            }
        }

        var zslist = new List<RechargeData>();
        var lblist = new List<RechargeData>();
        for (int i = 0; i < list.Count; i++)
        {
            // Only RType 3 goes to the pack tab. Every other type, including month cards (RType
            // 1), goes to the diamond tab.
            if (list[i].RType != 3)
            {
                zslist.Add(list[i]);
            }
            else
            {
                lblist.Add(list[i]);
            }
        }
        // Both keys are always assigned, even with empty lists, so the lookup by tab in
        // OnSwichbutton finds ZS and LB.
        mDataDic[RechargeTabType.ZS] = zslist;
        mDataDic[RechargeTabType.LB] = lblist;
    }

    /// <summary>
    /// Copies one table row into a RechargeData, adding the display price, the offer state and the
    /// buy type.
    /// </summary>
    private RechargeData SetRechargeData(int id)
    {
        var vo = new RechargeData();
        vo.ID = id;
        vo.SdKId = rechargeTable.GetString(id, "sdkid");
        vo.Name = rechargeTable.GetString(id, "name");
        vo.RType = rechargeTable.GetInt(id, "type");
        // The display price is whatever PlayerManager returns for the SDK id, with the table's
        // front value passed in as a string.
        vo.Front = Singleton<PlayerManager>.GetInstance().GetPurchasePrice(vo.SdKId, rechargeTable.GetFloat(id, "front").ToString());
        vo.FrontShow = vo.Front;
        vo.DiamondNum = rechargeTable.GetInt(id, "diamondnum");
        vo.OfferType = rechargeTable.GetInt(id, "offertype");
        vo.DiamondAdd = rechargeTable.GetInt(id, "diamondadd");
        vo.Represent = rechargeTable.GetString(id, "represent");
        vo.NoSymbolDesc = rechargeTable.GetString(id, "describe");
        vo.Icon = rechargeTable.GetString(id, "icon");
        vo.Duration = rechargeTable.GetInt(id, "duration");
        vo.ReturnNum = rechargeTable.GetInt(id, "returnnum");
        vo.ItemsId = rechargeTable.GetIntArray(id, "itemsid");
        vo.ItemsNum = rechargeTable.GetIntArray(id, "itemsnum");
        vo.ifShow = rechargeTable.GetInt(id, "display");
        vo.cashsymbol = rechargeTable.GetString(id, "cashsymbol");
        vo.TipsTf = transform;
        // OfferType 1 stays FIRST until a purchase is recorded for id % 1000, and then becomes
        // NON. OfferType 2 is QUOTA before that purchase and QUOTA_YET after it. For example, id
        // 10003 checks product 3. Values -1 and any other value give NON.
        if (vo.OfferType == -1)
        {
            vo.CurOfferType = RechargeOfferType.NON;
        }
        else if (vo.OfferType == 1)
        {
            if (!Singleton<PlayerManager>.GetInstance().HasFirestBuy((uint)(id % 1000)))
            {
                vo.CurOfferType = RechargeOfferType.FIRST;
            }
            else
            {
                vo.CurOfferType = RechargeOfferType.NON;
            }
        }
        else if (vo.OfferType == 2)
        {
            if (!Singleton<PlayerManager>.GetInstance().HasFirestBuy((uint)(id % 1000)))
            {
                vo.CurOfferType = RechargeOfferType.QUOTA;
            }
            else
            {
                vo.CurOfferType = RechargeOfferType.QUOTA_YET;
            }
        }
        else
        {
            vo.CurOfferType = RechargeOfferType.NON;
        }


        if (mIOS)
        {
            vo.BuyType = 201;
        }
        else
        {
            vo.BuyType = 101;
        }
        return vo;
    }

    /// <summary>
    /// The more-pay button is bound only while it is active. RemoveEventHandlers uses the same
    /// check, so the bind and unbind stay paired while its active state is unchanged.
    /// </summary>
    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, OnClose);
        Messenger.AddListener<RechargeData>("REFRESH_RECHARGE_VIEW", OnRefreshView);
        Messenger.AddListener<RechargeData>("PAY_HANDLER", OnPayHandler);
        Messenger.AddListener<bool>("IOS_BUY_COMPLETE", OnBuyComplete);
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", OnMoneyChange);
        EventTriggerManager.SetClickHandler(togs[0], OnZHChange);
        EventTriggerManager.SetClickHandler(togs[1], OnLBChange);
        if (btnMorePay.activeSelf)
        {
            EventTriggerManager.SetClickHandler(btnMorePay, OnMorePayHandler);
        }
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        Messenger.RemoveListener<RechargeData>("REFRESH_RECHARGE_VIEW", OnRefreshView);
        Messenger.RemoveListener<RechargeData>("PAY_HANDLER", OnPayHandler);
        Messenger.RemoveListener<bool>("IOS_BUY_COMPLETE", OnBuyComplete);
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", OnMoneyChange);
        EventTriggerManager.SetClickHandler(togs[0], null);
        EventTriggerManager.SetClickHandler(togs[1], null);
        if (btnMorePay.activeSelf)
        {
            EventTriggerManager.SetClickHandler(btnMorePay, null);
        }
    }

    /// <summary>
    /// Sends a fixed "1", the role ID, the Uid without its first three characters, and the Guid.
    /// Substring(3) throws if the Uid is shorter than three characters.
    /// </summary>
    private void OnMorePayHandler(GameObject go, PointerEventData data)
    {
        if (SDKFactory.GetInterface != null)
        {
            PlayerManager playerManager = Singleton<PlayerManager>.GetInstance();
            SDKFactory.GetInterface.PayOther(new string[]
            {
                "1",
                playerManager.RoleID.ToString(),
                playerManager.Uid.Substring(3),
                playerManager.Guid.ToString()
            });
        }
    }

    private void OnZHChange(GameObject go, PointerEventData data)
    {
        OnSwichbutton(RechargeTabType.ZS);
    }

    private void OnLBChange(GameObject go, PointerEventData data)
    {
        OnSwichbutton(RechargeTabType.LB);
    }

    /// <summary>
    /// The type is stored before the switch, so an unhandled type such as NON is still recorded
    /// even though nothing is redrawn.
    /// </summary>
    public void OnSwichbutton(RechargeTabType type)
    {
        mCurTabType = type;
        switch (type)
        {
            case RechargeTabType.ZS:
                SetTogBtn(0, true);
                SetTogBtn(1, false);
                break;
            case RechargeTabType.LB:
                SetTogBtn(0, false);
                SetTogBtn(1, true);
                break;
            default:
                return;
        }
        ShowList(mDataDic[type]);
    }

    /// <summary>
    /// The selected tab shows its mark and hides its background, with white 26-point text. The
    /// other tab is the reverse, with gray 24-point text.
    /// </summary>
    private void SetTogBtn(int i, bool isOn)
    {
        togMarks[i].enabled = isOn;
        togBgs[i].enabled = !isOn;
        togTexts[i].color = !isOn ? Color.gray : Color.white;
        togTexts[i].fontSize = !isOn ? 24 : 26;
    }


    /// <summary>
    /// The tween starts from the number currently shown on screen and counts to the new diamond
    /// total over 2 seconds. OnMoneyHandler writes the text on every update. For example, "100"
    /// becomes 250 while the label scales to 1.2, then scales back to 1 on completion. A total of 0
    /// leaves the label untouched.
    /// </summary>
    private void OnMoneyChange()
    {
        mDiamondNum = int.Parse(txtCurNum.text);
        var num = Singleton<PlayerManager>.GetInstance().GetMoney(SourceType.Diamond);
        if (num > 0)
        {
            txtCurNum.transform.DOScale(1.2f, 0.5f);
            DOTween.To(() =>
            {
                return mDiamondNum;
            }, x => mDiamondNum = x, num, 2f).SetEase(Ease.InOutCirc).OnUpdate(OnMoneyHandler).OnComplete(OnMoneyComplete);
        }
    }

    private void OnMoneyComplete()
    {
        txtCurNum.transform.DOScale(1f, 0.3f);
    }

    private void OnMoneyHandler()
    {
        txtCurNum.text = mDiamondNum.ToString();
    }

    /// <summary>
    /// Re-enables every item whatever the purchase result is.
    /// </summary>
    private void OnBuyComplete(bool result)
    {
        if (mCacheList == null)
        {
            return;
        }
        for (int i = 0; i < mCacheList.Count; i++)
        {
            mCacheList[i].SetState(true);
        }
    }

    /// <summary>
    /// Greys out and unbinds every item while a payment is pending. Items and the details view
    /// broadcast this event.
    /// </summary>
    private void OnPayHandler(RechargeData data)
    {
        if (mCacheList == null || data == null)
        {
            return;
        }

        for (int i = 0; i < mCacheList.Count; i++)
        {
            mCacheList[i].SetState(false);
        }
    }

    /// <summary>
    /// With null data, the table is re-read and cached item i is re-initialised from entry i of the
    /// current tab's list. Otherwise, only the item with a matching ID is re-initialised with the
    /// new data.
    /// </summary>
    private void OnRefreshView(RechargeData data)
    {
        if (data == null || mCacheList == null)
        {
            InitData();
            for (int i = 0; i < mCacheList.Count; i++)
            {
                mCacheList[i].Init(mDataDic[mCurTabType][i], ShowDetailsView);
            }
            return;
        }
        for (int i = 0; i < mCacheList.Count; i++)
        {
            if (data.ID == mCacheList[i].Data.ID)
            {
                mCacheList[i].Init(data, ShowDetailsView);
                break;
            }
        }
    }

    private void OnClose(GameObject go, PointerEventData eventData)
    {
        ClosePanel(null, null);
        Destroy(gameObject);
    }

    /// <summary>
    /// Entry i is scheduled at 60 * i in TimerManager units, using its index in the whole list.
    /// Hidden entries therefore leave gaps: if only entries 0 and 2 are shown, their timers are 0
    /// and 120.
    /// </summary>
    private void ShowList(List<RechargeData> list)
    {
        ClearView();

        if (list == null)
        {
            return;
        }
        var count = (uint)list.Count;
        for (uint i = 0; i < count; i++)
        {
            if (list[(int)i].ifShow == 1)
            {
                Common.Base.TimerManager.AddTimer(60 * i, 0, OnInitItem, list[(int)i]);
            }
        }
    }

    /// <summary>
    /// Items grow from scale 0 to 1 over 0.2 seconds. Each is added to mCacheList so that ClearView
    /// and the Messenger handlers can reach it.
    /// </summary>
    private void OnInitItem(RechargeData data)
    {
        var item = mObjectPool.GetObject();
        item.transform.SetParent(mGridTf, false);
        item.transform.localScale = Vector3.zero;
        item.transform.DOScale(1f, 0.2f);
        item.Init(data, ShowDetailsView);
        mCacheList.Add(item);
    }

    private void ShowDetailsView(RechargeData data)
    {
        rechargeDetailsView.Show(data);
    }

    /// <summary>
    /// Returns each shown item to the pool and detaches it from the grid. On the first call it only
    /// creates the list.
    /// </summary>
    private void ClearView()
    {
        if (mCacheList == null)
        {
            mCacheList = new List<RechargeCanvasItem>();
        }
        else
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                mObjectPool.DisposeObject(mCacheList[i]);
                mCacheList[i].transform.SetParent(null, false);
            }
            mCacheList.Clear();
        }
    }

    /// <summary>
    /// OnDestroy calls this after a close has already run it, so every step checks for null or only
    /// assigns.
    /// </summary>
    protected override void OnClosePanel()
    {
        mCacheList = null;
        mRechargeCanvasItem = null;
        if (mObjectPool != null)
        {
            mObjectPool.Clear();
            mObjectPool = null;
        }
        if (mDataDic != null)
        {
            mDataDic.Clear();
            mDataDic = null;
        }
    }

    private void OnDestroy()
    {
        RemoveEventHandlers();
        OnClosePanel();
    }
}
