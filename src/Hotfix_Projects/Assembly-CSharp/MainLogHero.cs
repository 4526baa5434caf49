/*
 * Fills one army portrait with a head sprite from the given atlas, a grade-based quality frame
 * (hidden for NONE) and stars.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
public class MainLogHero : MonoBehaviour
{
    public AtlasImage QualityFrame;

    public AtlasImage Head;

    public StarsItem MStarsItem;

    public void Init(Atlas atlas, string image, QualityEnum quality = QualityEnum.NONE)
    {
        if (quality == QualityEnum.NONE)
        {
            QualityFrame.gameObject.SetActive(false);
        }
        else
        {
            QualityFrame.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade(quality);
        }
        Head.atlas = atlas;
        Head.spriteName = image;
        // Stars come from the quality's integer value even when the frame is hidden.
        MStarsItem.MStar = (int) quality;
    }
}
