/*
 * Fills one reward row from an item id and count pair: the frame sprite comes from the item's
 * quality grade, the icon and name come from itemsTable, and the count is placed into a localized
 * format string.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;
using Common.Tools;

public class ChanceDesposeGetItem : MonoBehaviour  {

    public AtlasImage ImageDesposeGetQulity;
    public AtlasImage ImageDesposeGetIcon;
    public UnityEngine.UI.Text TextDesposeGetName;
    public UnityEngine.UI.Text TextDesposeGetNum;

    internal void InitChanceDesposeGetItem(KeyValuePair<int, int> current)
    {
        ImageDesposeGetQulity.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)Singleton<TableDataManager>.GetInstance().itemsTable.GetInt(current.Key, "quality"));
        ImageDesposeGetIcon.spriteName = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(current.Key, "icon");
        TextDesposeGetName.text = Singleton<TableDataManager>.GetInstance().itemsTable.GetString(current.Key, "name");
        // The count fills slot {0} of the localized template.
        TextDesposeGetNum.text = string.Format(Lang.GetUIString(219221), current.Value);
    }
}
