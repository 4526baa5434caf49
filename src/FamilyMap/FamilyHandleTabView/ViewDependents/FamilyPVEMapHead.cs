/*
 * Sets a PVE map hero head and level badge. A negative headID shows a fixed placeholder sprite
 * instead of looking the head up in the user head table, and a negative level hides the level
 * text.
 */
using Common.Base;
using UnityEngine;
using Common.Tools;

public class FamilyPVEMapHead : MonoBehaviour
{
    public AtlasImage Head;
    public UnityEngine.UI.Text Level;

    public void Init(int headID , int level)
    {
        Head.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.BigmapHero);
        if (headID < 0)
        {
            Head.spriteName = "d_pve_weikaiqi";
        }
        else
        {
            Head.spriteName = Singleton<TableDataManager>.GetInstance().userHeadTable.GetString(headID, "bigmaphero");
        }

        if (level < 0)
        {
            Level.gameObject.SetActive(false);
        }
        else
        {
            Level.gameObject.SetActive(true);
            // For level 5 the text reads "Lv.5"; level 0 is still shown because only negative
            // values hide it.
            Level.text = "Lv." + level.ToString();
        }
    }
}
