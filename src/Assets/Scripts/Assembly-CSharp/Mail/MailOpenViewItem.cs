/*
 * Fills one attachment cell from a MailItem: quality frame, icon and formatted count.
 */
using Common.Base;
using NetProto;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class MailOpenViewItem : MonoBehaviour
{
    public AtlasImage imgQuality;
    public AtlasImage imgIcon;
    public Text txtNum;


    public void Init(MailItem item)
    {
        // A negative Quality hides the frame instead of choosing a sprite.
        if (item.Quality >= 0)
        {

            imgQuality.enabled = true;

			imgQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)item.Quality);
        }
        else
        {
            imgQuality.enabled = false;
        }

        
        // A null icon or a name containing "-1.png" leaves the previous atlas and sprite as they
        // were.
        if (item.Icon != null && !item.Icon.Contains("-1.png")) 
        {
                imgIcon.atlas = item.MyAtlas;
                imgIcon.spriteName = item.Icon;
            
        }
        txtNum.text = UIHellper.ConvertInt(item.Num).ToString();
    }

    public void OnDispse()
    {

    }
}
