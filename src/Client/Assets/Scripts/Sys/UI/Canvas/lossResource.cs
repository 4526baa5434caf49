using UnityEngine;
using UnityEngine.UI;
using Common.Base;

public class lossResourceItem : MonoBehaviour {

    public Image ResourceIcon;
    public Text ResourceCount;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// The icon is loaded from the sprite path mapped from resID. The count is shown exactly as
    /// given.
    /// </summary>
    public void Init(int resID,int resCount)
    {
        ResourceIcon.sprite = Util.LoadResource<Sprite>(UIHellper.GetSpriteNameDependOnSource(resID));
        ResourceCount.text = resCount.ToString();
    }
}
