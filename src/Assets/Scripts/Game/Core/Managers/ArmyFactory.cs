/*
 * Creates and caches Army instances and places their pawns on the map. GenerateArmyForCache builds
 * an army ahead of time, hides its pawns, marks enemy pawns with a flag and stores the army by
 * side and id. CreateArmy later takes that army back out of the cache and reactivates it. Whether
 * the army came from the cache or was freshly built, CreateArmy then registers the hero and every
 * soldier with FightManager for enemy search and movement. Defend armies taken from the cache are
 * also kept in a third dictionary, so ClearCacheByKingdefense can release them along with whatever
 * is still cached.
 */
using System.Collections.Generic;
using Common.Base;
using UnityEngine;

public class ArmyFactory : MonoSceneSingleton<ArmyFactory>
{
	/// <summary>
	/// Armies built ahead of time but not yet handed out, keyed by ArmyData.id. Each side has its
	/// own dictionary, so the same id may appear once per side.
	/// </summary>
	private Dictionary<int,Army> mDefenseArmyCache = new Dictionary<int, Army>();
	private Dictionary<int,Army> mAttackArmyCache = new Dictionary<int, Army>();
	
	/// <summary>
	/// Defend armies already handed out by GetCacheArmy; only ClearCacheByKingdefense uninits and
	/// clears them.
	/// </summary>
	private Dictionary<int,Army> mKingDefenseRemoveArmyCache = new Dictionary<int, Army>();
	
	/// <summary>
	/// On a cache hit the stored army and its own data are reused, so only data.mSide and data.id
	/// matter; on a miss a new Army is built from data. Both paths register pawns with FightManager
	/// keyed by their GameObject instance ID. A cached army is moved only when grids are given,
	/// while a new army receives the grids in its constructor.
	/// </summary>
	public Army CreateArmy(ArmyData data, List<GridIndex> armyPosGrids = null)
	{
		Army createArmy = GetCacheArmy(data.mSide,data.id);
		if(createArmy != null)
		{
			if(createArmy.GetHero() != null)
			{
				createArmy.GetHero().SetActive(true);
			}
			
			for(int i=0; i < createArmy.GetSoldiers().Count; i++)
			{
				if(createArmy.GetSoldiers()[i] != null)
				{
					createArmy.GetSoldiers()[i].SetActive(true);
				}
			}
            if (armyPosGrids != null)
            {
                SetArmyPosition(createArmy, armyPosGrids);
            }
		}else
		{
			createArmy = new Army(data, armyPosGrids);
		}
		
		if(createArmy.GetHero() != null)
		{
			FightManager fightMgr = MonoSceneSingleton<FightManager>.GetInstance();
			fightMgr.AddPriorityPawnSearchEnemyInfos(createArmy.GetHero().GetInstanceID(),createArmy.GetHeroFightObjectComponent().GetSearchEnemyControllerComponent());
			fightMgr.AddPriorityPawnMoveControllerInfos(createArmy.GetHero().GetInstanceID(),createArmy.GetHeroFightObjectComponent().GetMoveControllerComponent());
		}
		
		for(int i=0; i < createArmy.GetSoldiersFightObjectComponent().Count; i++)
		{
			if(createArmy.GetSoldiersFightObjectComponent()[i] != null)
			{
				FightManager fightMgr = MonoSceneSingleton<FightManager>.GetInstance();
				fightMgr.AddPriorityPawnSearchEnemyInfos(createArmy.GetSoldiersFightObjectComponent()[i].gameObject.GetInstanceID(),createArmy.GetSoldiersFightObjectComponent()[i].GetSearchEnemyControllerComponent());
				fightMgr.AddPriorityPawnMoveControllerInfos(createArmy.GetSoldiersFightObjectComponent()[i].gameObject.GetInstanceID(),createArmy.GetSoldiersFightObjectComponent()[i].GetMoveControllerComponent());
			}
		}
		
		return createArmy;
	}
	
