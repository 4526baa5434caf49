/*
 * Applies one timed effect to the game object it is attached to, either once or repeatedly, and
 * reverses it when the duration runs out. Init stores the ImpactData and applies the effect at
 * once when the frequency is zero or less; otherwise Update applies it every frequency
 * milliseconds. Each numeric application adds its delta to a running total, which
 * UnImpactGameObject subtracts at the end unless the data's end type is constant. RemoveImpact
 * undoes the effect, informs the ImpactControllerManager on the same object, and destroys the
 * component. GeneralAddAttribute applies a single untracked stat change to any target.
 */
using UnityEngine;
using Common.Base;
using System;
/// <summary>
/// There is one component per active impact, and several can sit on the same object and stack,
/// since each numeric impact adds and later subtracts only its own deltas.
/// </summary>
public class ImpactController : MonoBehaviour
{

    /// <summary>
    /// Update reads this every frame, so Init must run before the first Update, as the manager does
    /// right after AddComponent. Frequency and GetDuration are in milliseconds.
    /// </summary>
    private ImpactData mData;

    /// <summary>
    /// The manager that created this impact; it is used here only by the SHIELD undo to drop the
    /// manager's shield reference.
    /// </summary>
    private ImpactControllerManager mControllerManager;

    /// <summary>
    /// Seconds since the first Update, converted to milliseconds when compared against the
    /// duration.
    /// </summary>
    private float mLastTime = 0.0f;

    /// <summary>
    /// Seconds since the last periodic application. It is reset to zero rather than reduced by one
    /// period, so the overshoot within a frame is dropped and ticks drift slightly later.
    /// </summary>
    private float mFrequencyTime = 0.0f;

    /// <summary>
    /// Sum of every delta applied so far, in the units of the stat touched; the undo subtracts
    /// exactly this. Example: HpMaxPercent at 0.1 applied twice from 200 adds 20 and then 22, so 42
    /// is removed and the maximum goes back to 200.
    /// </summary>
    private float mPropertyTotalChangedValue = 0.0f;

    /// <summary>
    /// Instance spawned by the AddEffect case, kept so the undo can destroy it.
    /// </summary>
    private GameObject mAddedEffect;

    /// <summary>
    /// Animation state captured before ChangeAnimation played its clip, restored on undo.
    /// </summary>
    private AnimationState mOrAnimationState = AnimationState.none;

    void Start()
    {

    }

    /// <summary>
    /// The periodic check runs before the expiry check. On the frame where both thresholds are
    /// reached, the last tick is applied and then undone together with all earlier ticks.
    /// </summary>
    void Update()
    {
        // A frequency of zero or less means Init already applied the effect once, so there is no
        // periodic step.
        if(mData.frequency > 0)
        {
            mFrequencyTime += Time.deltaTime;
            // Time is kept in seconds and the data in milliseconds, hence the factor 1000. The
            // first tick comes after one full period: frequency 500 applies at about 0.5 s, 1.0 s,
            // 1.5 s and so on, never at time zero.
            if (mFrequencyTime * 1000.0f >= (float)mData.frequency)
            {
                mFrequencyTime = 0.0f;
                // Each tick recomputes its delta from the current stats, so percent-based types
                // compound from tick to tick.
                ImpactGameObject();
            }
        }
        mLastTime += Time.deltaTime;
        // Expiry check in milliseconds. Destroy inside RemoveImpact takes effect after this
        // frame's update loop, so this component does not update again afterwards.
        if (mLastTime * 1000.0f >= (float)mData.GetDuration())
        {
            RemoveImpact();
        }
    }


    /// <summary>
    /// Must be called right after AddComponent. A one-shot impact takes effect in the same frame it
    /// is added; a periodic one waits for its first period in Update.
    /// </summary>
    public void Init(ImpactData data, ImpactControllerManager manager)
    {
        mData = data;
        mControllerManager = manager;
        if (mData.frequency <= 0)
        {
            ImpactGameObject();
        }
    }

    /// <summary>
    /// The manager reads the duration through this to decide whether a new pause impact should
    /// replace this one.
    /// </summary>
    public ImpactData GetData()
    {
        return mData;
    }

