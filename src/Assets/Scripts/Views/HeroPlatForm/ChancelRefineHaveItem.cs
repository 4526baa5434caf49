/*
 * Shows one item's icon and its formatted count, and leaves both untouched when given null data.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;

public class ChancelRefineHaveItem : MonoBehaviour
{
    public AtlasImage ImageCostResIcon;
    public Text TextCostResValue;

    public void Init(ItemData pData)
    {
        if (pData != null)
        {
            ImageCostResIcon.spriteName = pData.iconnobackground;
            TextCostResValue.text = UIHellper.ConvertInt(pData.GetItemCount());
        }
    }
}
