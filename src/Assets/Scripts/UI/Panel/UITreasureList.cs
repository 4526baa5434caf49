/*
 * Lists the player's treasures under a category filter and shows owned and total counts per
 * category. RefreshList destroys the items already shown and copies the treasure dictionary into a
 * list, which it sorts and counts. It then starts a coroutine that creates one list item per
 * matching treasure, one per frame. Each treasure's type is mapped to a category by _getBtnType,
 * and filter 0 shows every treasure. mType keeps the last filter so re-enabling the panel shows
 * the same view.
 */
using Common.Base;
using DG.Tweening;
using NetProto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UITreasureList : UIPanel
{
    public GameObject ListContainer;
    //筛选按钮
    public Button[] SelectBtns;
    //宝物容量现在/最大
    public Text LimitValueTxt;

    public Button CloseBtn;

    //全部/最大
    public Text AllNum;
    public Text AllMaxNum;
    //伤害/最大
    public Text DamageNum;
    public Text DamageMaxNum;
    //控制/最大
    public Text ControlNum;
    public Text ControlMaxNum;
    //治疗/最大
    public Text TreatNum;
    public Text TreatMaxNum;
    //辅助/最大
    public Text AssistNum;
    public Text AssistMaxNum;
    /// <summary>
    /// Its OpenIndex is set to the active filter in RefreshList.
    /// </summary>
    public UIButtonsTopParent mUIButtonsTopParent;


    //按钮类型
    private int mType;


    void Start()
    {
        BindEvent();
    }


    void BindEvent()
    {
        for (int i = 0; i < SelectBtns.Length; i++)
        {
            EventTriggerManager.SetClickHandler(SelectBtns[i].gameObject, SelectType);
        }
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, ClosePanel);
    }



    void OnEnable()
    {
        // Re-applies the last filter; before any selection mType is 0, which lists everything.
        RefreshList(mType);
    }

    void SelectType(GameObject go, PointerEventData eventData)
    {
        for (int i = 0; i < SelectBtns.Length; i++)
        {
            // A button's array index becomes the filter value, so index 0 shows all and 1 to 4 are
            // the categories counted in SetNumInfo.
            if (SelectBtns[i].gameObject == go)
            {
                SelectType(i);
            }
        }
    }

    //这里取得按钮类型
    int _getBtnType(int type)
    {
        int btntype = 0;
        // Types 1 and 2 keep their value, 4 becomes 3, and 3 and 5 to 7 become 4. Any other type
        // gives 0, which matches only the "all" filter and no counter.
        switch (type)
        {
            case 1:
            case 2:
                btntype = type;
                break;
            case 3:
                btntype = 4;
                break;
            case 4:
                btntype = 3;
                break;
            case 5:
            case 6:
            case 7:
                btntype = 4;
                break;
        }

        return btntype;
    }



    public void SelectType(int v)
    {
        RefreshList(v);
    }
    
    protected override void OnOpenPanel()
    {
        // The cap is the first entry of the "heroamounts" array in the building row for the
        // bachelor tower id; an empty array throws here.
        int limit = TableDataManager.GetInstance().buildingsTable.GetIntArray(PlayerData.GetInstance().GetBachelorTowerID(), "heroamounts")[0];
        // Shown as owned count over cap, e.g. "12/30".
        LimitValueTxt.text = TreasureManager.GetInstance().GetTreasures().Count.ToString() + "/" + limit;
    }

    protected override void OnClosePanel()
    {
        Messenger.Broadcast<GameObject, PointerEventData>("CLOSE_TREASURE", null, null);
    }
    /// <summary>
    /// 界面被销毁
    /// </summary>
    void OnDestroy()
    {
        RemoveEventHandlers();

        for (int i = 0; i < SelectBtns.Length; i++)
        {
            EventTriggerManager.SetClickHandler(SelectBtns[i].gameObject, null);
        }
        EventTriggerManager.SetClickHandler(CloseBtn.gameObject, null);
    }


    //显示有什么的宝物列表
    void RefreshList(int type)
	{
        mType = type;
        mUIButtonsTopParent.OpenIndex = type;
        //更新列表
        foreach (var temp in ListContainer.GetComponentsInChildren<TreasureListItem>())
        {
            // Clears items built by the previous refresh before new ones are added.
            GameObject.Destroy(temp.gameObject);
        }
        //构建宝物列表信息
        Dictionary<int, TreasureData> mlist = TreasureManager.GetInstance().GetTreasureDic();
        //复制新的列表
        List<TreasureData> newlist = new List<TreasureData>();
        // The dictionary values are copied into a list so they can be sorted in place.
        newlist.AddRange(mlist.Values);
        _sortTreasureList(newlist);
        // Counts cover the whole list whatever filter is active.
        SetNumInfo(newlist);
        //！！！这里启动协程显示数据，请注意！！！
        StopAllCoroutines();
        //加载宝物数据
        GameObject temps = Util.LoadResource<GameObject>("Prefab/Control/TreasureListItem");
        // StopAllCoroutines above halts any earlier loader, so a fast filter change doesn't keep
        // adding old items. The prefab is loaded once and passed in.
        StartCoroutine(IETreasureDataLoad(type, newlist, temps));
    }

    //统一显示数据个数
    private void SetNumInfo(List<TreasureData> list)
    {
        //定义
        int readynum = 0;
        // Each category counts owned treasures (nonzero equipid) and all treasures; readynum is
        // the owned sum across the four categories.
        int allnum = 0;
        int damagenum = 0;
        int damagemax = 0;
        int controlnum = 0;
        int controlmax = 0;
        int treatnum = 0;
        int treatmax = 0;
        int assistnum = 0;
        int assistmax = 0;
        //遍历宝物列表

        for (int i = 0; i < list.Count; i++)
        {
            //累计可用数量和全部数量
            allnum++;
            switch (_getBtnType(list[i].type))
            {
                case 1:
                    {
                        // Only owned treasures count toward the left-hand number.
                        if (list[i].equipid != 0)
                        {
                            damagenum++;
                            readynum++;
                        }
                        damagemax++;
                    }
                    break;
                case 2:
                    {
                        if (list[i].equipid != 0)
                        {
                            controlnum++;
                            readynum++;
                        }
                        controlmax++;
                    }
                    break;
                case 3:
                    {
                        if (list[i].equipid != 0)
                        {
                            treatnum++;
                            readynum++;
                        }
                        treatmax++;
                    }
                    break;
                case 4:
                        if (list[i].equipid != 0)
                        {
                            assistnum++;
                            readynum++;
                        }
                        assistmax++;
                        break;
                }        
        }
        //赋值
        AllNum.text = readynum.ToString();
        // Treasures whose type maps to 0 count in the total but never in readynum. Example: types
        // 1, 1, 3, 9 with the first and last owned show damage 1/2, assist 0/1 and all 1/4.
        AllMaxNum.text = string.Format("/{0}", allnum);

        DamageNum.text = damagenum.ToString();
        DamageMaxNum.text = string.Format("/{0}", damagemax);

        ControlNum.text = controlnum.ToString();
        ControlMaxNum.text = string.Format("/{0}", controlmax);

        TreatNum.text = treatnum.ToString();
        TreatMaxNum.text = string.Format("/{0}", treatmax);

        AssistNum.text = assistnum.ToString();
        AssistMaxNum.text = string.Format("/{0}", assistmax);
    }



    //逐一加载宝物数据
    IEnumerator IETreasureDataLoad(int type, List<TreasureData> newlist, GameObject temps)
    {
        //为了新手特行处理　
        int length = newlist.Count;
        // With no treasures at all, the guide step is told with a null transform.
        if (length == 0)
        {
            //选择没有就发送新手消息
            Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Treasure_Upgrade, null);
        }

        for (int i = 0; i < newlist.Count; i++)
        {
            // Filter 0 shows every treasure; otherwise only treasures whose mapped category equals
            // the filter are shown.
            if (_getBtnType(newlist[i].type) == type || type == 0)
            {
                GameObject TreasureListItem = (GameObject)GameObject.Instantiate(temps, Vector3.zero, Quaternion.identity);
                TreasureListItem.GetComponent<TreasureListItem>().Init(newlist[i]);
                // Reparenting keeps the world transform, so the local scale, rotation and position
                // are reset afterwards to fit the container.
                TreasureListItem.transform.SetParent(ListContainer.transform);
                TreasureListItem.transform.localScale = Vector3.one;
                TreasureListItem.transform.localRotation = Quaternion.identity;
                TreasureListItem.transform.localPosition = Vector3.zero;

                // Yields before the next item, so at most one item is created per frame.
                yield return new WaitForSeconds(0f);

                // The guide hears only about the item at index 0; if the filter skips index 0, no
                // item is reported.
                if (i == 0)
                {
                    //新手引导
                    Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Treasure_Upgrade, TreasureListItem.transform);
                }
            }
        }

        yield return null;
    }


    //排序算法
    void _sortTreasureList(List<TreasureData> listvalue)
    {
        // Lists of zero or one item are left as they are.
        if (listvalue.Count <= 1)
        {
            return;
        }
        //比较排序
        for (int i = 0; i < listvalue.Count - 1; i++)
        {
            for (int j = i + 1; j < listvalue.Count; j++)
            {
                //如果listvalue[i]不大于listvalue[j]
                if (!listvalue[i].GreaterTreasure(listvalue[j]))
                {
                    //交换
                    TreasureData temp = listvalue[i];
                    listvalue[i] = listvalue[j];
                    listvalue[j] = temp;
                }
            }
        }
    }

}
