/*
 * A popup shown after a treasure evolves: it shows the quality before and after, the frame and
 * icon, name and level, and the description for the new quality, and the OK button hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TreasureEvoluSuccessPanel : MonoBehaviour {
    public GameObject OkBtn;
    public Text mBeforQualityText;
    public Text mAfterQualityText;
    public Common.Tools.AtlasImage mItemFreamImg;
    public Common.Tools.AtlasImage mItemIcon;
    public Text mNameAndLevelText;
    public Text mDesInfo;
	// Use this for initialization
	void Start () {
        EventTriggerManager.SetClickHandler(OkBtn.gameObject, ClosePanel);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Info(TreasureData item)
    {
        // The popup is activated before the null check, so a null item shows it with whatever it
        // displayed before.
        gameObject.SetActive(true);
        if (item == null)
        {
            return;
        }
        // The previous quality is taken as one below the current one, so quality 3 shows 2 as
        // before and 3 as after.
        mBeforQualityText.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)(item.quality-1));
        mAfterQualityText.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)(item.quality));

        mItemFreamImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)item.quality);
        mItemIcon.spriteName = item.icon;

        mNameAndLevelText.text = string.Format("{0}    Lv.{1}",    item.name,item.level);

        // Remarks are indexed by quality, so the array must have an entry at the treasure's
        // current quality.
        mDesInfo.text = item.remarks[item.quality];
    }

    void ClosePanel(GameObject go, PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }
}
