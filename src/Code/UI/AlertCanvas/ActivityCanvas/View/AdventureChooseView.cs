/*
 * Lists the stages of one adventure chapter type. Show activates the panel, writes the remaining
 * count, and builds one item for each adventure table row whose chaptertype matches. Items are
 * made from a prefab under tfGrid and kept in mCacheList until close or OnDispse destroys them.
 * Clicking an unlocked item stores its table ID in mAttackId.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Common.Base;

public class AdventureChooseView : MonoBehaviour 
{
    public GameObject goClose;
    public Text txtTimes;
    public Transform tfGrid;
    private List<AdventureChooseViewItem> mCacheList;
    /// <summary>
    /// Table ID of the last clicked stage, cast from int to uint.
    /// </summary>
    private uint mAttackId;

    public void Show(int type,int times)
    {
        gameObject.SetActive(true);
        txtTimes.text = string.Format("今日剩余次数：{0}",times);
        EventTriggerManager.SetClickHandler(goClose, OnClose);
        List<AdventureChooseViewItemVo> list = GetData(type);
        // ShowList replaces mCacheList, so OnDispse must run between two Show calls or the earlier
        // items stay in the grid.
        ShowList(list);
    }
    private void ShowList(List<AdventureChooseViewItemVo> list)
    {
        GameObject temp = Util.LoadResource<GameObject>("Prefab/Control/AdventureChooseViewItem");
        AdventureChooseViewItem pre = temp.GetComponent<AdventureChooseViewItem>();
        mCacheList = new List<AdventureChooseViewItem>();
        int len = list.Count;
        for (int i = 0; i < len; i++)
        {
            AdventureChooseViewItem item = UnityEngine.Object.Instantiate<AdventureChooseViewItem>(pre);
            item.transform.SetParent(tfGrid);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.Init(list[i]);
            mCacheList.Add(item);
        }
    }

    /// <summary>
    /// Scans every table ID in GetIDList order and keeps the rows whose chaptertype matches. A type
    /// with no matching rows gives an empty list and an empty grid.
    /// </summary>
    private List<AdventureChooseViewItemVo> GetData(int type)
    {
        List<AdventureChooseViewItemVo> list = new List<AdventureChooseViewItemVo>();
        TableInfo info = TableDataManager.GetInstance().adventureTable;
        List<int> idList = TableDataManager.GetInstance().adventureTable.GetIDList();
        int count = idList.Count;
        for (int i = 0; i < count; i++)
        {
            if (info.GetInt(idList[i], "chaptertype") == type)
            {
                AdventureChooseViewItemVo vo = new AdventureChooseViewItemVo();
                vo.ID = idList[i];
                vo.Chaptertype = info.GetInt(vo.ID, "chaptertype");
                vo.Hardness = info.GetInt(vo.ID, "hardness");
                vo.LimitLevel = info.GetInt(vo.ID, "level");
                vo.ChapterId = info.GetInt(vo.ID, "chapterid");
                vo.CallBack = OnClickItem;
                list.Add(vo);
            }
        }
        return list;
    }

    private void OnClickItem(AdventureChooseViewItemVo data)
    {
        mAttackId = (uint)data.ID;

    }

    /// <summary>
    /// The handler is removed and the panel hidden before the items are destroyed.
    /// </summary>
    private void OnClose(GameObject go,PointerEventData eventDat)
    {
        EventTriggerManager.SetClickHandler(goClose, null);
        gameObject.SetActive(false);
        OnDispse();
    }

    public void OnDispse()
    {
        if (mCacheList != null)
        {
            for (int i = 0; i < mCacheList.Count; i++)
            {
                mCacheList[i].OnDispose();
                Destroy(mCacheList[i].gameObject);
            }
            mCacheList.Clear();
            mCacheList = null;
        }
    }
}
