/*
 * Fills one reward cell in the scout view with an icon from the caller's atlas, a quality frame
 * chosen by grade and the raw count; a negative quality hides the frame.
 */
using Common.Tools;
using UnityEngine;

public class FamilyPVERewardItemInScout : MonoBehaviour
{
    public AtlasImage Icon;
    public AtlasImage Quality;
    public UnityEngine.UI.Text Count;

    public void Init(string iconName , Atlas atlas , int quity , int count)
    {
        if (quity < 0)
        {
            Quality.gameObject.SetActive(false);
        }
        else
        {
            Quality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quity);
        }
        Icon.atlas = atlas;
        Icon.spriteName = iconName;
        Count.text = count.ToString();
    }
}
