/*
 * Fills one gift bag list row from a SetGiftBagItemVo: Quality picks the frame sprite, the icon
 * loads from a resource path, and the name is shown as given.
 */
using UnityEngine;
using Common.Tools;
using UnityEngine.UI;
using NetProto;
using Common.Base;

public class SetGiftBagItem : MonoBehaviour
{
    public AtlasImage imgQuality;
    public AtlasImage imgIcon;
    public Text txtName;

    public void Init(SetGiftBagItemVo vo)
    {
        imgQuality.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)vo.Quality);
        imgIcon.sprite = Util.LoadResource<Sprite>(vo.IconUrl);
        txtName.text = vo.Name;
    }
}

public class SetGiftBagItemVo
{
    public int Quality;
    public string Name;
    public string IconUrl;
}
