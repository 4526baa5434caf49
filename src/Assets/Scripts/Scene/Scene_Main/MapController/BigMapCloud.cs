/*
 * Keeps one cloud's look in step with broadcasts. When BigMap announces an explore panel, the
 * cloud whose CloudID matches fades to 0.3 alpha and every other cloud returns to full alpha. When
 * player data changes, the cost label is recoloured against current gold.
 */
using UnityEngine;
using UnityEngine.UI;
public class BigMapCloud : MonoBehaviour {
	public Image CloudImage;
	public int CloudID;
	// Use this for initialization
	void Start () {
        Messenger.AddListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);
        Messenger.AddListener<bool, int>("SHOW_BIG_MAP_EXPLORE_PANEL", OnShowBigMapExplorePanel);
	}
	void OnDestroy(){
        Messenger.RemoveListener("ON_PLAYER_DATA_CHANGE", OnPlayerDataChange);
		Messenger.RemoveListener<bool,int>("SHOW_BIG_MAP_EXPLORE_PANEL",OnShowBigMapExplorePanel);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnPlayerDataChange()
    {
        RefreshText();
    }

	/// <summary>
	/// bShow false restores full alpha on every cloud; only alpha changes and the image's RGB is
	/// kept.
	/// </summary>
	private void OnShowBigMapExplorePanel(bool bShow,int cloudID){
		Color color = CloudImage.color;
		if (!bShow) {
			color.a = 1f;
		} else {
			if(CloudID == cloudID){
				color.a = 0.3f;
			}
			else{
				color.a = 1f;
			}
		}
		CloudImage.color = color;


	}

    /// <summary>
    /// Only recolours and never rewrites the cost text; does nothing below the required radar level
    /// and uses the same colours as InitMapCloud.
    /// </summary>
    private void RefreshText()
    {
        int needRadarLevel = TableDataManager.GetInstance().exploreTable.GetInt(CloudID, "reqradar");
        if (needRadarLevel <= PlayerData.GetInstance().GetRadarLevel())
        {
            Transform subMapTransform = gameObject.transform.FindChild("Text");
            if (subMapTransform != null)
            {
                int goldCost = TableDataManager.GetInstance().exploreTable.GetInt(CloudID, "costresourceamount");

                //设置颜色
                if (PlayerManager.GetInstance().GetMoney(SourceType.Gold) < goldCost)
                {
                    subMapTransform.gameObject.GetComponent<Text>().color = Color.red;
                }
                else
                {
                    subMapTransform.gameObject.GetComponent<Text>().color = new Color(255 / 255f, 174 / 255f, 0 / 255f);
                }

            }
        }
    }
}
