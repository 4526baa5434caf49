/*
 * Fills one reward cell with an icon from an atlas the caller chooses, a quality frame and a
 * formatted count.
 */
using UnityEngine;
using Common;
using Common.Base;
using Common.Tools;
using UnityEngine.UI;

public class FamilyPVPTipRewardItem : MonoBehaviour
{
    public AtlasImage Icon;
    public AtlasImage Quality;
    public Text Count;

    public void Init(string iconName, Atlas atlas, int quity, int count)
    {
        // A negative quality means the reward has none. The panel passes -1 for currencies and
        // points, which get the white frame; any other value is cast straight to QualityEnum.
        if (quity < 0)
        {
            Quality.spriteName= UIHellper.GetSpriteKuangOnePixNameDependOnGrade(QualityEnum.WHITE_QUALITY);
        }else{
            Quality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quity);
        }

        Icon.atlas = atlas;
        Icon.spriteName = iconName;
        Count.text = UIHellper.ConvertInt(count);
    }
}