    /// <summary>
    /// Undo comes first, while mData and the running total are still intact. The manager is fetched
    /// from this object rather than taken from mControllerManager, and its RemoveImpact looks
    /// entries up by type only. Destroy removes just this component, not the game object.
    /// </summary>
    public void RemoveImpact()
    {
        UnImpactGameObject();
        gameObject.GetComponent<ImpactControllerManager>().RemoveImpact(mData);
        Destroy(this);
    }

    /// <summary>
    /// Applies one stat change to target immediately, with the same rounding as ImpactGameObject,
    /// but keeps no total and has no undo, so reversing it is up to the caller. Only numeric stat
    /// types appear in this switch; any other ImpactType, such as AddEffect or SHIELD, matches no
    /// case and changes nothing. A missing component on target also means no change.
    /// </summary>
    public static void GeneralAddAttribute(GameObject target, ImpactType type, float value)
    {
        Attackable attackable = null;
        MoveController moveContoller = null;
        AttackController attackController = null;
        switch (type)
        {
            case ImpactType.HpMax:
                {
                    attackable = target.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        // Flat values are rounded up through a decimal ceiling: 12.3 becomes 13
                        // and -12.3 becomes -12. Raising the maximum raises current HP by the same
                        // amount, while lowering it does not touch current HP here.
                        int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(value)));
                        attackable.SetHpMax(attackable.GetHpMax() + temp);
                        if (temp > 0)
                        {
                            attackable.SetHp(attackable.GetHp() + temp, SetHpSource.NONE);
                        }
                    }
                    break;
                }
            case ImpactType.HpCurrent:
                {
                    attackable = target.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(value)));
                        attackable.SetHp(attackable.GetHp() + temp, SetHpSource.NONE);
                    }
                    break;
                }
            case ImpactType.HpMaxPercent:
                {
                    attackable = target.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        // Percent of the present maximum: 200 * 0.1 = 20, so the maximum becomes
                        // 220 and current HP rises by the truncated 20. A negative value lowers
                        // only the maximum.
                        float temp = attackable.GetHpMax() * value;
                        attackable.SetHpMax(Mathf.RoundToInt(attackable.GetHpMax() + temp));
                        if (temp > 0.0f)
                        {
                            attackable.SetHp(attackable.GetHp() + (int)temp, SetHpSource.NONE);
                        }
                    }
                    break;
                }
            case ImpactType.HpCurrentPercent:
                {
                    attackable = target.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        // Percent of current HP, truncated toward zero: 55 HP at 0.1 gives 5, and
                        // at -0.1 gives -5.
                        int temp = (int)(attackable.GetHp() * value);
                        attackable.SetHp(Mathf.RoundToInt(attackable.GetHp() + temp), SetHpSource.NONE);
                    }
                    break;
                }
            case ImpactType.Guard:
                {
                    attackable = target.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(value)));
                        attackable.GetDamageData().guardAddition += temp;
                    }
                    break;
                }
            case ImpactType.GuardPercent:
                {
                    attackable = target.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        // Percent types add the raw factor with no rounding, unlike the flat types
                        // above.
                        attackable.GetDamageData().guardFactor += value;
                    }
                    break;
                }
            case ImpactType.Damage:
                {
                    attackable = target.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        // Only the field matching the target's own damage type changes. A damage
                        // type that is neither physical nor magic gets nothing.
                        if (attackable.GetDamageData().Type == DamageType.Physical)
                        {
                            int d = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(value)));
                            attackable.GetDamageData().physicalDamageAddition += d;
                        }
                        else if (attackable.GetDamageData().Type == DamageType.Magic)
                        {
                            int d = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(value)));
                            attackable.GetDamageData().magicalDamageAddition += d;
                        }
                    }
                    break;
                }
            case ImpactType.DamagePercent:
                {
                    attackable = target.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        if (attackable.GetDamageData().Type == DamageType.Physical)
                        {
                            attackable.GetDamageData().physicalDamageFactor += value;
                        }
                        else if (attackable.GetDamageData().Type == DamageType.Magic)
                        {
                            attackable.GetDamageData().magicalDamageFactor += value;
                        }
                    }
                    break;
                }
            case ImpactType.MagicalDamageDec:
                {
                    attackable = target.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        int d = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(value)));
                        // Rounded up like the other flat values, even though it is added to a
                        // field named as a factor.
                        attackable.GetDamageData().magicalDamageDecFactor += d;
                    }
                    break;
                }
            case ImpactType.MoveSpeed:
                {
                    moveContoller = target.GetComponent<MoveController>();
                    // Uses Unity's object truth test, which is false for a missing component as
                    // well as for a destroyed one.
                    if (moveContoller)
                    {
                        // Movement speed takes the raw float; only the integer stats are rounded.
                        moveContoller.AddMoveSpeed(value);
                    }
                    break;
                }
            case ImpactType.MoveSpeedPercent:
                {
                    moveContoller = target.GetComponent<MoveController>();
                    if (moveContoller)
                    {
                        moveContoller.AddMoveSpeedFactor(value);
                    }
                    break;
                }
            case ImpactType.AttackDistance:
                {
                    attackController = target.GetComponent<AttackController>();
                    if (attackController)
                    {
                        int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(value)));
                        // Range and interval are whole numbers, so the value is rounded up first,
                        // e.g. 1.2 adds 2.
                        attackController.AddAttackRange(temp);
                    }
                    break;
                }
            case ImpactType.AttackInterval:
                {
                    attackController = target.GetComponent<AttackController>();
                    if (attackController)
                    {
                        //攻击
                        int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(value)));
                        attackController.AddAttackInterval(temp);
                    }
                    break;
                }
            case ImpactType.AttackIntervalPercent:
                {
                    attackController = target.GetComponent<AttackController>();
                    if (attackController)
                    {
                        attackController.AddAttackIntervalFactor(value);
                    }
                    break;
                }
            case ImpactType.CurHpOfMaxHpPercent:
                {
                    attackable = target.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        // Percent of the maximum added to current HP: HpMax 300 at 0.05 adds 15,
                        // and the sum is rounded to an int.
                        float temp = attackable.GetHpMax() * value;
                        attackable.SetHp(Mathf.RoundToInt(attackable.GetHp() + temp), SetHpSource.NONE);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Applies one tick of mData to this object. Numeric cases compute the delta from stats as they
    /// are at this moment and add it to mPropertyTotalChangedValue before changing the stat.
    /// Non-numeric cases instead store what the undo needs, namely the spawned effect or the
    /// previous animation state, or register with another component.
    /// </summary>
    private void ImpactGameObject()
    {
        Attackable attackable = null;
        MoveController moveContoller = null;
        AttackController attackController = null;
        switch (mData.type)
        {
            case ImpactType.HpMax:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(mData.GetOpValue())));
                        // The rounded integer is recorded, not the raw value, so the undo
                        // subtracts exactly what was added.
                        mPropertyTotalChangedValue += temp;
                        attackable.SetHpMax(attackable.GetHpMax() + temp);
                        if (temp > 0)
                        {
                            // Only a gain raises current HP; a loss of maximum leaves current HP
                            // as it is.
                            attackable.SetHp(attackable.GetHp() + temp, SetHpSource.NONE);
                        }
                    }
                    break;
                }
            case ImpactType.HpCurrent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(mData.GetOpValue())));
                        mPropertyTotalChangedValue += temp;
                        attackable.SetHp(attackable.GetHp() + temp, SetHpSource.NONE);
                    }
                    break;
                }
            case ImpactType.HpMaxPercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        // The float delta is recorded unrounded. The maximum is rounded after
                        // adding it and current HP gets it truncated, so the undo rounds again
                        // when it subtracts.
                        float temp = attackable.GetHpMax() * mData.GetOpValue();
                        mPropertyTotalChangedValue += temp;
                        attackable.SetHpMax(Mathf.RoundToInt(attackable.GetHpMax() + temp));
                        if (temp > 0.0f)
                        {
                            attackable.SetHp(attackable.GetHp() + (int)temp, SetHpSource.NONE);
                        }
                    }
                    break;
                }
            case ImpactType.HpCurrentPercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        // Truncated to an int before both recording and applying, so the total and
                        // the actual HP change agree.
                        int temp = (int)(attackable.GetHp() * mData.GetOpValue());
                        mPropertyTotalChangedValue += temp;
                        attackable.SetHp(Mathf.RoundToInt(attackable.GetHp() + temp), SetHpSource.NONE);
                    }
                    break;
                }
            case ImpactType.Guard:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(mData.GetOpValue())));
                        mPropertyTotalChangedValue += temp;
                        // Guard and the other flat additions below record their rounded value too,
                        // keeping apply and undo symmetric.
                        attackable.GetDamageData().guardAddition += temp;
                    }
                    break;
                }
            case ImpactType.GuardPercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        float temp = mData.GetOpValue();
                        mPropertyTotalChangedValue += temp;
                        attackable.GetDamageData().guardFactor += temp;
                    }
                    break;
                }
            case ImpactType.Damage:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        // Both branches record into the same total. The undo checks the damage
                        // type again when it runs to pick which field to lower.
                        if (attackable.GetDamageData().Type == DamageType.Physical)
                        {
                            int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(mData.GetOpValue())));
                            mPropertyTotalChangedValue += temp;
                            attackable.GetDamageData().physicalDamageAddition += temp;
                        }
                        else if (attackable.GetDamageData().Type == DamageType.Magic)
                        {
                            int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(mData.GetOpValue())));
                            mPropertyTotalChangedValue += temp;
                            attackable.GetDamageData().magicalDamageAddition += temp;
                        }

                    }
                    break;
                }
            case ImpactType.DamagePercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        if (attackable.GetDamageData().Type == DamageType.Physical)
                        {
                            float temp = mData.GetOpValue();
                            mPropertyTotalChangedValue += temp;
                            attackable.GetDamageData().physicalDamageFactor += temp;
                        }
                        else if (attackable.GetDamageData().Type == DamageType.Magic)
                        {
                            float temp = mData.GetOpValue();
                            mPropertyTotalChangedValue += temp;
                            attackable.GetDamageData().magicalDamageFactor += temp;
                        }
                    }
                    break;
                }
            case ImpactType.MagicalDamageDec:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(mData.GetOpValue())));
                        mPropertyTotalChangedValue += temp;
                        attackable.GetDamageData().magicalDamageDecFactor += temp;
                    }
                    break;
                }
            case ImpactType.MoveSpeed:
                {
                    moveContoller = gameObject.GetComponent<MoveController>();
                    if (moveContoller)
                    {
                        // The raw float is recorded and applied twice through GetOpValue, so both
                        // calls are expected to return the same value.
                        mPropertyTotalChangedValue += mData.GetOpValue();
                        moveContoller.AddMoveSpeed(mData.GetOpValue());
                    }
                    break;
                }
            case ImpactType.MoveSpeedPercent:
                {
                    moveContoller = gameObject.GetComponent<MoveController>();
                    if (moveContoller)
                    {
                        mPropertyTotalChangedValue += mData.GetOpValue();
                        moveContoller.AddMoveSpeedFactor(mData.GetOpValue());
                    }
                    break;
                }
            case ImpactType.AttackDistance:
                {
                    attackController = gameObject.GetComponent<AttackController>();
                    if (attackController)
                    {
                        int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(mData.GetOpValue())));
                        mPropertyTotalChangedValue += temp;
                        attackController.AddAttackRange(temp);
                    }
                    break;
                }
            case ImpactType.AttackInterval:
                {
                    attackController = gameObject.GetComponent<AttackController>();
                    if (attackController)
                    {
                        //攻击
                        int temp = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(mData.GetOpValue())));
                        mPropertyTotalChangedValue += temp;
                        attackController.AddAttackInterval(temp);
                    }
                    break;
                }
            case ImpactType.AttackIntervalPercent:
                {
                    attackController = gameObject.GetComponent<AttackController>();
                    if (attackController)
                    {
                        float temp = mData.GetOpValue();
                        mPropertyTotalChangedValue += temp;
                        attackController.AddAttackIntervalFactor(temp);
                    }
                    break;
                }
            case ImpactType.CurHpOfMaxHpPercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        float temp = attackable.GetHpMax() * mData.GetOpValue();
                        mPropertyTotalChangedValue += temp;
                        attackable.SetHp(Mathf.RoundToInt(attackable.GetHp() + temp), SetHpSource.NONE);
                    }
                    break;
                }
            case ImpactType.AddEffect:
                {
                    // The prefab path is the effect name followed by the object's
                    // ImpactEffectNameSuffix under Prefab/Effects, so this case needs a
                    // WorldObject on the object.
                    string path = String.Format("Prefab/Effects/{0}{1}", mData.GetAddEffectName(), gameObject.GetComponent<WorldObject>().ImpactEffectNameSuffix);
                    // The shared effects cache is checked first. On a miss the prefab is loaded
                    // and stored, so later impacts with the same path skip the load.
                    GameObject go = MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetEffectsCache(path) as GameObject;
                    if(go == null)
                    {
                        go = ResourceLoader.LoadResource<GameObject>(path, null);
                        MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddEffectsCache(path, go);
                    }
                    // Parenting with unit local scale and zero local position makes the instance
                    // follow the object. The reference is kept so the undo can destroy this copy
                    // only.
                    mAddedEffect = Instantiate(go) as GameObject;
                    if (mAddedEffect != null)
                    {
                        mAddedEffect.transform.SetParent(gameObject.transform);
                        mAddedEffect.transform.localScale = Vector3.one;
                        mAddedEffect.transform.localPosition = Vector3.zero;
                    }
                    break;
                }
            case ImpactType.ChangeAnimation:
                {
                    AnimationController ac = gameObject.GetComponent<AnimationController>();
                    if (ac != null)
                    {
                        // The current state is captured before the new clip plays, so undo can
                        // return to it even though the clip is chosen by name.
                        mOrAnimationState = ac.state;
                        ac.PlayAnimationByName(mData.GetChangeAnimationName());
                    }
                    break;
                }
            case ImpactType.ClearOrEffect:
                {
                    PersistentEffectController persistentEffectController = gameObject.GetComponent<PersistentEffectController>();
                    if(persistentEffectController!=null)
                    {
                        // Persistent effects stay hidden for the impact's lifetime; the undo calls
                        // ShowAll.
                        persistentEffectController.HideAll();
                    }
                    break;
                }
            case ImpactType.ChangeMaterial:
                {
                    MaterialChange materialChange = gameObject.GetComponent<MaterialChange>();
                    if(materialChange)
                    {
                        // The material is swapped by name, and the undo calls ResetMaterial rather
                        // than restoring a name.
                        materialChange.ChangeMaterial(mData.GetChangeMaterialName());
                    }
                    break;
                }
            case ImpactType.PauseAnimation:
                {
                    WorldObject worldObject = gameObject.GetComponent<WorldObject>();
                    if (worldObject != null)
                    {
                        // Pawns pause both animation and attack. Buildings pause whichever tower
                        // and barrack controllers are present. A pawn must carry both
                        // AnimationController and AttackController, because these results are used
                        // without a null check.
                        if (worldObject.WOType == WorldObjectType.Pawn)
                        {
                            gameObject.GetComponent<AnimationController>().Pause();
                            gameObject.GetComponent<AttackController>().Pause();
                        }
                        else if (worldObject.WOType == WorldObjectType.Building)
                        {
                            TowerController tc = gameObject.GetComponent<TowerController>();
                            if (tc != null)
                            {
                                tc.Pause();
                            }
                            BarrackController bc = gameObject.GetComponent<BarrackController>();
                            if (bc != null)
                            {
                                bc.Pause();
                            }
                        }
                    }
                    break;
                }
            case ImpactType.PauseMove:
                {
                    moveContoller = gameObject.GetComponent<MoveController>();
                    if (moveContoller != null)
                    {
                        // Movement and attack pauses are separate types, so each can be applied
                        // and lifted on its own.
                        moveContoller.Pause();
                    }
                    break;
                }
            case ImpactType.PauseAttack:
                {
                    attackController = gameObject.GetComponent<AttackController>();
                    if (attackController != null)
                    {
                        attackController.Pause();
                    }
                    break;
                }
            case ImpactType.SHIELD:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    // Registers this controller as the object's shield, and the manager keeps the
                    // same reference in its shield slot. An Attackable must be present, since it
                    // is used without a null check.
                    attackable.SetShieldImpactController(this);
                    break;
                }
            case ImpactType.MagicalDamageDecPercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        float temp = mData.GetOpValue();
                        mPropertyTotalChangedValue += temp;
                        // Recorded as a float and added without rounding, like the other percent
                        // types.
                        attackable.GetDamageData().MagicalDamageDecPercent += temp;
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Reverses what ImpactGameObject did using the recorded total rather than recomputing from
    /// mData, so stat changes made since then do not alter the amount removed. With a constant end
    /// type every change stays, including spawned effects, pauses and the shield registration. The
    /// total is not reset here, so this should run once per impact; RemoveImpact calls it.
    /// </summary>
    public void UnImpactGameObject()
    {
        if (mData.endType == EndType.constant)
        {
            return;
        }
        Attackable attackable = null;
        MoveController moveContoller = null;
        AttackController attackController = null;
        switch (mData.type)
        {
            case ImpactType.HpMax:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        // For HpMax the total only ever holds whole numbers, so the cast loses
                        // nothing. Only the maximum is lowered; current HP is left unchanged here.
                        int temp = (int)mPropertyTotalChangedValue;
                        attackable.SetHpMax(attackable.GetHpMax() - temp);
                    }
                    break;
                }
            case ImpactType.HpCurrent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        int temp = (int)mPropertyTotalChangedValue;
                        // Takes back the HP gained or lost over all ticks: two ticks of +10 remove
                        // 20 from current HP, whatever the HP is now.
                        attackable.SetHp(attackable.GetHp() - temp, SetHpSource.NONE);
                    }
                    break;
                }
            case ImpactType.HpMaxPercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        float temp = mPropertyTotalChangedValue;
                        // The float total is subtracted and then rounded: 242 - 42 gives 200.
                        attackable.SetHpMax(Mathf.RoundToInt(attackable.GetHpMax() - temp));
                    }
                    break;
                }
            case ImpactType.HpCurrentPercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        float temp = mPropertyTotalChangedValue;
                        // Subtracts the summed truncated deltas, not a percent of the present HP.
                        attackable.SetHp(Mathf.RoundToInt(attackable.GetHp() - temp), SetHpSource.NONE);
                    }
                    break;
                }
            case ImpactType.Guard:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        int temp = (int)mPropertyTotalChangedValue;
                        attackable.GetDamageData().guardAddition -= temp;
                    }
                    break;
                }
            case ImpactType.GuardPercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        float temp = mPropertyTotalChangedValue;
                        attackable.GetDamageData().guardFactor -= temp;
                    }
                    break;
                }
            case ImpactType.Damage:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        // The damage type is read again now; the field lowered is whichever one
                        // matches the type at removal.
                        if (attackable.GetDamageData().Type == DamageType.Physical)
                        {
                            int temp = (int)mPropertyTotalChangedValue;
                            attackable.GetDamageData().physicalDamageAddition -= temp;
                        }
                        else if (attackable.GetDamageData().Type == DamageType.Magic)
                        {
                            int temp = (int)mPropertyTotalChangedValue;
                            attackable.GetDamageData().magicalDamageAddition -= temp;
                        }
                    }
                    break;
                }
            case ImpactType.DamagePercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        if (attackable.GetDamageData().Type == DamageType.Physical)
                        {
                            float temp = mPropertyTotalChangedValue;
                            attackable.GetDamageData().physicalDamageFactor -= temp;
                        }
                        else if (attackable.GetDamageData().Type == DamageType.Magic)
                        {
                            float temp = mPropertyTotalChangedValue;
                            attackable.GetDamageData().magicalDamageFactor -= temp;
                        }
                    }
                    break;
                }
            case ImpactType.MagicalDamageDec:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        int temp = (int)mPropertyTotalChangedValue;
                        attackable.GetDamageData().magicalDamageDecFactor -= temp;
                    }
                    break;
                }
            case ImpactType.MoveSpeed:
                {
                    moveContoller = gameObject.GetComponent<MoveController>();
                    if (moveContoller)
                    {
                        // Negating the total undoes every tick in a single call.
                        moveContoller.AddMoveSpeed(-mPropertyTotalChangedValue);
                    }
                    break;
                }
            case ImpactType.MoveSpeedPercent:
                {
                    moveContoller = gameObject.GetComponent<MoveController>();
                    if (moveContoller)
                    {
                        moveContoller.AddMoveSpeedFactor(-mPropertyTotalChangedValue);
                    }
                    break;
                }
            case ImpactType.AttackDistance:
                {
                    attackController = gameObject.GetComponent<AttackController>();
                    if (attackController)
                    {
                        int temp = (int)mPropertyTotalChangedValue;
                        // The integer total is negated because ranges and intervals were added as
                        // rounded ints.
                        attackController.AddAttackRange(-temp);
                    }
                    break;
                }
            case ImpactType.AttackInterval:
                {
                    attackController = gameObject.GetComponent<AttackController>();
                    if (attackController)
                    {
                        //攻击
                        int temp = (int)mPropertyTotalChangedValue;
                        attackController.AddAttackInterval(-temp);
                    }
                    break;
                }
            case ImpactType.AttackIntervalPercent:
                {
                    attackController = gameObject.GetComponent<AttackController>();
                    if (attackController)
                    {
                        float temp = mPropertyTotalChangedValue;
                        attackController.AddAttackIntervalFactor(-temp);
                    }
                    break;
                }
            case ImpactType.CurHpOfMaxHpPercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        float temp = mPropertyTotalChangedValue;
                        attackable.SetHp(Mathf.RoundToInt(attackable.GetHp() - temp), SetHpSource.NONE);
                    }
                    break;
                }
            case ImpactType.AddEffect:
                {
                    // Guards against an instance that was never created or has already been
                    // removed.
                    if (mAddedEffect != null)
                    {
                        Destroy(mAddedEffect);
                        mAddedEffect = null;
                    }
                    break;
                }
            case ImpactType.ChangeAnimation:
                {
                    AnimationController ac = gameObject.GetComponent<AnimationController>();
                    if (ac != null)
                    {
                        // The saved state is set back directly instead of replaying a clip by
                        // name.
                        ac.SetState(mOrAnimationState);
                    }
                    break;
                }
            case ImpactType.ClearOrEffect:
                {
                    PersistentEffectController persistentEffectController = gameObject.GetComponent<PersistentEffectController>();
                    if (persistentEffectController != null)
                    {
                        // Shows again what the apply step hid.
                        persistentEffectController.ShowAll();
                    }
                    break;
                }
            case ImpactType.ChangeMaterial:
                {
                    MaterialChange materialChange = gameObject.GetComponent<MaterialChange>();
                    if (materialChange)
                    {
                        materialChange.ResetMaterial();
                    }
                    break;
                }
            case ImpactType.PauseAnimation:
                {
                    WorldObject worldObject = gameObject.GetComponent<WorldObject>();
                    if (worldObject != null)
                    {
                        if (worldObject.WOType == WorldObjectType.Pawn)
                        {
                            // Mirrors the apply branch: the object type decides which controllers
                            // resume, and a pawn again needs both components.
                            gameObject.GetComponent<AnimationController>().Resume();
                            gameObject.GetComponent<AttackController>().Resume();
                        }
                        else if (worldObject.WOType == WorldObjectType.Building)
                        {
                            TowerController tc = gameObject.GetComponent<TowerController>();
                            if (tc != null)
                            {
                                tc.Resume();
                            }
                            BarrackController bc = gameObject.GetComponent<BarrackController>();
                            if (bc != null)
                            {
                                bc.Resume();
                            }
                        }
                    }
                    break;
                }
            case ImpactType.PauseMove:
                {
                    moveContoller = gameObject.GetComponent<MoveController>();
                    if (moveContoller != null)
                    {
                        moveContoller.Resume();
                    }
                    break;
                }
            case ImpactType.PauseAttack:
                {
                    attackController = gameObject.GetComponent<AttackController>();
                    if (attackController != null)
                    {
                        attackController.Resume();
                    }
                    break;
                }
            case ImpactType.MagicalDamageDecPercent:
                {
                    attackable = gameObject.GetComponent<Attackable>();
                    if (attackable != null)
                    {
                        float temp = mPropertyTotalChangedValue;
                        // Subtracts the same float total that was added during apply.
                        attackable.GetDamageData().MagicalDamageDecPercent -= temp;
                    }
                    break;
                }
            case ImpactType.SHIELD:
                {
                    // The manager's reference is cleared first so it no longer points at this
                    // component, and then the object's Attackable is unregistered.
                    mControllerManager.ClearShieldImpact();
                    attackable = gameObject.GetComponent<Attackable>();
                    attackable.ClearShieldImpactController();
                    break;
                }
        }
    }
}
