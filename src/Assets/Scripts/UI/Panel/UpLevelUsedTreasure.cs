/*
 * Shows one treasure as a selectable item and adds or removes its dataId in the
 * TreasureInformation cache when clicked. The scene must contain an object named
 * "TreasureInformation", found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpLevelUsedTreasure : MonoBehaviour 
{
    public Image ImageIcon;
    public Text TextLevel;
    public Image ImageSelectSingal;
    public Image ImageGrade;

    public TreasureData mTreasureData;
    bool IsSelected = false;
    TreasureInformation treasureInformation;


    void Start()
    {
        treasureInformation = GameObject.Find("TreasureInformation").GetComponent<TreasureInformation>();
    }

    public void InitTreasureData(TreasureData data)
    {
        mTreasureData = data;
        // The sprite path is built from the treasure's icon name, e.g.
        // "Textures/Treasure/<icon>.png".
        ImageIcon.sprite = Util.LoadResource<Sprite>("Textures/Treasure/" + mTreasureData.icon + ".png");
        TextLevel.text = "Lv." + mTreasureData.level.ToString();
    }

    public void OnThisTreasureSelect()
    {
        // Selection is added only while the cache holds fewer than 10 entries. A click on an
        // unselected item with a full cache does nothing, and deselecting always works.
        if (!IsSelected && treasureInformation.GetCasheCount() < 10)
        {
            treasureInformation.AddACacheUpLevelUsedTreasure(mTreasureData.dataId);
            IsSelected = !IsSelected;
            ImageSelectSingal.gameObject.SetActive(IsSelected);
        }
        else if (IsSelected)
        {
            treasureInformation.RemoveACacheUpLevelUsedTreasure(mTreasureData.dataId);
            IsSelected = !IsSelected;
            ImageSelectSingal.gameObject.SetActive(IsSelected);
        }
    }
}
