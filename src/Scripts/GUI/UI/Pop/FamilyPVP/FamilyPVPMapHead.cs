/*
 * Fills one defender head icon and its level label. An empty slot shows a fixed placeholder sprite
 * and hides the level. An occupied slot takes its sprite from the head table and is grayed out if
 * that defender has lost.
 */
using UnityEngine;
using Common;
using Common.Base;
using UnityEngine.UI;
using Common.Tools;

public class FamilyPVPMapHead : MonoBehaviour
{
    public AtlasImage Head;
    public Text Level;

    /// <summary>
    /// isEmpty takes precedence: when it is true, isLose, headID and level are ignored.
    /// </summary>
    public void Init(bool isEmpty, bool isLose, int headID, int level)
    {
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
            }
        }
    }
}
