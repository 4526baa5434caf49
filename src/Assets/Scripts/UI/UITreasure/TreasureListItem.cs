/*
 * Fills one row of the treasure list from a TreasureData and opens the upgrade panel on click.
 * Init shows the quality name, the icon and frame, the name and "Lv.level/max", with max taken
 * from the config table. It shows an evolve marker when the level equals max, the quality is below
 * 6 and the improvement item count is high enough. Unequipped treasures are greyed out and the
 * marker is hidden.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TreasureListItem : MonoBehaviour//神器列表子项功能脚本
{
    //AtlasImage
    public AtlasImage ImageTreasureIcon;
    public AtlasImage ImageIconKuang;

    public Text TextTreasureName;
    public Image ImageTreasureState;

    public Text TextTreasureLevel;
    public Text QueueText;
    public Text mCanEvolu;
    private TreasureData mTreasureData;

    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, new VoidPointerDataDelegate(OnClick));
    }

    public void Init(TreasureData data)
    {
        mTreasureData = data;
        QueueText.text = UIHellper.GetStrQualityNameOnGrade((QualityEnum)data.quality);
        ImageTreasureIcon.spriteName = mTreasureData.icon;
        ImageIconKuang.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)mTreasureData.quality);
        TextTreasureName.text = mTreasureData.name;
        // The max level comes from config row 100028 plus quality, so quality 3 reads row 100031.
        // int.Parse throws if that value is not an integer.
        var star = int.Parse(Common.Base.Singleton<TableDataManager>.GetInstance().configTable.GetString(100028 + data.quality, "value"));
        TextTreasureLevel.text = string.Format("Lv.{0}/{1}", mTreasureData.level, star);

        bool haveTreasureItem = true;
        // The quality check keeps the improvecostitemamount index to qualities below 6. At 6 or
        // above, the item check is skipped and the marker stays hidden.
        if (mTreasureData.quality < 6)
        {
            haveTreasureItem = Common.Base.Singleton<ItemManager>.GetInstance().GetSpecialItem(mTreasureData.improvecostitemtype).GetItemCount() >= mTreasureData.improvecostitemamount[mTreasureData.quality];
        }
        if (mTreasureData.level == star && haveTreasureItem && mTreasureData.quality<6)
        {
            mCanEvolu.gameObject.SetActive(true);
        }
        else
        {
            mCanEvolu.gameObject.SetActive(false);
        }
        // This runs after the marker decision and hides the marker again for any treasure with
        // equipid 0.
        if (mTreasureData.equipid == 0)
        {
            ImageTreasureIcon.material = Resources.Load<Material>("Materials/ImageGray");
            mCanEvolu.gameObject.SetActive(false);
        }
        else
        {
            ImageTreasureIcon.material = null;
        }
        ImageTreasureState.gameObject.SetActive(mTreasureData.GetTreasureState());
    }

    public void OnClick(GameObject go, PointerEventData eventdata)
    {
        // The row's current data is broadcast so the listener can open the upgrade panel for it.
        Messenger.Broadcast<TreasureData>("OPEN_TREASUREUP_PANEL", mTreasureData);
    }
}
