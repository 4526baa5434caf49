/*
 * Draws one trap or totem in the owned list and handles clicks in two modes, kept in
 * curTrapTotemItemType. In None mode, a click sends the building through
 * SET_TOTEM_UPLEVELOREVOLUTION so its detail panel can open. In Decompose mode, placed buildings
 * are covered and ignore clicks, and a click sends the OnlyId through OnTrapTotemItemSelect; the
 * confirmed id list returns through OnTrapTotemItemSelectForSure to set the tick. Mode changes
 * arrive through ChangeTrapTotemItemType. SetItemInfo also marks items that have enough spare
 * copies to evolve.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;
using Common.Utils;
public class TrapAndTotemListItem : MonoBehaviour
{
    public GameObject SelectedGameObject;

    public AtlasImage QualityImage;
    public AtlasImage mItemIcon;
    public Text mLevelText;
    public Text mName;
    public Text mQualityText;
    public GameObject mNullImg;
    public Text mCanEvoLutionLabel;

    public Image ImageSelectBg;
    public Image ImageDuiHao;

    TrapAndStatueBase mMapBuilding;

    OpenTrapListType mType;

    Callback<TrapAndStatueBase> mCallback;

    /// <summary>
    /// Starts at None; only the four-argument Init or a ChangeTrapTotemItemType message changes it.
    /// </summary>
    TrapTotemItemType curTrapTotemItemType = TrapTotemItemType.None;

    public GameObject ImageHavePartBg;

    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, ItemClick);
        Messenger.AddListener<TrapTotemItemType>("ChangeTrapTotemItemType", OnTrapTotemItemTypeChange);
        Messenger.AddListener<List<int>>("OnTrapTotemItemSelectForSure", OnTrapTotemItemSelectForSure);
    }

    void OnTrapTotemItemSelectForSure(List<int> arg1)
    {
        if (mMapBuilding == null)
        {
            return;
        }

        // Ticks are updated only in a selection mode; the tick shows exactly when this building's
        // OnlyId is in the confirmed list.
        if (curTrapTotemItemType == TrapTotemItemType.None)
        {
            return;
        }

        if (arg1.Contains(mMapBuilding.OnlyId))
        {
            ImageDuiHao.gameObject.SetActive(true);
        }
        else
        {
            ImageDuiHao.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener<TrapTotemItemType>("ChangeTrapTotemItemType", OnTrapTotemItemTypeChange);
        Messenger.RemoveListener<List<int>>("OnTrapTotemItemSelectForSure", OnTrapTotemItemSelectForSure);
    }

    void OnTrapTotemItemTypeChange(TrapTotemItemType arg1)
    {
        // Empty slots ignore mode changes and keep their previous mode.
        if (mMapBuilding == null)
        {
            return;
        }

        curTrapTotemItemType = arg1;
        // Only None and Decompose change visuals; any other mode is stored without touching the
        // item.
        if (arg1 == TrapTotemItemType.None)
        {
            ImageSelectBg.gameObject.SetActive(false);
        }
        else if (arg1 == TrapTotemItemType.Decompose)
        {
            ImageSelectBg.gameObject.SetActive(!CheckIfCanDecompose());
            ImageDuiHao.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true when the building is placed (IsSet); callers treat true as "cannot be chosen",
    /// covering the item and ignoring its clicks.
    /// </summary>
    bool CheckIfCanDecompose()
    {
        if (mMapBuilding == null)
        {
            return false;
        }

        return mMapBuilding.IsSet;
    }

    public void Init(TrapAndStatueBase building, OpenTrapListType type, Callback<TrapAndStatueBase> callback, TrapTotemItemType pType)
    {
        mMapBuilding = building;
        mType = type;
        mCallback = callback;
        curTrapTotemItemType = pType;
        SetItemInfo();
    }

    /// <summary>
    /// This overload keeps the previous mode, list type and callback, which on a fresh item means
    /// None mode.
    /// </summary>
    public void Init(TrapAndStatueBase building)
    {
        mMapBuilding = building;
        SetItemInfo();
    }

    public int ID
    {
        get
        {
            if (mMapBuilding == null)
            {
                // -1 marks an empty slot.
                return -1;
            }
            return mMapBuilding.id;
        }
    }

    public void ItemClick(GameObject go, PointerEventData eventData)
    {
        if (mMapBuilding == null)
        {
            return;
        }
        if (curTrapTotemItemType == TrapTotemItemType.None)
        {
            Messenger.Broadcast<OpenTrapListType, TrapAndStatueBase>("SET_TOTEM_UPLEVELOREVOLUTION",
                OpenTrapListType.NONE, mMapBuilding);
        }
        else
        {
            if (CheckIfCanDecompose())
            {
                return;
            }
            Messenger.Broadcast<int>("OnTrapTotemItemSelect", mMapBuilding.OnlyId);
        }
    }

    /// <summary>
    /// Counts spare copies usable as evolution material: other owned buildings with the same dataId
    /// and Quality, IsMaxLevel equal to 2 and not placed, excluding this item's own building. Flag
    /// types search the pitfalls and Snare types search the totems; any other type returns 0. E.g.
    /// four matching unplaced entries including this one return 3.
    /// </summary>
    int UpdataCostItem()
    {
        int canEvoluCount = 0;
        if (mMapBuilding != null)
        {
            if (mMapBuilding.type == MapBuildingType.Flag)
            {
                Dictionary<int, TrapAndStatueBase> traps = Singleton<PlayerData>.GetInstance().GetMyAllPitfall();
                List<TrapAndStatueBase> list = new List<TrapAndStatueBase>();
                list.AddRange(traps.Values);
                for (int i = 0; i < list.Count; i++)
                {
                    if (mMapBuilding.dataId == list[i].dataId && list[i].IsMaxLevel == 2 &&
                        list[i].Quality == mMapBuilding.Quality && !list[i].IsSet && mMapBuilding != list[i])
                    {
                        canEvoluCount++;
                    }
                }
            }
            else if (mMapBuilding.type == MapBuildingType.Snare)
            {
                Dictionary<int, TrapAndStatueBase> totems = Singleton<PlayerData>.GetInstance().GetMyAllTotem();
                List<TrapAndStatueBase> list = new List<TrapAndStatueBase>();
                list.AddRange(totems.Values);
                for (int i = 0; i < list.Count; i++)
                {
                    if (mMapBuilding.dataId == list[i].dataId && list[i].IsMaxLevel == 2 &&
                        list[i].Quality == mMapBuilding.Quality && !list[i].IsSet && mMapBuilding != list[i])
                    {
                        canEvoluCount++;
                    }
                }
            }
        }
        return canEvoluCount;
    }

    void SetItemInfo()
    {
        if (mMapBuilding != null)
        {
            ImageHavePartBg.gameObject.SetActive(true);
            mNullImg.SetActive(false);
            QualityImage.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)mMapBuilding.Quality);
            mItemIcon.spriteName = mMapBuilding.Icon;
            // Same cap lookup as the strengthen panel: config row 100035 + Quality, parsed as an
            // int.
            int quality = int.Parse(Singleton<TableDataManager>.GetInstance().configTable.GetString(100035 + mMapBuilding.Quality, "value"));
            mLevelText.text = string.Format("Lv.{0}/{1}", mMapBuilding.LevelNum, quality);
            mName.text = mMapBuilding.Name;

            // The label shows when the level equals the cap, Quality is below 6 and
            // Evolvecost[Quality] is at most the spare count; e.g. Quality 2 at cap with
            // Evolvecost[2] = 2 and 3 spares shows it. Quality is checked before indexing
            // Evolvecost, and the count is computed only when the first two conditions hold.
            if (mMapBuilding.LevelNum == quality && mMapBuilding.Quality < 6 && mMapBuilding.Evolvecost[mMapBuilding.Quality] <= UpdataCostItem())
            {
                mCanEvoLutionLabel.gameObject.SetActive(true);
            }
            else
            {
                mCanEvoLutionLabel.gameObject.SetActive(false);
            }
            // While the list panel is in Recovery mode the placed marker is hidden for every item.
            if (TrapListPanel.mType == OpenTrapListType.Recovery)
            {
                SelectedGameObject.SetActive(false);
            }
            else
            {
                SelectedGameObject.SetActive(mMapBuilding.IsSet);
            }

            // The level text is filled above but hidden here, while the name stays visible.
            mLevelText.enabled = false;
            mName.enabled = true;
            mQualityText.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)mMapBuilding.Quality);

            if (curTrapTotemItemType == TrapTotemItemType.None)
            {
                ImageSelectBg.gameObject.SetActive(false);
            }
            else if (curTrapTotemItemType == TrapTotemItemType.Decompose)
            {
                // In Decompose mode placed buildings get the cover and every tick is cleared until
                // a confirmed list arrives.
                ImageSelectBg.gameObject.SetActive(!CheckIfCanDecompose());
                ImageDuiHao.gameObject.SetActive(false);
            }
        }
        else
        {
            // An empty slot only swaps the backgrounds; texts and icons keep whatever they last
            // held.
            ImageHavePartBg.gameObject.SetActive(false);
            mNullImg.SetActive(true);
        }
    }
}
