/*
 * Owns one army's pawns. The constructor instantiates the hero and soldier prefabs from ArmyData,
 * initializes their components, applies talents and subscribes to PAWN_DEATH_BY_ATTACK, so that
 * dead soldiers are removed from the list and their deaths recorded. Commands such as MoveTo and
 * Attack fan out to every pawn. The target lock state, target building, target army id and locked
 * position are kept together: choosing a building or an army id clears the other, and setting a
 * non-zero position releases the lock. Uninit must run to unsubscribe and destroy the pawns.
 */
using UnityEngine;
using System.Collections.Generic;
using Common.Base;

public class Army
{
	protected GameObject m_hero;
	/// <summary>
	/// Soldier GameObjects in creation order. Entries are null-checked elsewhere because Unity
	/// reports destroyed objects as null.
	/// </summary>
	protected List<GameObject> m_soldierList = new List<GameObject>(16);
	protected Vector3 m_Pos;
	protected ArmySide m_side;
    protected ArmyData m_data;
	
	/// <summary>
	/// Hero id recorded with every death command from this army.
	/// </summary>
	protected int mVieoHeroID;
	
	private FightObject mHeroFightObjectComponent;
	/// <summary>
	/// FightObject of each soldier, appended alongside m_soldierList in AddSoldier.
	/// </summary>
	private List<FightObject> mSoldiersFightObjectComponent = new List<FightObject>(16);
    private bool bIsTatgetLock = false;
    /// <summary>
    /// -1 means there is no target army; see SetTargetArmyID.
    /// </summary>
    int TargetArmyID = -1;
    Vector3 TargetPositionLock = Vector3.zero;
	
