/*
 * Rebuilds a grid of hero slots for one guard entry: it shows the guard's name, then adds one
 * AttackingSideInfoItem per hero id in that guardTable row, each given the count at the same
 * index.
 */
using UnityEngine;
using Common.Base;
using UnityEngine.UI;

public class AttackingSideInfoPanel : MonoBehaviour
{
    public GameObject mGrid;
    public Text mName;

    private int mGuardId;
	
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}

    public void Init(int guardid)
    {
        // Existing children are removed first so repeated Init calls do not stack slots.
        ClearItem();
        mGuardId = guardid;
        mName.text = TableDataManager.GetInstance().guardTable.GetString(guardid, "name");

        int[] heros = TableDataManager.GetInstance().guardTable.GetIntArray(guardid, "heroid");
        // heronumber is read by the same index as heroid, so it needs at least as many entries.
        int[] heroNums = TableDataManager.GetInstance().guardTable.GetIntArray(guardid, "heronumber");

        GameObject item = Util.LoadResource<GameObject>("Prefab/Control/AttackingSideInfoItem");

        for (int i = 0; i < heros.Length; i++)
        {
            GameObject itemObj = GameObject.Instantiate(item) as GameObject;
            // The transform is reset after parenting so the slot sits at unit scale at the grid
            // origin.
            itemObj.transform.SetParent(mGrid.transform);
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localRotation = Quaternion.identity;
            itemObj.transform.localPosition = Vector3.zero;


            AttackingSideInfoItem tempComponent = itemObj.GetComponent<AttackingSideInfoItem>();
            tempComponent.Init(heros[i],heroNums[i]);
        }
    }

    void ClearItem()
    {
        for (int i = mGrid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(mGrid.transform.GetChild(i).gameObject);
        }
    }
}
