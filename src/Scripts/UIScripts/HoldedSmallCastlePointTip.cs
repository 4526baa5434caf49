/*
 * Fills the tip shown over a held small castle point with the resource it yields and its rate.
 * Init stores the cloud id and resolves everything through a chain of table lookups: explore row,
 * then resource point, then building, then produce type and production.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Common.Tools;
using Common.Base;

public class HoldedSmallCastlePointTip : MonoBehaviour
{
    public AtlasImage ResourceIcon;
    public Text ProdeceSpeed;

    private int mCloudID;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(int cloudID)
    {
        mCloudID = cloudID;
        InitPanelInfo();
    }

    private void InitPanelInfo()
    {
        // Each lookup uses the id found by the previous one, so a missing row anywhere breaks the
        // rest of the chain.
        int posID = Singleton<TableDataManager>.GetInstance().exploreTable.GetInt(mCloudID, "resourcepoint");
        int buildingID = Singleton<TableDataManager>.GetInstance().resourcepointTable.GetInt(posID, "resourcebuildingid");
        int sourceType = Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt(buildingID, "producetype");
        ResourceIcon.spriteName = UIHellper.GetSpriteNameDependOnSource(sourceType);
        // The config value is parsed with the invariant culture, so a decimal point reads the same
        // on every device locale.
        float ratio = float.Parse(Singleton<TableDataManager>.GetInstance().shareconfigTable.GetString(100095,"value"), System.Globalization.CultureInfo.InvariantCulture);
        // The rate is production × ratio / 100, truncated to int. For example, 7 × 50 / 100 = 3.5
        // is shown as 3.
        ProdeceSpeed.text = ((int)(Singleton<TableDataManager>.GetInstance().resourseBuildingTable.GetInt(buildingID, "production")  * ratio / 100f)).ToString();
    }

   
}
