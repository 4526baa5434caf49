/*
 * Shows one material slot in the evolution view: a trap or totem with frame, icon and level, an
 * empty placeholder, or a greyed icon with a tip. Slots coordinate selection through the
 * SET_TOTEM_EVOLU_MATERIAL message: a clicked slot broadcasts its building and highlights itself,
 * and every other slot that was selected clears its highlight on receipt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;


public class TrapAndTotemEvoluItem : MonoBehaviour
{
    public AtlasImage mFramerImg;
    public AtlasImage mItemIconImg;

    public Text mLevelText;
    public GameObject mSelectedObj;
    public Text txtTips;
    public GameObject mNullImg;
    MapBuilding mData;
    /// <summary>
    /// True only while this slot is the selected one; SelectItem uses it to decide whether to clear
    /// the highlight.
    /// </summary>
    bool IsClick = false;

    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, ItemClick);
        Messenger.AddListener<MapBuilding>("SET_TOTEM_EVOLU_MATERIAL", SelectItem);
    }

    public void InitInfo(MapBuilding data)
    {
        mData = data;
        IsClick = false;

        if (data != null)
        {
            // The result of Util.GetHighestBitOfPitfallOrTotemID picks the cast: 1 for
            // PitfallBuilding, 2 for TotemBuilding; any other value leaves frame, icon and level
            // text as they were but still shows them. The level is dataId % 100, so a dataId of
            // 10305 shows "LV.5".
            if (Util.GetHighestBitOfPitfallOrTotemID(mData.dataId) == 1)
            {
                PitfallBuilding building = (PitfallBuilding)mData;
                mFramerImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)building.Quality);
                mItemIconImg.spriteName = building.Icon;
                mLevelText.text = "LV." + (building.dataId % 100).ToString();
                mSelectedObj.SetActive(false);
            }
            else if (Util.GetHighestBitOfPitfallOrTotemID(mData.dataId) == 2)
            {
                TotemBuilding suitBuilding = (TotemBuilding)mData;
                mFramerImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)suitBuilding.Quality);
                mItemIconImg.spriteName = suitBuilding.Icon;
                mLevelText.text = "LV." + (suitBuilding.dataId % 100).ToString();
                mSelectedObj.SetActive(false);
            }
            mItemIconImg.gameObject.SetActive(true);
            mLevelText.gameObject.SetActive(true);
            mNullImg.SetActive(false);
        }
        else
        {
            mItemIconImg.gameObject.SetActive(false);
            mLevelText.gameObject.SetActive(false);
            mSelectedObj.gameObject.SetActive(false);
            mFramerImg.gameObject.SetActive(true);
            mNullImg.SetActive(true);
        }
        // Resets what ToGray sets, so a reused slot does not keep the grey material or the tip.
        txtTips.enabled = false;
        mItemIconImg.material = null;
    }

    /// <summary>
    /// Changes only the visuals and leaves mData alone, so clicks still act on whatever InitInfo
    /// last set.
    /// </summary>
    public void ToGray(string icon, int quality)
    {
        mItemIconImg.gameObject.SetActive(true);
        mItemIconImg.spriteName = icon;
        mItemIconImg.material = Resources.Load<Material>("Materials/ImageGray");
        mFramerImg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)quality);
        txtTips.enabled = true;
    }

    public void ItemClick(GameObject go, PointerEventData eventData)
    {
        if (mData == null)
        {
            return;
        }
        // The broadcast also reaches this slot, but SelectItem ignores a building equal to its
        // own, so only the other slots deselect.
        Messenger.Broadcast<MapBuilding>("SET_TOTEM_EVOLU_MATERIAL", mData);
        IsClick = true;
        mSelectedObj.SetActive(true);
    }
    // 选中其他单元的时候讲本单元关闭
    void SelectItem(MapBuilding data)
    {
        if (data != mData)
        {
            if (IsClick)
            {
                IsClick = false;
                mSelectedObj.SetActive(false);
            }
        }
    }
    void OnDestroy()
    {
        // The listener registered in Start is removed here so destroyed slots stop receiving
        // selection messages.
        Messenger.RemoveListener<MapBuilding>("SET_TOTEM_EVOLU_MATERIAL", SelectItem);
    }
}