	#region //进攻
    /// <summary>
    /// Fires every BATTLE-trigger talent of the army's hero through AttackController.TriggerTalent.
    /// An army with no hero, or whose hero is not a HERO pawn (a commander's hero is
    /// CAMPAIGN_HERO), triggers nothing.
    /// </summary>
    public static void CheckBattleTalentTrigger(Army army)
    {
        if (army == null)
        {
            return;
        }

        if (army.GetHero() == null)
        {
            return;
        }

        if (army.GetHero().GetComponent<FightObject>().GetPawnType() != PawnType.HERO)
        {
            return;
        }

        ArmyHeroData heroData = army.GetArmyData().hero as ArmyHeroData;
        foreach(var pair in heroData.GetTalentsForTrigger())
        {
            if(pair.Key != TalentTriggerType.BATTLE)
                continue;
			
            for (int index = 0; index < pair.Value.Count; ++index)
            {
                AttackController.TriggerTalent(army, pair.Value[index]);
            }
        }
    }
	#endregion
	
	#region 防守
	/// <summary>
	/// Taking an army removes it from its cache, so a second call with the same side and id returns
	/// null. A Neutral side always returns null.
	/// </summary>
	public Army GetCacheArmy(ArmySide side,int armyID)
	{
		if(side == ArmySide.Attack)
		{
			if(mAttackArmyCache.ContainsKey(armyID))
			{
				Army army = mAttackArmyCache[armyID];
				mAttackArmyCache.Remove(armyID);
				return army;
			}else
			{
				return null;
			}			
		}else if(side == ArmySide.Defend)
		{
			if(mDefenseArmyCache.ContainsKey(armyID))
			{
				Army army = mDefenseArmyCache[armyID];
				// Kept so that the handed-out defend army can still be uninitialized by
				// ClearCacheByKingdefense.
				mKingDefenseRemoveArmyCache[armyID] = mDefenseArmyCache[armyID];
				mDefenseArmyCache.Remove(armyID);
				return army;
			}else
			{
				return null;
			}
		}else
		{
			return null;
		}
	}

