/*
 * Fills one reward slot with an icon from a named atlas, a frame sprite chosen by grade, and an
 * optional count label.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using Common.Base;

public class ActivityDropItem : MonoBehaviour {
    
    public AtlasImage mIconImg;

    public AtlasImage mFream;

    public Text mNum;
    

	void Start () {
	    
	}
	
	
	void Update () {
	    
	}

    /// <summary>
    /// A count of zero or less, including the default -1, hides the label and leaves its old text
    /// in place.
    /// </summary>
    public void Info(int gread,string name,string atlasName,int num = -1)
    {
        mIconImg.atlas = AtlasManager.GetInstance().GetAtlas(string.Format("{0}", atlasName));
        mIconImg.spriteName = name;
        mFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)gread);
        if (num > 0)
        {
            mNum.gameObject.SetActive(true);
            mNum.text = num.ToString();
        }
        else
        {
            mNum.gameObject.SetActive(false);
        }
    }
}
