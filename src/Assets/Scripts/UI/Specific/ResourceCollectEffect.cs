using UnityEngine;
using Common.Base;

public class ResourceCollectEffect : MonoBehaviour {

    private SourceType mResourceType;
    private uint mTargetNum;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(SourceType type,uint num)
    {
        mResourceType = type;
        mTargetNum = num;
    }

    /// <summary>
    /// SetMoney is called only when this effect object is destroyed, using the type and amount from
    /// Init.
    /// </summary>
    void OnDestroy()
    {
        PlayerManager.GetInstance().SetMoney(mResourceType, mTargetNum, "Resource collection");
    }
}
