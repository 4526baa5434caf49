/*
 * Shows a tab with a countdown, a progress total and one PromotionView17Item row per task. The row
 * list is built from TaskDic and sorted on the first Show only. Later Show calls redraw the timer
 * and total and recreate every row from that same list, whose states the rows update themselves.
 */
using Common.Base;
using NetProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PromotionView_17 : PromotionViewBse
{
    public Text txtTime;  //倒计时
    public Text txtNumber;  //累计充值
    public Transform gridTrans;


    /// <summary>
    /// Row prefab template, loaded on the first Show; the cache list is created at the same time.
    /// </summary>
    private PromotionView17Item mPromotionView14Item;
    private List<PromotionView17Item> mCacheList;  //缓存列表
    private List<PromotionView17ItemVo> mDataList;

    private int ID;
    protected override void AddEvent()
    {
       
    }

    protected override void OnDispose()
    {
        mPromotionView14Item = null;
        // Rows are disposed and destroyed before the cache list is dropped, and mDataList is
        // cleared so a later Show would rebuild it.
        OnClearList();
        mCacheList = null;
        if (mDataList!=null)
        {
            mDataList.Clear();
            mDataList = null;
        }
    }

    protected override void RemoveEvent()
    {
    }

    protected override void Show(PromontionTabTogVo data)
    {
        ID = data.ID;
        if (mPromotionView14Item == null)
        {
            mPromotionView14Item = Util.LoadResource<PromotionView17Item>("Prefab/Control/PromotionView17Item");
            mCacheList = new List<PromotionView17Item>();
        }
        if (mDataList==null)
        {
            SetListData(data.TaskDic);
        }
        // CloseTime[0] is multiplied by 1000 to match the server time, and the gap is clamped at
        // zero; for example, close 1000 and server 400000 give 600000.
        long deletTime = (long)data.CloseTime[0];
        long curTime = (long)ServerTimer.GetInstance().GetServerTime();
        long time = System.Math.Max((deletTime * 1000 - curTime), 0L);
        txtTime.text = Util.GetNeedTimeStr((ulong)time);
        txtNumber.text = Lang.GetUIString(219083) + data.Process;
        ShowList();
    }

    /// <summary>
    /// 设置数据列表
    /// </summary>
    /// <param name="dic"></param>
    private void SetListData(Dictionary<int, PromontionTaskData> dic)
    {
        mDataList = new List<PromotionView17ItemVo>();
        Dictionary<int, PromontionTaskData>.Enumerator iter = dic.GetEnumerator();
        while (iter.MoveNext())
        {
            PromotionView17ItemVo vo = new PromotionView17ItemVo();
            vo.ID = iter.Current.Key;
            vo.State = iter.Current.Value.State;
            vo.Times = iter.Current.Value.MaxNum;
            vo.AwardList = iter.Current.Value.Award;
            vo.CallBack = OnClickItem;
            mDataList.Add(vo);
        }
        // Rows are ordered by their Times value through Util.AutoSort.
        mDataList = Util.AutoSort(mDataList, new MemberInfoStringBool("Times", false));
    }

    private void ShowList()
    {
        // Old rows are disposed and destroyed before rebuilding.
        OnClearList();
        for (int i = 0, count = mDataList.Count; i <count ; i++)
        {
            // This local shadows the template field, so the template is reached through this.
            PromotionView17Item mPromotionView14Item = Instantiate(this.mPromotionView14Item);
            mPromotionView14Item.transform.SetParent(gridTrans);
            mPromotionView14Item.transform.localScale = Vector3.one;
            mPromotionView14Item.transform.localPosition = Vector3.zero;
            mPromotionView14Item.transform.localRotation = Quaternion.identity;
            // Rows get the tab ID so a claim can update the manager's task record.
            mPromotionView14Item.Init(mDataList[i], ID);
            mCacheList.Add(mPromotionView14Item);
        }
    }

    private void OnClickItem(PromotionView17ItemVo data)
    {
    }

    private void OnClearList()
    {
        if (mCacheList!=null)
        {
            for (int i = 0, count = mCacheList.Count; i < count; i++)
            {
                mCacheList[i].OnDispose();
                Destroy(mCacheList[i].gameObject);
            }
            mCacheList.Clear();
        }
    }
}
