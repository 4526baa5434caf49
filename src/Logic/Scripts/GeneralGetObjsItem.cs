/*
 * Fills one reward tile, created by GeneralGetObjsCanvas, with an icon, a grade-coloured name and
 * a count.
 */
using Common.Tools;
using UnityEngine;
using UnityEngine.UI;

public class GeneralGetObjsItem : MonoBehaviour
{

    public AtlasImage ImageObjIcon;
    public Text TextObjName;
    public Text TextObjNum;

    // Use this for initialization
    void Start()
    {

    }

    public void Init(Atlas atlas,string icon, string name, int num, int grade = 0)
    {
        ImageObjIcon.atlas = atlas;
        ImageObjIcon.spriteName = icon;

        // Grade 0 or above colours the name through QualityEnum; a negative grade shows it in
        // plain white.
        if (grade >= 0)
        {
            TextObjName.text = UIHellper.GetColorStringByGrade((QualityEnum)grade, name);
        }
        else
        {
            TextObjName.text = name;
            TextObjName.color = Color.white;
        }

        // A count of 1 or less leaves the number blank; larger counts are formatted by
        // UIHellper.ConvertInt.
        if (num > 1)
        {
            TextObjNum.text = UIHellper.ConvertInt(num);
        }
        else
        {
            TextObjNum.text = string.Empty;
        }
    }
}
