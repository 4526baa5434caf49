/*
 * Shows a ranking list of princes from ClanForcesManger with a lobby count and a countdown.
 * InitData rebuilds the grid in ascending Friendship order and starts the countdown through
 * RefreshOnLineTime, which sets mRun. Update then repeats that refresh about once per second while
 * mRun holds and the lobby time is positive. When the lobby count or the time reaches zero, the
 * countdown stops and RED_CLAN is broadcast. The close button only hides the panel, and its
 * handler is bound only while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using Common.Base;
using System;

public class RankOfPowerPanel : MonoBehaviour {

    public GameObject mCloseBtn;
    public Text mNum;
    public Text mTimeText;
    public GameObject mGrid;

    bool mRun = false;
    /// <summary>
    /// Time.time of the last refresh; Update compares against it so the countdown text changes at
    /// most once per second.
    /// </summary>
    float mLastRefreshTime = 0;

    void Start()
    {
    }

    // Update is called once per frame
    void Update () 
    {
        if (ClanForcesManger.GetInstance().GetLobbyTime() > 0 && mRun
            && Time.time - mLastRefreshTime >= 1)
        {
            RefreshOnLineTime();
        }
	}

    void RefreshOnLineTime()
    {
        mLastRefreshTime = Time.time;
        // There are three outcomes: lobby entries with time left keep ticking, entries with time
        // used up show a zero time, and no entries show a fixed string. Both stopped cases clear
        // mRun, so Update stops calling here and RED_CLAN is not re-broadcast every second.
        if (ClanForcesManger.GetInstance().GetLobbyNum() > 0)
        {
            if (ClanForcesManger.GetInstance().GetLobbyTime() > 0)
            {
                mRun = true;
                mTimeText.text = string.Format(Lang.GetUIString(18527),
                        AttachmentRender.FormatTimeStr(ClanForcesManger.GetInstance().GetLobbyTime()));
            }
            else
            {
                mRun = false;
                mTimeText.text = string.Format(Lang.GetUIString(18527),
                        AttachmentRender.FormatTimeStr(0));
        
                Messenger.Broadcast(PrinceName.RED_CLAN);
                    
            }
        }
        else
        {
            mRun = false;
           mTimeText.text = Lang.GetUIString(18528);

            Messenger.Broadcast(PrinceName.RED_CLAN);
        }
    }
     void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, OnCloseBtnClick);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
    }

    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
    }

    void OnCloseBtnClick(GameObject obj, PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }

    public void InitData()
    {
        mNum.text = string.Format(Lang.GetUIString(18521), ClanForcesManger.GetInstance().GetLobbyNum());

        ClearGrid();
        List<PrinceData> printeDataList = new List<PrinceData>();
        // The dictionary values are copied into a list so they can be reordered and ranked by
        // index.
        printeDataList.AddRange(ClanForcesManger.GetInstance().GetPrinceDic().Values);

        SortPrinceDataList(printeDataList);

        RankOfPowerItem itemPrefab = Util.LoadResource<RankOfPowerItem>("Prefab/Control/RankOfPowerItem");
        for (int i = 0; i < printeDataList.Count; ++i)
        {
            RankOfPowerItem item = Instantiate(itemPrefab) as RankOfPowerItem;
            item.transform.SetParent(mGrid.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localRotation = Quaternion.identity;
            item.transform.localPosition = Vector3.zero;
            // Rank is the 1-based position after sorting, and the third argument is true only for
            // the first item.
            item.Init(printeDataList[i], i + 1, (i == 0));
        }

        Messenger.Broadcast(PrinceName.NOTIFY_Open_ClanForcesRankList);

        // This call comes after the grid is built and sets mRun; without it Update never starts
        // the countdown, since Update requires mRun.
        RefreshOnLineTime();
        // Vertical scrolling is on only when the guide manager reports no guide running; the
        // ScrollRect must sit on the grid's parent.
        if (UserGuideManager.GetInstance().IfNotInGuide())
        {
            mGrid.transform.parent.GetComponent<ScrollRect>().vertical = true;
        }
        else
        {
            mGrid.transform.parent.GetComponent<ScrollRect>().vertical = false;
        }
    }

    public void ClearGrid()
    {
        // Children are destroyed by descending index; Destroy takes effect at the end of the
        // frame, so they still count as children until then.
        for (int i = mGrid.transform.childCount - 1; i >= 0; --i)
        {
            GameObject.Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

    private void SortPrinceDataList(List<PrinceData> listvalue)
    {
        if (listvalue.Count <= 1)
        {
            return;
        }

        // Exchange sort into ascending Friendship: any later element smaller than position i is
        // swapped into it. For example, [5, 2, 8] at i=0 swaps 5 and 2 to give [2, 5, 8], and no
        // later swaps happen, so rank 1 goes to Friendship 2. Equal values are never swapped.
        for (int i = 0; i < listvalue.Count - 1; ++i)
        {
            for (int j = i + 1; j < listvalue.Count; ++j)
            {
                if (listvalue[i].Friendship > listvalue[j].Friendship)
                {
                    PrinceData temp = listvalue[i];
                    listvalue[i] = listvalue[j];
                    listvalue[j] = temp;
                }
            }
        }
    }

}
