/*
 * Shows the end-of-defence summary: how many waves were held, plus a grid of
 * KingdefenceViewInfoItem entries built from the data list. Pressing continue destroys the
 * entries, hands the Msg reward items to ItemManager, hides the panel, and calls the data's
 * callback with DEFENCE and a null payload. Close reads mData, so Show must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NetProto;
using Common.Base;

public class CombatOverView : MonoBehaviour 
{
    public GameObject goGoOn;
    public Text txtDesc;
    public Transform tf;
    public GridLayoutGroup grid;
    private List<KingdefenceViewInfoItem> mCacheList;
    private CombatOverViewVo mData;
    public void Show(CombatOverViewVo data)
    {
        mData = data;
        gameObject.SetActive(true);
        txtDesc.text = string.Format("您成功守住了{0}波进攻", data.Num);
        EventTriggerManager.SetClickHandler(goGoOn, OnClose);
        ShowList(data.Data);
    }

    private void ShowList(List<KingdefenceViewInfoItemVo> list)
    {
        KingdefenceViewInfoItem pre = Util.LoadResource<KingdefenceViewInfoItem>("Prefab/Control/KingdefenceViewInfoItem");
        mCacheList = new List<KingdefenceViewInfoItem>();
        int len = list.Count;
        // Up to 6 entries use a constraint count of 1, and 7 or more use 2; for example, 8 entries
        // give 2.
        grid.constraintCount = len <= 6 ? 1 : 2;
        for (int i = 0; i < len; i++)
        {
            KingdefenceViewInfoItem item = UnityEngine.Object.Instantiate<KingdefenceViewInfoItem>(pre);
            item.transform.SetParent(tf);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.Init(list[i]);
            mCacheList.Add(item);
        }
    }

    private List<KingdefenceViewInfoItemVo> GetData()
    {
        List<KingdefenceViewInfoItemVo> list = new List<KingdefenceViewInfoItemVo>();
        return list;
    }
    private void OnClose(GameObject go, UnityEngine.EventSystems.PointerEventData data)
    {
        EventTriggerManager.SetClickHandler(goGoOn, null);
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                if (mCacheList[i] != null)
                {
                    Destroy(mCacheList[i].gameObject);
                }
            }
            mCacheList.Clear();
            mCacheList = null;
        }
        // Rewards are applied only when the player dismisses the summary, with a fixed source
        // label.
        ItemManager.GetInstance().SetItemsFormServer(mData.Msg, true, "关卡获取");
        gameObject.SetActive(false);
        // The callback runs after the panel is hidden and before mData is cleared.
        if (mData.CallBack != null)
        {
            mData.CallBack(ActivityCanvas.ActivityView.DEFENCE, null);
        }
        mData = null;
    }
}

public class CombatOverViewVo
{
    public uint Num;
    public List<msg_item> Msg;
    public List<KingdefenceViewInfoItemVo> Data;
    public Callback<ActivityCanvas.ActivityView, object> CallBack;
}
