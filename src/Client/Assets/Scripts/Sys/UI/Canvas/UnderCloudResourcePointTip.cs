using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using NetProto;

public class UnderCloudResourcePointTip : MonoBehaviour {

    public Text Describe;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The description comes from the "text" column of bosspointTable, keyed by the point's
    /// boss_id.
    /// </summary>
    public void Init(msg_ResPoint resPoint)
    {
        Describe.text = Singleton<TableDataManager>.GetInstance().bosspointTable.GetString((int)resPoint.boss_id, "text");
    }
}
