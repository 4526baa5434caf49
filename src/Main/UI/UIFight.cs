/*
 * Drives the fight screen's on-screen controls: hero and commander placement buttons, skill
 * buttons, skill power display, fight timer, the speed-up and skip buttons, exit handling and the
 * King Defense overlay. Awake and Start read the entry mode from MapDataManager and choose a
 * layout: scout views and video replays return early, while normal fights build the hero container
 * and skill buttons. After that the class reacts to Messenger broadcasts and button clicks,
 * registered in Awake and Start and removed in OnDestroy. Shared state is the hero button map
 * keyed by army id, the commander icon, the current speed-up multiple folded into Time.timeScale,
 * and the pending coroutine that reveals the speed-up button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using Common.Base;
using Common.Tools;
using NetProto;



public class UIFight : MonoBehaviour
{
    public GameObject              SkillArea;
    public GameObject              GameRemainTime;
    public GameObject              ActivityKingDefenseUI;
    public GameObject              EnemyCanvas;
    public Text                    RevivalCommanderCount;

    public GameObject HeroPanel;
    public Text       SkillPowerPoint;
    public GameObject SkillPowerIcon;
    public GameObject[]  SkillButtons;
    public GameObject Timer;
    public Transform  herosContainer;
    public GameObject SuccessCanves;
    public GameObject FailedCanves;   
    public GameObject goButtonGoRight;
    public GameObject goButtonGoLeft;
    public Transform  ContainerRoot;
    public FightSkillDetail FightSkillDetailTip;

    public GameObject[] CaptainSkillImage;
    public GameObject goArmyHeroButtonAreas;
    /// <summary>
    /// Not read or written by any code in this class.
    /// </summary>
    private float timerMid;

    /// <summary>
    /// Not read or written by any code in this class; the live hero buttons are kept in
    /// mHeroButtons.
    /// </summary>
    private List<FightHeroPanel> nowHaveHeroPanels = new List<FightHeroPanel>();   

    public   GameObject effects_ui_fightwin;


    public  GameObject FightTimeIcon;
    public AtlasImage FightSpeedUpButton;

    public GameObject ResetLayoutBtn;
    public GameObject SkipBtn;
    public GameObject FightSpeedUpText;
    public GameObject FightSpeedUpPmt;

    #region
    //战旗UI缓存

    private GameObject         mCommanderFightIcon;
    /// <summary>
    /// Set together with mCommanderFightIcon in InitCommanderIcon; ArrangeHeroButtons passes it to
    /// FightManager.SelectArmy and sets its IsSelected animator flag when the commander is the only
    /// army left to place.
    /// </summary>
    private FightArmyButtonAnimator mCommanderArmyButtonAnimator;

    #endregion

    #region 战斗内置场景UI组件
    public Button BtnExit;
    public Text PlaceArmyHintText;
    public GameObject HerosBackground;

    public GameObject GuideMask;
    public Text       GuideText;
    #endregion

    /// <summary>
    /// Maps ArmyData.id to that army's placement button. InitArmyButtons fills it,
    /// ArrangeHeroButtons removes an entry once its army is placed, and an empty map means only the
    /// commander, or nothing, remains to place.
    /// </summary>
    Dictionary<int, FightHeroPanel> mHeroButtons = new Dictionary<int,FightHeroPanel>();

    /// <summary>
    /// 1.0 means speed-up is off; any other value is the factor currently multiplied into
    /// Time.timeScale, so FightSpeedUpStop can divide it back out.
    /// </summary>
    float mCurFightSpeedUpMultiple = 1.0f;

    void Awake()
    {
        // If the FirstFight guide group is done the guide overlay is removed at once; otherwise
        // the guide text is typed out and the mask is destroyed when the coroutine ends.
        if(UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight))
        {
            Destroy(GuideMask);
        }
        else
        {
            StartCoroutine(PrintTextToScreenForGuide());
        }

        // Registered in Awake rather than Start so they are also active in the scout layouts,
        // where Start returns before its own registrations.
        Messenger.AddListener("KING_DEFENSE_SUCCESS_OK_BTN_CLICK", FightSpeedUpStop);
        Messenger.AddListener("HIDE_PLACE_ARMY_HINT", OnHidePlaceArmyHint);
        Messenger.AddListener("FIGHT_DIALOG_END", OnFightDialogEnd);
        Messenger.AddListener("CLOSE_GUIDE_WORD", OnCloseGuideWord);
        Messenger.AddListener("SHOW_FIRST_SKILL_ICON", OnShowFirstSkillIcon);
        Messenger.AddListener("SHOW_SECOND_SKILL_ICON", OnShowSecondSkillIcon);

        Messenger.AddListener("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH", OnActivityKingDefenseLevelSwitch);
        Messenger.AddListener("ACTIVITY_KING_START_DEFENSE_BUTTON_CLICK", OnActivityKingDefenseStartBtnClick);
    }

    /// <summary>
    /// Types the guide string one character at a time so the whole text takes the time in shared
    /// config entry 100248, divided by 1000 and used as seconds. With a value of 3000 and a
    /// 30-character text, each character waits 3000/1000/30 = 0.1 s, so the text takes 3 s.
    /// </summary>
    IEnumerator PrintTextToScreenForGuide()
    {
        string text = Lang.GetUIString(305801);
        // Turns the two-character sequence backslash-n from the language table into real line
        // breaks before the length is taken, so each break counts as one character in the timing.
        text = text.Replace("\\n","\n");

        for (int index = 0; index < text.Length; ++index)
        {
            // The config string is read and parsed with int.Parse on every character; a value that
            // is not an integer throws here. An empty text skips the loop, so no division by zero
            // length occurs.
            yield return new WaitForSeconds((float)(int.Parse((TableDataManager.GetInstance().shareconfigTable.GetString(100248, "value"))))/1000/(text.Length));

            GuideText.text += text[index];
        }

        // After typing, the text stays on screen for GuideCanvasController's persistent time
        // before the guide end is broadcast.
        yield return new WaitForSeconds(MonoSingleton<GuideCanvasController>.GetInstance().GuideTextPersistentTime);

        //战斗中引导文字结束
        Messenger.Broadcast("GUIDE_FIGHT_WORD_END");

        // Puts the main camera at the guide controller's start position for the fight scene before
        // the mask goes away.
        Camera.main.transform.position = MonoSingleton<GuideCanvasController>.GetInstance().CameraStartPosForEnterFightScene;

        Destroy(GuideMask);
    }

    // Use this for initialization
    void Start()
    {
        // The scout modes listed below only show the UIPanel-less scout view: they hide the fight
        // panel, switch the scout buttons and return before any fight setup or listener
        // registration.
        DOTween.Init();
            
        var uiPanel = this.gameObject.transform.FindChild("UIPanel").gameObject;
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_DETECT
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_DETECT
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_FROM_RANK
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_DETECT)
        {
            uiPanel.SetActive(false);
            // the scout's Back and Attack: a map point's scout, whose attack NetDoAttack sends
            bool mapPointScout = MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE
                || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVP;
            // Only DETECT_PVE and DETECT_PVP show the Back and Attack buttons; the other scout
            // modes keep both hidden.
            this.gameObject.transform.FindChild("ScoutBack").gameObject.SetActive(mapPointScout);
            this.gameObject.transform.FindChild("ScoutAttack").gameObject.SetActive(mapPointScout);

            if (ActivityKingDefenseUI != null)
            {
                ActivityKingDefenseUI.SetActive(false);
            }

            return;
        }

        // Everything from here on runs only for real fights and replays; OnDestroy removes these
        // listeners.
        Messenger.AddListener("CLEAR_WHITE_LIST", OnClearWhiteListForGuide);
        Messenger.AddListener<SkillBaseData>("SHOW_SKILL_DETAIL_TIP", OnShowSkillDetailTip);
        Messenger.AddListener<int>("NOTIFY_ARMY_SELECT", OnArmySelectForUserGuide);
        Messenger.AddListener<bool>("NOTIFY_SKILLBTN_TOGGLE", OnSkillBtnToggle);
        Messenger.AddListener("NOTIFY_HIDE_SKILL_AREA", OnHideSkillArea);
        Messenger.AddListener("NOTIFY_SHOW_AII_SKILL_BUTTON", OnShowAllSkillButton);
        Messenger.AddListener<bool>("NOTIFY_SHOW_EXIT_BTN", OnShowExitBtn);
        Messenger.AddListener<bool>("NOTIFY_SHOW_SKILL_AREA", OnShowSkillArea);
        Messenger.AddListener("GAMEOVER", OnGameOver);
        Messenger.AddListener<bool>("KINGDEF_NWXT_WAVE", UpdataKingDefenseUI);
        Messenger.AddListener("STOP_FIGHT_SPEED_UP", OnStopFightSpeedUp);

        EventTriggerManager.SetClickHandler(FightSpeedUpButton.gameObject, FightSpeedUpBtnClick);
        EventTriggerManager.SetClickHandler(SkipBtn.gameObject, OnSkipBtnClick);
        EventTriggerManager.SetClickHandler(ResetLayoutBtn, OnResetLayoutBtnClick);

        EventTriggerManager.SetClickHandler(BtnExit.gameObject, ExitButton);

        Messenger.AddListener("COMMANDERPLACE", OnCommanderPlace);

        Messenger.AddListener<bool>("SHOW_SKILLBTNS", ShowSkillBtn);

       


        uiPanel.SetActive(true);
        // Skill power must be initialised before its value is shown; InitSkillPower receives this
        // UI so the manager can reach it.
        this.effects_ui_fightwin.SetActive(true);

        Common.Base.MonoSceneSingleton<FightSkillPowerManager>.GetInstance().InitSkillPower(this);
        SkillPowerPoint.text = Common.Base.MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower().ToString();

        // Armies and commander data are created here except in replays and the two King Defense
        // modes, which do not create them at this point.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_PVE_VIDEO_REPLAY
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_VIDEO_REPLAY
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            Common.Base.MonoSceneSingleton<FightManager>.GetInstance().CreateArmys(MonoSingleton<MapDataManager>.GetInstance().GetAttendBattleHeroList());
            Common.Base.MonoSceneSingleton<FightManager>.GetInstance().CreateCommanderData();
        }

        // Replays have no placement or skill phase: the speed-up button is offered, exit is
        // hidden, and the method returns before the hero container and skill buttons are built.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_VIDEO_REPLAY)
        {
            ShowFightSpeedUpButton();
            OnShowExitBtn(false);
            return;
        }

        // Builds the commander icon and hero buttons; the result decides the checks that follow.
        InitHeroContainer();

        // With neither a commander icon nor hero buttons there is nothing to place, so the
        // placement UI is hidden and the speed-up button is offered at once.
        if (mCommanderFightIcon == null &&
            mHeroButtons.Count == 0)
        {
            ShowFightSpeedUpButton();
            HerosBackground.SetActive(false);
            HidePlaceArmyHintText();
        }

        // Skill button ids index straight into SkillButtons; see InitSkillButtons for the range
        // check.
        InitSkillButtons(SkillManager.GetInstance().GetSkills());
        if (UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight))
        {
            goArmyHeroButtonAreas.SetActive(true);
        }
        else
        {
            HidePlaceArmyHintText();
        }

        Invoke("DelayFunc01", 0.1f);
       
        FightTimeIcon.SetActive(true);


        // Preselects the first hero button in the dictionary's enumeration order so a placement
        // target is active from the start.
        if (mHeroButtons.Count > 0)
        {
            int firstKey = 0;
            foreach (var item in mHeroButtons)
            {
                firstKey = item.Key;
                break;
            }

            mHeroButtons[firstKey].ArmySelect(null,null);
        }

        // Run after the hero container and skill buttons are built, so the skill power text's
        // position is read after they are created.
        CalSkillPowerEffectTargetScreenPos();

        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {       
           // King Defense modes swap in their own overlay instead of the enemy canvas and
           // remaining time display.
           UpdataKingDefenseUI(false);
        }

        // Rest scales for the bounce tweens below; until this runs they hold Vector3.one.
        mSkillPowerPointOriginScale = SkillPowerPoint.gameObject.transform.localScale;
        mSkillPowerIconOriginScale = SkillPowerIcon.gameObject.transform.localScale;

        // While the FirstFight guide is unfinished, exit, hero area and skill area stay hidden;
        // guide events such as SHOW_FIRST_SKILL_ICON and CLOSE_GUIDE_WORD reveal them step by
        // step.
        if (!UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight))
        {
            this.BtnExit.gameObject.SetActive(false);
            this.HerosBackground.SetActive(false);
            goArmyHeroButtonAreas.SetActive(false);
            SkillArea.SetActive(false);
        }
    }

    

    /// <summary>
    /// Removes every Messenger listener and click handler added in Awake and Start, and cancels a
    /// pending speed-up reveal so the coroutine cannot touch the button after the UI is gone.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener("KING_DEFENSE_SUCCESS_OK_BTN_CLICK", FightSpeedUpStop);
        Messenger.RemoveListener("ACTIVITY_KING_START_DEFENSE_BUTTON_CLICK", OnActivityKingDefenseStartBtnClick);
        Messenger.RemoveListener("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH", OnActivityKingDefenseLevelSwitch);

        Messenger.RemoveListener("SHOW_SECOND_SKILL_ICON", OnShowSecondSkillIcon);
        Messenger.RemoveListener("SHOW_FIRST_SKILL_ICON", OnShowFirstSkillIcon);
        Messenger.RemoveListener("CLOSE_GUIDE_WORD", OnCloseGuideWord);
        Messenger.RemoveListener("FIGHT_DIALOG_END", OnFightDialogEnd);
        Messenger.RemoveListener("HIDE_PLACE_ARMY_HINT", OnHidePlaceArmyHint);
        Messenger.RemoveListener("CLEAR_WHITE_LIST", OnClearWhiteListForGuide);
        Messenger.RemoveListener<SkillBaseData>("SHOW_SKILL_DETAIL_TIP", OnShowSkillDetailTip);
        Messenger.RemoveListener<int>("NOTIFY_ARMY_SELECT", OnArmySelectForUserGuide);
        Messenger.RemoveListener<bool>("NOTIFY_SKILLBTN_TOGGLE", OnSkillBtnToggle);
        Messenger.RemoveListener("NOTIFY_HIDE_SKILL_AREA", OnHideSkillArea);
        Messenger.RemoveListener("NOTIFY_SHOW_AII_SKILL_BUTTON", OnShowAllSkillButton);
        Messenger.RemoveListener("GAMEOVER", OnGameOver);

        EventTriggerManager.SetClickHandler(FightSpeedUpButton.gameObject, null);
        EventTriggerManager.SetClickHandler(SkipBtn.gameObject, null);
        EventTriggerManager.SetClickHandler(ResetLayoutBtn, null);
        EventTriggerManager.SetClickHandler(this.BtnExit.gameObject, null);

        Messenger.RemoveListener("COMMANDERPLACE", OnCommanderPlace);
        Messenger.RemoveListener<bool>("SHOW_SKILLBTNS", ShowSkillBtn);
        
        Messenger.RemoveListener<bool>("KINGDEF_NWXT_WAVE", UpdataKingDefenseUI);
         
        Messenger.RemoveListener<bool>("NOTIFY_SHOW_EXIT_BTN", OnShowExitBtn);
        Messenger.RemoveListener<bool>("NOTIFY_SHOW_SKILL_AREA", OnShowSkillArea);
        Messenger.RemoveListener("STOP_FIGHT_SPEED_UP", OnStopFightSpeedUp);

        if (mShowSpeedUpBtnCoroutine != null)
        {
            StopCoroutine(mShowSpeedUpBtnCoroutine);
        }
    }

    #region 事件接口

    /// <summary>
    /// The layout reset button is shown only during an ACTIVITY_KING_DEFENSE wave, after its start
    /// button is clicked.
    /// </summary>
    void OnActivityKingDefenseStartBtnClick()
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
        {
            ResetLayoutBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Hidden again on each level switch; OnResetLayoutBtnClick broadcasts this same event, so a
    /// reset also hides the button.
    /// </summary>
    void OnActivityKingDefenseLevelSwitch()
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
        {
            ResetLayoutBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Guide step: shows the skill area with only the button at index 1 active; the array needs at
    /// least two entries.
    /// </summary>
    void OnShowSecondSkillIcon()
    {
        SkillArea.SetActive(true);
        for (int index = 0; index < SkillButtons.Length; index++)
        {
            SkillButtons[index].SetActive(false);
        }

        SkillButtons[1].SetActive(true);
    }

    /// <summary>
    /// Guide step: shows the skill area with only the button at index 0 active.
    /// </summary>
    void OnShowFirstSkillIcon()
    {
        SkillArea.SetActive(true);
        for (int index = 0; index < SkillButtons.Length; index++)
        {
            SkillButtons[index].SetActive(false);
        }

        SkillButtons[0].SetActive(true);
    }

    void OnCloseGuideWord()
    {
        // The hero area appears only when the guide is at FirstFight step 1000; at other steps
        // closing the guide words leaves it as it is.
        if (UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.FirstFight
            && UserGuideManager.GetInstance().GetGuideStepInfo().Step == 1000)
        {
            goArmyHeroButtonAreas.SetActive(true);
        }
    }

    /// <summary>
    /// After the fight dialog, the placement hint is shown only when there is something to place
    /// and the mode is not a replay or King Defense.
    /// </summary>
    void OnFightDialogEnd()
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_VIDEO_REPLAY)
        {
            return;
        }

        if (mCommanderFightIcon == null && mHeroButtons.Count == 0)
        {
            HidePlaceArmyHintText();
            return;
        }

        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE
            && MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
        {
             PlaceArmyHintText.gameObject.SetActive(true);
        }      
    }

    void OnHidePlaceArmyHint()
    {
        HidePlaceArmyHintText();
    }

    /// <summary>
    /// Hides the skill detail tip when the guide clears its white list; no change if the tip is
    /// already hidden.
    /// </summary>
    void OnClearWhiteListForGuide()
    {
        if (!this.FightSkillDetailTip.gameObject.activeSelf)
        {
            return;
        }

        FightSkillDetailTip.gameObject.SetActive(false);
    }

    /// <summary>
    /// A null skill hides the tip; otherwise the tip is filled and moved beside the matching
    /// button.
    /// </summary>
    void OnShowSkillDetailTip(SkillBaseData data)
    {
        if (data == null)
        {
            if (FightSkillDetailTip.gameObject.activeSelf)
            {
                FightSkillDetailTip.gameObject.SetActive(false);
            }

            return;
        }

        FightSkillDetailTip.Init(data);

        if (!FightSkillDetailTip.gameObject.activeSelf)
        {
            FightSkillDetailTip.gameObject.SetActive(true);
        }

        // Vertical offset grows by 95 units per skill id, starting at 55: id 0 gives y = 55, id 2
        // gives y = 245.
        var y = 55 + 95 * data.Id;

        var localPos = FightSkillDetailTip.gameObject.transform.localPosition;
        localPos.y = y;

        FightSkillDetailTip.gameObject.transform.localPosition = localPos;         
    }

    /// <summary>
    /// Ignores armyID and selects the button with the smallest army id. The search starts from
    /// 1000000, so at least one button with a smaller key must exist, or the lookup below throws
    /// KeyNotFoundException.
    /// </summary>
    void OnArmySelectForUserGuide(int armyID)
    {
        int keyForHRZForUserGuide = 1000000;

        foreach (var item in mHeroButtons)
        {
            if (item.Key < keyForHRZForUserGuide)
            {
                keyForHRZForUserGuide = item.Key;
            }
        }

        mHeroButtons[keyForHRZForUserGuide].ArmySelect(null, null);   
    }

    void OnShowAllSkillButton()
    {
        for (int index = 0; index < SkillButtons.Length; index++)
        {
            SkillButtons[index].SetActive(true);
        }
    }

    void OnHideSkillArea()
    {
        SkillArea.SetActive(false);
    }

    /// <summary>
    /// Enabling adds every skill button to the event white list; false adds nothing and removes
    /// nothing.
    /// </summary>
    void OnSkillBtnToggle(bool bToggle)
    {
        if (bToggle)
        {
             for (int index = 0; index < SkillButtons.Length; index++)
             {
                 EventTriggerManager.AddWhiteList(SkillButtons[index]);  
             }
        }
    }

    void OnShowExitBtn(bool bShow)
    {
        BtnExit.gameObject.SetActive(bShow);
    }

    void OnShowSkillArea(bool bShow)
    {
        SkillArea.SetActive(bShow);
    }

    /// <summary>
    /// Resets speed-up to off and forces Time.timeScale to exactly 1, unlike FightSpeedUpStop,
    /// which divides out only the current multiple.
    /// </summary>
    void OnStopFightSpeedUp()
    {
        mCurFightSpeedUpMultiple = 1.0f;
        FightSpeedUpButton.spriteName = "button_js01";
        Time.timeScale = 1.0f;
    }

    #endregion

    /// <summary>
    /// Shared by the KINGDEF_NWXT_WAVE broadcast and Start. The enemy canvas is turned on first and
    /// then turned off again in the King Defense modes, where the remaining time is also hidden and
    /// the overlay is opened and filled for this wave or, with nextLevel true, the next.
    /// </summary>
    void UpdataKingDefenseUI(bool nextLevel)
    {
        HidePlaceArmyHintText();
        HerosBackground.SetActive(false);

        EnemyCanvas.SetActive(true);

        if (ActivityKingDefenseUI != null)
        {
            ActivityKingDefenseUI.SetActive(false);
        }

        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            EnemyCanvas.SetActive(false);
            GameRemainTime.SetActive(false);
            ActivityKingDefenseUI.SetActive(true);
            ActivityKingDefenseUI.GetComponent<KingDefenseCanvas>().OpenPanel(null);
            ActivityKingDefenseUI.GetComponent<KingDefenseCanvas>().InitKingDefenseInfo(nextLevel);
        }
    }

    void HidePlaceArmyHintText()
    {
        PlaceArmyHintText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Once the commander is placed, the next hero button is selected; with no hero buttons left,
    /// placement ends: the hint is hidden, the background slides away and the speed-up button is
    /// offered.
    /// </summary>
    void OnCommanderPlace()
    {
        if (mHeroButtons.Count > 0)
        {
            int firstKey = 0;
            foreach (var item in mHeroButtons)
            {
                firstKey = item.Key;
                break;
            }

            mHeroButtons[firstKey].ArmySelect(null, null);
        }
        else
        {
            HidePlaceArmyHintText();
            HerosBackgroundDoMove();
            ShowFightSpeedUpButton();
        }
    }

    /// <summary>
    /// Moves the hero background 150 units down from wherever it is now over 0.5 s; the target is
    /// relative, so each call moves it another 150.
    /// </summary>
    void HerosBackgroundDoMove()
    {
        var localpos = HerosBackground.transform.localPosition;
        localpos.y = localpos.y - 150f;

        HerosBackground.transform.DOLocalMove(localpos, 0.5f);
    }

    /// <summary>
    /// At game end any active speed-up is undone so the next scene starts at normal time scale.
    /// </summary>
    void OnGameOver()
    {
        if (Mathf.Abs(mCurFightSpeedUpMultiple - 1.0f) < 0.0001f)
        {
            return;
        }

        FightSpeedUpStop();
    }

    #region 摆阵重置

    /// <summary>
    /// Undoes the current King Defense wave: skill power returns to its wave-start value, the timer
    /// resets, the battle pauses, the level-switch event hides this button, the level is entered
    /// again through EnterNextLevel(false), and commander HP is refreshed.
    /// </summary>
    void OnResetLayoutBtnClick(GameObject go, PointerEventData data)
    {
        MonoSceneSingleton<FightSkillPowerManager>.GetInstance().SetCurSkillPower(MonoSingleton<MapDataManager>.GetInstance().SkillValueForDefenseWaveStart);
        MonoSceneSingleton<FightSceneController>.GetInstance().ResetTimeCount();
        MonoSceneSingleton<FightSceneController>.GetInstance().SetBattlePause();
        
        Messenger.Broadcast("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH"); 
        MonoSceneSingleton<ActivityKingDefenseFightScriptManager>.GetInstance().EnterNextLevel(false);
        MonoSceneSingleton<FightManager>.GetInstance().RefreshCommanderHP();
    }

    #endregion

    /// <summary>
    /// Broadcasts the skip before and after FightManager advances to the next defense level, so
    /// listeners can react on both sides of the level change.
    /// </summary>
    void OnSkipBtnClick(GameObject go, PointerEventData data)
    {
        Messenger.Broadcast("KING_DEFENSE_SKIP_WAVE");
        MonoSceneSingleton<FightManager>.GetInstance().EnterNextDefenseLevelForActivityKing();

        Messenger.Broadcast("KING_DEFENSE_SKIP_BTN_CLICK_IN_FIGHT");
    }

    /// <summary>
    /// Toggles between normal speed and the configured multiple. With a multiple of 2, the first
    /// click makes timeScale 1 * 2 = 2 and the second divides it back to 1. Clicks do nothing until
    /// the FirstFight guide is done.
    /// </summary>
    void FightSpeedUpBtnClick(GameObject go, PointerEventData data)
    {
        if (!UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight))
        {
            return;
        }

        if (mCurFightSpeedUpMultiple > 1.0f)
        {
            // Speed-up is turned off only if the active multiple matches the configured normal
            // multiple, within a float tolerance; any other multiple above 1 is left unchanged.
            if (Mathf.Abs(GlobalConfig.GetInstance().FightSpeedUpmultipleForNormal - mCurFightSpeedUpMultiple) < 0.0001f)
            {
                mCurFightSpeedUpMultiple = 1.0f;
                FightSpeedUpButton.spriteName = "button_js01";
                Time.timeScale /= GlobalConfig.GetInstance().FightSpeedUpmultipleForNormal;
            }
        }
        else
        {
            mCurFightSpeedUpMultiple = GlobalConfig.GetInstance().FightSpeedUpmultipleForNormal;
            FightSpeedUpButton.spriteName = "button_js02";
            Time.timeScale *= GlobalConfig.GetInstance().FightSpeedUpmultipleForNormal;
        }
    }

    /// <summary>
    /// Divides the active multiple out of Time.timeScale rather than setting it to 1, so other
    /// changes to the time scale survive; does nothing when speed-up is already off.
    /// </summary>
    void FightSpeedUpStop()
    {
        if (Mathf.Abs(mCurFightSpeedUpMultiple - 1.0f) < 0.0001f)
        {
            return;
        }

        FightSpeedUpButton.spriteName = "button_js01";
        Time.timeScale /= mCurFightSpeedUpMultiple;
        mCurFightSpeedUpMultiple = 1.0f;
    }

    /// <summary>
    /// Converts the skill power text's position to a 0 to 1 screen fraction for
    /// GetSkillPowerEffectTargetViewPos. The world position goes to screen space and then to a
    /// local point in the canvas, which is shifted by half the screen size times Rati and divided
    /// by the full size times Rati.
    /// </summary>
    void CalSkillPowerEffectTargetScreenPos()
    {
        Camera cam = MonoSceneSingleton<UICamera>.GetInstance().GetCamera();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(this.gameObject.GetComponent<Canvas>().transform as RectTransform,
                                                                cam.WorldToScreenPoint(SkillPowerPoint.gameObject.transform.position),
                                                                cam,
                                                                out mSkillPowerEffectTargetScreenPos);

        float standardScreenHorRes, standardScreenVerRes, RatiW, RatiH, Rati;
        standardScreenHorRes = this.gameObject.GetComponent<UnityEngine.UI.CanvasScaler>().referenceResolution.x;
        standardScreenVerRes = this.gameObject.GetComponent<UnityEngine.UI.CanvasScaler>().referenceResolution.y;

        RatiW = standardScreenHorRes / Screen.width;
        RatiH = standardScreenVerRes / Screen.height;
        // Rati is the smaller of the two reference-to-screen ratios. For a 1280x720 reference on a
        // 1920x1080 screen both are 0.667, so a local point of (0,0) becomes
        // (960*0.667)/(1920*0.667) = 0.5 on each axis.
        Rati = RatiW > RatiH ? RatiH : RatiW;

        // Screen.width / 2 is integer division, so on a 1921-pixel-wide screen the shift uses 960.
        mSkillPowerEffectTargetScreenPos.x += Screen.width / 2 * Rati;
        mSkillPowerEffectTargetScreenPos.y += Screen.height / 2 * Rati;

        mSkillPowerEffectTargetScreenPos.x /= Screen.width * Rati;
        mSkillPowerEffectTargetScreenPos.y /= Screen.height * Rati;

    }

    public Vector2 GetSkillPowerEffectTargetViewPos()
    {
        return mSkillPowerEffectTargetScreenPos;
    }

    void OnCaptainSkillImageDown(GameObject go, PointerEventData eventData)
    {

    }


    /// <summary>
    /// Schedules TempFunc01 by name to run 0.05 s later.
    /// </summary>
    void OnCaptainSkillImageUP(GameObject go, PointerEventData eventData)
    {
        Invoke("TempFunc01", 0.05f);
   }
    /// <summary>
    /// The pending coroutine that reveals the speed-up button after a delay; it is stopped before a
    /// new one starts and in OnDestroy and ShowSkillBtn.
    /// </summary>
    Coroutine mShowSpeedUpBtnCoroutine;
    /// <summary>
    /// Called after an army is placed. Its button entry is removed, and the selection moves on to
    /// the first remaining key, in enumeration order, that is at least data.id. If no such key
    /// exists, the closest smaller key is used. Example: after placing id 6 from 3, 5, 6, 8, id 8
    /// is chosen; after placing 8 from 3, 5, 8, id 5 is chosen. Only smaller keys within 999 of
    /// data.id count, because val starts at 1000.
    /// </summary>
    public void ArrangeHeroButtons(ArmyData data)
    {
        mHeroButtons.Remove(data.id);

        int keyForAfter = -1;
        int smallestKeyForBefore = -1;
        int val = 1000;

        foreach (var item in mHeroButtons)
        {
            if (item.Key < data.id)
            {
                if ((data.id - item.Key) < val)
                {
                    smallestKeyForBefore = item.Key;
                    val = data.id - item.Key;
                }

                continue;
            }
           
            keyForAfter = item.Key;
            break;
        }

        if (keyForAfter > -1)
        {
            mHeroButtons[keyForAfter].ArmySelect(null, null);
        }
        else if(smallestKeyForBefore > -1)
        {
            mHeroButtons[smallestKeyForBefore].ArmySelect(null, null);
        }
        else if (MonoSingleton<MapDataManager>.GetInstance().GetAttendCommanderInfo() != null  && mCommanderFightIcon != null)
        {
            MonoSceneSingleton<FightManager>.GetInstance().SelectArmy(MonoSceneSingleton<FightManager>.GetInstance().GetArmyDatas().Count - 1, mCommanderArmyButtonAnimator);
            mCommanderArmyButtonAnimator.GetButtonAnimator().SetBool("IsSelected", true);
        }
        else
        {
            HidePlaceArmyHintText();
            HerosBackgroundDoMove();
            ShowFightSpeedUpButton();
        }
    }

    IEnumerator ShowSpeedUpBtn(float delaySeconds)
    {
        yield return new WaitForSeconds(delaySeconds);
        FightSpeedUpButton.gameObject.SetActive(true);
        yield return null;
    }

    /// <summary>
    /// Offers the speed-up button, not before the FirstFight guide is done. With RemainMonCardDay
    /// above zero it appears at once; otherwise it appears once the fight has run the configured
    /// time, measured in real time from FightManager's begin time. Example: a need of 30 s with 12
    /// s elapsed waits 18 s; any elapsed time past the need gives no delay.
    /// </summary>
    void ShowFightSpeedUpButton()
    {
        if (!UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight))
        {
            return;
        }

        // Cancels an earlier pending reveal so at most one coroutine is waiting.
        if (mShowSpeedUpBtnCoroutine != null)
        {
            StopCoroutine(mShowSpeedUpBtnCoroutine);
        }

        if (PlayerManager.GetInstance().RemainMonCardDay > 0)
        {
            FightSpeedUpButton.gameObject.SetActive(true);
        }
        else
        {
            string timeStr = null;
            // King Defense modes take their delay from entry 100238, other modes from 100237;
            // float.Parse throws if the value is not a number.
            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            {
                timeStr = TableDataManager.GetInstance().shareconfigTable.GetString(100238, "value");
            }
            else
            {
                timeStr = TableDataManager.GetInstance().shareconfigTable.GetString(100237, "value");
            }

            float needTime = float.Parse(timeStr);
            float fightTime = Time.realtimeSinceStartup - MonoSceneSingleton<FightManager>.GetInstance().GetFightBeginTime();
            float delayTime = (needTime - fightTime) >= 0 ? (needTime - fightTime) : 0; ;

            mShowSpeedUpBtnCoroutine = StartCoroutine(ShowSpeedUpBtn(delayTime));
            
        }

        // The skip button exists only in ACTIVITY_KING_DEFENSE and follows whether the current
        // wave may be skipped.
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
        {
            if (MonoSingleton<MapDataManager>.GetInstance().CurWaveCanSkip)
            {
                SkipBtn.SetActive(true);
            }
            else
            {
                SkipBtn.SetActive(false);
            }
        }
       
    }

    /// <summary>
    /// Removes a hero's button by the name InitArmyButtons gave it; the map entry is removed
    /// separately in ArrangeHeroButtons.
    /// </summary>
    public void PlaceAArmyWhenBattle(ArmyData data)
    {
        Destroy(GameObject.Find("ArmyButton" + data.hero.id));
    }

    /// <summary>
    /// King Defense exits at once: speed-up is undone before the scene load so the time scale is
    /// restored, the entry mode is cleared and the base scene is loaded. Other modes first ask for
    /// confirmation.
    /// </summary>
    public void ExitButton(GameObject go, PointerEventData eventData)
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
        {
            MonoSingleton<MapDataManager>.GetInstance().ActivityViewType = ActivityCanvas.ActivityView.DEFENCE_OVER;

            FightSpeedUpStop();
            MapDataManager.GetInstance().SetEnterMapInfo(EnterMapModle.NONE);
            GSceneManager.GetInstance().LoadScene("fight_base_grassland_new");

        }
        else
        {
             MessageBoxManager.GetInstance().ShowMessageBoxSelect(Lang.GetUIString(213802), OnExit, Lang.GetUIString(213801), string.Empty);
        }
    }

    public void RemoveAFightHeroPanel(FightHeroPanel tempPanel)
    {
    }


    /// <summary>
    /// Called with the message box choice; only a confirmation ends the fight, and it ends as a
    /// failure.
    /// </summary>
    private void OnExit(bool Tempb = false)
    {
        if (Tempb == false)
            return;

        MonoSceneSingleton<FightManager>.GetInstance().GameOver(EFightResult.Fail);
    }

    /// <summary>
    /// Writes the formatted fight time into the Timer's Text component.
    /// </summary>
    public void SetFightTime(float time)
    {
        Timer.GetComponent<Text>().text = Util.FormatTimeMMSS(time);
    }

    public void Restart()   // back to the scene the fight was started from, as VideoReplay.OnBack
    {
        GSceneManager.GetInstance().LoadScene(MonoSingleton<MapDataManager>.GetInstance().PreviousSceneIsMain() ? GlobalConfig.GetInstance().MainSceneName : "map");
    }

    public void ScoutAttack()   // the scout's attack: in the attack cooldown it offers the clearing, as the map point's Attack
    {
        if (PlayerData.GetInstance().GetCurFightCDTime() > 0)
        {
            PlayerData.GetInstance().OnClearFightCDClick();
        }
        else
        {
            MonoSingleton<MapDataManager>.GetInstance().NetDoAttack();
        }
    }

    /// <summary>
    /// The panel is filled before it is activated, so it has its hero list when it first appears.
    /// </summary>
    public void ShowSuccessCanves(List<msg_MapFightHeroes> fightHeroList)
    {
        SuccessCanves.GetComponent<FightSuccess>().InitPanel(fightHeroList);
        SuccessCanves.SetActive(true);
    }

    public void ShowFailedCanves(List<msg_MapFightHeroes> fightHeroList)
    {
        FailedCanves.GetComponent<FightFailed>().InitPanel(fightHeroList);
        FailedCanves.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the placement row: old children are destroyed, the commander icon comes first
    /// unless the guide's current group is FirstFight, then one button per army.
    /// </summary>
    void InitHeroContainer()
    {
        //英雄头像
        ClearHeroContainer();
        //指挥官头像
        if (UserGuideManager.GetInstance().GetGuideStepInfo().Group != GuideGroupEnum.FirstFight)
        {
            InitCommanderIcon();
        }
        //英雄头像
        InitArmyButtons(Common.Base.MonoSceneSingleton<FightManager>.GetInstance().GetArmyDatas());
    }

    public void KingDefInitHeroContainer()
    {
        InitHeroContainer();
    }

    /// <summary>
    /// Destroys children from last to first. Unity's Destroy takes effect at the end of the frame,
    /// so the old buttons still exist during this loop.
    /// </summary>
    private void ClearHeroContainer()
    {
        for (int i = herosContainer.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(herosContainer.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Without an attending commander no icon is created and mCommanderFightIcon stays as it was,
    /// null unless an icon was created earlier; Start and OnFightDialogEnd test it to see whether
    /// anything is left to place.
    /// </summary>
    void InitCommanderIcon()
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetAttendCommanderInfo() == null)
        {
            return;
        }

        mCommanderFightIcon = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/UIFight/ImageCommandIconKuang")) as GameObject;
        mCommanderFightIcon.transform.SetParent(herosContainer.transform);
        mCommanderFightIcon.transform.localPosition = Vector3.zero;
        mCommanderFightIcon.transform.localScale = Vector3.one;
        mCommanderArmyButtonAnimator = mCommanderFightIcon.GetComponent<FightArmyButtonAnimator>();
    }

    /// <summary>
    /// DEFENSE and the King Defense modes get no hero buttons.
    /// </summary>
    public void InitArmyButtons(List<ArmyData> armys)
    {
        if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
            || MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
            return;

        /// 有没有指挥官
        int n = MonoSingleton<MapDataManager>.GetInstance().GetAttendCommanderInfo() == null ? armys.Count : armys.Count - 1;
        // When a commander attends, the last army in the list is skipped and gets no button, since
        // the commander is placed through its own icon.
        for (int index = 0; index < n; index++)
        {
            var btn = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Control/ArmyButton")) as GameObject;
            // The name is what PlaceAArmyWhenBattle later finds and destroys.
            btn.name = "ArmyButton" + armys[index].hero.id;
            var heroPanel = btn.GetComponent<FightHeroPanel>();
            heroPanel.InitHeroPanel(armys[index]);
            btn.transform.SetParent(herosContainer.transform);
            btn.transform.localPosition = Vector3.zero;
            btn.transform.localScale = Vector3.one;
            btn.SetActive(true);

            // Dictionary.Add throws if two armies share an id, so army ids must be unique.
            mHeroButtons.Add(armys[index].id, heroPanel);
        }

    }

    /// <summary>
    /// Each non-null skill whose Id lies in 0 to SkillButtons.Length - 1 activates and fills the
    /// button at that index; other ids are skipped. It also registers a use counter and warms
    /// caches so the first cast does not have to load assets.
    /// </summary>
    public void InitSkillButtons(SkillTreasureData[] skills)
    {
        for (int i = 0; i < skills.Length; i++)
        {
            if (skills[i] == null)
            {
                continue;
            }

            if (skills[i].Id < SkillButtons.Length && skills[i].Id >= 0)
            {
                SkillButtons[skills[i].Id].gameObject.SetActive(true);

                SkillButtons[skills[i].Id].GetComponent<FightSkillPanelHandler>().Init(skills[i]);

                var fightSkillPanelCtl = SkillButtons[skills[i].Id].GetComponent<FightSkillPanel>();
                fightSkillPanelCtl.InitSkillPanel(skills[i]);
                fightSkillPanelCtl.SetNeedPowerPointTextValue(skills[i].SkillNeedPowerBase);

                // The ready effect shows when current skill power already covers the base cost,
                // for example cost 3 with 5 power.
                if (skills[i].SkillNeedPowerBase <= Common.Base.MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower())
                {
                    fightSkillPanelCtl.ShowCanUseEffect();
                }
                else
                {
                    fightSkillPanelCtl.HideCanUseEffect();
                }

                MonoSceneSingleton<FightSkillPowerManager>.GetInstance().AddUseSkillCountInfo(skills[i].Id);

                // Summon skills pre-build their armies and sound; an effects value that is empty
                // or "-1" means no effect prefab is pooled.
                if (skills[i].Kind == SkillKind.SummonSkill)
                {
                    CacheSummonArmy((skills[i] as SkillSummonData), FightManager.GetInstance().GetMyArmySide());
                    ResourcePreCacheManager.GetInstance().AddAudioClipCache((skills[i] as SkillSummonData).sound);

                    if ((skills[i] as SkillSummonData).effects.Length > 0 && (skills[i] as SkillSummonData).effects != "-1")                      
                    {
                        string path = "Prefab/Skills/" + (skills[i] as SkillSummonData).effects;
                        GameObject obj = Util.LoadResource<GameObject>(path);

                        // Nine inactive copies of the effect go into the reusable pool under its
                        // resource path.
                        const int CircleUseCount = 9;
                        for (int j = 0; j < CircleUseCount; ++j)
                        {
                           GameObject tmpObj = (GameObject)GameObject.Instantiate(obj);
                           tmpObj.SetActive(false);

                           ResourcePreCacheManager.GetInstance().AddCanCircleUseResource(path, tmpObj);
                        }
                    }
                }
                else if (skills[i].Kind == SkillKind.NormalSkill)
                {
                    ResourcePreCacheManager.GetInstance().AddSkillGameObjectCache("Prefab/Skills/" + (skills[i] as SkillNormalData).effect);
                    ResourcePreCacheManager.GetInstance().AddAudioClipCache((skills[i] as SkillNormalData).effectAudio);
                    

                    if ((skills[i] as SkillNormalData).PreEffect.Length > 0 && (skills[i] as SkillNormalData).PreEffect != "-1") 
                    {
                        string path = "Prefab/Skills/halo/" + (skills[i] as SkillNormalData).PreEffect;
                        GameObject obj = Util.LoadResource<GameObject>(path);

                        const int CircleUseCount = 9;

                        for (int j = 0; j < CircleUseCount; ++j)
                        {
                            GameObject tmpObj = (GameObject)GameObject.Instantiate(obj);
                            tmpObj.SetActive(false);

                            ResourcePreCacheManager.GetInstance().AddCanCircleUseResource(path, tmpObj);
                        }
                    }
                }               
            }
        }
    }

    /// <summary>
    /// Pre-builds seven armies for a summon skill: one from the template plus six deep copies, each
    /// with a fresh id for the given side, all registered under the skill id. ShowSkillBtn clears
    /// these through KingDefenseClearSummonArmy before it builds them again.
    /// </summary>
    void CacheSummonArmy(SkillSummonData summonData, ArmySide side)
    {
        ArmyData tmpArmy = SkillManager.GetInstance().MakeSummonArmyData(summonData);
        tmpArmy.mSide = side;
        tmpArmy.id = MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(tmpArmy.mSide);
        MonoSceneSingleton<ArmyFactory>.GetInstance().GenerateArmyForCache(tmpArmy);
        MonoSceneSingleton<FightManager>.GetInstance().AddInitiativeSummonSkillArmyID(summonData.Id, tmpArmy.id);

        const int CircleUseCount = 6;
        for (int i = 0; i < CircleUseCount; ++i)
        {
            // Each copy is a deep copy so it gets its own id without changing the template.
            ArmyData tmpArmy1 = Util.DeepCopy(tmpArmy);
            tmpArmy1.id = MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(tmpArmy1.mSide);
            MonoSceneSingleton<ArmyFactory>.GetInstance().GenerateArmyForCache(tmpArmy1);
            MonoSceneSingleton<FightManager>.GetInstance().AddInitiativeSummonSkillArmyID(summonData.Id, tmpArmy1.id);
        }
    }

    /// <summary>
    /// Ends a captain skill drag. The drop preview and arrow are hidden first, and no skill is cast
    /// when the pointer is released over UI or the current skill is not enabled.
    /// </summary>
    public void OnCaptainSkillImageDragEnd(GameObject obj,PointerEventData eventData)
    {
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().HidePreDropEffect();
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().HideSkillArrow();

        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            return;
        }

        if (!MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurrentSkillEnable())
        {
            return;
        }

        // LandTrace runs while FightManager is in CAPTAIN_SKILL_DROP state; the state is then set
        // back to READY.
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.CAPTAIN_SKILL_DROP);
        Util.LandTrace();
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.READY);    
    }

    /// <summary>
    /// Turns the skill and hero panels on or off between King Defense phases. On true, use counts
    /// and summon armies are cleared before InitSkillButtons builds them again; on false all skill
    /// buttons are hidden.
    /// </summary>
    void ShowSkillBtn(bool b)
    {
        if (b)
        {
            MonoSceneSingleton<FightSkillPowerManager>.GetInstance().ClearAllUseSkillCount();
            MonoSceneSingleton<FightManager>.GetInstance().KingDefenseClearSummonArmy();
            InitSkillButtons(SkillManager.GetInstance().GetSkills());
        }
        else
        {
            for (int index = 0; index < SkillButtons.Length; index++)
            {
                SkillButtons[index].SetActive(false);
            }
        }

        HeroPanel.SetActive(b);
        if (b == true)
            ClearHeroContainer();

        // In both cases any speed-up and pending reveal are cancelled and the speed and skip
        // buttons are hidden before being offered again below.
        if (mShowSpeedUpBtnCoroutine != null)
        {
            StopCoroutine(mShowSpeedUpBtnCoroutine);
        }
        FightSpeedUpStop();
        FightSpeedUpButton.gameObject.SetActive(false);
        SkipBtn.SetActive(false);
        
        // The reveal is offered here only with no attending commander, and always uses entry
        // 100238 for its delay, whatever the mode.
        if (b && MonoSingleton<MapDataManager>.GetInstance().GetAttendCommanderInfo() == null)
        {
            if (PlayerManager.GetInstance().RemainMonCardDay > 0)
            {
                FightSpeedUpButton.gameObject.SetActive(true);
            }
            else
            {
                string timeStr = TableDataManager.GetInstance().shareconfigTable.GetString(100238, "value");
                float needTime = float.Parse(timeStr);
                float fightTime = Time.realtimeSinceStartup - MonoSceneSingleton<FightManager>.GetInstance().GetFightBeginTime();
                float delayTime = (needTime - fightTime) >= 0 ? (needTime - fightTime) : 0; ;
               
                mShowSpeedUpBtnCoroutine = StartCoroutine(ShowSpeedUpBtn(delayTime));
            }

            if (MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
            {
                if (MonoSingleton<MapDataManager>.GetInstance().CurWaveCanSkip)
                {
                    SkipBtn.SetActive(true);
                }
                else
                {
                    SkipBtn.SetActive(false);
                }
            }
        }
    }

    #region 技能按钮环动画
    /// <summary>
    /// Viewport fraction, 0 to 1 on each axis, computed by CalSkillPowerEffectTargetScreenPos and
    /// returned as is by GetSkillPowerEffectTargetViewPos.
    /// </summary>
    Vector2 mSkillPowerEffectTargetScreenPos = new Vector2();   
    #endregion

    #region 耐力值缩放
    Vector3        mSkillPowerPointOriginScale  = Vector3.one;    
    Vector3        mSkillPowerIconOriginScale   = Vector3.one;
    /// <summary>
    /// Bounce settings: grow to 1.2 times the rest scale in up to 0.1 s, then shrink back in 0.07
    /// s.
    /// </summary>
    float          mSkillPowerPointScale        = 1.2f;
    float          mSkillPowerPointExpandTime   = 0.1f;
    float          mSkillPowerPointShrinkTime   = 0.07f;

    /// <summary>
    /// Bounces the skill power icon. DOKill(false) stops a running bounce where it is, and the grow
    /// time is scaled by how much growth is left, so repeated calls keep a steady pace. Example:
    /// rest 1 and current 1.1 give (1.2 - 1.1) / (1 * 0.2) * 0.1 = 0.05 s; from rest the full 0.1 s
    /// is used.
    /// </summary>
    public void SkillPowerIconDoMove()
    {   
        SkillPowerIcon.gameObject.transform.DOKill(false);

        var time = (mSkillPowerIconOriginScale.x * mSkillPowerPointScale - SkillPowerIcon.gameObject.transform.localScale.x) / (mSkillPowerIconOriginScale.x * (mSkillPowerPointScale - 1.0f)) * mSkillPowerPointExpandTime;

        SkillPowerIcon.gameObject.transform.DOScale(mSkillPowerIconOriginScale * mSkillPowerPointScale, time).OnComplete(SkillPowerIconDoMove2);
    }

    /// <summary>
    /// Second half of the bounce, run on completion of the grow tween: back to the rest scale with
    /// an OutQuint ease.
    /// </summary>
    public void SkillPowerIconDoMove2()
    {
        SkillPowerIcon.gameObject.transform.DOScale(mSkillPowerIconOriginScale, mSkillPowerPointShrinkTime).SetEase(Ease.OutQuint);
    }

    /// <summary>
    /// Same bounce as the icon, applied to the skill power number with its own rest scale.
    /// </summary>
    public void SkillPowerPointTextDoMove()
    {
        SkillPowerPoint.gameObject.transform.DOKill(false);

        var time = (mSkillPowerPointOriginScale.x * mSkillPowerPointScale - SkillPowerPoint.gameObject.transform.localScale.x) / (mSkillPowerPointOriginScale.x * (mSkillPowerPointScale - 1.0f)) * mSkillPowerPointExpandTime;         
 
        SkillPowerPoint.gameObject.transform.DOScale(mSkillPowerPointOriginScale * mSkillPowerPointScale, time).OnComplete(SkillPowerPointTextDoMove2);
    }

    public void SkillPowerPointTextDoMove2()
    {
        SkillPowerPoint.gameObject.transform.DOScale(mSkillPowerPointOriginScale, mSkillPowerPointShrinkTime).SetEase(Ease.OutQuint);
    }

    #endregion
}
