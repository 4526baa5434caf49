/*
 * Throttles how often a pawn asks FightManager for an enemy search, and performs that search when
 * asked. Update registers the pawn with FightManager.AddPawnSearchEnemyInfo, keyed by its instance
 * ID, once per SearchEnemyInterval while the game is running. An "ARMYPLACE" message can also
 * register it. SearchEnemy refreshes the attack controller with the current range, fills a reused
 * AttackTargets through FightManager.CalculateAttackTargets and targets the nearest result. Init
 * sets the range; until it runs, the range is 0.
 */
using UnityEngine;
using Common.Base;

[System.Serializable]
public struct SearchEnemyData
{
	public float MinSearchRange;
}

/// <summary>
/// 寻找射程内的敌人.
/// </summary>
public class SearchEnemyController : MonoBehaviour {
	
	private float mMinSearchRange ;
	private FightObject mFightObjectComponent;
	private float mLastSearchEnemyTime;
	/// <summary>
	/// Reused for every search and cleared just before each CalculateAttackTargets call, so targets
	/// from an earlier search never carry over.
	/// </summary>
	private AttackTargets mAttackTargets = new AttackTargets();

	void Awake()
	{
		Messenger.AddListener("ARMYPLACE", OnArmyPlace);
		mFightObjectComponent = gameObject.GetComponent<FightObject>();
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("ARMYPLACE", OnArmyPlace);
	}

	//  Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(MonoSceneSingleton<FightManager>.GetInstance().IsGameOver() || MonoSceneSingleton<FightManager>.GetInstance().IsPreGameOver())
		{
			return;
		}
		// mLastSearchEnemyTime starts at 0, so with an interval of 0.5 the first registration
		// happens on the first frame after 0.5 s, and each later one comes on the first frame more
		// than 0.5 s after the previous one.
		if(Time.time - mLastSearchEnemyTime > Singleton<GlobalConfig>.GetInstance().SearchEnemyInterval)
		{
			mLastSearchEnemyTime = Time.time;	
			MonoSceneSingleton<FightManager>.GetInstance().AddPawnSearchEnemyInfo(this.gameObject.GetInstanceID(), this);
		}
	}

	public void Init(SearchEnemyData data)
	{
		mMinSearchRange = data.MinSearchRange;		
	}

	/// <summary>
	/// 搜寻最近的敌人
	/// </summary>
	public void SearchEnemy(bool forceRefreshPath = false)
	{
		// A pawn whose animation is in the death state neither refreshes nor changes its target.
		if(mFightObjectComponent.GetAnimationControllerComponent().state == AnimationState.death)
		{
			return;
		}
		mFightObjectComponent.GetAttackControllerComponent().RefreshEnemy(mMinSearchRange);
		mAttackTargets.ClearTargets();
		MonoSceneSingleton<FightManager>.GetInstance().CalculateAttackTargets(this.gameObject, mMinSearchRange, mFightObjectComponent.GetSide(), mAttackTargets);
		if(mAttackTargets.NearestObject != null)
		{
			mFightObjectComponent.GetAttackControllerComponent().SetTarget(mAttackTargets.NearestObject);
			if(forceRefreshPath)
			{
				// The path refresh is requested only when a target was found; with no target the
				// flag is left as it was.
				mFightObjectComponent.GetMoveControllerComponent().bForceRefreshPath = true;
			}
		}
		else
		{
			if(!MonoSceneSingleton<FightManager>.GetInstance().IsGameOver() && !MonoSceneSingleton<FightManager>.GetInstance().IsPreGameOver()
				&& mFightObjectComponent.GetArmy().GetArmyData().isCommander
				&& mFightObjectComponent.GetArmy().GetTargetPositionLock() == Vector3.zero)
			{
				// With no target found, a commander whose army has no locked target position
				// (Vector3.zero) has its range set to 0 while the game is still running. Later
				// searches and GetMinSearchRange then use 0 until Init runs again.
				mMinSearchRange = 0;
			}
		}
	}

	/// <summary>
	/// 侦听布阵事件
	/// </summary>
	private void OnArmyPlace()
	{
		if(!this.gameObject.activeSelf)
		{
			return;
		}
		AttackController attackController = this.gameObject.GetComponent<AttackController>();
		// A pawn that already holds a target does not register again on army placement.
		if(attackController && attackController.HasTarget())
		{
			return;
		}
		ArmySide  side = gameObject.GetComponent<FightObject>().GetSide();
		// In the three defense map modes only Attack-side pawns register; in every other mode only
		// Defend-side pawns do.
		if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE 
			||MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE
			||MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			if(side == ArmySide.Attack)
			{
				MonoSceneSingleton<FightManager>.GetInstance().AddPawnSearchEnemyInfo(this.gameObject.GetInstanceID(), this);
			}
		}
		else
		{
			if(side == ArmySide.Defend)
			{
				MonoSceneSingleton<FightManager>.GetInstance().AddPawnSearchEnemyInfo(this.gameObject.GetInstanceID(), this);
			}
		}
	}

	public float GetMinSearchRange()
	{
		return mMinSearchRange;
	}
}
