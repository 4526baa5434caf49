/*
 * Drives a character's Animator from a state value and times the hit of attack and skill clips
 * with its own clock. SetState resets that clock and plays the clip whose name sits at the state's
 * index in AnimationNames. For attack or skill only, Update fires the hit once at AttackHitTime
 * and returns to idle at ClipLength. Pause and Resume stop and restart both that clock and the
 * Animator's speed.
 */
using UnityEngine;

/// <summary>
/// 角色动画状态机：按状态播放 Animator 中同名动画。
/// 攻击动画在 AttackHitTime 秒时发出动画事件 AnimaAttackHit，统帅技能动画此时放出技能；攻击/技能动画播完回到 idle。
/// </summary>
public class AnimationController : MonoBehaviour
{
    /// <summary>
    /// The order must match the AnimationState values, since SetState indexes this array by
    /// (int)state.
    /// </summary>
    public static string[] AnimationNames = { "idle", "move", "attack", "skill", "death", "dead" };

    public AnimationState state = AnimationState.idle;
    public float AttackHitTime = 0.3f;      // 攻击动画的打击帧（秒）
    public float ClipLength = 0.6f;         // 攻击、技能动画长度（秒）

    private Animator mAnimator;
    /// <summary>
    /// Seconds spent in the current attack or skill state; SetState resets it.
    /// </summary>
    private float mStateTime;
    /// <summary>
    /// Makes the hit fire once per state entry.
    /// </summary>
    private bool mHitSent;
    private bool mPausing;
    private float mSpeedBeforePause = 1f;

    void Awake()
    {
        mAnimator = GetComponentInChildren<Animator>();
    }

    void Update()
    {
        // Other states, such as move or death, play on without timing.
        if (mPausing || (state != AnimationState.attack && state != AnimationState.skill))
        {
            return;
        }
        mStateTime += Time.deltaTime;
        if (state == AnimationState.attack && !mHitSent && mStateTime >= AttackHitTime)
        {
            mHitSent = true;
            SendMessage("AnimaAttackHit");
        }
        if (state == AnimationState.skill && !mHitSent && mStateTime >= AttackHitTime)   // the commander's skill clip: the skill goes off
        {
            mHitSent = true;
            CommanderSkillManager skills = Common.Base.MonoSceneSingleton<CommanderSkillManager>.GetInstance();
            skills.StartSkill(transform.position);
            if (skills.CurSkillData.AreaType == CommanderAreaType.Circle)   // at the spot: the rush ends (a road's ends at its end)
            {
                // A zero position with type NONE clears the army's target lock.
                GetComponent<FightObject>().GetArmy().SetTargetPositionLock(Vector3.zero, Common.Base.ArmyMoveTargetType.NONE);
            }
        }
        // With the defaults, the hit fires at 0.3 s and the state returns to idle at 0.6 s.
        if (mStateTime >= ClipLength)
        {
            SetState(AnimationState.idle);
        }
    }

    public void SetState(AnimationState newState)
    {
        state = newState;
        mStateTime = 0f;
        mHitSent = false;
        // none (-1) only sets the state; using it as an index would throw.
        if (newState != AnimationState.none)
        {
            PlayAnimationByName(AnimationNames[(int)newState]);
        }
    }

    public void PlayAnimationByName(string animationName)
    {
        if (mAnimator != null)
        {
            mAnimator.Play(animationName, 0, 0f);
        }
    }

    public void Pause()
    {
        mPausing = true;
        if (mAnimator != null)
        {
            // Saved so Resume can restore a speed other than 1.
            mSpeedBeforePause = mAnimator.speed;
            mAnimator.speed = 0f;
        }
    }

    public void Resume()
    {
        mPausing = false;
        if (mAnimator != null)
        {
            mAnimator.speed = mSpeedBeforePause;
        }
    }
}
