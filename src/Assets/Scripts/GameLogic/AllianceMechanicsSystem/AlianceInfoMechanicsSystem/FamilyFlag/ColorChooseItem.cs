/*
 * One colour swatch in the flag colour chooser, tagged with a colour id and a kind (0 background,
 * 1 frame). A click broadcasts (id, kind) to the panel. The panel's "ColorChooseItemSelectForSure"
 * reply makes every active swatch of that kind highlight itself only if its id matches.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.Base;
using UnityEngine.EventSystems;

public class ColorChooseItem : MonoBehaviour
{
    public Image mBg;

    public Image ImageColor;

    private int mColorIndex;
    private int mType;//0颜色底，1颜色框

    private bool ifSelected = false;
    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnItemClick);
        Messenger.AddListener<int, int>("ColorChooseItemSelectForSure", OnItemClickForSure);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener<int, int>("ColorChooseItemSelectForSure", OnItemClickForSure);
    }

    void OnItemClick(GameObject go, PointerEventData eventData)
    {
        Messenger.Broadcast<int, int>("ColorChooseItemSelect", mColorIndex, mType);
    }

    void OnItemClickForSure(int pColorIndex, int pType)
    {
        // Swatches under an inactive object ignore the reply and keep their old highlight.
        if (gameObject.activeSelf)
        {
            if (pType == mType)
            {
                if (pColorIndex == mColorIndex)
                {
                    ifSelected = true;
                }
                else
                {
                    ifSelected = false;
                }
                mBg.enabled = ifSelected;
            }
        }
    }

    public void InitColor(int pColorIndex, int pType)
    {
        mColorIndex = pColorIndex;
        mType = pType;
        // The colorcode string must be at least seven characters, with hex pairs at positions 1, 3
        // and 5, or Substring or Convert throws. For example, "#FF8000" gives red 1, green about
        // 0.502, blue 0 and alpha 1.
        string colorCode = TableDataManager.GetInstance().family_colorTable.GetString(mColorIndex, "colorcode");
        ImageColor.color = new Color(System.Convert.ToInt32(colorCode.Substring(1, 2), 16)*1.0f / 255, System.Convert.ToInt32(colorCode.Substring(3, 2), 16) * 1.0f / 255, System.Convert.ToInt32(colorCode.Substring(5, 2), 16) * 1.0f / 255, 1);
        mBg.enabled = ifSelected;
    }
}
