/*
 * Fills a skill tooltip from a SkillBaseData: the name, the level prefixed by UI string 10007, the
 * quality name without color, and the description with each two-character backslash-n sequence
 * turned into a line break.
 */
using UnityEngine.UI;
using UnityEngine;
using Common;
using Common.Base;
public class FightSkillDetail : MonoBehaviour
{
    public Text Name;
    public Text Level;
    public Text Quality;

    public Text Describe;

    // Use this for initialization
    void Start()
    {
    }

    public void Init(SkillBaseData data)
    {
        Name.text = data.Name;
        Level.text = Lang.GetUIString(10007) + data.SkillLevel.ToString();

        Quality.text = UIHellper.GetStrQualityNameOnGradeForNoColor((QualityEnum)data.SkillQuality);

        Describe.text = data.SkillDescribe.Replace("\\n","\n");
    }
}
