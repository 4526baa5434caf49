/*
 * Shows one guild technology as a selectable tile. InitTechData draws its icon, name, unlock state
 * and level text. Clicks broadcast FmlTechItemClick with the tile's data. The tile listens for
 * FmlTechItemClickForSure to switch its frame between selected and unselected, and for
 * FmlTechItemDataChange to redraw itself. Tiles match messages by tech group, which is the id
 * divided by 100, while the id modulo 100 is shown as the level, so 1203 is group 12 at level 3.
 */
using Common.Base;
using UnityEngine;
using UnityEngine.UI;
using Common.Tools;
using UnityEngine.EventSystems;

public class FamilyScienceItem : MonoBehaviour
{
    public AtlasImage FamilyScienceBg;
    public AtlasImage FamilyScienceIcon;
    public Text TextFamilyScienceLevel;
    public Text TextFamilyScienceOpenLevel;
    public Text TextFamilyScienceName;

    private FamilyTechData mTechData;
    private int mShowType;
    private bool ifSelected;

    // Use this for initialization
    private void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnItemClick);
        // Listeners added here are removed in OnDestroy. Both handlers read mTechData, so
        // InitTechData must run before either message arrives.
        Messenger.AddListener<FamilyTechData>("FmlTechItemClickForSure", OnClickForSure);
        Messenger.AddListener<uint>("FmlTechItemDataChange", OnFmlTechItemDataChange);
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener<FamilyTechData>("FmlTechItemClickForSure", OnClickForSure);
        Messenger.RemoveListener<uint>("FmlTechItemDataChange", OnFmlTechItemDataChange);
    }

    private void OnFmlTechItemDataChange(uint arg1)
    {
        // Redraws with the stored show type when a changed id shares this tile's group, e.g. 1204
        // matches a tile holding 1203.
        if (arg1 / 100 == mTechData.char_tech_id / 100)
        {
            InitTechData(mTechData, mShowType);
        }
    }

    private void OnItemClick(GameObject go, PointerEventData eventData)
    {
        // Skips tiles with no data and tiles whose own GameObject is inactive.
        if (mTechData != null && gameObject.activeSelf)
        {
            Messenger.Broadcast("FmlTechItemClick", mTechData);
        }
    }

    private void OnClickForSure(FamilyTechData arg1)
    {
        // Only the tile whose group matches is selected and every other tile is deselected, so one
        // broadcast moves the highlight.
        if (arg1.char_tech_id / 100 == mTechData.char_tech_id / 100)
        {
            ifSelected = true;
        }
        else
        {
            ifSelected = false;
        }
        SetIfSelected();
    }

    private void SetIfSelected()
    {
        if (ifSelected)
        {
            FamilyScienceBg.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade(QualityEnum.PURPLE_QUALITY);
        }
        else
        {
            FamilyScienceBg.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade(QualityEnum.BLUE_QUALITY);
        }
    }

    public void InitTechData(FamilyTechData pTechData, int pShowType)
    {
        mTechData = pTechData;
        mShowType = pShowType;

        TableInfo dcocTech = Singleton<TableDataManager>.GetInstance().family_technologyTable;

        // A null pTechData is stored but leaves the visuals unchanged.
        if (mTechData != null)
        {
            FamilyScienceIcon.spriteName = dcocTech.GetString((int)mTechData.coc_tech_id, "tech_icon");
            //技能是否解锁

            int unlockLevel = Singleton<TableDataManager>.GetInstance().family_technologyTable.GetInt((int)mTechData.coc_tech_id, "tech_unlock");
            // The tech is unlocked when its unlock level is at most the shown family's level.
            // Otherwise the icon and frame turn gray, the name is gray, and the required level and
            // the level figure are red.
            if (unlockLevel <= FamilyCanvas.GetCurShowFamilyData().lv)
            {
                TextFamilyScienceOpenLevel.text = string.Empty;

                FamilyScienceIcon.material = null;
                TextFamilyScienceName.text = dcocTech.GetString((int)mTechData.coc_tech_id, "tech_name");

                FamilyScienceBg.material = null;

                // Mode 0 shows the guild tech level over the family level, and mode 1 shows the
                // personal tech level over the guild tech level. For example, coc 1205 and char
                // 1203 give Lv.5/7 with family level 7, or Lv.3/5 in mode 1. Any other mode leaves
                // the text as it was.
                if (mShowType == 0)
                    TextFamilyScienceLevel.text = string.Format("Lv.{0}/{1}", mTechData.coc_tech_id % 100, FamilyCanvas.GetCurShowFamilyData().lv);
                else if (mShowType == 1)
                    TextFamilyScienceLevel.text = string.Format("Lv.{0}/{1}", mTechData.char_tech_id % 100, mTechData.coc_tech_id % 100);
            }
            else
            {
                FamilyScienceIcon.material = Resources.Load("Materials/ImageGray") as Material;
                TextFamilyScienceName.text = string.Format("<color=#646464FF>{0}</color>", dcocTech.GetString((int)mTechData.coc_tech_id, "tech_name"));

                FamilyScienceBg.material = Resources.Load("Materials/ImageGray") as Material;

                TextFamilyScienceOpenLevel.text = string.Format("<color=#FF0000FF>{0}</color>", string.Format(Lang.GetUIString(18026), unlockLevel));

                if (mShowType == 0)
                    TextFamilyScienceLevel.text = string.Format("Lv.{0}/{1}",
                        string.Format("<color=#FF0000FF>{0}</color>", (mTechData.coc_tech_id % 100).ToString()), FamilyCanvas.GetCurShowFamilyData().lv);
                else if (mShowType == 1)
                    TextFamilyScienceLevel.text = string.Format("Lv.{0}/{1}", mTechData.char_tech_id % 100, 
                        string.Format("<color=#FF0000FF>{0}</color>", (mTechData.coc_tech_id % 100).ToString()));
            }
        }
    }
}
