using Common.Base;
using UnityEngine;
using System.Collections.Generic;
using Common;

public class DefenseRewardPanel : MonoBehaviour
{
    public GameObject mCloseBtn;
    public GameObject mGrid;
    private int mDif;
    float tempValue;
    // Use this for initialization
    void Start()
    {
        

    }

    void OnEnable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, ClosePanel);
    }
    void OnDisable()
    {
        EventTriggerManager.SetClickHandler(mCloseBtn, null);
    }
	void ClosePanel(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        this.gameObject.SetActive(false);
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(int dif)
    {
        mDif = dif;
        RefreshRewarPanel();
    }

    void RefreshRewarPanel()
    {
        ClearRewarGrid();
        TableInfo table = Common.Base.Singleton<TableDataManager>.GetInstance().defenserewardTable;
        GameObject itemPre = Util.LoadResource<GameObject>("Prefab/Control/DefenseRewardItem");
        List<int> IDList = table.GetIDList();
        int index = 0;
        for (int i = 0; i < IDList.Count; i++ )
        {
            int dif = IDList[i] / 100;
            if(dif == mDif)
            {
                DefenseRewardItem item = GameObject.Instantiate(itemPre).GetComponent<DefenseRewardItem>();
                item.Init(IDList[i],dif,index);
                index++; 
                item.transform.SetParent(mGrid.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;
            }
        }
        Invoke("MoveGridFunc", 0.2f);
    }
    void MoveGridFunc()
    {
        int level = Common.Base.MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().mCurDefenseLevel;
        level--;
        switch (level)
        {
            case 0:
                tempValue = 1f;
                break;
            case 1:
                tempValue = 0.9160794f;
                break;
            case 2:
                tempValue = 0.8297144f;
                break;
            case 3:
                tempValue = 0.7441641f;
                break;
            case 4:
                tempValue = 0.6577989f;
                break;
            case 5:
                tempValue = 0.5722487f;
                break;
            case 6:
                tempValue = 0.4858837f;
                break;
            case 7:
                tempValue = 0.3995186f;
                break;
            case 8:
                tempValue = 0.3131535f;
                break;
            case 9:
                tempValue = 0.2276032f;
                break;
            case 10:
                tempValue = 0.1379791f;
                break;
		    case 11:
			    tempValue = 0.0540583f;
			    break;
            case 12:
                tempValue = 0.0f;
                break;
            case 13:
                tempValue = 0.0f;
                break;
            case 14:
                tempValue = 0.0f;
                break;
        }
        mGrid.transform.parent.GetComponent<UnityEngine.UI.ScrollRect>().verticalScrollbar.value = tempValue;
    }
    void ClearRewarGrid()
    {
        for (int i = mGrid.transform.childCount - 1; i >= 0; i-- )
        {
            GameObject.Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }
}
