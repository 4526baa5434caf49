/*
 * Drives one cell of a hero list that several screens reuse, with HeroListItemType choosing which
 * parts show and what a click does. InitHaveData either fills the cell from an ArmyHeroData or,
 * given null, switches it to the placeholder look that ignores clicks. Clicks become Messenger
 * broadcasts. Messenger messages coming back (selection confirmed, repatriation list, level-up
 * done) update the selection frame, tick mark or level-up effect on each item of the matching
 * type. ifHave, mHeroData, itemType and ifSelected are shared by all these handlers and are set by
 * InitHaveData, which must run before clicks or messages do anything.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using Common.Tools;
using Common.Base;
using DG.Tweening;

//英雄列表item，需要含有几种状态的假的item

public class HeroListItem : MonoBehaviour
{
    //*********************[start]英雄列表item的公共元素[start]********************
    public GameObject ImageHavePart;//如果这个item不是假的就显示
    public GameObject ImageNotHavePart;//如果这个item是假的就显示
    public AtlasImage ImageHeroIcon;
    public AtlasImage ImageHeroJobIcon;//所有的情况都显示的
    public AtlasImage ImageHeroIconBG;
    public Text TextHeroLevel;
    public Text TextHeroName;
    public StarsItem MStarsItem;//所有的情景下都显示

    public Image ImageHeroIfInBattle;//是否在出兵列表中
    public Image ImageHeroIfInBarrack; //是否在兵营内
    public Transform[] StatesPos;//状态图标位置。1出战，2城防，3工作中（和基础界面相同）
    //*********************[end]英雄列表item的公共元素[end]********************

    //*********************[start]英雄列表item升级界面元素[start]********************
    public Image ImageExpBg;
    public Text TextExpPmt;
    public Text TextExpValue;
    public Text TextFullExpPmt;//满级的时候显示满级信息
    //*********************[end]英雄列表item升级界面元素[end]********************

    //*********************[start]升级技能界面使用英雄item特有内容[start]********************
    public AtlasImage ImageHeroTalentIcon;
    public Text TextHeroTalentLevel;
    //*********************[end]升级技能界面使用英雄item特有内容[end]********************
    public GameObject ImageEmptyBG;//这是个假英雄item的背景，点了没反应的那种

    public GameObject HeroUpLevelEffect;//升级英雄的时候当前item的特效

    ArmyHeroData mHeroData;
    bool ifHave;//如果ifHave 才有item.mHeroData
    HeroListItemType itemType;//type用来设定item中不同元素显示不同的东西

    /// <summary>
    /// Listeners are added here and removed with the same delegates and type arguments in
    /// OnDestroy. A listener left behind would keep a destroyed item registered with Messenger.
    /// </summary>
    void Start()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, OnThisItemClick);
        Messenger.AddListener<int>("HERO_UPLEVEL_DONE", OnHeroUpLevelDone);
        Messenger.AddListener<int>("HERO_Base_Seclet_For_Sure", On_HERO_Base_Seclet_For_Sure);
        Messenger.AddListener<List<int>>("HERO_Base_Repatriate_For_Sure", On_HERO_Base_Repatriate_For_Sure);
        Messenger.AddListener<int>("HERO_UPGRADE_CHOOSE_CARD_ForSure", OnSelectHeroCardCome);
    }
    void OnDestroy()
    {
        EventTriggerManager.SetClickHandler(this.gameObject, null);
        Messenger.RemoveListener<int>("HERO_UPLEVEL_DONE", OnHeroUpLevelDone);
        Messenger.RemoveListener<int>("HERO_Base_Seclet_For_Sure", On_HERO_Base_Seclet_For_Sure);
        Messenger.RemoveListener<List<int>>("HERO_Base_Repatriate_For_Sure", On_HERO_Base_Repatriate_For_Sure);
        Messenger.RemoveListener<int>("HERO_UPGRADE_CHOOSE_CARD_ForSure", OnSelectHeroCardCome);
    }
    /// <summary>
    /// 有真数据需要显示的时候，给item输入数据 
    /// </summary>
    /// <param name="data">要显示的数据</param>
    /// <param name="pType">重生列表/升级列表/升级技能列表</param>
    public void InitHaveData(ArmyHeroData data, HeroListItemType pType)
    {
        // ifSelected is not reset here, so a reused item keeps its selection frame across calls,
        // including the redraw that OnHeroUpLevelDone triggers.
        mHeroData = data;
        itemType = pType;
        if (mHeroData != null)
        {
            ifHave = true;
            HeroUpLevelEffect.SetActive(false);
            ImageHavePart.gameObject.SetActive(true);
            ImageNotHavePart.gameObject.SetActive(false);

            ImageHeroIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.herorect);
            ImageHeroIcon.spriteName = mHeroData.headIcon_rect;
            ImageHeroIconBG.spriteName = UIHellper.GetSpriteKuangTwoPixNameDependOnGrade((QualityEnum)(mHeroData.grade));
            MStarsItem.MStar = mHeroData.grade;
            TextHeroName.text = mHeroData.name;
            ImageHeroTalentIcon.atlas = UIHellper.GetAtlasByAtlasEnum(AtlasEnum.HeroTalent);
            ImageHeroTalentIcon.spriteName = Singleton<TableDataManager>.GetInstance().talentTable.GetString(mHeroData.talentID, "icon");

            // This must come after mHeroData is set, because SetSelectKuang reads the hero's level
            // whenever ifSelected is true.
            SetSelectKuang(ifSelected);
            ImageHeroIfInBattle.gameObject.SetActive(mHeroData.ifInBattle);
            ImageHeroIfInBarrack.gameObject.SetActive(mHeroData.ifInDefence);
            TextHeroTalentLevel.text = string.Format("{0}/{1}", mHeroData.talentCurrentLv, mHeroData.GetUpSkillLimit());
            TextHeroLevel.text = string.Format("Lv.{0}", mHeroData.level.ToString());
            ImageHeroTalentBg.gameObject.SetActive(true);
            ImageExpBg.gameObject.SetActive(false);

            // Only Compose and Reborn lists dim heroes that are in battle or in defence. These are
            // the same heroes for which OnThisItemClick shows an alert instead of broadcasting.
            // Every other type clears the mask.
            if (ImageMask != null)
            {
                if (itemType == HeroListItemType.Compose || itemType == HeroListItemType.Reborn)
                {
                    if (mHeroData.ifInBattle || mHeroData.ifInDefence)
                    {
                        ImageMask.gameObject.SetActive(true);
                    }
                    else
                    {
                        ImageMask.gameObject.SetActive(false);
                    }
                }
                else
                {
                    ImageMask.gameObject.SetActive(false);
                }
            }

            bool ifShowLoveStoryBG;
            // Handbook entries are keyed by heroID divided by 10000 with integer division, so
            // heroID 120305 looks up key 12. The story background shows only when that entry's
            // NowReachLevel equals this hero's level cap. When no entry exists, an error is logged
            // and the background keeps whatever state it had before.
            if (Singleton<ArmyHeroManager>.GetInstance().GetHandBookHeroDatas().ContainsKey(mHeroData.heroID / 10000))
            {
                ifShowLoveStoryBG = Singleton<ArmyHeroManager>.GetInstance().GetHandBookHeroDatas()[mHeroData.heroID / 10000].NowReachLevel == mHeroData.GetUpLevelLimitLv();
                ImageLoveStoryBg.gameObject.SetActive(ifShowLoveStoryBG);
            }
            else
            {
                Debug.LogError("未找到该英雄");
            }

            // Every type except Uplevel takes the default branch, which shows the job icon and the
            // level with its cap and hides the experience block and the repatriation tick. This
            // overwrites the plain level text set above.
            switch (itemType)
            {
                default:
                    ImageExpBg.gameObject.SetActive(false);
                    ImageHeroTalentBg.gameObject.SetActive(true);
                    ImageHeroJobIcon.gameObject.SetActive(true);
                    ImageHeroJobIcon.spriteName = UIHellper.GetSpriteNameDependOnHeroType(mHeroData.type);
                    TextHeroLevel.text = string.Format("Lv.{0}/{1}", mHeroData.level, mHeroData.GetUpLevelLimitLv());
                    ImageRetrateSelectSignal.gameObject.SetActive(false);
                    break;
                case HeroListItemType.Uplevel:
                    ImageExpBg.gameObject.SetActive(true);
                    ImageHeroJobIcon.gameObject.SetActive(false);
                    TextHeroLevel.text = string.Format("Lv.{0}/{1}", mHeroData.level, mHeroData.GetUpLevelLimitLv());
                    ImageRetrateSelectSignal.gameObject.SetActive(false);
                    // At the cap, the experience numbers are swapped for the full-level text. For
                    // example, level 30 with a cap of 30 shows only TextFullExpPmt, while level 12
                    // shows curHaveExp/upLevelCostExp, such as 450/800.
                    if (mHeroData.level == mHeroData.GetUpLevelLimitLv())
                    {
                        TextExpPmt.gameObject.SetActive(false);
                        TextExpValue.gameObject.SetActive(false);
                        TextFullExpPmt.gameObject.SetActive(true);
                    }
                    else
                    {
                        TextExpPmt.gameObject.SetActive(true);
                        TextExpValue.gameObject.SetActive(true);
                        TextExpValue.text = string.Format("{0}/{1}", mHeroData.curHaveExp, mHeroData.upLevelCostExp);
                        TextFullExpPmt.gameObject.SetActive(false);
                    }
                    break;
            }
        }
        else
        {
            // In the placeholder state, ifHave is false, so every click and message handler
            // returns early.
            mHeroData = null;
            ImageHavePart.gameObject.SetActive(false);
            ImageNotHavePart.gameObject.SetActive(true);
            ifHave = false;
        }
    }

    /// <summary>
    /// 每个item都是一个button
    /// </summary>
    /// <param name="go"></param>
    public void OnThisItemClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!ifHave || mHeroData == null)
        {
            return;
        }
        switch (itemType)
        {
            case HeroListItemType.Upgrade:
                Messenger.Broadcast<ArmyHeroData, HeroListItemType>("HERO_ON_HERO_LIST_ITEM_CLICK", mHeroData, itemType);
                break;
            case HeroListItemType.Uplevel:
                // Uplevel takes two clicks. The first only marks this item and broadcasts
                // HERO_Base_Select; a click on an item that is already selected broadcasts the
                // general item click.
                if (ifSelected)
                {
                    Messenger.Broadcast<ArmyHeroData, HeroListItemType>("HERO_ON_HERO_LIST_ITEM_CLICK", mHeroData, itemType);
                }
                else
                {
                    ifSelected = true;
                    SetSelectKuang(ifSelected);
                    Messenger.Broadcast<ArmyHeroData, HeroListItemType>("HERO_Base_Select", mHeroData, itemType);//进入升级界面的时候
                }
                break;
            case HeroListItemType.Repatriate:
                Messenger.Broadcast<int>("HERO_Repatriate_Select", mHeroData.id);
                break;
            case HeroListItemType.Reborn:
                // Heroes in battle or defence get an alert instead of the broadcast; these are the
                // same heroes that InitHaveData masks for this type.
                if (mHeroData.ifInBattle || mHeroData.ifInDefence)
                {
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211630), MessageAlertType.CENTRE);
                }
                else
                {
                    Messenger.Broadcast<ArmyHeroData, HeroListItemType>("HERO_ON_HERO_LIST_ITEM_CLICK", mHeroData, itemType);
                }
                break;
            case HeroListItemType.Compose:
                if (mHeroData.ifInBattle || mHeroData.ifInDefence)
                {
                    MonoSceneSingleton<AlertMessage>.GetInstance().ShowAlert(Lang.GetUIString(211631), MessageAlertType.CENTRE);
                }
                else
                {
                    Messenger.Broadcast<ArmyHeroData, HeroListItemType>("HERO_ON_HERO_LIST_ITEM_CLICK", mHeroData, itemType);
                }
                break;
            case HeroListItemType.UpSkillUseItem:
                Messenger.Broadcast("HERO_HeroUpSkillListItem_Select", mHeroData.id);
                break;
            case HeroListItemType.ComposeUseItem:
                Messenger.Broadcast("HERO_UPGRADE_CHOOSE_CARD", mHeroData.id);
                break;
            default:
                break;
        }   
        return;
    }

    ///打开遣返面板的时候
    void On_HERO_Base_Repatriate_For_Sure(List<int> arg1)
    {
        // Only repatriation items react. A null list leaves each tick as it is; otherwise the tick
        // shows exactly when this hero's id is in the list.
        if (itemType != HeroListItemType.Repatriate)
        {
            return;
        }
        if (!ifHave || mHeroData == null)
        {
            return;
        }
        //如果遣返面板传来数据，这个英雄如果在遣返列表则将这个item置上对勾
        if (arg1 != null)
            ImageRetrateSelectSignal.gameObject.SetActive(arg1.Contains(mHeroData.id));
    }

    /// <summary>
    /// 在升级界面，当一个item被选中的时候
    /// </summary>
    /// <param name="arg1">选中的item的id</param>
    void On_HERO_Base_Seclet_For_Sure(int arg1)
    {
        if (itemType != HeroListItemType.Uplevel)
        {
            return;
        }
        if (!ifHave || mHeroData == null)
        {
            return;
        }
        // Every live Uplevel item receives the chosen id, so the matching item turns its frame on
        // and the others turn theirs off, leaving one selection.
        ifSelected = arg1 == mHeroData.id;
        SetSelectKuang(ifSelected);
    }

    /// <summary>
    /// 选择合成材料时候的逻辑
    /// </summary>
    /// <param name="arg1"></param>
    void OnSelectHeroCardCome(int arg1)
    {
        if (itemType != HeroListItemType.ComposeUseItem)
        {
            return;
        }
    }

    ///选中框
    void SetSelectKuang(bool pBool)
    {
        // When the item is selected below the level cap, the arrow restarts its grow animation.
        // DOKill first stops any running tween so repeated calls don't stack loops, then the
        // height is zeroed and DOSizeDelta grows it to 19 by 27 over 0.5 seconds. At the cap the
        // arrow is hidden. Deselecting hides only the frame.
        ImageSelectKuang.gameObject.SetActive(pBool);
        if (pBool)
        {
            if (mHeroData.level == mHeroData.GetUpLevelLimitLv())
            {
                ImageCanUpGradeArrow.gameObject.SetActive(false);
            }
            else
            {
                ImageCanUpGradeArrow.gameObject.SetActive(true);
                ImageCanUpGradeArrow.rectTransform.DOKill();
                ImageCanUpGradeArrow.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
                ImageCanUpGradeArrow.rectTransform.DOSizeDelta(new Vector2(19, 27), 0.5f).OnComplete(DoFlicker);
            }
        }
    }

    /// <summary>
    /// Loops the arrow animation by restarting it from zero height each time it completes. It runs
    /// until a DOKill on the arrow's rect transform stops it.
    /// </summary>
    void DoFlicker()
    {
        ImageCanUpGradeArrow.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
        ImageCanUpGradeArrow.rectTransform.DOSizeDelta(new Vector2(19, 27), 0.5f).OnComplete(DoFlicker);
    }

    /// <summary>
    /// 在升级英雄的时候，当一个item对应的英雄升级发送数据完成时的逻辑
    /// </summary>
    /// <param name="arg1"></param>
    void OnHeroUpLevelDone(int arg1)
    {
        // Every live Uplevel item redraws from its hero data on each level-up message, so levels
        // and experience values on all of them are refreshed, not only on the hero that levelled.
        if (!ifHave || mHeroData == null)
        {
            return;
        }
        if (itemType != HeroListItemType.Uplevel)
        {
            return;
        }
        InitHaveData(mHeroData, itemType);
        if (arg1 == mHeroData.id)
        {
            // Turning the effect off and then on makes it restart even if it is still active from
            // an earlier level-up.
            HeroUpLevelEffect.SetActive(false);
            HeroUpLevelEffect.SetActive(true);
        }
    }

    public GameObject ImageHeroTalentBg;
    public Image ImageSelectKuang;
    public Image ImageCanUpGradeArrow;//箭头
    /// <summary>
    /// Clicks and On_HERO_Base_Seclet_For_Sure change this flag; InitHaveData reads it when it
    /// redraws the frame.
    /// </summary>
    bool ifSelected = false;//是否被选择
    public Image ImageRetrateSelectSignal;//是否被于遣返

    public Image ImageLoveStoryBg;
    public Image ImageMask;
}
