/*
 * Runs a single commander skill effect. StartSkill resets the timer, stores the data, plays the
 * sound, shakes the camera and schedules the hit after EffectDelay milliseconds. The coroutine
 * asks FightManager for targets within the skill radius, damages each Attackable target and
 * applies the impacts for the skill level. Update reads mData every frame, so Init or StartSkill
 * must set it before the object is active. Once Duration milliseconds pass, Update deactivates the
 * object and hands it back to ResourcePreCacheManager for reuse.
 */
using System.Collections;
using Common.Base;
using UnityEngine;

public class CommanderSkillController : MonoBehaviour 
{
	private CommanderSkillData mData;
	private float mDurationTime;

	void Update()
	{
		mDurationTime += Time.deltaTime;
		// mDurationTime is in seconds and Duration in milliseconds; for example, Duration 2000
		// releases the object once 2 s have accumulated.
		if(mDurationTime * 1000 >= mData.Duration)
		{
			gameObject.SetActive(false);
			MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().AddCanCircleUseResource("Prefab/Skills/" + mData.Effect, gameObject);
		}
	}

	private void ImpactTarget()
	{
		// targetSide = 1在进攻方，所以我方 = 2 敌方 = 1
		ArmySide targetSide = ArmySide.None;
		// Own and enemy sides swap in the defense map modes. A TargetSide other than Enemy or Mine
		// leaves ArmySide.None, which is still passed on.
		if(mData.TargetSide == SkillTargetSide.Enemy)
		{
			if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE 
				||MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
				||MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
			{
				targetSide = ArmySide.Attack;
			}
			else
			{
				targetSide = ArmySide.Defend;
			}
		}
		else if(mData.TargetSide == SkillTargetSide.Mine)
		{
			if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE 
				||MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
				||MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
			{
				targetSide = ArmySide.Defend;
			}
			else
			{
				targetSide = ArmySide.Attack;
			}
		}
		// For example, EffectDelay 500 waits 0.5 s. Deactivating the GameObject stops its
		// coroutines, so the hit is lost if Duration runs out before the delay does.
		StartCoroutine(IEImpactTarget(targetSide, mData.EffectDelay / 1000f));
	}

	private IEnumerator IEImpactTarget(ArmySide targetSide, float t)
	{
		yield return new WaitForSeconds(t);
		// The position is read after the wait, so targets are taken around where the object is at
		// the moment of impact.
		SkillTarget target = MonoSceneSingleton<FightManager>.GetInstance().GetAttackTarget(targetSide, mData.TargetType, transform.position, mData.GetRadius(), true);			
		for(int i = 0; i < target.targets.Count; i++)
		{
			Attackable attackable = target.targets[i].GetComponent<Attackable>();
			if(attackable != null)
			{
				attackable.Attack(mData.Damage, null);
			}
			// Each impact row is indexed by Level - 1, so level 1 reads element 0. An id of 0 or
			// less is skipped, and the first row of length 1 or less ends impact processing for
			// this target.
			for(int j = 0; j < mData.GetImpacts().Length; j++)
			{
				if(mData.GetImpacts()[j].Length > 1)
				{
					int impactId = mData.GetImpacts()[j][mData.Level -1];
					if(impactId > 0)
					{
						ImpactData data = new ImpactData();
						data.InitById(impactId, mData.Level);
						if (target.targets[i].GetComponent<ImpactControllerManager>() != null)
						{
							target.targets[i].GetComponent<ImpactControllerManager>().AddImpact(data, true);
						}
					}
				}
				else
				{
					break;
				}
			}
		}
	}

	public void Init(CommanderSkillData data)
	{
		mData = data;
	}

	public void StartSkill(CommanderSkillData data)
	{
		mDurationTime = 0;
		mData = data;
		MonoSingleton<AudioPlayer>.GetInstance().PlayAudio(MonoSceneSingleton<ResourcePreCacheManager>.GetInstance().
                                                                        GetAudioClipCache(mData.Sound));
		Camera.main.GetComponent<CameraShake>().Shake(mData.ShakeId);
		ImpactTarget();
	}

}
