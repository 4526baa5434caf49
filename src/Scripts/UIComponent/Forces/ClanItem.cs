using UnityEngine;
using Common.Tools;
using UnityEngine.UI;
using Common.Base;

public class ClanItem : MonoBehaviour {

    public Text mRankText;
    public Text mName;
    public AtlasImage mIcon;
    private PrinceData mData;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// rank is the 1-based position shown to the player.
    /// </summary>
    public void InitData(PrinceData data, int rank)
    {
        mData = data;
        mRankText.text = rank.ToString();
        mName.text = data.Name;
        mIcon.spriteName = data.Icon;
    }
}
