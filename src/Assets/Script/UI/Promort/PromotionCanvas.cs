/*
 * Hosts the promotion panel: tabs built from PromontionManager's dictionary and one view per tab
 * ID. A tab click passes through PromontionTabTog to OnChangeTabHandler, which records the new
 * current ID, hides the old view and asks the manager to load that tab. The view itself is shown
 * by UpdataPanel, which runs on the LOAD_PROMOINTION_BASE message and calls ShowPanel for
 * mCurTabId. Tab toggles and views are cached by ID and destroyed only when the panel closes.
 */
using Common.Base;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PromotionCanvas : UIPanel {

    public GameObject btnClose;
    public Transform tabsTogGrid;
    public ToggleGroup tabsTogGroup;
    public Transform viewTrans;
    public ScrollRect scrollRect;

    /// <summary>
    /// Keyed by tab ID. An ID already here gets no new toggle, so ShowTabs can run again on each
    /// load without duplicating tabs.
    /// </summary>
    private Dictionary<int, PromontionTabTog> mTabCacheList = new Dictionary<int, PromontionTabTog>();  //缓存预制体
    public Dictionary<int, PromontionTabTogVo> mTabTogDataList;  //标题数据列表
    private Dictionary<int, PromotionViewBse> mPromotionViewDic;  //视图列表
    /// <summary>
    /// -1 means no tab. ShowTabs picks the first created tab while it is -1, and OnClosePanel
    /// resets both IDs to -1.
    /// </summary>
    private int mCurTabId = -1;
    private int mPreTabId = -1;

    protected override void InitData(DialogData data)
    {
        base.InitData(data);
        // Recreated here because OnClosePanel sets the view dictionary to null.
        mPromotionViewDic = new Dictionary<int, PromotionViewBse>();
        mPreTabId = -1;
        UpdataPanel();
    }

    protected override void AddEventHandlers()
    {
        Messenger.AddListener("LOAD_PROMOINTION_BASE", UpdataPanel);
        Messenger.AddListener("CLOSE_PROMOTION_CANVASE", ClosePanelHandler);
        EventTriggerManager.SetClickHandler(btnClose, ClosePanel);
    }

    protected override void RemoveEventHandlers()
    {
        Messenger.RemoveListener("LOAD_PROMOINTION_BASE", UpdataPanel);
        Messenger.RemoveListener("CLOSE_PROMOTION_CANVASE", ClosePanelHandler);
        EventTriggerManager.SetClickHandler(btnClose, null);
    }

    /// <summary>
    /// 更新面板
    /// </summary>
    private void UpdataPanel()
    {
        mTabTogDataList = PromontionManager.GetInstance().GetPromontionDic();
        // With more than five tabs the list can be dragged past its edges; six tabs give Elastic,
        // five give Clamped.
        if (mTabTogDataList.Count >5)
        {
            scrollRect.movementType = ScrollRect.MovementType.Elastic;
        }
        else
        {
            scrollRect.movementType = ScrollRect.MovementType.Clamped;
        }
        ShowTabs();
        PromontionTabTogVo data = null;
        if (mTabTogDataList.TryGetValue(mCurTabId,out data))
        {
            ShowPanel(data);
        }
    }

    /// <summary>
    /// 显示页签
    /// </summary>
    private void ShowTabs()
    {
        List<PromontionTabTogVo> list = new List<PromontionTabTogVo>();
        list.AddRange(mTabTogDataList.Values);
        PromontionTabTog prefab = Util.LoadResource<PromontionTabTog>("Prefab/Control/PromontionTabTog");
        for (int i = 0, count = list.Count; i < count; i++)
        {
            // A tab with ID 6 never gets a toggle.
            if (mTabCacheList.ContainsKey(list[i].ID)||list[i].ID==6)
            {
                continue;
            }
            PromontionTabTog go = Object.Instantiate(prefab);
            go.transform.SetParent(tabsTogGrid);
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localPosition = Vector3.zero;
            // The toggle's listener is only added in Init, so this change does not reach
            // OnChangeTabHandler.
            go.tog.isOn = false;
            go.gameObject.name = string.Format("panel_{0}", list[i].ID);
            go.tog.group = tabsTogGroup;
            list[i].ClickCall = OnChangeTabHandler;
            go.Init(list[i]);
            mTabCacheList[list[i].ID] = go;
            if (mCurTabId == -1)
            {
                mCurTabId = list[i].ID;
            }
        }
        // Turning the current tab on fires OnTabChange, but OnChangeTabHandler returns early for
        // the same ID. The first view therefore appears through ShowPanel in UpdataPanel.
        if (mTabCacheList.Count > 0 && mCurTabId != -1 && !mTabCacheList[mCurTabId].tog.isOn)
        {
            mTabCacheList[mCurTabId].tog.isOn = true;
        }
        prefab = null;
    }

    /// <summary>
    /// 页签切换
    /// </summary>
    /// <param name="data"></param>
    private void OnChangeTabHandler(PromontionTabTogVo data)
    {
        if (mCurTabId == data.ID)
        {
            return;
        }
        mPreTabId = mCurTabId;
        mCurTabId = data.ID;
        PromotionViewBse preView = null;
        if (mPreTabId != -1 && mPromotionViewDic.TryGetValue(mPreTabId, out preView))
        {
            preView.gameObject.SetActive(false);
        }
       
        //发协议获取运营活动基本信息
        PromontionManager.GetInstance().SendLoadBase(data.ID);
    }

    
    private void ShowPanel(PromontionTabTogVo data)
    {
        PromotionViewBse viewBase = null;
        // Clears the tab's new flag before the tip broadcast at the end, so its red dot falls back
        // to count-based display.
        data.SetToOldOne();
        if (!mPromotionViewDic.TryGetValue(data.ID,out viewBase))
        {
            // Views are created lazily from the prefab named by ShowID but stored under the tab
            // ID; for example, tab 9 with ShowID 17 loads PromotionView_17.
            viewBase = CreatView(data.ID, data.ShowID);
        }
        // Setting Data runs the view's Show, so the view redraws on every load, not only when
        // created.
        viewBase.Data = data;
        viewBase.gameObject.SetActive(true);
        PromotionViewBse preView = null;
        if (mPreTabId!=-1 && mPromotionViewDic.TryGetValue(mPreTabId, out preView))
        {
            preView.gameObject.SetActive(false);
        }
        mCurTabId = data.ID;
        Messenger.Broadcast("UPDATA_PROMOINTION_TIP");
    }

    private PromotionViewBse CreatView(int id,int showId)
    {
        PromotionViewBse viewBase = Object.Instantiate(Util.LoadResource<PromotionViewBse>(string.Format("Prefab/Control/PromotionView_{0}", showId)));
        viewBase.transform.SetParent(viewTrans);
        viewBase.transform.localScale = Vector3.one;
        viewBase.transform.localRotation = Quaternion.identity;
        viewBase.transform.localPosition = Vector3.zero;
        mPromotionViewDic[id] = viewBase;
        return viewBase;
    }

    protected override void OnClosePanel()
    {
        PromontionManager.GetInstance().IfHaveNewCom = false;
        // Tabs and views are destroyed on close, so the next open rebuilds them from the manager's
        // data.
        if (mTabCacheList!=null)
        {
            List<PromontionTabTog> list = new List<PromontionTabTog>();
            list.AddRange(mTabCacheList.Values);
            for (int i = 0, count = list.Count; i < count; i++)
            {
                Object.Destroy(list[i].gameObject);
            }
            mTabCacheList.Clear();
            list.Clear();
            list = null;
        }
        if (mPromotionViewDic!=null)
        {
            Dictionary<int, PromotionViewBse>.Enumerator iter = mPromotionViewDic.GetEnumerator();
            while (iter.MoveNext())
            {
                Object.Destroy(iter.Current.Value.gameObject);
            }
            mPromotionViewDic.Clear();
            mPromotionViewDic = null;
        }

        mCurTabId = -1;
        mPreTabId = -1;
    }
}
