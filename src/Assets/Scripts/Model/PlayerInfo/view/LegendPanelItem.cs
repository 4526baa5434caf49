/*
 * Shows one icon in a legend condition list. Init sets the head image, a quality frame that is
 * hidden when the quality is NONE, and an optional grey material. Clicking the icon broadcasts
 * LEGEND_CONDITION_CLICK with the item's type, id and sibling index.
 */
using Common.Base;
using UnityEngine;
using Common.Tools;
using Common.Utils;
using UnityEngine.UI;
using NetProto;
using UnityEngine.EventSystems;
using System.Net.Mime;

public class LegendPanelItem : MonoBehaviour
{
    public AtlasImage FrameImage;
    public AtlasImage HeadImage;

    /////////////////////////////////////////////整个item的数据///////////////////////////////////////////////////////
    private LegendPanelItemType mLegendPanelItemType;
    private int mID;

    // Use this for initialization
    void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnClick);
    }

    public void Init(LegendPanelItemType type, int id, Atlas atlas, string image, QualityEnum quality, bool bGray)
    {
        mLegendPanelItemType = type;
        mID = id;

        HeadImage.atlas = atlas;
        HeadImage.spriteName = image;

        if (quality == QualityEnum.NONE)
        {
            FrameImage.gameObject.SetActive(false);
        }
        else
        {
            FrameImage.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade(quality);
            FrameImage.gameObject.SetActive(true);
        }

        if (bGray)
        {
            HeadImage.material = Util.LoadResource<Material>("Materials/ImageGray");
        }
        else
        {
            HeadImage.material = null;
        }
    }

    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
    }

    private void OnClick(GameObject go, PointerEventData eventData)
    {
        // The sibling index tells listeners the item's position within its parent.
        Messenger.Broadcast<LegendPanelItemType, int, int>("LEGEND_CONDITION_CLICK", mLegendPanelItemType, mID, transform.GetSiblingIndex());
    }
}
