/*
 * Holds the rank data, the manager that maps a medal count to a rank, and the scrolling row item
 * that shows one rank. The manager loads one PeerageData per row of the peerage table. Each
 * PeerageItem reads the row's scroll offset every frame, grows as it nears the centre and offers
 * itself to SetCurPeerage. The manager keeps the largest item as current and broadcasts
 * CHANGE_CURPEERAGE, which the items use to show their frame. JudgePeerageChange compares the
 * stored rank with the current one and broadcasts CHANGE_PEERAGE with 1 for a drop and 2 for a
 * rise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;

/// <summary>
/// 爵位信息
/// </summary>
public class PeerageItem : MonoBehaviour {

    public Text mName;
    public AtlasImage mIcon;
    public AtlasImage mFream;
    public LayoutElement mLayoutElement;

    private RectTransform mGrid;
    private PeerageData mData;
    private int ID;
    private float leftx;
    private float rightx;
    // Use this for initialization
    void Start () {
    }

    private void OnEnable()
    {
        Messenger.AddListener<PeerageData>("CHANGE_CURPEERAGE", UpDataCurData);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener<PeerageData>("CHANGE_CURPEERAGE", UpDataCurData);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<PeerageData>("CHANGE_CURPEERAGE", UpDataCurData);
    }


    private void UpDataCurData(PeerageData data )
    {
        if (mData == data)
        {
            mFream.gameObject.SetActive(true);
        }
        else
        {
            mFream.gameObject.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update () {
        
        // The grid scrolls by negative anchored x, so nowx grows as the row moves left. An item is
        // enlarged only while nowx runs from leftx - 300 up to, but not including, leftx.
        float nowx = -mGrid.anchoredPosition.x;
        if (leftx <= nowx)
        {
            if (mFream.IsActive())
            {
                mFream.gameObject.SetActive(false);
            }
            mLayoutElement.minWidth = 150;
            mLayoutElement.minHeight = 150;
        }
        else if (leftx - 300 > nowx)
        {
            if (mFream.IsActive())
            {
                mFream.gameObject.SetActive(false);
            }
            mLayoutElement.minWidth = 150;
            mLayoutElement.minHeight = 150;
        }
        else
        {
            // Size peaks at 210 when nowx is leftx - 150 and falls linearly to 150 at either end.
            // With nowx 60 below leftx, gap becomes 90, gapsize 36 and the size 174.
            float gap = Math.Abs(nowx - leftx);
            if (gap > 150)
            {
                gap = gap - 150;
            }
            else
            {
                gap = 150 - gap;
            }
            float gapsize = (gap * 60) / 150;
            mLayoutElement.minWidth = 210 - gapsize;
            mLayoutElement.minHeight = 210 - gapsize;

            // Called every frame while the item is in range. SetCurPeerage ignores placeholder
            // items that have null data.
            PeerageManager.GetInstance().SetCurPeerage(mData,mLayoutElement);
        }
    }

    public void Init(GameObject gird, PeerageData data = null , int id = -1)
    {
        mGrid = gird.GetComponent<RectTransform>();
        // With 150-wide slots, id 3 gives leftx 600 and peaks at nowx 450, which is the offset
        // PeeragePanel sets for level 3.
        leftx = (id * 150) + 150;
        rightx = ((id + 2) * 150) - 450;

        if (data == null)
        {
            mData = null;
            mName.gameObject.SetActive(false);
            mIcon.gameObject.SetActive(false);
            mFream.gameObject.SetActive(false);
        }
        else
        {
            mData = data;
            mName.text = mData.name;
            mIcon.spriteName = mData.icon;

            mFream.spriteName = GetFreamName();
        }
        mLayoutElement.minWidth = 150;
        mLayoutElement.minHeight = 150;
    }

    public string GetFreamName()
    {
        // Integer division groups IDs in threes, so ID 7 gives layer 2 and peerage_xz03. IDs
        // outside 0 to 17 give an empty name.
        int layer = mData.ID / 3;
        string name = string.Empty;
        switch (layer)
        {
            case 0:
                name = "peerage_xz01";
                break;
            case 1:
                name = "peerage_xz02";
                break;
            case 2:
                name = "peerage_xz03";
                break;
            case 3:
                name = "peerage_xz04";
                break;
            case 4:
                name = "peerage_xz05";
                break;
            case 5:
                name = "peerage_xz06";
                break;
        }
        return name;
    }
}

/// <summary>
/// 爵位管理
/// </summary>
public class PeerageManager : Common.Base.Singleton<PeerageManager>  {

    private Dictionary<int, PeerageData> mDic;

    public int lasttitle = -1;

    public int PeerageLevel { get
        {
            PeerageData data = GetNowPeerageData();
            return data.ID;
        } }

    private PeerageData mCurData;
    private LayoutElement mHeight;


    /// <summary>
    /// Keys are the table row IDs. The enumeration order of mDic decides which rank
    /// GetPeerageDataByCup checks first.
    /// </summary>
    public PeerageManager() {

        if(mDic == null)
        {
            mDic = new Dictionary<int, PeerageData>();
        }
        mDic.Clear();

        List<int> idlist = Common.Base.Singleton<TableDataManager>.GetInstance().peerageTable.GetIDList();
        for (int i=0;i< idlist.Count;i++)
        {
            PeerageData data = new PeerageData();
            data.init(idlist[i]);
            mDic[idlist[i]] = data;
        }

    }


    /// <summary>
    /// Returns the first rank whose range [cup, nextcup) holds the count. With cup 100 and nextcup
    /// 300, a count of 250 matches and 300 does not. A rank with nextcup -1 matches any count, and
    /// an empty or non-matching table gives null.
    /// </summary>
    public PeerageData GetPeerageDataByCup(int cup)
    {
        if (mDic.Count > 0)
        {
            foreach (PeerageData data in mDic.Values)
            {
                if(data.nextcup == -1)
                {
                    return data;
                }

                if (data.cup <= cup && data.nextcup > cup)
                {
                    return data;
                }
            }
        }
        return null;
    }

    public PeerageData GetNowPeerageData()
    {
        int curcup = PlayerManager.GetInstance().GetMoney(SourceType.Resource_Medal);
        PeerageData nowdata = GetPeerageDataByCup(curcup);
        return nowdata;
    }

    public Dictionary<int, PeerageData> GetDic()
    {
        return mDic;
    }

    public void SetCurPeerage(PeerageData data, LayoutElement height)
    {
        if (data == null)
        {
            return;
        }
        // Stores the LayoutElement itself, so later calls compare against the last winner's
        // current size, which changes as it scrolls. On a tie the caller takes over.
        if (mHeight == null)
        {
            mHeight = height;
            mCurData = data;
            Messenger.Broadcast<PeerageData>("CHANGE_CURPEERAGE", mCurData);
        }



        if (mHeight.minHeight <= height.minHeight)
        {
            mHeight = height;
            mCurData = data;
            Messenger.Broadcast<PeerageData>("CHANGE_CURPEERAGE", mCurData);
        }
    }

    /// <summary>
    /// 爵位判断，是否有改变
    /// </summary>
    public void JudgePeerageChange()
    {
        // Nothing is reported while lasttitle is -1. After a report, lasttitle follows the current
        // rank, so going from 4 to 5 broadcasts (2, 5) once and then stays quiet.
        if(lasttitle == -1)
        {
            return;
        }
        int changeType = -1;
        if (lasttitle == PeerageLevel)
        {
            return;
        }
        else if (lasttitle > PeerageLevel)
        {
            changeType = 1;
            Messenger.Broadcast<int, int>("CHANGE_PEERAGE", changeType, PeerageLevel);
        }
        else if (lasttitle < PeerageLevel)
        {
            changeType = 2;
            Messenger.Broadcast<int, int>("CHANGE_PEERAGE", changeType, PeerageLevel);
        }
        lasttitle = PeerageLevel;
    }

    /// <summary>
    /// 根据类型获取当前爵位的收益
    /// </summary>
    /// <returns>The peerage add res number by type.</returns>
    /// <param name="type">Type.</param>
    public int GetPeerageAddResNumByType(int type)
    {
        PeerageData data = GetNowPeerageData();
        // resourceid and resourcenum are parallel arrays. The amount at a matching index counts
        // only if the player's maximum for that resource type is above zero; otherwise the search
        // goes on and may end with 0.
        for (int i=0;i< data.resourceid.Length;++i)
        {
            if ((type == data.resourceid[i]) && PlayerManager.GetInstance().GetMoneyMax((SourceType)type) > 0) {
                return data.resourcenum[i];
            }
        }
        return 0;
    }
}


/// <summary>
/// 爵位数据
/// </summary>
public class PeerageData
{
    public int ID;
    public string name;
    public int cup;
    public int nextcup;
    public int front;
    public int post;
    public int[] resourceid;
    public int[] resourcenum;
    public string icon;

    public PeerageData() { }


    public void init(int id)
    {
        TableInfo table = Common.Base.Singleton<TableDataManager>.GetInstance().peerageTable;

        ID = id;
        name = table.GetString(ID, "name");
        icon = table.GetString(ID, "icon");
        cup = table.GetInt(ID, "cup");
        front = table.GetInt(ID, "front");
        post = table.GetInt(ID, "post");
        resourceid = table.GetIntArray(ID, "resourceid");
        resourcenum = table.GetIntArray(ID, "resourcenum");

        // A post of -1 marks the top rank. Otherwise nextcup is the cup threshold of the rank
        // named by post, which is the upper bound GetPeerageDataByCup uses.
        if (post != -1)
        {
            nextcup = table.GetInt(post, "cup");
        }
        else
        {
            nextcup = -1;
        }
    }

}
