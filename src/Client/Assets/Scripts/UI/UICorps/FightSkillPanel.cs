/*
 * Drives one skill button on the battle screen, either a normal skill that costs power points or a
 * commander skill. Start subscribes to Messenger events and OnDestroy removes them along the same
 * split. Buttons coordinate selection by broadcast: selecting one sends
 * STOP_FIGHT_SKILL_BUTTON_ANIM and PRE_USE_SKILL, and every other button then clears its highlight
 * and selected animation. Update runs the cooldown from CD in milliseconds. Power changes recolor
 * the cost text, toggle the ready effect and may show the skill range again.
 */
using Common.Base;
using Common.Tools;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class FightSkillPanel : MonoBehaviour
{
    /// <summary>
    /// Inspector flag that decides which events Start and OnDestroy subscribe to; mIsCommanderSkill
    /// is set separately by InitSkillPanel from the data type and gates clicks and the cost text.
    /// </summary>
    public bool IsCommanderSkill = false;
    public Text NeedPowerPoint;
    public AtlasImage SkillIcon;
    public Image CD;
    public GameObject UIEffect;
    public GameObject CommanderUIEffect;
    public SkillBaseData mData;
    private float mCDTime = 0;
    private Animator mAnimator;
    /// <summary>
    /// Cost last set by SetNeedPowerPointTextValue, compared against FightSkillPowerManager's
    /// current power.
    /// </summary>
    private int mCurNeedPowerPoint;
    private bool mIsCommanderSkill;
    /// <summary>
    /// Captured in Start so the pulse tween scales from the original scale rather than a mid-tween
    /// one.
    /// </summary>
    private Vector3 mSkillPowerPointOriginScale = Vector3.one;
    // Use this for initialization
    void Start()
    {
        if (NeedPowerPoint != null)
        {
            mSkillPowerPointOriginScale = NeedPowerPoint.gameObject.transform.localScale;
        }

        if (!IsCommanderSkill)
        {
            // Normal skills react to power changes; commander skills instead react to the
            // commander skill starting.
            Messenger.AddListener<int>("SKILL_POWER_VALUE_CHANGE",SkillPowerValueChange);
        }
        else
        {
            Messenger.AddListener("NOTIFY_CANMDER_SKILL_START", OnCommanderSkillStart);
        }
        Messenger.AddListener<int>("STOP_FIGHT_SKILL_BUTTON_ANIM", OnStopSlectedAnim);
        Messenger.AddListener<GameObject>("PRE_USE_SKILL", OnSkillSelected);
        Messenger.AddListener("PRE_ARMY_PLACE", OnPrePlaceArmy);
        mAnimator = GetComponent<Animator>();
        EventTriggerManager.SetClickHandler(gameObject, SkillSelect);
    }

    void Update()
    {
        if (mData == null)
        {
            return;
        }
        if (!mData.Enable)
        {
            // Example: with CD 5000 ms, after 2 s the fill is 1 - 2000/5000 = 0.6. When the
            // cooldown completes, the skill is enabled, CAPTAINSKILLTIP true is broadcast and, for
            // a commander skill, CommanderUIEffect is turned on.
            if (mCDTime*1000 >= mData.CD)
            {
                mData.Enable = true;
                CD.fillAmount = 0;
                Messenger.Broadcast<bool>("CAPTAINSKILLTIP", true);
                if (mIsCommanderSkill)
                {
                     CommanderUIEffect.SetActive(true);
                }
            }
            else
            {
                mCDTime += Time.deltaTime;
                CD.fillAmount = 1 - mCDTime*1000/mData.CD;
            }
        }
        else
        {
            mCDTime = 0;
        }
    }

    void OnCommanderSkillStart()
    {
        // Hides the commander effect until Update turns it on again at the end of a cooldown.
        CommanderUIEffect.SetActive(false);
    }

    /// <summary>
    /// Commander skills ignore clicks here. For other skills, the click marks the skill selected,
    /// puts FightManager into SELECT_SKILL and stops the other skill and hero button animations. It
    /// also brightens the icon with the cached material, loading it from Resources if the cache
    /// returns null.
    /// </summary>
    public void SkillSelect(GameObject go, PointerEventData eventData)
    {
        if (mIsCommanderSkill)
        {
            return;
        }
        
        Singleton<SkillManager>.GetInstance().SkillSelected(mData.Id);
        MonoSceneSingleton<FightManager>.GetInstance().setState(FightManagerState.SELECT_SKILL);
        MonoSingleton<AudioPlayer>.GetInstance().PlayAudio("snd_button_click");
        // Sent with this skill's Id, so OnStopSlectedAnim on this same button skips itself.
        Messenger.Broadcast<int>("STOP_FIGHT_SKILL_BUTTON_ANIM", mData.Id);
        MonoSceneSingleton<FightManager>.GetInstance().StopCurSelectedFightHeroPanelAnim();
        SkillIcon.material = MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetMaterialCache("Materials/UIBright");
        if (SkillIcon.material == null)
        {
            SkillIcon.material = Util.LoadResource<Material>("Materials/UIBright");
        }

        // Other buttons clear their highlight in OnSkillSelected; this button's handler returns
        // early because it compares the sender object.
        Messenger.Broadcast<GameObject>("PRE_USE_SKILL", gameObject);
        if (mCurNeedPowerPoint <= MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower())
        {
            // The range is shown only when current power covers the cost.
            Messenger.Broadcast<bool>("SHOW_SKILL_RANGE", true);
        }

        if (mAnimator != null)
        {
            mAnimator.SetBool("IsSelected", true);
        }

        Messenger.Broadcast("NOTIFY_FIGHT_SKILL_SELECT");
    }

    /// <summary>
    /// mIsCommanderSkill is only ever set to true here. Enable is forced to true on init, so a
    /// newly set skill starts ready with an empty CD overlay.
    /// </summary>
    public void InitSkillPanel(SkillBaseData data)
    {
        if (data is CommanderSkillData)
        {
            mIsCommanderSkill = true;
        }
        mData = data;

        gameObject.SetActive(true);
        SkillIcon.spriteName = mData.Icon;

        if (mData != null)
        {
            mData.Enable = true;
        }

        if (mData.Enable)
        {
            CD.fillAmount = 0;
        }
        else
        {
            CD.fillAmount = 1;
        }
    }
    
    public void SetNeedPowerPointTextValue(int point)
    {
        if (mIsCommanderSkill)
        {
            return;
        }

        mCurNeedPowerPoint = point;
        NeedPowerPoint.text = point.ToString();
        SetNeedPowerPointTextColor();
    }

    private void SetNeedPowerPointTextColor()
    {
        if (mIsCommanderSkill)
        {
            return;
        }

        // Turning from red to white pulses the cost text once; text that was already white is not
        // pulsed again.
        if (mCurNeedPowerPoint <= Common.Base.MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower())
        {
            if (NeedPowerPoint.color == Color.red)
            {
                SkillPowerPointTextDoMove();
            } 
            NeedPowerPoint.color = Color.white;
        }
        else
        {
            NeedPowerPoint.color = Color.red;
        }
    }

    /// <summary>
    /// PRE_ARMY_PLACE clears the highlight and selected state on every skill button.
    /// </summary>
    private void OnPrePlaceArmy()
    {
        SkillIcon.material = null;
        if (mAnimator != null)
        {
            mAnimator.SetBool("IsSelected", false);
        }
    }
    private void OnStopSlectedAnim(int excludeID)
    {
        if (excludeID == mData.Id)
        {
            return;
        }
        if (mAnimator != null)
        {
            mAnimator.SetBool("IsSelected", false);
        }
    }

    private void OnSkillSelected(GameObject obj)
    {
        if (obj == gameObject)
        {
            return;
        }
        SkillIcon.material = null;
        if (mAnimator != null)
        {
            mAnimator.SetBool("IsSelected", false);
        }
    }

    private void SkillPowerValueChange(int powerValueBeforeChange)
    {
        SetNeedPowerPointTextColor();

        if (mCurNeedPowerPoint <= MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower())
        {
            ShowCanUseEffect();
        }
        else
        {
            HideCanUseEffect();
        }

        // A selected skill that becomes affordable broadcasts SHOW_SKILL_RANGE true again.
        if (mAnimator.GetBool("IsSelected") && mCurNeedPowerPoint <= MonoSceneSingleton<FightSkillPowerManager>.GetInstance().GetCurSkillPower())
        {
            Messenger.Broadcast<bool>("SHOW_SKILL_RANGE", true);
        }
    }

    void OnDestroy()
    {
        if (!IsCommanderSkill)
        {
            Messenger.RemoveListener<int>("SKILL_POWER_VALUE_CHANGE", SkillPowerValueChange);
        }
        else
        {
            Messenger.RemoveListener("NOTIFY_CANMDER_SKILL_START", OnCommanderSkillStart);
        }
        Messenger.RemoveListener<int>("STOP_FIGHT_SKILL_BUTTON_ANIM", OnStopSlectedAnim);
        Messenger.RemoveListener<GameObject>("PRE_USE_SKILL", OnSkillSelected);
        Messenger.RemoveListener("PRE_ARMY_PLACE", OnPrePlaceArmy);
        EventTriggerManager.SetClickHandler(gameObject, null);
    }

    public void ShowCanUseEffect()
    {
        // Returns early when the effect is missing or already in the target state, so SetActive is
        // called only on a real change.
        if (UIEffect == null || UIEffect.gameObject.activeSelf)
        {
            return;
        }

        UIEffect.SetActive(true);
    }

    public void HideCanUseEffect()
    {
        if (UIEffect == null || !UIEffect.gameObject.activeSelf)
        {
            return;
        }

        UIEffect.SetActive(false);
    }

    public void SkillPowerPointTextDoMove()
    {
        // Kills any running tween on the transform first, then scales to 1.2 times the original
        // over 0.1 s and chains back to the original over 0.07 s with OutQuint.
        NeedPowerPoint.gameObject.transform.DOKill();
        NeedPowerPoint.gameObject.transform.DOScale(mSkillPowerPointOriginScale*1.2f, 0.1f).OnComplete(SkillPowerPointTextDoMove2);
    }

    public void SkillPowerPointTextDoMove2()
    {
        NeedPowerPoint.gameObject.transform.DOScale(mSkillPowerPointOriginScale, 0.07f).SetEase(Ease.OutQuint);
    }
}
