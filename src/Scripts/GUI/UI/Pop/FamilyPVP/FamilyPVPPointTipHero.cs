/*
 * Shows one defender slot inside the point tip, like the map head. It sets the BigmapHero atlas
 * first, shows a placeholder for empty slots, and for a lost defender grays the icon and level and
 * reveals the lose label.
 */
using UnityEngine;
using Common;
using Common.Base;
using UnityEngine.UI;
using Common.Tools;

public class FamilyPVPPointTipHero : MonoBehaviour
{
    public AtlasImage Head;
    public Text Level;
    public GameObject LoseText;

    public void Init(bool isEmpty, bool isLose, int headID, int level)
    {
        // Set before any spriteName, so both the placeholder and the table sprite resolve against
        // this atlas rather than the one the prefab held.
        Head.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.BigmapHero);

        if (isEmpty)
        {
            Head.spriteName = "d_pve_weikaiqi";
            Level.gameObject.SetActive(false);
        }
        else
        {
            Head.spriteName = Singleton<TableDataManager>.GetInstance().userHeadTable.GetString(headID, "bigmaphero");
            Level.text = "Lv." + level;
            if (isLose)
            {
                Head.color = Color.gray;
                Level.color = Color.gray;
                LoseText.SetActive(true);
            }
        }
    }
}
