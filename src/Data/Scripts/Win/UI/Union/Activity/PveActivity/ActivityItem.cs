/*
 * Shows one PVE stage row in a list and keeps a single row highlighted. Any click broadcasts this
 * row's ids, and every live row compares the broadcast unique id with its own to switch between
 * its two backgrounds. The spy button also sets the map entry for the stage and loads its scene.
 * Init must run before any click, since the handlers use the ids it stores.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;

public class ActivityItem : MonoBehaviour {

    public Text mName;

    public Text mLevel;

    public Text mIsRare;

    public GameObject bgImg1;

    public GameObject bgImg2;

    public AtlasImage[] mStars;

    public GameObject mSpyBtn;

    private int mId;

    private int mOnlyId;
    private bool isCur;

    /// <summary>
    /// Registration here is paired with removal in OnDestroy, so the broadcast does not reach
    /// destroyed rows.
    /// </summary>
    void Start () {
        EventTriggerManager.SetClickHandler(mSpyBtn, OnSpyBtnClick);
        EventTriggerManager.SetClickHandler(this.gameObject, OnItemClick);
        Messenger.AddListener<int,int>("REFRESH_PVE_CUR_ACT", SetItemClick);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int, int>("REFRESH_PVE_CUR_ACT", SetItemClick);
    }

    void Update () {
	    
	}

    /// <summary>
    /// id keys the pve table, while onlyid is what SetItemClick matches, so two rows sharing an id
    /// still highlight separately.
    /// </summary>
    public void Init(int id,int onlyid,bool b)
    {
        mId = id;
        mOnlyId = onlyid;

        //true选中，false未选中
        if (b)
        {
            bgImg1.SetActive(false);
            bgImg2.SetActive(true);
        }
        else
        {
            bgImg1.SetActive(true);
            bgImg2.SetActive(false);
        }


        TableInfo pveTable = TableDataManager.GetInstance().pveTable;
        TableInfo mapidTable = TableDataManager.GetInstance().mapidTable;
        
        int mapid = pveTable.GetInt(id, "mapid");
        mName.text = mapidTable.GetString(mapid, "name");
        mLevel.text = string.Format("Lv.{0}", pveTable.GetInt(id, "levellv"));
        
        int levelgrade = pveTable.GetInt(id, "levelgrade");
        // Always writes three stars, so mStars needs at least three entries; a levelgrade of 2
        // gives indices 0 and 1 the first sprite and index 2 the second.
        for (int i = 0; i < 3; i++)
        {
            if (levelgrade > i)
            {
                mStars[i].spriteName = "image_star_01";
            }
            else
            {
                mStars[i].spriteName = "pve_xing02";
            }
        }

        int myType = pveTable.GetInt(id, "leveltype");
        // Only leveltype 1 hides the mIsRare label; any other value shows it.
        if (myType==1)
        {
            mIsRare.gameObject.SetActive(false);
        }
        else
        {
            mIsRare.gameObject.SetActive(true);
        }
    }

    public void OnSpyBtnClick(GameObject go, PointerEventData eventData)
    {
        // The broadcast comes first, so the highlight updates before the scene load starts.
        Messenger.Broadcast("REFRESH_PVE_CUR_ACT", mId, mOnlyId);

        TableInfo pveTable = TableDataManager.GetInstance().pveTable;
        TableInfo mapidTable = TableDataManager.GetInstance().mapidTable;
        
        int mapid = pveTable.GetInt(mId, "mapid");

        MapDataManager.GetInstance().SetEnterMapInfo(mapid, 0, EnterMapModle.ACTIVITY_DETECT_PVE);
        Common.Base.Singleton<GSceneManager>.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
    }

    public void OnItemClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast("REFRESH_PVE_CUR_ACT", mId, mOnlyId);
    }

    private void SetItemClick(int id,int onlyid)
    {
        if (onlyid != mOnlyId)
        {
            bgImg1.SetActive(true);
            bgImg2.SetActive(false);
        }
        else
        {
            bgImg1.SetActive(false);
            bgImg2.SetActive(true);
        }
    }
}