    /// <summary>
    /// Null data leaves the army empty and with no listener. When grids are given, the hero spawns
    /// on grid 0 instead of at startPos plus its offset.
    /// </summary>
    public Army(ArmyData data, List<GridIndex> armyPosGrids = null)
	{
		if(data == null)
		{
			return;
		}
		
		m_Pos = data.startPos;
		m_side = data.mSide;
		m_data = data;
        if (m_data.hero != null)
        {
			mVieoHeroID = m_data.hero.heroID;
            Vector3 initPos = m_Pos + data.hero.offset;
            if (armyPosGrids != null)
            {
                initPos = GridPlane.GetPathGridPosition(armyPosGrids[0]);
            }
            m_hero = GameObject.Instantiate(ResourceLoader.LoadResource<GameObject>("Prefab/Pawn/" + data.hero.model, "fight_object"),
						                                  initPos,
                                                          Quaternion.Euler(new Vector3(0.0f, data.hero.angle))) as GameObject;
			mHeroFightObjectComponent = m_hero.GetComponent<FightObject>();
			// A commander's hero becomes a CAMPAIGN_HERO pawn, which CheckBattleTalentTrigger
			// skips.
			mHeroFightObjectComponent.Init(this, data.isCommander == false ? PawnType.HERO : PawnType.CAMPAIGN_HERO);
            InitHero(data, m_hero);
			// An empty name or "-1" means there is no placement sound.
			if(m_data.hero.placeAudio.Length > 0 && m_data.hero.placeAudio != "-1")
			{
			  mPlaceAudio = ResourceLoader.LoadResource<AudioClip>("Sounds/"+m_data.hero.placeAudio, null);
			}
        }

        // Soldier i takes grid i+1. If grids are given but there are too few, the extra soldiers
        // spawn at Vector3.zero rather than at their offset, because their position is still
        // marked as specified.
        for (int i = 0; i < data.soldiers.Length; i++)
        {
            Vector3 initPos = Vector3.zero;
            if (armyPosGrids != null)
            {
                if (i + 1 < armyPosGrids.Count)
                {
                    initPos = GridPlane.GetPathGridPosition(armyPosGrids[i + 1]);
                }
            }
            AddSoldier(data.soldiers[i], armyPosGrids != null ? true : false, initPos);
        }

		// Runs after all pawns exist, so that talents reach every soldier.
		MonoSceneSingleton<FightManager>.GetInstance().TalentApply(data, m_hero, m_soldierList);
        if (data.hero != null)
        {
            MonoSceneSingleton<FightManager>.GetInstance().AddHeroChancelAttribute(data.hero.id, m_hero);
        }
		
		// Every army receives every pawn death, and OnDeath filters by its own objects.
		Messenger.AddListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnDeath);
	}

	public AudioClip GetPlaceAudio(){
		return mPlaceAudio;
	}

	public FightObject GetHeroFightObjectComponent()
	{
		return mHeroFightObjectComponent;
	}
	
	public List<FightObject> GetSoldiersFightObjectComponent()
	{
		return mSoldiersFightObjectComponent;
	}
	
	/// <summary>
	/// Applies the uniform ModelScale and passes the hero data to its components. HeroController
	/// must exist, while the other components are optional. Attackable receives true only for a
	/// non-commander hero.
	/// </summary>
	public static void InitHero(ArmyData data, GameObject hero)
    {
        Vector3 scale = new Vector3(data.hero.ModelScale, data.hero.ModelScale, data.hero.ModelScale);
        hero.transform.localScale = scale;

        HeroController heroCtrl = hero.GetComponent<HeroController>();
        heroCtrl.Init(data.hero);

        Attackable attableCpt = hero.GetComponent<Attackable>();
        if (attableCpt != null)
        {
            attableCpt.Init(data.hero.attackable, data.hero.damage, (data.isCommander == false ? true : false), data.hero);
        }
		
		AttackController attackCpt = hero.GetComponent<AttackController>();
        if (attackCpt != null)
        {
            attackCpt.Init(data.hero.attack, data.hero.damage);
        }

        MoveController moveAICpt = hero.GetComponent<MoveController>();
        if (moveAICpt != null)
        {
            moveAICpt.Init(data.hero.moveAI);
        }

        SearchEnemyController searchCpt = hero.GetComponent<SearchEnemyController>();
        if (searchCpt != null)
        {
            searchCpt.Init(data.hero.searchEnemy);
        }
    }


    /// <summary>
    /// Unsubscribes first, then destroys the hero and every remaining soldier and empties the list.
    /// </summary>
    public void Uninit()
    {
		Messenger.RemoveListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnDeath);
        if (m_hero != null)
        {
            GameObject.Destroy(m_hero);
            m_hero = null;
        }

        for (int i = 0; i < m_soldierList.Count; i++ )
        {
            if (m_soldierList[i] != null)
            {
                GameObject.Destroy(m_soldierList[i]);
            }
        }

        m_soldierList.Clear();
    }
	
	/// <summary>
	/// A hero death is recorded with index -1 and leaves m_hero in place. A soldier death removes
	/// the soldier from the list and records its index at that moment: with soldiers A, B and C,
	/// B's death records 1, and a later death of C also records 1. Times are measured from the
	/// start of video recording.
	/// </summary>
	private void OnDeath(GameObject obj)
	{
		
		if(m_hero != null && obj == m_hero)
		{
			Singleton<FightCommandRecorder>.GetInstance().AddPawnDeathCommand(Time.time - MonoSceneSingleton<FightManager>.GetInstance().GetStartRecordVideoTime(),
			                                                               m_data.mSide,mVieoHeroID,-1);
			
		}else
		{
			for(int i = 0;i<m_soldierList.Count;i++)
			{
				if(obj == m_soldierList[i] && m_soldierList[i] != null)
				{
					m_soldierList.Remove(m_soldierList[i]);
					Singleton<FightCommandRecorder>.GetInstance().AddPawnDeathCommand(Time.time - MonoSceneSingleton<FightManager>.GetInstance().GetStartRecordVideoTime(),
					                                                               m_data.mSide,mVieoHeroID,i);	
					break;
				}
			}
		}		
	}

	#region //获取base英雄和士兵列表和data
    public GameObject GetHero()
    {
        return m_hero;
    }

    public List<GameObject> GetSoldiers()
    {
        return m_soldierList;
    }

    public ArmyData GetArmyData()
    {
        return m_data;
    }

    public ArmySide GetSide()
    {
        return m_side;
    }
	#endregion

    /// <summary>
    /// Without a specified position, the soldier spawns at the army position plus its own offset.
    /// The FightObject and the GameObject are appended together so that their indexes match.
    /// </summary>
    public virtual void AddSoldier(SoldierData data, bool specifyPosition = false, Vector3 position = new Vector3())
    {
        Vector3 initPos = Vector3.zero;
        if (specifyPosition)
        {
            initPos = position;
        }
        else
        {
            initPos = m_Pos + data.offset;
        }
		
        GameObject soldier = GameObject.Instantiate(ResourceLoader.LoadResource<GameObject>("Prefab/Pawn/" + data.model, "fight_object"),
                                                                initPos,
                                                                Quaternion.Euler(0.0f, data.angle, 0.0f)) as GameObject;
		
		FightObject soldierFtObj = soldier.GetComponent<FightObject>();
		soldierFtObj.Init(this, PawnType.SOLDIER);

        InitSoldier(soldier, data);

		mSoldiersFightObjectComponent.Add(soldierFtObj);
        m_soldierList.Add(soldier);
    }

    /// <summary>
    /// Unlike InitHero, this requires every component on the soldier prefab.
    /// </summary>
    public static void InitSoldier(GameObject soldier, SoldierData data)
    {
        Vector3 scale = new Vector3(data.ModelScale, data.ModelScale, data.ModelScale);
        soldier.transform.localScale = scale;

        soldier.GetComponent<Attackable>().Init(data.attackable, data.damage,false,null);

        soldier.GetComponent<AttackController>().Init(data.attack, data.damage);

        SoldierController soldiers =  soldier.GetComponent<SoldierController>();
        soldiers.Init(data);

        soldier.GetComponent<MoveController>().Init(data.moveAI);

        soldier.GetComponent<SearchEnemyController>().Init(data.searchEnemy);
    }

    /// <summary>
    /// Stores the destination as both the army position and the locked target, which releases any
    /// target lock when vPos is non-zero.
    /// </summary>
    public virtual void MoveTo(Vector3 vPos,ArmyMoveTargetType armyMoveTargetType)
    {
        m_Pos = vPos;
		SetTargetPositionLock(vPos,armyMoveTargetType);
		// A commander's hero is not sent along a path. Its attack target is dropped, and only
		// while it is alive, the lock is non-zero and the current commander skill has a Circle
		// area does it switch to the move animation.
		if(m_data.isCommander)
		{
			if(m_hero != null)
			{
				FightObject heroFightObj = m_hero.GetComponent<FightObject>();
				heroFightObj.GetAttackControllerComponent().SetTarget(null);
				if(heroFightObj.GetAnimationControllerComponent().state != AnimationState.death)
				{
					if(GetTargetPositionLock() != Vector3.zero)
					{
						if(MonoSceneSingleton<CommanderSkillManager>.GetInstance().CurSkillData.AreaType == CommanderAreaType.Circle)
						{
							heroFightObj.GetAnimationControllerComponent().SetState(AnimationState.move);
						}
					}		
				}

			}
		}else
		{
	        // Each pawn drops its target and is forced to recompute its path. Soldiers head to
	        // vPos plus their armyOffset, so the formation is kept.
	        if (m_hero != null)
	        {
	            m_hero.GetComponent<AttackController>().SetTarget(null);
				m_hero.GetComponent<MoveController>().bForceRefreshPath = true;
	            m_hero.GetComponent<MoveController>().MoveTo(vPos);
	        }
			
	        for( int i=0;i<m_soldierList.Count; i++ )
	        {
	            m_soldierList[i].GetComponent<AttackController>().SetTarget(null);
				m_soldierList[i].GetComponent<MoveController>().bForceRefreshPath = true;
	            m_soldierList[i].GetComponent<MoveController>().MoveTo(m_Pos + m_soldierList[i].GetComponent<SoldierController>().armyOffset);
	        }
		}

    }

    /// <summary>
    /// Every pawn gets the same target and a forced path refresh; the target lock fields are left
    /// unchanged.
    /// </summary>
    public virtual void Attack(GameObject obj)
    {
        if (m_hero != null)
        {
			m_hero.GetComponent<MoveController>().bForceRefreshPath = true;
            m_hero.GetComponent<AttackController>().SetTarget(obj);
        }

        for (int i = 0; i < m_soldierList.Count; i++)
        {
			m_soldierList[i].GetComponent<MoveController>().bForceRefreshPath = true;
            m_soldierList[i].GetComponent<AttackController>().SetTarget(obj);
        }
    }
	
	/// <summary>
	/// Returns the hero's position if there is a hero, otherwise the first non-null soldier's,
	/// otherwise Vector3.zero.
	/// </summary>
	public Vector3 GetArmyPosition()
    {
        if (m_hero != null)
            return m_hero.transform.position;
		
        for ( int i=0; i<m_soldierList.Count; ++i )
        {
            if ( m_soldierList[i] != null )
                return m_soldierList[i].transform.position;           
        }
		
        return Vector3.zero;
    }

    /// <summary>
    /// Returns the hero's AttackPriorRange if there is a hero. Otherwise it returns that of the
    /// first non-null soldier, read from ArmyData at the same index, or 0 if there is none.
    /// </summary>
    public int GetArmyAttackPriorRange()
    {
        if (m_hero != null)
        {
            return m_data.hero.attack.AttackPriorRange;
        }

        for (int i = 0; i < m_soldierList.Count; i++)
        {
            if (m_soldierList[i] == null)
                continue;

            return m_data.soldiers[i].attack.AttackPriorRange;
        }
        
        return 0;
    }
	/// <summary>
	/// Releasing the lock also forgets the target building and the target army id.
	/// </summary>
	public void SetTargetLockState(bool bState)
    {
        bIsTatgetLock = bState;
        if (bState == false)
        {
            mTargetBuilding = null;
            TargetArmyID = -1;
        }
    }

    public bool IsTargetLockState()
    {
        return bIsTatgetLock;
    }
	
	GameObject mTargetBuilding = null;
    public GameObject GetTargetBuilding()
    {
        return mTargetBuilding;
    }
	
	ArmyMoveTargetType mArmyMoveTargetType=ArmyMoveTargetType.NONE;
	public ArmyMoveTargetType GetArmyMoveTargetType()
	{
		return mArmyMoveTargetType;
	}
	
	AudioClip mPlaceAudio = null;

    /// <summary>
    /// A non-null building replaces any target army, while null clears only the building.
    /// </summary>
    public void SetTargetBuilding(GameObject building)
    {
        mTargetBuilding = building;
        if (building != null)
        {
            TargetArmyID = -1;
        }
    }

    public int GetTargetArmyID()
    {
        return TargetArmyID;
    }

    /// <summary>
    /// Any id of 0 or more replaces the target building, while -1 clears only the army id.
    /// </summary>
    public void SetTargetArmyID(int TempID)
    {
        TargetArmyID = TempID;
        if (TempID > -1)
        {
            mTargetBuilding = null;
        }
    }
    public Vector3 GetTargetPositionLock()
    {
        return TargetPositionLock;
    }
	
	/// <summary>
	/// Vector3.zero counts as no position: setting it records the type but keeps the current target
	/// lock, while any other position releases the lock.
	/// </summary>
	public void SetTargetPositionLock(Vector3 TempV,ArmyMoveTargetType type = ArmyMoveTargetType.NONE)
	{
		mArmyMoveTargetType = type;
        TargetPositionLock = TempV;

        if ( TempV != Vector3.zero )
        {
            SetTargetLockState(false);
        }
    }

    /// <summary>
    /// The army counts as alive while the hero or any soldier still has hp above 0.
    /// </summary>
    public bool IsAlive()
    {
        if (m_hero != null && m_hero.GetComponent<Attackable>().GetHp() > 0)
            return true;

        for (int i = 0; i < m_soldierList.Count; i++)
        {
            if (m_soldierList[i] != null && m_soldierList[i].GetComponent<Attackable>().GetHp() > 0)
                return true;
        }

        return false;
    }
    /// <summary>
    /// When the army has a hero, only the hero matches.
    /// </summary>
    public bool IsArmyPosition(GameObject TempGO)
    {
		if(m_hero != null)
		{
			if(m_hero == TempGO)
			{
				return  true;
			}				
		}

        if (m_hero != null)
        {
            return false;
        }
		for( int i=0;i<m_soldierList.Count;i++)
        {
			if(m_soldierList[i] != null)
			{
            if (m_soldierList[i] == TempGO)
            {
                return true;
            }
            else
            {
                return false;
				}
			}
        }
        return false;
    }
	/// <summary>
	/// Unlike SetTargetPositionLock, this does not release the target lock.
	/// </summary>
	public void SetTargetPosWhenNoEnemy(Vector3 pos)
	{
		mArmyMoveTargetType = ArmyMoveTargetType.COMMANDER_NO_ENEMY;
		TargetPositionLock = pos;
	}
	
	/// <summary>
	/// True when the hero or any non-null soldier is not flagged as air in its attack data.
	/// </summary>
	public bool HasLandPawn()
	{
		FightObject pawnFtObj = null;
		if(m_hero != null)
		{
			pawnFtObj = m_hero.GetComponent<FightObject>();
			if(!pawnFtObj.GetAttackControllerComponent().GetAttackData().bIsAir)
			{
				return true;
			}			
		}

		for(int i = 0;i<m_soldierList.Count;i++)
		{
			if(m_soldierList[i] == null)
			{
				continue;
			}
			pawnFtObj = m_soldierList[i].GetComponent<FightObject>();
			if(!pawnFtObj.GetAttackControllerComponent().GetAttackData().bIsAir)
			{
				return true;
			}
		}
		
		return false;
	}
}
