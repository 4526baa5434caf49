/*
 * Shows the player's current rank, the progress toward the next one and its resource amounts, and
 * builds the horizontal row of rank items. InitData picks the rank from the medal count and calls
 * InitGrid, which scrolls the row so that this rank is centred. After that, CHANGE_CURPEERAGE from
 * PeerageManager updates the threshold text as the row is scrolled.
 */
using Common.Tools;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Common.Base;

/// <summary>
/// 爵位详细信息界面
/// </summary>
public class PeeragePanel : MonoBehaviour {

	//爵位icon
	public AtlasImage mIcon;
	//爵位名字
	public Text mPeerageName;
	//经验条
	public Slider mSlider;
	//展示经验文本
	public Text mJiangbeiNum;
	//展示下级爵位名额
	public Text mMinNum;
	//金
	public Text mGoldNum;
	//木
	public Text mWoodNum;
	//石
	public Text mStoneNum;
	//黑曜石
	public Text mObsNum;

	public GameObject mGrid;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}


    private void OnEnable()
    {
        // Removed both on disable and on destroy, so a hidden panel stops updating mMinNum.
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


    private void UpDataCurData(PeerageData data)
    {
        // Shows the medal threshold of the rank currently centred in the row, which may differ
        // from the player's own rank.
        mMinNum.text = data.cup.ToString();
    }



    public void InitData()
	{
		PlayerManager pPlayerMgr = Common.Base.Singleton<PlayerManager>.GetInstance ();
		PeerageManager pPeerageMgr = Common.Base.Singleton<PeerageManager>.GetInstance ();
		int curcup = pPlayerMgr.GetMoney (SourceType.Resource_Medal);
		PeerageData nowdata = pPeerageMgr.GetPeerageDataByCup(curcup);

		mPeerageName.text = nowdata.name;
		mIcon.spriteName = nowdata.icon;
		// Progress is the medal count over the next threshold, so 150 of 300 gives 0.5.
		mSlider.value = ((float)curcup / (float)nowdata.nextcup);
		mJiangbeiNum.text = curcup + "/" + nowdata.nextcup;
		// Reads resourcenum by position as gold, wood, stone and obsidian, so the rank's row needs
		// at least four entries.
		mGoldNum.text = nowdata.resourcenum [0] + "";
		mWoodNum.text = nowdata.resourcenum [1] + "";
		mStoneNum.text = nowdata.resourcenum [2] + "";
		mObsNum.text = nowdata.resourcenum [3] + "";

		InitGrid (nowdata.ID);
	}

    public void InitGrid(int nowlevel=0)
    {
        ClearRewarGrid();
        PeerageManager mgr = Common.Base.Singleton<PeerageManager>.GetInstance();
        GameObject template = Util.LoadResource<GameObject>("Prefab/Control/PeerageItem");
        GameObject go = GameObject.Instantiate(template) as GameObject;
        // Two empty placeholders with ids -2 and -1 lead the row, and two with dic.Count and
        // dic.Count + 1 end it, so the first and last ranks can reach the centre. Each rank item
        // takes its table ID as its id.
        go.GetComponent<PeerageItem>().Init(mGrid,null,-2);
        go.transform.SetParent(mGrid.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        GameObject go3 = GameObject.Instantiate(template) as GameObject;
        go3.GetComponent<PeerageItem>().Init(mGrid, null,-1);
        go3.transform.SetParent(mGrid.transform);
        go3.transform.localScale = Vector3.one;
        go3.transform.localPosition = Vector3.zero;

        Dictionary<int,PeerageData> dic = mgr.GetDic();
        foreach (PeerageData data in dic.Values)
        {
            GameObject go2 = GameObject.Instantiate(template) as GameObject;
            PeerageItem item = go2.GetComponent<PeerageItem>();
            item.Init(mGrid,data,data.ID);
            item.transform.SetParent(mGrid.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }

        GameObject go4 = GameObject.Instantiate(template) as GameObject;

        go4.GetComponent<PeerageItem>().Init(mGrid, null, dic.Count);
        go4.transform.SetParent(mGrid.transform);
        go4.transform.localScale = Vector3.one;
        go4.transform.localPosition = Vector3.zero;

        GameObject go5 = GameObject.Instantiate(template) as GameObject;
        go5.GetComponent<PeerageItem>().Init(mGrid, null, dic.Count+1);
        go5.transform.SetParent(mGrid.transform);
        go5.transform.localScale = Vector3.one;
        go5.transform.localPosition = Vector3.zero;

        // Each slot is 150 wide, so level 3 scrolls to -450, which is where the PeerageItem with
        // id 3 reaches its peak size.
        float beginx = -(nowlevel*150);
        mGrid.GetComponent<RectTransform>().anchoredPosition = new Vector3(beginx, 0, 0);
    }

    void ClearRewarGrid()
    {
        // Object.Destroy takes effect at the end of the frame, so the old children stay in the
        // grid alongside the new ones until then.
        for(int i=mGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }

}
