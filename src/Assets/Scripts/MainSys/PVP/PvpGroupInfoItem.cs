/*
 * One row of the PVP group ranking scroll list. UpdateData fills the row from a GroupUserData:
 * level, name, score, trophies, head icon and a country flag taken from the guid. Ranks 1 to 3 use
 * a separate number-plus-suffix display, and other ranks use a plain number label. Clicking the
 * row broadcasts its RectTransform for listeners to react to.
 */
using UnityEngine;
using Common.Base;
using Common.Tools;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PvpGroupInfoItem : BaseScrollRectItem
{
    public AtlasImage mHeadIcon;
    public Text mTopThreeNum;
    public Text mTopThreetext;
    public Text mRankNumText;
    public Text mNameText;
    public Text mLevelText;
    public Text mIntegtalText;
    public Text mTrophyNumText;
    public AtlasImage imgFlag;
    private GroupUserData mData;
    void Start()
    {
        // The click handler is attached to the row's own GameObject, so a tap anywhere on the row
        // counts.
        EventTriggerManager.SetClickHandler(gameObject, OnClickItem);
    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        
    }

    void OnClickItem(GameObject go, PointerEventData eventData)
    {
        // Sends the row's RectTransform rather than its data, so listeners act on the row's screen
        // position.
        Messenger.Broadcast<RectTransform>("PVP_GROUPITEM_CLICK", gameObject.GetComponent<RectTransform>());
    }
    public override void UpdateData(object data)
    {
        // data must be a GroupUserData, or the cast throws.
        mData = (GroupUserData)data;
        mLevelText.text = string.Format("Lv.{0}", mData.level);
        mNameText.text = mData.name;
        mIntegtalText.text = string.Format(Lang.GetUIString(217106), mData.integralnum);
        mTrophyNumText.text = mData.trophyNum.ToString();
           
        mHeadIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.Herohead);
        // The player's icon number keys the user head table to get the sprite name.
        mHeadIcon.spriteName = Singleton<TableDataManager>.GetInstance().userHeadTable.GetString(mData.IconNum, "icon");
        imgFlag.spriteName = Util.GetPlayerContryIcon(mData.guid);
        // Exactly one of the two rank displays is active after each call, so a reused row never
        // shows both.
        if (mData.rank == 1)
        {
            mTopThreeNum.gameObject.SetActive(true);
            mTopThreetext.gameObject.SetActive(true);
            mRankNumText.gameObject.SetActive(false);
            mTopThreeNum.text = "1";
            mTopThreetext.text = "st";
        }
        else if (mData.rank == 2)
        {
            mTopThreeNum.gameObject.SetActive(true);
            mTopThreetext.gameObject.SetActive(true);
            mRankNumText.gameObject.SetActive(false);
            mTopThreeNum.text = "2";
            mTopThreetext.text = "nd";
        }
        else if (mData.rank == 3)
        {
            mTopThreeNum.gameObject.SetActive(true);
            mTopThreetext.gameObject.SetActive(true);
            mRankNumText.gameObject.SetActive(false);
            mTopThreeNum.text = "3";
            mTopThreetext.text = "rd";
        }
        else
        {
            // Every other rank value, including the default -1 of GroupUserData, is printed as
            // plain text.
            mTopThreeNum.gameObject.SetActive(false);
            mTopThreetext.gameObject.SetActive(false);
            mRankNumText.gameObject.SetActive(true);
            mRankNumText.text = mData.rank.ToString();
        }
    }

    public override void OnDispose()
    {
        
    }
}
