/*
 * Fills one reward cell with an icon from the given atlas, a quality frame and a formatted count.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class FamilyPveRewardItem : MonoBehaviour
{
    public AtlasImage mFream;
    public AtlasImage mIcon;
    public Text mNum;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(string icon, Atlas atlas, int quity, int num)
    {
        mNum.text = UIHellper.ConvertInt(num);
        // A negative quality, as passed for currency rewards, hides the frame instead of choosing
        // a sprite; the frame is not reactivated here.
        if (quity < 0)
        {
            mFream.gameObject.SetActive(false);
        }
        else
        {
            mFream.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quity);
        }
        mIcon.atlas = atlas;
        mIcon.spriteName = icon;
    }
}