	/// <summary>
	/// The first army cached for an id wins, except that in the two king defense modes a later
	/// defend army replaces the cached one. Neutral armies are not cached.
	/// </summary>
	void AddCacheArmy(Army army)
	{
		if(army.GetArmyData().mSide == ArmySide.Attack)
		{
			if(mAttackArmyCache.ContainsKey(army.GetArmyData().id))
			{
				return;
			}else
			{
				mAttackArmyCache.Add(army.GetArmyData().id,army);
			}
		}else if(army.GetArmyData().mSide == ArmySide.Defend)
		{
			if(mDefenseArmyCache.ContainsKey(army.GetArmyData().id))
			{
				if(MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
					 MonoSingleton<MapDataManager>.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
				{
					mDefenseArmyCache[army.GetArmyData().id] = army;
				}
				return;
			}else
			{
				mDefenseArmyCache.Add(army.GetArmyData().id,army);
			}
		}
	}

	public Army GenerateArmyForCache(ArmyData armyData)
	{
		Army tempArmy = new Army(armyData);
		
		if(tempArmy == null)
		{
			return null;
		}
		
		AddCacheArmy(tempArmy);
		
		// The flag prefab, rotation and scale are shared by every flag attached below.
		GameObject radioCycleManIcon = Util.LoadResource<GameObject>("Prefab/2D/EnemyFlag") ;
		var quat = Quaternion.Euler(90f, 0, 0);
		Vector3 scale = new Vector3(Singleton<GlobalConfig>.GetInstance().EnemyFlagScale, Singleton<GlobalConfig>.GetInstance().EnemyFlagScale, 1.0f);
		
		if(tempArmy.GetHero() != null)
		{
			tempArmy.GetHero().SetActive(false);
			
			// Flags mark pawns that are neither on the player's side nor Neutral. A commander's
			// hero gets no flag, though its soldiers still do.
			if(armyData.mSide != MonoSceneSingleton<FightManager>.GetInstance().GetMyArmySide()&&armyData.mSide != ArmySide.Neutral&&!armyData.isCommander)
			{
				var eMan1 = GameObject.Instantiate<GameObject>(radioCycleManIcon);
				eMan1.transform.SetParent(tempArmy.GetHero().transform);
				eMan1.transform.localPosition = new Vector3(0.0f,12,0.0f);
				// Rotation is set in world space, so every flag keeps the same tilt whichever way
				// the pawn faces.
				eMan1.transform.rotation = quat;
				// Dividing by the pawn's x scale cancels the uniform ModelScale set by InitHero or
				// InitSoldier. With EnemyFlagScale 2 and a pawn scale of 4, the flag's local x/y
				// scale is 0.5, which gives a size of 2 under the pawn.
				eMan1.transform.localScale = scale/tempArmy.GetHero().transform.localScale.x;

			}
		}
		for(int i=0; i < tempArmy.GetSoldiers().Count; i++)
		{
			tempArmy.GetSoldiers()[i].SetActive(false);   
			
			if(armyData.mSide != MonoSceneSingleton<FightManager>.GetInstance().GetMyArmySide()&&armyData.mSide != ArmySide.Neutral)
			{
				var eMan1 = GameObject.Instantiate<GameObject>(radioCycleManIcon);
				eMan1.transform.SetParent(tempArmy.GetSoldiers()[i].transform);
				eMan1.transform.localPosition = new Vector3(0.0f,12,0.0f);
				eMan1.transform.rotation = quat;
				eMan1.transform.localScale = scale/tempArmy.GetSoldiers()[i].transform.localScale.x;

			}
		}
		return tempArmy;
	}
	#endregion

	
	#region 位置更新设置
    /// <summary>
    /// The hero goes to grid 0 and soldier i to grid i+1. With 3 grids and 4 soldiers, soldiers 0
    /// and 1 take grids 1 and 2, while soldiers 2 and 3 go to Vector3.zero. Nothing moves when the
    /// army has no hero, and the grid list must not be empty.
    /// </summary>
    public void SetArmyPosition(Army army, List<GridIndex> armyPosGrids)
    {
        if (armyPosGrids == null)
        {
            return;
        }

        if (army == null || army.GetHero() == null)
        {
            return;
        }

        army.GetHero().transform.position = GridPlane.GetPathGridPosition(armyPosGrids[0]);

        for (int i = 0; i < army.GetSoldiers().Count; i++)
        {
            Vector3 initPos = Vector3.zero;
            if (i + 1 < armyPosGrids.Count)
            {
                initPos = GridPlane.GetPathGridPosition(armyPosGrids[i + 1]);
            }
            army.GetSoldiers()[i].transform.position = initPos;
        }
    }

    /// <summary>
    /// Places each pawn at startPos plus the offset stored in ArmyData, pairing soldier i in the
    /// list with soldiers[i] in the data.
    /// </summary>
    public static void ArmyPositionSet(Army army, Vector3 startPos)
    {
        if (army == null)
        {
            return;
        }

        if(army.GetHero() != null)
            army.GetHero().transform.position = startPos + army.GetArmyData().hero.offset;

        for (int i = 0; i < army.GetSoldiers().Count; i++)
        {
            if (army.GetSoldiers()[i] != null)
                army.GetSoldiers()[i].transform.position = startPos + army.GetArmyData().soldiers[i].offset;
        }
    }
	#endregion
	
	/// <summary>
	/// Releases only the armies still cached; defend armies already handed out remain in the king
	/// defense dictionary.
	/// </summary>
	protected override void OnSingletonDestroy ()
	{
        foreach (var pair in mDefenseArmyCache)
        {
            pair.Value.Uninit();
        }

        foreach (var pair in mAttackArmyCache)
        {
            pair.Value.Uninit();
        }
	}
	
	/// <summary>
	/// Uninits every army in all three dictionaries, then empties them.
	/// </summary>
	public void ClearCacheByKingdefense()
	{
        foreach (var pair in mDefenseArmyCache)
        {
            pair.Value.Uninit();
        }
		mDefenseArmyCache.Clear();
        foreach (var pair in mAttackArmyCache)
        {
            pair.Value.Uninit();
        }
		mAttackArmyCache.Clear();
		
        foreach (var pair in mKingDefenseRemoveArmyCache)
        {
            pair.Value.Uninit();
        }
		mKingDefenseRemoveArmyCache.Clear();
    }
}
