/*
 * Tracks a fight's placed pitfalls and the effects of pitfalls that have triggered.
 * CheckPitfallTrigger tests moving objects against the pending pitfalls by distance. Triggered
 * effects are registered through AddPitfallEffect and grouped by the building's CreateableType.
 * The group keyed by TauntPitfallType locks an army onto its nearest in-range pitfall and records
 * the army's hero and soldiers in that effect's list. Each query resolves the pitfall's scene
 * object by building id through BuildingManager.GetPitfallAndTotem, and most queries drop entries
 * whose object is gone.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;

public class FightPitfallManager : MonoSceneSingleton<FightPitfallManager>
{
	/// <summary>
	/// The mTriggeredPitfallList key whose effects taunt; it is compared against CreateableType
	/// cast to int.
	/// </summary>
	private const int TauntPitfallType = 17;
	private 	List<PitfallBuilding> mPitfallList = new List<PitfallBuilding>();
	/// <summary>
	/// Maps a CreateableType value to the triggered effects of that type.
	/// </summary>
	private		Dictionary<int , List<PitfallEffect>>	mTriggeredPitfallList = new Dictionary<int, List<PitfallEffect>>();
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public void AddPitfallBuilding(PitfallBuilding pitfall)
	{
		mPitfallList.Add(pitfall);
	}
	
	/// <summary>
	/// Empties only the pending pitfall list; already-triggered effects remain.
	/// </summary>
	public void ClearPitfallBuildingByKingDefense()
	{
		mPitfallList.Clear();
	}
	
	/// <summary>
	/// Objects already in a taunt effect are skipped. Empty groups are only noted; only the taunt
	/// group does any work.
	/// </summary>
	public void CheckIfAddToPitfallEffect(GameObject checkGameObject , ArmySide side ,PawnType pawnType , bool isAir)
	{
		if (GameObjectIsTaunting(checkGameObject))
			return;
		// The removal happens after the loop because removing a key while enumerating the
		// dictionary would invalidate the enumerator. Only the last empty key seen in this pass is
		// remembered.
		int needremoveKEY = -1;
		
		foreach(var pitfallEffectList in mTriggeredPitfallList)
		{
			if (pitfallEffectList.Value.Count == 0)
			{
				needremoveKEY = pitfallEffectList.Key;
				continue;
			}
			
			if (pitfallEffectList.Key == TauntPitfallType)
			{
				int nearestPitfallIndex = -1;
				float shortestDistance = float.MaxValue;
				
				// This first pass drops effects whose scene object is gone. It runs backwards so
				// RemoveAt does not skip the next entry.
				for (int i = pitfallEffectList.Value.Count - 1;i >= 0;i --)
				{
					GameObject pitfallGameObject = BuildingManager.GetInstance().GetPitfallAndTotem().ContainsKey(pitfallEffectList.Value[i].PitfallBuildingInfo.id) ? BuildingManager.GetInstance().GetPitfallAndTotem()[pitfallEffectList.Value[i].PitfallBuildingInfo.id] : null;
					if (pitfallGameObject == null)
					{
						pitfallEffectList.Value.RemoveAt(i);
					}
				}
				// This pass picks the nearest effect within its EffectRange that passes the side,
				// unit-type and air filters. Because the loop runs backwards and the test is a
				// strict <, a tie keeps the higher index.
				for (int p = pitfallEffectList.Value.Count - 1;p >= 0;p --)
				{
					if (!UnderDefenseBuildingEffectDecide(side , pawnType , pitfallEffectList.Value[p].PitfallBuildingInfo.EffectTarget , pitfallEffectList.Value[p].PitfallBuildingInfo.EffectTargetType))
						continue;
					GameObject pitfallGameObject = BuildingManager.GetInstance().GetPitfallAndTotem().ContainsKey(pitfallEffectList.Value[p].PitfallBuildingInfo.id) ? BuildingManager.GetInstance().GetPitfallAndTotem()[pitfallEffectList.Value[p].PitfallBuildingInfo.id] : null;
					if (pitfallGameObject == null)
						continue;
					if (isAir && !pitfallEffectList.Value[p].PitfallBuildingInfo.bEffectAir)
						continue;
					float distance = Vector3.Distance(checkGameObject.transform.position , pitfallGameObject.transform.position);
					
					if (distance <= pitfallEffectList.Value[p].PitfallBuildingInfo.EffectRange && distance < shortestDistance)
					{
						shortestDistance = distance;
						nearestPitfallIndex = p;
					}
				}
				// The whole army is locked onto the chosen pitfall, and its hero and non-null
				// soldiers are added. After that, GameObjectIsTaunting returns true for each of
				// them.
				if (nearestPitfallIndex > -1)
				{
					FightObject fightObject = checkGameObject.GetComponent<FightObject>();
					// continue here moves on to the next dictionary group.
					if (fightObject == null)
						continue;
					Army gameObjectArmy = fightObject.GetArmy();
					GameObject targetBuilding = BuildingManager.GetInstance().GetPitfallAndTotem().ContainsKey(pitfallEffectList.Value[nearestPitfallIndex].PitfallBuildingInfo.id) ? BuildingManager.GetInstance().GetPitfallAndTotem()[pitfallEffectList.Value[nearestPitfallIndex].PitfallBuildingInfo.id] : null;
					MonoSceneSingleton<FightManager>.GetInstance().ArmyLockBuildingTarget(gameObjectArmy , targetBuilding);
					
					if (gameObjectArmy.GetHero() != null)
					{
						pitfallEffectList.Value[nearestPitfallIndex].EffectGameObjectList.Add(gameObjectArmy.GetHero());
					}
					for (int i = 0;i < gameObjectArmy.GetSoldiers().Count;i ++)
					{
						if (gameObjectArmy.GetSoldiers()[i] == null)
							continue;
						pitfallEffectList.Value[nearestPitfallIndex].EffectGameObjectList.Add(gameObjectArmy.GetSoldiers()[i]);
					}
				}
			}
		}
		
		if (needremoveKEY > 0)
			mTriggeredPitfallList.Remove(needremoveKEY);
	}
	
	/// <summary>
	/// Removes stale effects of this type while searching, and returns at the first effect that
	/// lists the object. Entries scanned after that point are not pruned.
	/// </summary>
	public bool IsUnderPitfallEffect(int pitfallType , GameObject checkGameObject)
	{
		if (!mTriggeredPitfallList.ContainsKey(pitfallType))
			return false;
		
		for (int i = mTriggeredPitfallList[pitfallType].Count - 1;i >= 0;i --)
		{
			GameObject pitfallGameObject = BuildingManager.GetInstance().GetPitfallAndTotem().ContainsKey(mTriggeredPitfallList[pitfallType][i].PitfallBuildingInfo.id) ? BuildingManager.GetInstance().GetPitfallAndTotem()[mTriggeredPitfallList[pitfallType][i].PitfallBuildingInfo.id] : null;
			if (pitfallGameObject == null)
			{
				mTriggeredPitfallList[pitfallType].RemoveAt(i);
			}
			else
			{
				if (mTriggeredPitfallList[pitfallType][i].EffectGameObjectList.Contains(checkGameObject))
					return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Runs backwards so stale pitfalls can be removed in place. Ground objects can trigger any
	/// pitfall, while air objects only trigger those with Airtrigger &gt; 0. The range test
	/// includes the boundary, and triggered pitfalls stay in the list but are skipped.
	/// </summary>
	public void CheckPitfallTrigger(GameObject checkGameObject , bool bCheckGameObjectIsAir)
	{
		for (int i = mPitfallList.Count - 1;i >= 0;i --)
		{
			GameObject pitfallGameObject = BuildingManager.GetInstance().GetPitfallAndTotem().ContainsKey(mPitfallList[i].id) ? BuildingManager.GetInstance().GetPitfallAndTotem()[mPitfallList[i].id] : null;
			if (pitfallGameObject == null)
			{
				mPitfallList.RemoveAt(i);
				continue;
			}
			if (mPitfallList[i].IsTriggered)
				continue;
			if (bCheckGameObjectIsAir == false || (bCheckGameObjectIsAir && mPitfallList[i].Airtrigger > 0))
			{
				if (Vector3.Distance(checkGameObject.gameObject.transform.position , pitfallGameObject.transform.position) <= mPitfallList[i].TriggerRange)
				{
					mPitfallList[i].OnPitfallTrigger();
				}
			}
		}
	}
	
	/// <summary>
	/// The first effect of a type creates that type's list; later effects are appended to it.
	/// </summary>
	public void AddPitfallEffect(PitfallEffect pitfallEffect)
	{
		if (mTriggeredPitfallList.ContainsKey((int)pitfallEffect.PitfallBuildingInfo.CreateableType))
		{
			mTriggeredPitfallList[(int)pitfallEffect.PitfallBuildingInfo.CreateableType].Add(pitfallEffect);
		}
		else
		{
			List<PitfallEffect> pitfallEffectList = new List<PitfallEffect>();
			pitfallEffectList.Add(pitfallEffect);
			mTriggeredPitfallList.Add((int)pitfallEffect.PitfallBuildingInfo.CreateableType , pitfallEffectList);
		}
	}
	
	
	/// <summary>
	/// ALL maps to None, ENEMY to Attack, and any other target to Defend.
	/// </summary>
	private ArmySide PitfallTargetDecide(DefenseFunctionBuildingEffectTarget targetSide)
	{
		if (targetSide == DefenseFunctionBuildingEffectTarget.ALL)
			return ArmySide.None;
		else if (targetSide == DefenseFunctionBuildingEffectTarget.ENEMY)
			return ArmySide.Attack;
		else 
			return ArmySide.Defend;
	}
	
	/// <summary>
	/// For side, attackers are rejected only by Defend-targeted effects and defenders only by
	/// Attack-targeted ones; any other side passes. For type, heroes and commanders are excluded
	/// from building-only and soldier-only effects, while other pawns are excluded from
	/// building-only and hero-only effects.
	/// </summary>
	private bool UnderDefenseBuildingEffectDecide(ArmySide gameObjectSide , PawnType pawnType , DefenseFunctionBuildingEffectTarget targetSide , DefenseFunctionBuildingEffectTargetType targetType)
	{
		ArmySide tempside = PitfallTargetDecide(targetSide);
		if (gameObjectSide == ArmySide.Attack)
		{
			if (tempside == ArmySide.Defend)
				return false;
		}
		else if (gameObjectSide == ArmySide.Defend)
		{
			if (tempside == ArmySide.Attack)
				return false;
		}
		if (pawnType == PawnType.HERO || pawnType == PawnType.COMMANDER)
		{
			if (targetType == DefenseFunctionBuildingEffectTargetType.ALL_NORMAL_BUILDING 
			 || targetType == DefenseFunctionBuildingEffectTargetType.ALL_SOLDIER
			 || targetType == DefenseFunctionBuildingEffectTargetType.All_BUILDING)
				return false;
		}
		else
		{
			if (targetType == DefenseFunctionBuildingEffectTargetType.ALL_NORMAL_BUILDING 
			  || targetType == DefenseFunctionBuildingEffectTargetType.ALL_HERO
			  || targetType == DefenseFunctionBuildingEffectTargetType.All_BUILDING)
				return false;
		}
		return true;
	}
	
	/// <summary>
	/// A forward scan that only reads: an effect counts only while its scene object exists, and
	/// nothing is removed.
	/// </summary>
	public bool GameObjectIsTaunting(GameObject checkGameObject)
	{
		if (!mTriggeredPitfallList.ContainsKey(TauntPitfallType))
			return false;
		
		for (int i = 0;i < mTriggeredPitfallList[TauntPitfallType].Count;i ++)
		{
			GameObject pitfallGameObject = BuildingManager.GetInstance().GetPitfallAndTotem().ContainsKey(mTriggeredPitfallList[TauntPitfallType][i].PitfallBuildingInfo.id) ? BuildingManager.GetInstance().GetPitfallAndTotem()[mTriggeredPitfallList[TauntPitfallType][i].PitfallBuildingInfo.id] : null;
			if (pitfallGameObject != null && mTriggeredPitfallList[TauntPitfallType][i].EffectGameObjectList.Contains(checkGameObject))
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// First drops taunt effects whose object is gone or is the building being destroyed, then
	/// re-targets the army to the nearest remaining effect in range. Returns true only when a new
	/// lock was made; it returns false when nothing is in range or the object has no FightObject.
	/// </summary>
	public bool CheckIfTauntWhenBuildingDestroy(GameObject checkGameObject , ArmySide side ,PawnType pawnType , GameObject destroyBuilding)
	{
		if (!mTriggeredPitfallList.ContainsKey(TauntPitfallType))
			return false;
		
		for (int i = mTriggeredPitfallList[TauntPitfallType].Count - 1;i >= 0;i --)
		{
			GameObject pitfallGameObject = BuildingManager.GetInstance().GetPitfallAndTotem().ContainsKey(mTriggeredPitfallList[TauntPitfallType][i].PitfallBuildingInfo.id) ? BuildingManager.GetInstance().GetPitfallAndTotem()[mTriggeredPitfallList[TauntPitfallType][i].PitfallBuildingInfo.id] : null;
			if (pitfallGameObject == null || pitfallGameObject == destroyBuilding)
			{
				mTriggeredPitfallList[TauntPitfallType].RemoveAt(i);
			}
		}
		int nearestPitfallIndex = -1;
		float shortestDistance = float.MaxValue;
		
		for (int i = mTriggeredPitfallList[TauntPitfallType].Count - 1;i >= 0;i --)
		{
			GameObject pitfallGameObject = BuildingManager.GetInstance().GetPitfallAndTotem().ContainsKey(mTriggeredPitfallList[TauntPitfallType][i].PitfallBuildingInfo.id) ? BuildingManager.GetInstance().GetPitfallAndTotem()[mTriggeredPitfallList[TauntPitfallType][i].PitfallBuildingInfo.id] : null;
			if (pitfallGameObject == null || pitfallGameObject == destroyBuilding)
				continue;
			if (!UnderDefenseBuildingEffectDecide(side , pawnType , mTriggeredPitfallList[TauntPitfallType][i].PitfallBuildingInfo.EffectTarget , mTriggeredPitfallList[TauntPitfallType][i].PitfallBuildingInfo.EffectTargetType))
				continue;
			float distance = Vector3.Distance(checkGameObject.transform.position , pitfallGameObject.transform.position);
			
			if (distance <= mTriggeredPitfallList[TauntPitfallType][i].PitfallBuildingInfo.EffectRange && distance < shortestDistance)
			{
				shortestDistance = distance;
				nearestPitfallIndex = i;
			}
		}
		if (nearestPitfallIndex > -1)
		{
			FightObject fightObject = checkGameObject.GetComponent<FightObject>();
			if (fightObject == null)
				return false;
			Army gameObjectArmy = fightObject.GetArmy();
			GameObject targetBuilding = BuildingManager.GetInstance().GetPitfallAndTotem().ContainsKey(mTriggeredPitfallList[TauntPitfallType][nearestPitfallIndex].PitfallBuildingInfo.id) ? BuildingManager.GetInstance().GetPitfallAndTotem()[mTriggeredPitfallList[TauntPitfallType][nearestPitfallIndex].PitfallBuildingInfo.id] : null;
			MonoSceneSingleton<FightManager>.GetInstance().ArmyLockBuildingTarget(gameObjectArmy , targetBuilding);
			
			if (gameObjectArmy.GetHero() != null)
				mTriggeredPitfallList[TauntPitfallType][nearestPitfallIndex].EffectGameObjectList.Add(gameObjectArmy.GetHero());
			for (int i = 0;i < gameObjectArmy.GetSoldiers().Count;i ++)
			{
				if (gameObjectArmy.GetSoldiers()[i] == null)
					continue;
				mTriggeredPitfallList[TauntPitfallType][nearestPitfallIndex].EffectGameObjectList.Add(gameObjectArmy.GetSoldiers()[i]);
			}
			return true;
		}
		return false;
	}
}
