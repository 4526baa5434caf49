/*
 * Shows one hero's name, level and square head icon, and steps to the previous or next hero with
 * wrap-around at both ends. The opener calls SetOpenType and InitHeroData. ShowNeighbour then
 * walks mShowList when the panel was opened from the hand book, building a fresh ArmyHeroData for
 * each base ID. Otherwise it walks mBackList, matching heroes by id. The skill and talent buttons
 * open the hero list panel's HeroUpSkillPanel, but only for owned heroes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;

/// <summary>
/// 英雄详情界面（HeroInformationTopPanel）：显示一个英雄，前后翻看列表中的英雄
/// </summary>
public class HeroInformationTopPanel : UIPanel
{
    public Text TextHeroName;
    public Text TextHeroLevel;
    public AtlasImage ImageHeroIcon;
    public GameObject BtnClose;
    public GameObject BtnPrev;
    public GameObject BtnNext;
    public GameObject BtnSkill;                                         //主动技能升级
    public GameObject BtnTalent;                                        //天赋升级

    public List<ArmyHeroData> mBackList = new List<ArmyHeroData>();     //英雄列表界面的当前列表
    public List<int> mShowList = new List<int>();                       //图鉴打开时可翻看的英雄ID
    public int BackJobType;

    private bool mFromHandBook;
    private ArmyHeroData mHeroData;

    protected override void OnOpenPanel()
    {
        EventTriggerManager.SetClickHandler(BtnClose, ClosePanel);
        EventTriggerManager.SetClickHandler(BtnPrev, OnPrevClick);
        EventTriggerManager.SetClickHandler(BtnNext, OnNextClick);
        EventTriggerManager.SetClickHandler(BtnSkill, OnSkillClick);
        // Talent shares OnSkillClick, so both buttons open the same upgrade panel.
        EventTriggerManager.SetClickHandler(BtnTalent, OnSkillClick);
        // Sent on every open, handing the skill button's transform to whichever guide listener
        // handles this step.
        Messenger.Broadcast<TaskGuideType, Transform>("CHECK_NEXT_TASK_GUIDE_STEP", TaskGuideType.Hero_SkillUp, BtnSkill.transform);
    }

    protected override void OnClosePanel()
    {
        // Reset so that a later open uses mBackList unless SetOpenType is called again.
        mFromHandBook = false;
        HerosListBasePanel heroes = MonoSceneSingleton<UIMain>.GetInstance().GetUiPanel(PanelName.Hero).GetComponent<HerosListBasePanel>();
        if (heroes.mFrontPanel == 1)                                    //从图鉴打开：关闭时回到图鉴
            heroes.ClosePanel();
    }

    public void SetOpenType(HeroInformationTopPanelOpenType type)
    {
        mFromHandBook = type == HeroInformationTopPanelOpenType.HAND_BOOK;
    }

    public void InitHeroData(ArmyHeroData data)
    {
        mHeroData = data;
        TextHeroName.text = data.name;
        TextHeroLevel.text = "Lv." + data.level;
        ImageHeroIcon.spriteName = data.headIcon_square;
    }

    private void OnPrevClick(GameObject go, PointerEventData eventData)
    {
        ShowNeighbour(-1);
    }

    private void OnNextClick(GameObject go, PointerEventData eventData)
    {
        ShowNeighbour(1);
    }

    //技能、天赋升级：只有自己的英雄（图鉴、活动里的不是）
    private void OnSkillClick(GameObject go, PointerEventData eventData)
    {
        // Heroes absent from the owned-hero dictionary, looked up by id, get no upgrade panel.
        if (!ArmyHeroManager.GetInstance().GetHerosDic().ContainsKey(mHeroData.id))
            return;
        HeroUpSkillPanel upSkillPanel = MonoSceneSingleton<UIMain>.GetInstance().GetUiPanel(PanelName.Hero).GetComponent<HerosListBasePanel>().MHeroUpSkillPanel;
        upSkillPanel.OpenPanel();
        upSkillPanel.InitAllPanel(mHeroData, () =>
        {
            // After an upgrade the hero is fetched again by id, so the shown level reflects the
            // change.
            InitHeroData(ArmyHeroManager.GetInstance().GetAHeroFromList(mHeroData.id));
            Messenger.Broadcast(MessageEventType.HERO_UPGRADE_DONE);        //英雄列表刷新（被消耗的英雄、数量）
        });
    }

    private void ShowNeighbour(int step)
    {
        if (mFromHandBook)
        {
            // Integer division maps a hero ID to its mShowList entry, e.g. 30507 → 30501. If the
            // ID is absent, IndexOf gives -1 and the wrap below still lands in range.
            int index = mShowList.IndexOf(mHeroData.heroID / 100 * 100 + 1);
            // Checked before any modulo, since a Count of 0 would divide by zero.
            if (mShowList.Count == 0)
                return;
            // Adding Count keeps the left operand non-negative: with 5 entries, index 0 and step
            // -1 give (0 - 1 + 5) % 5 = 4, the last entry.
            int heroID = mShowList[(index + step + mShowList.Count) % mShowList.Count];
            ArmyHeroData hero = new ArmyHeroData();
            // The table's maxlv is added to the base ID, minus one, e.g. 30501 with maxlv 5 gives
            // 30505.
            hero.InitById(0, heroID + TableDataManager.GetInstance().heroesTable.GetInt(heroID, "maxlv") - 1);
            hero.talentCurrentLv = hero.GetUpSkillLimit();                //图鉴里是满级满天赋
            InitHeroData(hero);
        }
        else
        {
            // Matched by id rather than by reference, since mHeroData may be a refetched object
            // after an upgrade.
            int index = mBackList.FindIndex(h => h.id == mHeroData.id);
            if (mBackList.Count == 0)
                return;
            InitHeroData(mBackList[(index + step + mBackList.Count) % mBackList.Count]);
        }
    }
}
