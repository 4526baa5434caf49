/*
 * Shows one hero tile in a hero-selection list and takes part in a two-message selection exchange.
 * InitHeroData fills the tile from an ArmyHeroData and sets its highlight from the flag it is
 * given. A tap does not highlight the tile itself; it only broadcasts Chancel_Select_Hero with the
 * hero's ID. The highlight changes when Chancel_Select_Hero_For_Sure arrives: each active tile
 * with data compares its own hero ID to the one in the message and turns its frame on or off. The
 * tile subscribes in Start and unsubscribes in OnDestroy, so destroyed tiles stop reacting.
 */
using Common.Base;
using Common.Tools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 神将营平台选择英雄界面的item
/// </summary>
public class ChancelPlatformChooseHeroItem : MonoBehaviour
{
    /// <summary>
    /// 如果拥有英雄就显示这个部分
    /// </summary>
    public GameObject ImageHavePart;

    /// <summary>
    /// 英雄的图标
    /// </summary>
    public AtlasImage ImageHeroIcon;

    /// <summary>
    /// 英雄的职业图标
    /// </summary>
    public AtlasImage ImageHeroJobIcon;

    /// <summary>
    /// 英雄的图标背景
    /// </summary>
    public AtlasImage ImageHeroIconBG;

    /// <summary>
    /// 英雄的等级
    /// </summary>
    public Text TextHeroLevel;

    /// <summary>
    /// 英雄的星级
    /// </summary>
    public StarsItem MStarsItem;

    /// <summary>
    /// 英雄的名称
    /// </summary>
    public Text TextHeroName;

    /// <summary>
    /// 英雄是否在出战
    /// </summary>
    public Image ImageHeroIfInBattle;

    /// <summary>
    /// 英雄是否驻守
    /// </summary>
    public Image ImageHeroIfInBarrack;

    /// <summary>
    /// 英雄的天赋图标
    /// </summary>
    public AtlasImage ImageHeroTalentIcon;

    /// <summary>
    /// 英雄的天赋等级
    /// </summary>
    public Text TextHeroTalentLevel;

    /// <summary>
    /// 英雄数据
    /// </summary>
    private ArmyHeroData mHeroData;

    /// <summary>
    /// 当前item是否已经选中
    /// </summary>
    private bool ifSelected;

    /// <summary>
    /// 是否选中的kuang
    /// </summary>
    public Image ImageSelectSignal;

    /// <summary>
    /// The whole tile is the click target, not a child button.
    /// </summary>
    private void Start()
    {
        EventTriggerManager.SetClickHandler(gameObject, OnThisItemClick);
        Messenger.AddListener<int>("Chancel_Select_Hero_For_Sure", OnHeroSelectForSure);
    }

    private void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(gameObject, null);
        Messenger.RemoveListener<int>("Chancel_Select_Hero_For_Sure", OnHeroSelectForSure);
    }

    /// <summary>
    /// 初始化英雄的数据
    /// </summary>
    public void InitHeroData(ArmyHeroData data, bool pIfSelected)
    {
        mHeroData = data;
        ifSelected = pIfSelected;
        // The highlight is applied before the null check, so a tile given null data still shows or
        // hides its frame according to pIfSelected.
        SetSelectKuang(ifSelected);

        // With null data the texts and icons are not cleared, so a reused tile keeps whatever hero
        // it showed before.
        if (mHeroData != null)
        {
            TextHeroLevel.text = string.Format(@"Lv.{0}", mHeroData.level.ToString());
            ImageHeroIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.herorect);
            ImageHeroIcon.spriteName = mHeroData.headIcon_rect;
            ImageHeroIconBG.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
            // The frame sprite is chosen by casting the hero's grade to QualityEnum, so the grade
            // values must match that enum.
            ImageHeroIconBG.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum) mHeroData.grade);
            TextHeroName.text = mHeroData.name;
            ImageHeroTalentIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.HeroTalent);
            ImageHeroTalentIcon.spriteName = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mHeroData.talentID, "icon");
            // Shows current talent level over the limit from GetUpSkillLimit, for example 3/10.
            TextHeroTalentLevel.text = string.Format("{0}/{1}", mHeroData.talentCurrentLv, mHeroData.GetUpSkillLimit());

            SetSelectKuang(ifSelected);
            ImageHeroIfInBattle.gameObject.SetActive(mHeroData.ifInBattle);
            ImageHeroIfInBarrack.gameObject.SetActive(mHeroData.ifInDefence);
            ImageHeroJobIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum._CommonIcon);
            ImageHeroJobIcon.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
            TextHeroLevel.text = string.Format("Lv.{0}", mHeroData.level);
            // The star count is the hero's grade.
            MStarsItem.MStar = mHeroData.grade;
        }
    }

    private void OnHeroSelectForSure(int arg1)
    {
        // Inactive tiles ignore the message and keep their old highlight until they are
        // initialized again.
        if (gameObject.activeSelf)
        {
            if (mHeroData != null)
            {
                // Every other active tile gets false, so the previous selection clears; for
                // example, a message with ID 7 lights only tiles whose hero ID is 7.
                ifSelected = mHeroData.id == arg1;
                SetSelectKuang(ifSelected);
            }
        }
    }

    /// <summary>
    /// 点击这个Item,主要是广播告诉前面点击了英雄，让前面进行广播
    /// </summary>
    public void OnThisItemClick(GameObject go, PointerEventData eventData)
    {
        if (gameObject.activeSelf)
        {
            if (mHeroData != null)
            {
                // The tile's own highlight is not changed here; it follows only the
                // Chancel_Select_Hero_For_Sure message handled above.
                Messenger.Broadcast("Chancel_Select_Hero", mHeroData.id);
            }
        }
    }

    /// <summary>
    /// 设置有关于被点击的狂
    /// </summary>
    private void SetSelectKuang(bool pBool)
    {
        ImageSelectSignal.gameObject.SetActive(pBool);
    }
}
