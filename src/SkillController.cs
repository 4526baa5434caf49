/*
 * Carries out one cast skill from the SkillNormalData that Init must supply before Start runs.
 * Once casts play audio and hit a single time at start; Standing casts play audio and hit every
 * interval until their duration ends. Rand casts stop their own particles, pick dropCount random
 * points and spawn an effect clone at each one, spread over the duration, with each drop hitting
 * within the small radius. Each hit turns the source side into a target side, waits
 * effectDelayTime seconds, asks FightManager for targets, applies damage tagged by skill kind and
 * adds the impact buffs. Update counts lifetime in seconds, and the millisecond fields are
 * compared against it times 1000.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Base;

/// <summary>
/// 技能容器控制组件
/// </summary>
public class SkillController : MonoBehaviour
{
    #region 技能数据

    /// <summary>
    /// 技能控制组件数据
    /// </summary>
    private SkillNormalData mData;

    #region 计时器
    /// <summary>
    /// 对象创建后的存在时间
    /// </summary>
    private float mDurationTime;

    /// <summary>
    /// 当前触动发次数
    /// </summary>
    private int mTriggerTime;
	#endregion
	#endregion
    /// <summary>
    /// 技能特效
    /// </summary>
    public GameObject skillEffect;
	
	/// <summary>
	/// Random drop points made in Start and read by index in CreateRangeEffect and
	/// IEImpactTargetRange, so the list must hold at least dropCount points.
	/// </summary>
	private List<Vector3> positions;
	
    #region MonoBehaviour Methond
    /// <summary>
    /// The camera shake at the end runs for every skill type.
    /// </summary>
    void Start()
    {
		if (mData.type == SkillType.Once)
        {
			MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetAudioClipCache(mData.effectAudio));
            ImpactTarget();
        }

        //触发一生存期内持续时间
        if (mData.type == SkillType.Standing)
        {
			MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetAudioClipCache(mData.effectAudio));
        }

        //触发范围随机
        if (mData.type == SkillType.Rand)
        {
            GetComponentInChildren<ParticleSystem>().Stop();
            // Points are drawn within the skill radius minus the per-drop radius, and
            // CreateRangeEffect then places one drop at each point.
            positions = Singleton<RandomControler>.GetInstance().GetAVector03(transform.position,mData.radius - mData.rangeSkillSmallRadius ,mData.dropCount);
            StartCoroutine(CreateRangeEffect(mData.interval, mData.dropCount, transform.position));
        }

        Camera.main.GetComponent<CameraShake>().Shake(mData.shakeId);
    }

    void Update()
    {
        mDurationTime += Time.deltaTime;
		
        if(mData.type == SkillType.Standing)
		{
			if ( mDurationTime * 1000 >= mData.duration)
            {
                Destroy(gameObject);
            }

            // With an interval of 500 ms, the first hit fires on the first frame (mTriggerTime 0),
            // then at 0.5 s, 1.0 s and so on. Destroy takes effect at the end of the frame, so a
            // hit can still fire in the frame where the duration is reached.
            if (mDurationTime * 1000 >= mData.interval * mTriggerTime)
            {
                ImpactTarget();

                ++mTriggerTime;
            }
		}
		
        if(mData.type == SkillType.Rand)
		{
	        if (mDurationTime * 1000 >= mData.duration)
            {
                // The object, and any coroutines running on it, stays for five more seconds, so
                // delayed hits and drops can still finish.
                Destroy(gameObject,5);
            }
		}
		
		if(mData.type == SkillType.Once)
		{
			if ( mDurationTime * 1000 >= mData.duration)
            {
                Destroy(gameObject,5);
            }
		}
    }
    #endregion
    #region Class Interface

    private void ImpactTarget()
    {
        // Enemy flips the caster's side and Mine keeps it; any other combination leaves None.
        ArmySide targetSide = ArmySide.None;

        if (mData.targetSide == SkillTargetSide.Enemy)
        {
            if (mData.SkillSourceArmySide == ArmySide.Attack)
                targetSide = ArmySide.Defend;
            else if (mData.SkillSourceArmySide == ArmySide.Defend)
                targetSide = ArmySide.Attack;
        }
        else if (mData.targetSide == SkillTargetSide.Mine)
        {
            if (mData.SkillSourceArmySide == ArmySide.Attack)
                targetSide = ArmySide.Attack;
            else if (mData.SkillSourceArmySide == ArmySide.Defend)
                targetSide = ArmySide.Defend;
        }

        StartCoroutine(IEImpactTarget(targetSide, mData.effectDelayTime));
    }

    IEnumerator IEImpactTarget(ArmySide targetSide, float t)
    {
        // t is in seconds, while duration and interval are in milliseconds.
        yield return new WaitForSeconds(t);

        SkillTarget target = MonoSceneSingleton<FightManager>.GetInstance().GetAttackTarget(targetSide, mData.targetType, transform.position, mData.radius, true);
        for (int i = 0; i < target.targets.Count; i++)
        {
            //单体伤害
            Attackable damageTarget = target.targets[i].GetComponent<Attackable>();
				
            if (damageTarget != null)
            {
                //军团技能
                if (mData.IsInitiativeSkill)
                {
                    // The same damage object is reused for every target, and its detail type is
                    // set again before each Attack.
                    mData.damage.DamageDetailType = DamageDetailType.TREASURE_SKILL;
                }
                else
                {
                    //君主被动技能
                    mData.damage.DamageDetailType = DamageDetailType.OTHER_SKILL;
                } 
                damageTarget.Attack(mData.damage);
            }

            // 多个 Impact 目标
            for (int j = 0; j < mData.impacts.Length; j++)
            {
                //单体BUFF
                if (mData.impacts[j] > 0)
                {
                    var data = new ImpactData();
                    data.InitById(mData.impacts[j], mData.GetLevel());
                    if (target.targets[i].GetComponent<ImpactControllerManager>() != null)
                    {
                        target.targets[i].GetComponent<ImpactControllerManager>().AddImpact(data, mData.IsInitiativeSkill);
                    }
                }
            }
        }
    }
	
	/// <summary>
	///生成范围伤害
	/// </summary>
	/// <param name="intervalTime"></param> 
	/// <param name="count"></param> 
	/// <param name="centerPos"></param> 
	private IEnumerator CreateRangeEffect(float intervalTime,int count,Vector3 centerPos)
	{		
        ArmySide targetSide = ArmySide.None;

        if (mData.targetSide == SkillTargetSide.Enemy)
        {
            if (mData.SkillSourceArmySide == ArmySide.Attack)
                targetSide = ArmySide.Defend;
            else if (mData.SkillSourceArmySide == ArmySide.Defend)
                targetSide = ArmySide.Attack;
        }
        else if (mData.targetSide == SkillTargetSide.Mine)
        {
            if (mData.SkillSourceArmySide == ArmySide.Attack)
                targetSide = ArmySide.Attack;
            else if (mData.SkillSourceArmySide == ArmySide.Defend)
                targetSide = ArmySide.Defend;
        }

        // Looks in the preload cache first and loads from resources only when the cache has no
        // entry.
        skillEffect = MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetSkillGameObjectCache("Prefab/Skills/" + mData.effect);
        if (skillEffect == null)
        {
            skillEffect = Util.LoadResource<GameObject>("Prefab/Skills/" + mData.effect);
        }
		
		for(int i=0; i<mData.dropCount; ++i)
		{
			GameObject cloneEffect = Instantiate(skillEffect, positions[i], Quaternion.identity) as GameObject;

			// Removes the clone's own SkillController and parents the clone under this object, so
			// the clone is only a visual that is destroyed together with it.
			Destroy(cloneEffect.GetComponent<SkillController>());
			cloneEffect.transform.parent = transform;

            MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().GetAudioClipCache(mData.effectAudio));
			
			StartCoroutine(IEImpactTargetRange(targetSide, i ,mData.effectDelayTime));
			
			// Drops are spread evenly over the duration; for example, 3000 ms and 6 drops gives
			// 0.5 s between drops.
			yield return new WaitForSeconds((mData.duration / 1000.0f) / mData.dropCount);
		}
	}
	
	IEnumerator IEImpactTargetRange(ArmySide impactSide, int i ,float t)
	{	
        yield return new WaitForSeconds(t);

		// Each drop looks for targets around its own point, using the smaller per-drop radius.
		SkillTarget target = MonoSceneSingleton<FightManager>.GetInstance().GetAttackTarget(impactSide, mData.targetType,positions[i], mData.rangeSkillSmallRadius, true);

        for (int j = 0; j < target.targets.Count; ++j)
        {
            //单体伤害
            Attackable damageTarget = target.targets[j].GetComponent<Attackable>();
                
            if (damageTarget != null)
            {
                //军团技能
                if (mData.IsInitiativeSkill)
                {
                    mData.damage.DamageDetailType = DamageDetailType.TREASURE_SKILL;
                }
                else
                {
                    //君主被动技能
                    mData.damage.DamageDetailType = DamageDetailType.OTHER_SKILL;
                }
                damageTarget.Attack(mData.damage);
            }

            // 多个 Impact 目标
            for (int loop = 0; loop < mData.impacts.Length; loop++)
            {
                //单体BUFF
                if (mData.impacts[loop] > 0)
                {
                    ImpactData data = new ImpactData();
                    data.InitById(mData.impacts[loop], mData.GetLevel());

                    if (target.targets[j].GetComponent<ImpactControllerManager>() != null)
                    {
                        target.targets[j].GetComponent<ImpactControllerManager>().AddImpact(data, mData.IsInitiativeSkill);
                    }
                }
            }
        }
    }
    #endregion
    #region Public Interface
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="data">技能数据</param>
    public void Init(SkillNormalData data)
    {
        // Must be called before Start, because Start and Update read mData right away.
        mData = data;
    }
    #endregion
}
