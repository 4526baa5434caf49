/*
 * Draws one hero slot of the squad screen in one of three states: a hero card, an empty add
 * button, or a locked slot showing the hall level that unlocks it. A clickable slot asks the squad
 * canvas, through SQUAD_CANVAS_PANEL_CONTROL, to open the hero selection panel. While alive, the
 * slot listens for SOLDIER_NUMBER_CHANGE and animates the soldier count when the number differs
 * from the one shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Common.Tools;
using DG.Tweening;
using Common.Base;

public class UIHeroDesplayPanel : MonoBehaviour
{
    #region 外部组件
    public AtlasImage ImageHeroHead;
    public AtlasImage ImageHeadBg;

    public GameObject ImageButtonAddHero;
    public GameObject ImageButtonLockHero;

    public GameObject ImageMaskForLegend;
    public Text TextUnlockPromtForLegend;

    public Text TextHeroLevel;
    public AtlasImage ImageHeroType;
    public Text TextCurSoldierCount;
    public GameObject uiEffectBubing;

    public Text TextTotalSoldierCount;
    public Text TextUnlockPromt;
    public GameObject ImageSoldierCount;
    public Text TextHeroGrade;

    public StarsItem MStarsItem;
    #endregion

    #region 内部变量
    private int indexx;
    private ArmyHeroData mHeroData;
    /// <summary>
    /// Set per state: true for add buttons and for hero cards without the legend mask, false for
    /// locked slots.
    /// </summary>
    private bool ifCanClick;
    #endregion

    public void InitHeroData(int index, ArmyHeroData data,bool bLegendMask)
    {
        mHeroData = data;
        ImageHeadBg.gameObject.SetActive(true);
        ImageButtonAddHero.SetActive(false);
        ImageButtonLockHero.SetActive(false);

        ImageHeroHead.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.herorect);
        ImageHeroHead.spriteName = mHeroData.headIcon_rect;
        ImageHeadBg.spriteName = UIHellper.GetSpriteKuangOnePixNameDependOnGrade((QualityEnum)mHeroData.grade);

        MStarsItem.MStar = mHeroData.grade;

        TextHeroLevel.text = "Lv." + mHeroData.level.ToString();
        ImageHeroType.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);

        // A zero total shows "N" and "/A" in the two texts. Otherwise the current count turns red
        // when it is below the total, so 3/5 is red and 5/5 is white.
        if (mHeroData.GetTotalSoldierNumber() == 0)
        {
            TextCurSoldierCount.text = "N";
            TextTotalSoldierCount.text = "/A";
        }
        else
        {
            TextCurSoldierCount.text = mHeroData.GetCurSoldierCount().ToString();
            TextTotalSoldierCount.text = "/" + mHeroData.GetTotalSoldierNumber();
            if ( mHeroData.GetCurSoldierCount() < mHeroData.GetTotalSoldierNumber())
            TextCurSoldierCount.color = Color.red;
            else
            TextCurSoldierCount.color = Color.white;

        }

        // With the legend mask on, ifCanClick is not set here and keeps whatever value it had
        // before.
        if (!bLegendMask)
        {
            ifCanClick = true;
        }

        this.TextHeroLevel.enabled = true;
        this.ImageSoldierCount.SetActive(true);
        this.ImageHeroType.enabled = true;
        this.TextHeroGrade.text = UIHellper.GetStarsNameOnGrade((QualityEnum)mHeroData.grade);

        if (bLegendMask)
        {
            ImageMaskForLegend.SetActive(true);
            // Unlock levels come from the "heroslots" column of buildings-table rows 60101 to
            // 60120 and are indexed by this slot's index, so the index must fall within the
            // returned array.
            int[] unlocklvels = Util.getOpenLevels("heroslots",TableDataManager.GetInstance().buildingsTable, 60101, 60120, 2);
            TextUnlockPromtForLegend.text = string.Format(Lang.GetUIString(211401), unlocklvels[index]);
        }
    }

    public void InitAsAddButton(int index)
    {
        this.indexx = index;
        ImageHeadBg.gameObject.SetActive(false);
        ImageButtonAddHero.SetActive(true);
        ImageButtonLockHero.SetActive(false);

        ifCanClick = true;

        this.TextHeroLevel.enabled = false;
        this.ImageSoldierCount.SetActive(false);
        this.ImageHeroType.enabled = false;
    }

    public void InitAsLockButton(int index)
    {
        this.indexx = index;
        ImageHeadBg.gameObject.SetActive(false);
        ImageButtonAddHero.SetActive(false);
        ImageButtonLockHero.SetActive(true);

        int[] unlocklvels = Util.getOpenLevels("heroslots",TableDataManager.GetInstance().buildingsTable, 60101, 60120, 2);
        TextUnlockPromt.text = string.Format(Lang.GetUIString(211401), unlocklvels[index]);

        ifCanClick = false;

        this.TextHeroLevel.enabled = false;
        this.ImageSoldierCount.SetActive(false);
        this.ImageHeroType.enabled = false;
    }

    public void OnHeroClick(GameObject go, PointerEventData eventData)
    {
        GLogger.Log(ifCanClick.ToString());
        if (ifCanClick)
        {
            // UISquadCanvas answers this by opening its child panel at index 2.
            Messenger.Broadcast<SquadCanvasSonPanels, PanelOperation>("SQUAD_CANVAS_PANEL_CONTROL", SquadCanvasSonPanels.heroPanel, PanelOperation.ToOpen);
        }
    }

    void Start()
    {
        // Registered in Start and removed in OnDestroy, so a destroyed slot gets no further
        // soldier updates.
        Messenger.AddListener<object>("SOLDIER_NUMBER_CHANGE", OnSoldierDataChange);
        EventTriggerManager.SetClickHandler(this.gameObject, OnHeroClick);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<object>("SOLDIER_NUMBER_CHANGE", OnSoldierDataChange);
    }

    void OnSoldierDataChange(object sender)
    {
        // Slots set up only as add or lock buttons have no hero data and ignore soldier changes.
        if (mHeroData == null)
            return;

        if (mHeroData.GetTotalSoldierNumber() == 0)
        {
            TextCurSoldierCount.text = "N";
            TextTotalSoldierCount.text = "/A";
        }
        else
        {
            // Only a changed number animates. The text grows to twice its size over 0.3 s and the
            // effect shows; OnStupidJumpComplete then writes the new value, so it appears at the
            // peak of the scale.
            if (TextCurSoldierCount.text != mHeroData.GetCurSoldierCount().ToString())
            {
                TextCurSoldierCount.transform.DOScale(new Vector3(2f, 2f, 2f), 0.3f).OnComplete(OnStupidJumpComplete);
                uiEffectBubing.gameObject.SetActive(true);
            }
        }
    }

    void OnStupidJumpComplete()
    {
        if (mHeroData.GetTotalSoldierNumber() == 0)
        {
            TextCurSoldierCount.text = "N";
            TextTotalSoldierCount.text = "/A";
        }
        else
        {
            TextCurSoldierCount.text = mHeroData.GetCurSoldierCount().ToString();
            TextTotalSoldierCount.text = "/" + mHeroData.GetTotalSoldierNumber();
            if (mHeroData.GetCurSoldierCount() < mHeroData.GetTotalSoldierNumber())
                TextCurSoldierCount.color = Color.red;
            else
                TextCurSoldierCount.color = Color.white;

            uiEffectBubing.gameObject.SetActive(false);
        }
        // Shrinks the text back to normal size over 0.3 s, whichever branch ran.
        TextCurSoldierCount.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
    }
}
