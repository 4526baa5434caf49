/*
 * Lays a trail of floor effects from this object toward a target. Init splits the distance into
 * 300-unit blocks and spaces their spawns so the whole trail takes distance / speed seconds.
 * InitEffects fills a pool with 32 hidden child effects. Update spawns one block per interval from
 * the pool, or loads a new instance when the pool is empty. CheckHideSelf returns effects to the
 * pool after 3 s and hides this object once every block is spawned and none is still showing.
 */
using Common.Base;
using System.Collections.Generic;
using UnityEngine;

public class CommanderSkillFloorEffectController : MonoBehaviour 
{
	private string mFloorEffect = string.Empty;
	private Vector3 mTargetPos;
	private float mSpeed;
	private int mBlockNumber = 1;
	private float mBlockInterval;
	private float mCurrentTime;
	private int mCurrentBlock;
	private Queue<GameObject> mEffects = new Queue<GameObject>(33);
	private List<FloorEffect> mCurShowEffects = new List<FloorEffect>(33);
	/// <summary>
	/// Seconds each spawned effect stays visible before returning to the pool.
	/// </summary>
	private float mEffectPersistantTime = 3;

	void Start()
	{
		Messenger.AddListener<GameObject>("COMMANDER_DEATH_BY_ATTACK", OnCommanderDeath);
	}

	void Update () 
	{
		CheckHideSelf();
		// Init sets mCurrentTime to 0, so the first block spawns on the first Update after Init.
		if(mCurrentTime <= 0)
		{
			if(mCurrentBlock >= mBlockNumber)
			{
				return;
			}
			GameObject go = null;
			if(mEffects.Count > 0)
			{
				go = mEffects.Dequeue();
				go.SetActive(true);
			}
			else if(mFloorEffect.Length > 0 && mFloorEffect != "-1")
			{
				go = Instantiate(Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Effects/" +  mFloorEffect));
			}
			if(go != null)
			{
				// Blocks step 300 units along the facing set by Init's LookAt, starting 1000 in;
				// block 2, for example, sits at z = 1600.
				go.transform.localPosition = new Vector3(0, 0,  mCurrentBlock * 300 + 1000);
				FloorEffect temp = default(FloorEffect);
				temp.EffectBeginTime = Time.time;
				temp.Effect = go;
				mCurShowEffects.Add(temp);
			}
			mCurrentBlock++;
			mCurrentTime = mBlockInterval;
		}
		else
		{
			mCurrentTime -= Time.deltaTime;
		}
	}

	/// <summary>
	/// 检查是否消失了
	/// </summary>
	private void CheckHideSelf()
	{
		// Walks backwards so RemoveAt does not shift entries that are still to be checked.
		for(int i = mCurShowEffects.Count - 1; i >= 0; i--)
		{
			if(Time.time - mCurShowEffects[i].EffectBeginTime >= mEffectPersistantTime)
			{
				FloorEffect temp = mCurShowEffects[i];
				temp.Effect.SetActive(false);
				mEffects.Enqueue(mCurShowEffects[i].Effect);
				mCurShowEffects.RemoveAt(i);
			}
		}
		if(mCurShowEffects.Count == 0 && mCurrentBlock >= mBlockNumber)
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="speed">Speed.</param>
	public void Init(Vector3 target, float speed)
	{
		mTargetPos = target;
		mSpeed = speed;
		transform.LookAt(mTargetPos);
		float distance = (mTargetPos - transform.position).magnitude;
		// Example: distance 1000 gives ceil(3.33) = 4 blocks; with speed 500, the trail takes 2 s,
		// so blocks spawn 0.5 s apart. A distance of 0 gives 0 blocks, so nothing spawns and the
		// object hides on its next Update.
		mBlockNumber = Mathf.CeilToInt(distance / 300);
		mBlockInterval = distance / speed / mBlockNumber;
		mCurrentTime = 0;
		mCurrentBlock = 0;
	}

	public void InitEffects(string effect)
	{
		// An empty name or "-1" leaves the pool empty and mFloorEffect empty, so Update advances
		// through the blocks without showing anything.
		if(effect.Length == 0 || effect == "-1")
		{
			return;
		}
		mFloorEffect = effect;
		GameObject effectPrototype = Common.Base.ResourceLoader.LoadResource<GameObject>("Prefab/Effects/" + effect);
		for(int i = 0; i < 32; i++)
		{
			GameObject effectObj = Instantiate(effectPrototype);
			effectObj.transform.SetParent(this.transform);
			effectObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
			effectObj.SetActive(false);
			mEffects.Enqueue(effectObj);
		}
	}

	void OnCommanderDeath(GameObject sender)
	{
		// Marking every block as spawned stops further spawning, whichever commander sent the
		// message. Effects already showing still expire through CheckHideSelf.
		mCurrentBlock = mBlockNumber;
	}

	void OnDestroy()
	{
		Messenger.RemoveListener<GameObject>("COMMANDER_DEATH_BY_ATTACK", OnCommanderDeath);
	}

}
