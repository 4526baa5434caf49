/*
 * Shows a masked popup listing shortcut entries built from AccessData, and a positioned tip panel.
 * ShowAccesses replaces the item children with one ImageAccessItem per entry and attaches either a
 * not-open alert or a close action to each entry's callback. Clicking the mask hides it. ShowTip
 * fills and places the tip, then sizes its background to the text and repeats that sizing twice on
 * timers; CloseTip hides the tip.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;

/// <summary>
/// info：界面元素入口弹出界面（canvas）
/// </summary>
public class GeneralAccessCanvas : MonoSceneSingleton<GeneralAccessCanvas>
{
    /// <summary>
    /// Content容器
    /// </summary>
    public Transform AccessContainer;

    /// <summary>
    /// 界面遮罩用
    /// </summary>
    public Transform ImageBackBg;

    /// <summary>
    /// 快捷方式说明界面
    /// </summary>
    public Transform ItemInformationPanel;

    /// <summary>
    /// 快捷方式说明界面标题
    /// </summary>
    public Text TextShowName;

    /// <summary>
    /// 快捷方式说明界面内容
    /// </summary>
    public Text TextShowRemark;

    /// <summary>
    /// 快捷方式说明界面背景
    /// </summary>
    public RectTransform ImageShowTipBg;

    private Vector2 mVector2;
    // Use this for initialization
    void Start()
    {
     
        EventTriggerManager.SetClickHandler(ImageBackBg.gameObject, OnCanvasClick);
    }

    void OnCanvasClick(GameObject go, PointerEventData eventData)
    {
        ImageBackBg.gameObject.SetActive(false);
    }
    
    // Update is called once per frame
    void Update()
    {

    }

    protected override void OnSingletonDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
    }
    /// <summary>
    /// 显示一排快捷方式
    /// </summary>
    public void ShowAccesses(List<AccessData> accessesDatas)
    {
        //设置遮罩状态true
        ImageBackBg.gameObject.SetActive(true);

        //显示这些快捷方式
        ImageAccessItem[] items = AccessContainer.GetComponentsInChildren<ImageAccessItem>();
        // Destroy is deferred to the end of the frame, so the old items remain alongside the new
        // ones until then. GetComponentsInChildren here skips inactive items.
        foreach (ImageAccessItem it in items)
        {
            Destroy(it.gameObject);
        }

        GameObject prefab = Util.LoadResource<GameObject>("Prefab/Control/ImageAccessItem");
        foreach (var it in accessesDatas)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            go.transform.SetParent(AccessContainer.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            // The handler is appended with += to any delegate the caller already set on the entry,
            // so the caller's own action is kept.
            if (it.iflock)
            {
                it.mCallBack += ShowNotOpenAlert;
            }
            else
            {
                it.mCallBack += CloseCanvas;
            }
            go.GetComponent<ImageAccessItem>().InitAccess(it);
        }
    }
    /// <summary>
    /// 关闭canvas
    /// </summary>
    private void CloseCanvas()
    {
        ImageBackBg.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示未开放信息
    /// </summary>
    private void ShowNotOpenAlert()
    {
        MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(210010), MessageAlertType.CENTRE);
    }

    /// <summary>
    /// 展示tip 信息
    /// </summary>
    public void ShowTip(string pDes, string pName, Vector3 pPos)
    {
        ItemInformationPanel.gameObject.SetActive(true);
        TextShowName.text = pName;
        TextShowRemark.text = pDes;
        ItemInformationPanel.transform.position = pPos;
        ItemInformationPanel.gameObject.SetActive(true);
        // The background height is the description text's height plus 30. The Invoke calls repeat
        // this after 0.03 s and 0.1 s so a later change in the text's height is picked up. They
        // find SetInfosKuang by name, so it must keep that name.
        ImageShowTipBg.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, TextShowRemark.GetComponent<RectTransform>().rect.height + 30);
        Invoke("SetInfosKuang", 0.03f);
        Invoke("SetInfosKuang", 0.1f);
        mVector2 = Util.GetUIPosition(pPos, MonoSceneSingleton<UICamera>.GetInstance().GetCamera());
        // Offsets depend on Util.GetUIPosition: a negative x moves the panel right by its width,
        // and a non-negative y moves it down by its height. For example, a point with x < 0 and y
        // < 0 only shifts right. Both moves are zero-length DOTween tweens.
        if (mVector2.x < 0)
        {
            ItemInformationPanel.DOLocalMoveX(ItemInformationPanel.transform.localPosition.x + ItemInformationPanel.GetComponent<RectTransform>().rect.width, 0f);
        }
        if (mVector2.y < 0)
        {
        }
        else
        {
            ItemInformationPanel.DOLocalMoveY(ItemInformationPanel.transform.localPosition.y - ItemInformationPanel.GetComponent<RectTransform>().rect.height, 0f);
        }
    }

    private void SetInfosKuang()
    {
        ImageShowTipBg.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, TextShowRemark.GetComponent<RectTransform>().rect.height + 30);
    }

    public void CloseTip()
    {
        ItemInformationPanel.gameObject.SetActive(false);
    }
}
/// <summary>
/// 维护快捷方式描述，回调
/// </summary>
public class AccessData
{
    public string access_Str;
    public Callback mCallBack;
    /// <summary>
    /// Defaults to true, so an entry counts as locked unless the caller clears it.
    /// </summary>
    public bool iflock = true;
}
