/*
 * Base class for UI panels that subclasses customise through the virtual InitData, OnOpenPanel,
 * AddEventHandlers, RemoveEventHandlers and OnClosePanel hooks. OpenPanel and ClosePanel call
 * those hooks in a fixed order and track IsShow. They also keep a static count, shared by every
 * panel, of open BasePanel panels that are not MainPanel. ClosePanel also runs a one-shot
 * CloseCallBack and broadcasts Messenger events.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIPanel : MonoBehaviour
{
    private GameObject mMaskPanel;
    private GameObject mCurPanel;

    private Transform mTf;

    private DialogData mDialogData;

    /// <summary>
    /// Hides the inherited gameObject with a copy cached on first use; transform below works the
    /// same way.
    /// </summary>
    public GameObject gameObject
    {
        get
        {
            if (mCurPanel == null)
            {
                mCurPanel = base.gameObject;
            }
            return mCurPanel;
        }
    }

    public Transform transform
    {
        get
        {
            if (mTf == null)
            {
                mTf = base.transform;
            }
            return mTf;
        }
    }

    public bool IsShow { get; set; }      //是否已处于显示状态

    protected void SetMaskPanelEnable()
    {
        
    }

    /// <summary>
    /// 打开面板。
    /// </summary>
    public void OpenPanel(DialogData data = null)
    {
        // Reopening a shown panel only refreshes its data and reruns OnOpenPanel, so handlers are
        // not added twice and the counter is not raised.
        if (IsShow && gameObject.activeSelf)             //视为同参数打开了同一个面板
        {
            InitData(data);
            OnOpenPanel();
            return;
        }

        // When IsShow and activeSelf disagree, InitData is skipped but the panel is still
        // activated below.
        if (!IsShow && !gameObject.activeSelf)
        {
            IsShow = true;
            InitData(data);               //必须放最前，重载InitData时，如果有其他代码调到OpenPanel，则后续代码会覆盖实际情况,与IsShow变量配合，才能保证正确

        }

        AddEventHandlers();

        gameObject.SetActive(true);
        OnOpenPanel();

        // For example, two such panels open give IfNotMainPanelOpen a value of 2, and each close
        // lowers it by one.
        if (BasePanel && !MainPanel)
        {
            ++IfNotMainPanelOpen;
        }
    }

    /// <summary>
    /// 关闭面板。
    /// (注：这里必须将回调函数参数写成可为null的，因为当关闭面板的时候要同时移除此回调)
    /// </summary>
    public void ClosePanel(GameObject go = null, PointerEventData eventData = null)
    {
        // Handlers are removed before OnClosePanel and deactivation, the reverse of the open
        // order.
        RemoveEventHandlers();

        OnClosePanel();
        gameObject.SetActive(false);

        if (mMaskPanel != null)
        {
            Destroy(mMaskPanel);
            mMaskPanel = null;
        }

        IsShow = false;

        try
        {
            // The callback is cleared after one call, so it must be set again before each open
            // that needs it.
            if (CloseCallBack != null)
            {
                if (CloseCallBack.Method != null)
                {
                    CloseCallBack();
                }
                CloseCallBack = null;
            }
        }
        catch (Exception)
        {
            throw;
        }


        mDialogData = null;
        // CLOSE_PANEL_HANDLER carries this panel as its argument, and only full-screen base panels
        // send it.
        if (BasePanel && FullScreen)
            Messenger.Broadcast("CLOSE_PANEL_HANDLER", this);

        if (BasePanel && !MainPanel)
        {
            --IfNotMainPanelOpen;
            Messenger.Broadcast("NOTIFY_CLOSE_BASE_NOT_MAIN_PANEL");
        }
    }

    /// <summary>
    /// 面板的数据传递结构
    /// </summary>
    protected DialogData CurDialogData
    {
        get { return mDialogData; }
    }

    protected virtual void InitData(DialogData data)
    {
        mDialogData = data;
    }

    /// <summary>
    /// 打开窗口必须执行的代码
    /// </summary>
    protected virtual void OnOpenPanel()
    {

    }

    /// <summary>
    /// 添加网络事件监听处理函数
    /// </summary>
    protected virtual void AddEventHandlers()
    {

    }

    /// <summary>
    /// 网络事件监听处理函数
    /// </summary>
    protected virtual void RemoveEventHandlers()
    {
        
    }


    /// <summary>
    /// 面板关闭时执行的代码
    /// </summary>
    protected virtual void OnClosePanel()
    {
      
    }

    /// <summary>
    /// 关闭UI 未知用处
    /// </summary>
    protected void ClosePanelHandler()
    {
        ClosePanel(null, null);
    }

    /// <summary>
    /// 是否主面板
    /// </summary>
    public bool BasePanel = false;

    public Callback CloseCallBack;

    /// <summary>
    /// 新主面板，我们之前的做法是任何子面板打开与否都暂时屏蔽主面板的UI，现在我们的需求是加了例如全服聊天这种面板（重构计划里的主面板）
    /// 这里就在基类里面做了定义
    /// </summary>
    public bool MainPanel = false;
    /// <summary>
    /// Static, so it counts across all panel instances and keeps its value across scene loads.
    /// </summary>
    public static int IfNotMainPanelOpen=0;

    public virtual void UpdataInfo()
    {
       
    }

    public bool FullScreen = true;

    /// <summary>
    /// 打开子面板
    /// </summary>
    public virtual void _OpenChild()
    {
       
    }
}
