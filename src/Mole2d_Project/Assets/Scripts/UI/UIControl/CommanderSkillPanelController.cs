/*
 * Drag-and-drop control for the commander skill button in battle. Touch down cancels any selected
 * hero skill and, if allowed, sets FightManager to CAPTAIN_SKILL_DRAGING. While that state holds,
 * Update and drag events refresh the placement preview. Touch up either cancels back to READY or
 * drops the skill. mCanInteractive, toggled by a guide message, gates dragging and dropping but
 * not the cancelling on touch down. A guide tip is also shown or hidden based on the base building
 * level.
 */
using UnityEngine;
using Common.Base;

public class CommanderSkillPanelController : MonoBehaviour {

    public GameObject guideTip;
    public GameObject btnEffect;

    /// <summary>
    /// Starts true; OnToggleForGuide can turn the button off and on again.
    /// </summary>
    private bool mCanInteractive = true;

    void Awake()
    {
        EventTriggerManager.SetDownHandler(gameObject, OnTouchDown);
        EventTriggerManager.SetDragHandler(gameObject, OnTouchDrag);
        EventTriggerManager.SetUpHandler(gameObject, OnTouchUp);

        Messenger.AddListener<bool>("NOTIFY_COMMANDER_SKILLBTN_TOGGLE", OnToggleForGuide);
        Messenger.AddListener("NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_BTN", OnShowAnimationForUserGuide);
        
    }

    // Use this for initialization
    void Start ()
    {
        Messenger.AddListener<bool>("CAPTAINSKILLTIP", OnCaptainTipChange);
        // The tip stays visible only while the base building level is at or below
        // Captain_Skill_Tips_Level.
        if (guideTip != null)
        {
            if (PlayerData.GetInstance().GetBaseBuildingLevel() > GlobalConfig.GetInstance().Captain_Skill_Tips_Level)
            {
                guideTip.gameObject.SetActive(false);
            }
        }

	}

    void OnShowAnimationForUserGuide()
    {
        Messenger.Broadcast<Vector3>("NOTIFY_SHOW_COMMANDER_SKILL_GUIDE_ANIMATION_TO_ANIMATION", gameObject.transform.position);
    }

    void OnToggleForGuide(bool bToggle)
    {
        mCanInteractive = bToggle;
        if (bToggle)
        {
            // Turning the button back on also adds it to the event trigger white list.
            EventTriggerManager.AddWhiteList(gameObject);
        }
    }

    void OnCaptainTipChange(bool arg1)
    {
        if (guideTip != null)
        {
            if (PlayerData.GetInstance().GetBaseBuildingLevel() <= GlobalConfig.GetInstance().Captain_Skill_Tips_Level)
            {
                guideTip.gameObject.SetActive(arg1);
            }
            else
            {
                guideTip.gameObject.SetActive(false);
            }
           // Hiding the tip also hides the button effect, but only when guideTip is set.
           if(arg1 == false)
               btnEffect.gameObject.SetActive(arg1);
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<bool>("CAPTAINSKILLTIP", OnCaptainTipChange);
        Messenger.RemoveListener<bool>("NOTIFY_COMMANDER_SKILLBTN_TOGGLE", OnToggleForGuide);
    }

    void OnTouchDown(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        // A skill id above -1 means a hero skill is selected; it is deselected and its range and
        // button animation are stopped first.
        if (SkillManager.GetInstance().GetCurrentSelectedSkillId() > -1)
        {
            Messenger.Broadcast<bool>("SHOW_SKILL_RANGE", false);
            SkillManager.GetInstance().SkillSelected(-1);
            Messenger.Broadcast<int>("STOP_FIGHT_SKILL_BUTTON_ANIM", -1);
        }

        MonoSceneSingleton<FightManager>.GetInstance().StopCurSelectedFightHeroPanelAnim();
        // The state resets to READY even when the button then refuses to start a drag.
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.READY);

        if (!mCanInteractive)
        {
            return;
        }
        if (!MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurrentSkillEnable())
        {
            return;
        }
        btnEffect.gameObject.SetActive(true);
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.CAPTAIN_SKILL_DRAGING);
        Messenger.Broadcast<bool>("SHOW_SKILL_RANGE", true);
    }

    void OnTouchDrag(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {
        if (!mCanInteractive)
        {
            return;
        }
        PreReleaseCommanderSkill();
    }

    void PreReleaseCommanderSkill()
    {
        if (!MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurrentSkillEnable())
        {
            return;
        }

        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.CAPTAIN_SKILL_DRAGING);
        // Over UI, the drop preview and arrow are hidden and no land trace is made.
        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            MonoSceneSingleton<CommanderSkillManager>.GetInstance().HidePreDropEffect();
            MonoSceneSingleton<CommanderSkillManager>.GetInstance().HideSkillArrow();
            return;
        }
        Util.LandTrace();
    }

    void OnTouchUp(GameObject obj, UnityEngine.EventSystems.PointerEventData data)
    {

        // The range display is hidden on every release, even when interaction is off.
        Messenger.Broadcast<bool>("SHOW_SKILL_RANGE", false);
        if (!mCanInteractive)
        {
            return;
        }
        btnEffect.gameObject.SetActive(false);
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().HidePreDropEffect();
        MonoSceneSingleton<CommanderSkillManager>.GetInstance().HideSkillArrow();
        // Releasing over UI cancels the drag without casting.
        if (Util.IsPointerOverUIObject(Input.mousePosition))
        {
            if (MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.CAPTAIN_SKILL_DRAGING)
            {
                MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.READY);
            }
            

            return;
        }

        if (!MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurrentSkillEnable())
        {
            if (MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.CAPTAIN_SKILL_DRAGING)
            {
                MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.READY);
            }
            return;
        }

        // The state is CAPTAIN_SKILL_DROP only for this LandTrace call, which the drag preview
        // also makes under CAPTAIN_SKILL_DRAGING; setting READY right after stops Update from
        // previewing again.
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.CAPTAIN_SKILL_DROP);
        Util.LandTrace();
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.READY);

        if(guideTip != null)
           guideTip.gameObject.SetActive(false);
    }

	void Update () {
        // Runs the preview every frame while dragging, so it follows the pointer even when no drag
        // event arrives.
        if (MonoSceneSingleton<FightManager>.GetInstance().GetFightManagerState() == FightManagerState.CAPTAIN_SKILL_DRAGING)
        {
            PreReleaseCommanderSkill();
        }
	}
}
