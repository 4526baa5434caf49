/*
 * Fills one passive-talent row. It sets the lock sign and icon and colours the talent name by
 * unlock state. It builds the description by putting a comma-separated list of grade-coloured hero
 * names in place of the braces placeholder in the talent's first remark.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using Common.Tools;

public class HeroPositiveTalentItem : MonoBehaviour
{
    public AtlasImage ImagePositiveTalentIcon;
    public Text TextPositiveTalentName;
    public Text TextPositiveTalentAccess;
    public Image ImageLockSignal;

    public void InitItem(int pTalentID, bool pIfUnLock)
    {
        TableInfo tableTalent = Singleton<TableDataManager>.GetInstance().talentTable;
        TableInfo tableHero = Singleton<TableDataManager>.GetInstance().heroesTable;

        ImageLockSignal.gameObject.SetActive(!pIfUnLock);

        ImagePositiveTalentIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.HeroTalentPositive);
        ImagePositiveTalentIcon.spriteName = tableTalent.GetString(pTalentID, "icon");
        
        int[] tIntParameter = tableTalent.GetIntArray(pTalentID, "parameter");
        string tStr = string.Empty;
        // A separator follows each name except the last, so parameters A, B, C give "A, B, C". An
        // empty parameter array leaves the list empty.
        for (int i = 0; i < tIntParameter.Length; i++)
        {
            int tGrade = tableHero.GetInt(tIntParameter[i], "grade");
            string tName = tableHero.GetString(tIntParameter[i], "name");
            string str = UIHellper.GetColorStringByGrade((QualityEnum)tGrade, tName);
            if (i == tIntParameter.Length - 1)
            {
                tStr += str;
            }
            else
            {
                tStr = tStr + str + GetStringGrayOrWhite(", ", pIfUnLock);
            }
        }
        if (pIfUnLock)
        {
            TextPositiveTalentName.text = string.Format("<color=#FFE400FF>{0}</color>", tableTalent.GetString(pTalentID, "talentname"));
        }
        else
        {
            TextPositiveTalentName.text = tableTalent.GetString(pTalentID, "talentname");
        }

        // The first remark must contain a '{' and a '}'. IndexOf returns -1 otherwise, and
        // Substring(0, -1) throws. For "Own {0} to unlock", the parts kept are "Own " and " to
        // unlock".
        string tAccess = tableTalent.GetStringArray(pTalentID, "remarks")[0];
        string tAccessPre = GetStringGrayOrWhite(tAccess.Substring(0, tAccess.IndexOf("{")), pIfUnLock);
        string tAccessPost = GetStringGrayOrWhite(tAccess.Substring(tAccess.IndexOf("}") + 1), pIfUnLock);
        TextPositiveTalentAccess.text = tAccessPre + tStr + tAccessPost;
    }
    public string GetStringGrayOrWhite(string pStr, bool pIfWhite)
    {
        if (pIfWhite)
        {
            return string.Format("<color=#FFFFFFFF>{0}</color>", pStr);
        }
        else
        {
            return string.Format("<color=#AAAAAAFF>{0}</color>", pStr);
        }
    }
}
