/*
 * Fills a map reward cell with an icon, a quality frame and a formatted count; a negative quality
 * hides the frame rather than choosing a sprite.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class FamilyPveRewardItemInMap : MonoBehaviour
{
    public AtlasImage Icon;
    public AtlasImage Quality;
    public Text Count;

    public void Init(string iconName, Atlas atlas, int quity, int count)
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
        Count.text = UIHellper.ConvertInt(count);
    }
}
