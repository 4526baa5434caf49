/*
 * Reward popup. Slot 0 of the dialog data must hold a List<GetObj>, and each entry becomes a
 * GeneralGetObjsItem that pops in one after another. The prompt text blinks for as long as the
 * panel lives. Closing invokes the dialog callback with null before closing the panel, and
 * OnClosePanel stops the item tweens, destroys the items and destroys the panel itself.
 */
using Common.Base;
using Common.Tools;
using Common.Utils;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class RechargeGetItemCanvas : UIPanel
{
    public Transform girdTf;
    public LabelText txtChickPmt;
    public GameObject goClose;

    private List<GeneralGetObjsItem> mCacheList;

    protected override void InitData(DialogData data)
    {
        base.InitData(data);
        var list = (List<GetObj>)data.Data[0];
        ShowList(list);
        // The first fade goes to 0, and each completion starts the next fade through DoFlicker.
        txtChickPmt.DOFade(0f, 0.9f).OnComplete(DoFlicker);
    }

    private void DoFlicker()
    {
        // Alpha 0 fades back to 1, and any other alpha fades to 0, so the text alternates every
        // 0.9 seconds without end.
        var a = txtChickPmt.color.a == 0 ? 1 : 0;
        txtChickPmt.DOFade(a, 0.9f).OnComplete(DoFlicker).SetEase(Ease.InCubic);
    }

    private void ShowList(List<GetObj> list)
    {
        mCacheList = new List<GeneralGetObjsItem>();
        var mItem = Util.LoadResource<GeneralGetObjsItem>("Prefab/Control/GeneralGetObjsItem");
        for (int i = 0; i < list.Count; i++)
        {
            var item = Instantiate(mItem);
            item.transform.SetParent(girdTf);
            item.transform.localScale = Vector3.zero;
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.identity;
            item.Init(list[i].CurAtlas, list[i].Icon, list[i].name, list[i].num, list[i].grade);
            // Each item waits 0.16 seconds times its index, so the third item starts growing at
            // 0.32 seconds.
            item.transform.DOScale(1f, 0.4f).SetDelay(0.16f * i);
            mCacheList.Add(item);
        }
    }

    protected override void AddEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, OnCloseCallback);
    }

    protected override void RemoveEventHandlers()
    {
        EventTriggerManager.SetClickHandler(goClose, null);
    }

    private void OnCloseCallback(GameObject go, PointerEventData eventData)
    {
        if (CurDialogData != null && CurDialogData.CallBack != null)
        {
            CurDialogData.CallBack(null);
        }
        ClosePanel(null, null);
    }

    protected override void OnClosePanel()
    {
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                // Each item's tweens are killed before it is destroyed.
                mCacheList[i].DOKill(false);
                Destroy(mCacheList[i].gameObject);
                mCacheList[i] = null;
            }
            mCacheList.Clear();
            mCacheList = null;
        }
        Destroy(gameObject);
    }
}
