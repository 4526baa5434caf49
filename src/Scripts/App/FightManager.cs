/*
 * Runs one battle scene for the local player. Start loads the map or builds buildings according to
 * the enter mode, and it registers the Messenger handlers that drive army placement, skills,
 * pauses and the end of the fight. CreateArmys and CreateCommanderData build one ArmyData per
 * hero, with the commander added last. Each army id gets a null slot in the attack or defend
 * dictionary until the army is placed. Each frame, Update runs the queued enemy searches and path
 * refreshes within a fixed budget. GameOver turns the recorded fight commands into video data and
 * sends the result message for the current mode.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NetProto;
using DG.Tweening;
using Common.Base;

/// <summary>
/// A scene singleton reached through GetInstance; OnSingletonAwake and OnSingletonDestroy serve as
/// its setup and teardown hooks, and several methods here call back into themselves through
/// GetInstance.
/// </summary>
public class FightManager : Common.Base.MonoSceneSingleton<FightManager>
{
	/// <summary>
	/// Gates input and per-frame work: OnPlaceArmyArea acts only in PLACE_ARMY, OnTouchLand
	/// branches on SELECT_SKILL, PLACE_ARMY and the two commander-skill states, and GAME_OVER both
	/// stops Update's search and path work and makes GameOver return at once.
	/// </summary>
	private FightManagerState mState;
	/// <summary>
	/// Index into mMyArmyDatas chosen by SelectArmy and read by OnPlaceArmyArea and OnTouchLand
	/// without a range check, so it must point at an existing entry before PLACE_ARMY is entered.
	/// </summary>
	private int mCurrentArmyId;
	private GameObject CurPlaceArmyArea;

	/// <summary>
	/// Keyed by army id; CreateArmys and CreateCommanderData store null under each id until
	/// PlaceArmy or PlaceCommander puts the real Army there, which is why every loop over these
	/// dictionaries skips null values.
	/// </summary>
	private Dictionary<int, Army> mAttackArmys = new Dictionary<int, Army>();
	private Dictionary<int, Army> mDefendArmys = new Dictionary<int, Army>();
	/// <summary>
	/// Set by GameOver or SetFightResult and cast straight to each result message's battle_status
	/// enum, so its numeric values have to line up with those enums.
	/// </summary>
	private EFightResult FightResult;

	/// <summary>
	/// The local player's armies in creation order: heroes first, then the commander when one takes
	/// part. Commander lookups all read the entry at Count - 1, and placement and result code use
	/// the list index as the key into the side's army dictionary.
	/// </summary>
	private List<ArmyData> mMyArmyDatas = new List<ArmyData>();
	private FightArmyButtonAnimator mCurSelectedFightHeroAnimator;

	/// <summary>
	/// Handed out and then incremented by GetSummonSkillCount.
	/// </summary>
	private int mSummonSkillCount;

	/// <summary>
	/// Stays -1 until SetStartRecordVideoTime runs. Recorded command times are measured from it.
	/// While it is negative, place commands record time 0 and GameOver records its building-death
	/// command at 3.0.
	/// </summary>
	private float mStartRecordVideoTime = -1;
	/// <summary>
	/// Per-hero end-of-fight summary rebuilt in GameOver by GetFightHeroes; the result messages,
	/// the result panels and CalculateFightCDTime all read this field.
	/// </summary>
	private List<msg_MapFightHeroes> FightHeroList = new List<msg_MapFightHeroes>();

	/// <summary>
	/// Passive talent impacts of attack-side armies, grouped by the talent's select type (a
	/// TalentSelectType value); AddArmyTalent fills it and TalentApply reads it whenever an army's
	/// units are set up.
	/// </summary>
	private Dictionary<int, List<ArmyTalentData>> mAttackSideTalentCollect = new Dictionary<int, List<ArmyTalentData>>();
	private Dictionary<int, List<ArmyTalentData>> mDefenseSideTalentCollect = new Dictionary<int, List<ArmyTalentData>>();

	/// <summary>
	/// Latest video assembled from the command recorder; replaced by each method that drains the
	/// recorder and read back through GetPveVideoInfo.
	/// </summary>
	private msg_FightVideoInfo pveVideo_Info;
	private Vector3 mCommanderDeadpos = Vector3.zero;

	/// <summary>
	/// Together with the next two fields, built by InitGuideFightData and attached as a set of
	/// three controllers to every unit and building while the first-fight guide holds the battle
	/// paused.
	/// </summary>
	private ImpactData mImpactData1ForUserGuidePause;
	private ImpactData mImpactData2ForUserGuidePause;
	private ImpactData mImpactData3ForUserGuidePause;

	/// <summary>
	/// Created hidden in InitGuideFightData, shown at the commander by
	/// ShowDragonAppearEffectForUserGuide and destroyed after the guide's persist time.
	/// </summary>
	private GameObject mDragonAppearEffectForUserGuide;

	// the captain info when fight end
	private msg_MapFightCaptainInfo mFightCaptainInfoWhenFightEnd;

	/// <summary>
	/// Snapshot of Time.realtimeSinceStartup taken by SetFightBeginTime, so it keeps running while
	/// the game's time scale is changed; OnSingletonDestroy resets it to 0.
	/// </summary>
	private float mFightBeginTime;
	/// <summary>
	/// Number of normal buildings counted at the end of Start, after every map or building creation
	/// path has run.
	/// </summary>
	private int mSpecifyBuildingCount;
	/// <summary>
	/// Place-army area hit by the touch that started the current placement trace;
	/// CheckTracePlaceArmyArea keeps it until that touch ends on the same area or no touches
	/// remain.
	/// </summary>
	private PlaceArmyArea mCurTracedPlaceArmyArea;

	#region OwnMethod
	public int GetSpecifyBuildingCount()
	{
		return mSpecifyBuildingCount;
	}

	public float GetFightBeginTime()
	{
		return mFightBeginTime;
	}

	public void SetFightBeginTime()
	{
		mFightBeginTime = Time.realtimeSinceStartup;
	}

	public EFightResult GetFightResult()
	{
		return FightResult;
	}

	/// <summary>
	/// Post-increment: the first call returns 0, the next returns 1, and so on, giving each caller
	/// a distinct number for this fight.
	/// </summary>
	public int GetSummonSkillCount()
	{
		return mSummonSkillCount++;
	}

	public Dictionary<int, List<ArmyTalentData>> GetAttackSideTalentCollect()
	{
		return mAttackSideTalentCollect;
	}

	public Dictionary<int, List<ArmyTalentData>> GetDefenseSideTalentCollect()
	{
		return mDefenseSideTalentCollect;
	}

	/// <summary>
	/// Talents are grouped by owner side and then by select type, and repeated calls append without
	/// removing duplicates. A talent with no owner army, or whose owner is on a side other than
	/// Attack or Defend, is dropped.
	/// </summary>
	void AddArmyTalent(int selectType, ArmyTalentData armyTalentData)
	{
		if (armyTalentData.OwnerArmy == null)
		{
			return;
		}

		if (armyTalentData.OwnerArmy.mSide == ArmySide.Attack)
		{
			if (mAttackSideTalentCollect.ContainsKey(selectType))
			{
				mAttackSideTalentCollect[selectType].Add(armyTalentData);
			}
			else
			{
				List<ArmyTalentData> temp = new List<ArmyTalentData>();
				temp.Add(armyTalentData);
				mAttackSideTalentCollect.Add(selectType, temp);
			}
		}
		else if (armyTalentData.OwnerArmy.mSide == ArmySide.Defend)
		{
			if (mDefenseSideTalentCollect.ContainsKey(selectType))
			{
				mDefenseSideTalentCollect[selectType].Add(armyTalentData);
			}
			else
			{
				List<ArmyTalentData> temp = new List<ArmyTalentData>();
				temp.Add(armyTalentData);
				mDefenseSideTalentCollect.Add(selectType, temp);
			}
		}
	}

	/// <summary>
	/// Non-positive talent ids are ignored. The talent row's impact and selective columns are read
	/// as parallel arrays, so selective[i] gives the select type for impact[i], and the first
	/// negative impact id ends the list.
	/// </summary>
	void MakeTalentData(int talentID, ArmyData armyData, int impactLevel = -1)
	{
		if (talentID <= 0)
		{
			return;
		}

		int[] impactIDs = TableDataManager.GetInstance().talentTable.GetIntArray(talentID, "impact");
		int[] selectTypes = TableDataManager.GetInstance().talentTable.GetIntArray(talentID, "selective");
		for (int i = 0; i < impactIDs.Length; i++)
		{
			if (impactIDs[i] < 0)
			{
				break;
			}

			// The fields of talentData are assigned without a constructor call, which C# only
			// allows for a value type. The copy stored by AddArmyTalent shares this ImpactDataList
			// reference.
			ArmyTalentData talentData;
			talentData.OwnerArmy = armyData;
			talentData.ImpactDataList = new List<ImpactData>();

			ImpactData impactData = new ImpactData();
			impactData.IsPassiveImpact = true;
			// A positive impactLevel overrides the level; otherwise the level is the last two
			// decimal digits of the impact id, so an impact id of 4512 would be initialised at
			// level 12.
			if (impactLevel > 0)
			{
				impactData.InitById(impactIDs[i], impactLevel);
			}
			else
			{
				impactData.InitById(impactIDs[i], impactIDs[i] % 100);
			}
			talentData.ImpactDataList.Add(impactData);

			// Relies on the selective array being at least as long as the impact array for every
			// index reached.
			AddArmyTalent(selectTypes[i], talentData);
		}
	}

	/// <summary>
	/// Collects every talent that applies to one army from three sources, in this order: the
	/// handbook talents for the hero's type, the hero's own talentID, and any positive talents.
	/// Nothing happens when the army has no hero or its hero is not ArmyHeroData.
	/// </summary>
	public void MakeArmyTalentData(ArmyData armyData)
	{
		if (armyData == null || armyData.hero == null)
		{
			return;
		}

		ArmyHeroData heroData = armyData.hero as ArmyHeroData;
		if (heroData == null)
		{
			return;
		}

		int heroType = Util.GetHeroType(heroData.heroID);
		if (ArmyHeroManager.GetInstance().GetHandBookHeroDatas().ContainsKey(heroType))
		{
			List<int> talentIDs = ArmyHeroManager.GetInstance().GetHandBookHeroDatas()[heroType].TalentIDs;
			for (int i = 0; i < talentIDs.Count; i++)
			{
				// Handbook talents pass false, so their impacts take the level held in the impact
				// id.
				CategoryArmyTalentData(talentIDs[i], armyData, heroData, false);
			}
		}

		if (heroData.talentID > 0)
		{
			// Only the hero's own talent passes true, so its impact level follows talentCurrentLv
			// instead of the id.
			CategoryArmyTalentData(heroData.talentID, armyData, heroData, true);
		}

		for (int i = 0; i < heroData.positiveTalent.Length; i++)
		{
			if (heroData.positiveTalent[i] <= 0)
			{
				continue;
			}
			CategoryArmyTalentData(heroData.positiveTalent[i], armyData, heroData, false);
		}
	}

	/// <summary>
	/// Talents with trigger type NO_TRIGGER become passive impacts right away and also set the
	/// hero's damage factors. Every other trigger type is stored on the hero data through
	/// AddTalentForTrigger, to be applied when that trigger occurs.
	/// </summary>
	void CategoryArmyTalentData(int talentID, ArmyData armyData, ArmyHeroData armyHeroData, bool impactLevelChangeByTalent)
	{
		TalentTriggerType triggerType = (TalentTriggerType)TableDataManager.GetInstance().talentTable.GetInt(talentID, "triggetype");
		if (triggerType == TalentTriggerType.NO_TRIGGER)
		{
			MakeTalentData(talentID, armyData, impactLevelChangeByTalent ? armyHeroData.talentCurrentLv : -1);
			InitHeroDamageFactor(armyData, talentID);
		}
		else
		{
			armyHeroData.AddTalentForTrigger(triggerType, talentID, armyHeroData.talentCurrentLv, armyData, impactLevelChangeByTalent);
		}
	}

	/// <summary>
	/// Overwrites the hero's critical, dodge and block settings from the talent row. With several
	/// NO_TRIGGER talents, the last one processed decides the intervals.
	/// </summary>
	public void InitHeroDamageFactor(ArmyData armyData, int talentID)
	{
		if (talentID <= 0)
		{
			return;
		}

		armyData.hero.damage.criticalInterval = TableDataManager.GetInstance().talentTable.GetInt(talentID, "critinterval");
		// The critical factor is read only when the interval is positive, and negative factors
		// become 0; with interval 0 the previous factor is kept.
		if (armyData.hero.damage.criticalInterval > 0)
		{
			armyData.hero.damage.criticalFactor = TableDataManager.GetInstance().talentTable.GetFloat(talentID, "critrate");
			if (armyData.hero.damage.criticalFactor < 0)
			{
				armyData.hero.damage.criticalFactor = 0;
			}
		}

		armyData.hero.damage.dodgeInterval = TableDataManager.GetInstance().talentTable.GetInt(talentID, "dodgeinterval");

		armyData.hero.damage.blockInterval = TableDataManager.GetInstance().talentTable.GetInt(talentID, "blockinginterval");
		// The block factor is read only when the interval is positive and is clamped to [0, 1].
		// For example, a table value of 1.3 becomes 1 and -0.2 becomes 0.
		if (armyData.hero.damage.blockInterval > 0)
		{
			armyData.hero.damage.blockFactor = TableDataManager.GetInstance().talentTable.GetFloat(talentID, "reductioncoefficient");
			armyData.hero.damage.blockFactor = Mathf.Clamp(armyData.hero.damage.blockFactor, 0, 1);
		}
	}

	/// <summary>
	/// Returns null for any side other than Attack or Defend, and TalentApply iterates the result
	/// directly, so armies passed there must be on one of those two sides.
	/// </summary>
	Dictionary<int, List<ArmyTalentData>> GetTalentCollectByArmySide(ArmySide side)
	{
		if (side == ArmySide.Attack)
		{
			return mAttackSideTalentCollect;
		}
		if (side == ArmySide.Defend)
		{
			return mDefenseSideTalentCollect;
		}
		return null;
	}

	/// <summary>
	/// Each entry maps an ImpactType id to a value that GeneralAddAttribute adds to the hero. A
	/// null hero is ignored.
	/// </summary>
	public void AddHeroChancelAttribute(int heroID, GameObject hero)
	{
		if (hero == null)
		{
			return;
		}

		Dictionary<int, float> chancelValues = ChancelManager.GetInstance().GetChancelAddEffectValueByHeroUId(heroID);
		foreach (var item in chancelValues)
		{
			ImpactController.GeneralAddAttribute(hero, (ImpactType)item.Key, item.Value);
		}
	}

	/// <summary>
	/// Two passes decide which stored talent impacts reach this army's hero and soldiers. The first
	/// pass walks the army's own side. HERO, SOLDIER_BELONE_THIS_HERO and ARMY apply only talents
	/// this same army owns. The ALL_*_MY_SIDE types apply every talent stored for the side. The
	/// second pass walks the enemy side's collection and applies only the ALL_*_ENEMY_SIDE types.
	/// </summary>
	public void TalentApply(ArmyData armyData, GameObject hero, List<GameObject> soldiers)
	{
		foreach (var item in GetTalentCollectByArmySide(armyData.mSide))
		{
			switch ((TalentSelectType)item.Key)
			{
			case TalentSelectType.HERO:
				// This return leaves the whole method, not just this case: with no hero, the
				// select types not yet visited and the entire enemy pass are skipped.
				if (hero == null)
				{
					return;
				}
				for (int i = 0; i < item.Value.Count; i++)
				{
					if (item.Value[i].OwnerArmy != armyData)
					{
						continue;
					}
					ImpactApply(hero, item.Value[i].ImpactDataList);
				}
				break;
			case TalentSelectType.SOLDIER_BELONE_THIS_HERO:
				for (int i = 0; i < item.Value.Count; i++)
				{
					if (item.Value[i].OwnerArmy != armyData)
					{
						continue;
					}
					for (int s = 0; s < soldiers.Count; s++)
					{
						ImpactApply(soldiers[s], item.Value[i].ImpactDataList);
					}
				}
				break;
			case TalentSelectType.ARMY:
				for (int i = 0; i < item.Value.Count; i++)
				{
					if (item.Value[i].OwnerArmy != armyData)
					{
						continue;
					}
					// ImpactApply ignores a null target, so a soldiers-only army still gets the
					// soldier part of ARMY talents.
					ImpactApply(hero, item.Value[i].ImpactDataList);
					for (int s = 0; s < soldiers.Count; s++)
					{
						ImpactApply(soldiers[s], item.Value[i].ImpactDataList);
					}
				}
				break;
			case TalentSelectType.ALL_HERO_MY_SIDE:
				if (hero == null)
				{
					return;
				}
				for (int i = 0; i < item.Value.Count; i++)
				{
					// Every talent in this side's collection was stored under its owner's side, so
					// this check only skips entries whose owner side has changed since they were
					// added.
					if (item.Value[i].OwnerArmy.mSide != armyData.mSide)
					{
						continue;
					}
					ImpactApply(hero, item.Value[i].ImpactDataList);
				}
				break;
			case TalentSelectType.ALL_SOLDIER_MY_SIDE:
				for (int i = 0; i < item.Value.Count; i++)
				{
					if (item.Value[i].OwnerArmy.mSide != armyData.mSide)
					{
						continue;
					}
					for (int s = 0; s < soldiers.Count; s++)
					{
						ImpactApply(soldiers[s], item.Value[i].ImpactDataList);
					}
				}
				break;
			case TalentSelectType.ALL_ARMY_MY_SIDE:
				for (int i = 0; i < item.Value.Count; i++)
				{
					if (item.Value[i].OwnerArmy.mSide != armyData.mSide)
					{
						continue;
					}
					ImpactApply(hero, item.Value[i].ImpactDataList);
					for (int s = 0; s < soldiers.Count; s++)
					{
						ImpactApply(soldiers[s], item.Value[i].ImpactDataList);
					}
				}
				break;
			}
		}

		// Enemy side is the opposite of the army's own side, so the loop below reads the talents
		// the other side stored for its enemy-targeting types.
		ArmySide enemySide = armyData.mSide == ArmySide.Attack ? ArmySide.Defend : ArmySide.Attack;
		foreach (var item in GetTalentCollectByArmySide(enemySide))
		{
			switch ((TalentSelectType)item.Key)
			{
			case TalentSelectType.ALL_HERO_ENEMY_SIDE:
				if (hero == null)
				{
					return;
				}
				for (int i = 0; i < item.Value.Count; i++)
				{
					// Enemy-side talents owned by an army on this army's own side are skipped.
					if (item.Value[i].OwnerArmy.mSide == armyData.mSide)
					{
						continue;
					}
					ImpactApply(hero, item.Value[i].ImpactDataList);
				}
				break;
			case TalentSelectType.ALL_SOLDIER_ENEMY_SIDE:
				for (int i = 0; i < item.Value.Count; i++)
				{
					if (item.Value[i].OwnerArmy.mSide == armyData.mSide)
					{
						continue;
					}
					for (int s = 0; s < soldiers.Count; s++)
					{
						ImpactApply(soldiers[s], item.Value[i].ImpactDataList);
					}
				}
				break;
			case TalentSelectType.ALL_ARMY_ENEMY_SIDE:
				for (int i = 0; i < item.Value.Count; i++)
				{
					if (item.Value[i].OwnerArmy.mSide == armyData.mSide)
					{
						continue;
					}
					ImpactApply(hero, item.Value[i].ImpactDataList);
					for (int s = 0; s < soldiers.Count; s++)
					{
						ImpactApply(soldiers[s], item.Value[i].ImpactDataList);
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Adds each impact in the list to the target's ImpactControllerManager. A null target, or one
	/// without that component, is skipped silently.
	/// </summary>
	void ImpactApply(GameObject target, List<ImpactData> impactList)
	{
		if (target == null)
		{
			return;
		}

		ImpactControllerManager manager = target.GetComponent<ImpactControllerManager>();
		if (manager == null)
		{
			return;
		}

		for (int i = 0; i < impactList.Count; i++)
		{
			manager.AddImpact(impactList[i], false);
		}
	}

	public void ImpactApply(GameObject target, ImpactData data)
	{
		if (target == null)
		{
			return;
		}

		ImpactControllerManager manager = target.GetComponent<ImpactControllerManager>();
		if (manager == null)
		{
			return;
		}

		manager.AddImpact(data, false);
	}

	public void SetFightResult(EFightResult TempResult)
	{
		FightResult = TempResult;
	}

	/// <summary>
	/// Indexer assignment, so a summoned army replaces any army already stored under the same id on
	/// its side. Sides other than Attack and Defend are not stored.
	/// </summary>
	public void AddNewArmyBySkill(Army newArmy)
	{
		if (newArmy.GetSide() == ArmySide.Attack)
		{
			mAttackArmys[newArmy.GetArmyData().id] = newArmy;
		}
		else if (newArmy.GetSide() == ArmySide.Defend)
		{
			mDefendArmys[newArmy.GetArmyData().id] = newArmy;
		}
	}
	#endregion

	protected override void OnSingletonAwake()
	{
		mState = FightManagerState.READY;
		mCurrentArmyId = 0;
	}

    /// <summary>
    /// Uses Time.time, which follows the game's time scale, unlike mFightBeginTime; every recorded
    /// command time is measured from this moment.
    /// </summary>
    public void SetStartRecordVideoTime()
    {
        mStartRecordVideoTime = Time.time;
    }

    /// <summary>
    /// Does nothing without attending-commander info. The commander's id equals the attending hero
    /// count, so with three heroes at ids 0 to 2 the commander gets id 3. Because the commander is
    /// added after the heroes, it ends up last in mMyArmyDatas, where the rest of this class looks
    /// for it. Dictionary.Add throws if that id is already in use.
    /// </summary>
    public void CreateCommanderData()
    {
        if (MapDataManager.GetInstance().GetAttendCommanderInfo() == null)
        {
            return;
        }

        ArmyData commanderData = new ArmyData();
		commanderData.isCommander = true;

		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
			MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
		    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			commanderData.mSide = ArmySide.Defend;
			commanderData.id = MapDataManager.GetInstance().GetAttendBattleHeroList().Count;
			mDefendArmys.Add(commanderData.id, null);

		}
		else 
		{
			commanderData.mSide = ArmySide.Attack;
			commanderData.id = MapDataManager.GetInstance().GetAttendBattleHeroList().Count;
			mAttackArmys.Add(commanderData.id, null);
		}

        int dataID = 0;
		dataID = (int)MapDataManager.GetInstance().GetAttendCommanderInfo().dataid;
        // A deep copy is made so fight changes to the commander's data do not reach the manager's
        // stored captain. The commander has an empty soldier array.
        commanderData.hero = Util.DeepCopy(CommanderHeroManager.GetInstance().GetSpecialCaptainByDataId(dataID));
		commanderData.soldiers = new SoldierData[0];

		mMyArmyDatas.Add(commanderData);

        Army commanderArmy = ArmyFactory.GetInstance().GenerateArmyForCache(commanderData);
        if (commanderArmy != null && commanderArmy.GetHero() != null)
        {
            // The CommanderSkillOperate component is used without a null check, so a commander
            // hero prefab needs one. A Road-type skill area also sets up its floor effect here.
            CommanderSkillOperate so = commanderArmy.GetHero().GetComponent<CommanderSkillOperate>();
            so.Init();
            if (so.GetCommanderSkillData().AreaType == CommanderAreaType.Road)
            {
                CommanderSkillManager.GetInstance().InitCommanderSkillFloorEffect();
            }
        }
    }

    /// <summary>
    /// Moves every THRD_CLASS hero to the front of the caller's list, changing it in place and
    /// keeping the original order inside each group. Example: [A, T1, B, T2] is scanned backwards,
    /// collecting T2 then T1 and leaving [A, B]. Inserting T2 and then T1 at index 0 gives [T1, T2,
    /// A, B]. Ids that do not resolve to a hero stay where they are.
    /// </summary>
    void SetHeroOrder(List<int> heroIDs)
    {
        List<int> swapHeroIds = new List<int>();
        for (int i = heroIDs.Count - 1; i >=0; i--)
        {
            ArmyHeroData hero = ArmyHeroManager.GetInstance().GetAHeroFromList(heroIDs[i]);
            if (hero == null)
            {
                continue;
            }
            if (hero.type == (int)HeroType.THRD_CLASS)
            {
                swapHeroIds.Add(heroIDs[i]);
                heroIDs.RemoveAt(i);
            }
        }
        for (int i = 0; i < swapHeroIds.Count; i++)
        {
            heroIDs.Insert(0, swapHeroIds[i]);
        }
    }

	/// <summary>
	/// Builds the player's armies from the hero ids after reordering them. Each army's id is its
	/// position in the reordered list, and its dictionary slot is reserved as null until placement.
	/// The defending side uses Add, which throws on a repeated id; the attacking side uses the
	/// indexer, which overwrites.
	/// </summary>
	public void CreateArmys(List<int> heroIDs)
	{
        SetHeroOrder(heroIDs);

		int soldierCount = 0;
		for (int i = 0; i < heroIDs.Count; i++)
		{
			int heroId = heroIDs[i];
			ArmyHeroData heroData = ArmyHeroManager.GetInstance().GetAHeroFromList(heroId);
			if (heroData == null)
			{
				continue;
			}

			ArmyData tempArmyData = new ArmyData();

			// FIGHT_VIDEO_REPLAY counts as defending here, on top of the three defense modes that
			// every other side check in this class uses.
			if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_VIDEO_REPLAY)
			{
				tempArmyData.mSide = ArmySide.Defend;
				tempArmyData.id = i;
				mDefendArmys.Add(tempArmyData.id, null);
			}
			else
			{
				tempArmyData.mSide = ArmySide.Attack;
				tempArmyData.id = i;
				mAttackArmys[tempArmyData.id] = null;
			}

			tempArmyData.hero = Util.DeepCopy(heroData);

			// The soldier count comes from the map data for this hero id; a count of 0 gives an
			// empty soldier array.
			soldierCount = MapDataManager.GetInstance().GetAttendBattleSoldiersCount(tempArmyData.hero.id);
			tempArmyData.soldiers = new SoldierData[soldierCount];
			SoldierData tempSoldierData = new SoldierData();
			// The soldier template's second argument is soliderid with its last two digits
			// replaced by 01, and the third is those two digits. For example, 20317 gives 20301
			// and 17. Every soldier in the army is a deep copy of this one template.
			tempSoldierData.InitById(0, ((ArmyHeroData)tempArmyData.hero).soliderid / 100 * 100 + 1, ((ArmyHeroData)tempArmyData.hero).soliderid % 100);
			for (int s = 0; s < soldierCount; s++)
			{
				tempArmyData.soldiers[s] = Util.DeepCopy(tempSoldierData);
			}

			mMyArmyDatas.Add(tempArmyData);

			// Talent data must be collected before the army is created and placed, because
			// TalentApply reads the collections.
			MakeArmyTalentData(tempArmyData);

			ArmyFactory.GetInstance().GenerateArmyForCache(tempArmyData);
		}
	}

	/// <summary>
	/// Builds one army from replay values and returns its data, or null when no hero is found for
	/// heroid. The caller supplies the id. Unlike the list overload, FIGHT_VIDEO_REPLAY counts as
	/// attacking here.
	/// </summary>
	public ArmyData CreateArmys(int id, int heroid, int skill_lv, int soldiercount)//此方法用于VideoReplay
	{
		ArmyHeroData heroData = ArmyHeroManager.GetInstance().GetArmyHeroDataByHeroId(0, heroid, skill_lv, soldiercount);
		if (heroData == null)
		{
			return null;
		}

		ArmyData tempArmyData = new ArmyData();
		
		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			tempArmyData.mSide = ArmySide.Defend;
			tempArmyData.id = id;
			mDefendArmys.Add(tempArmyData.id, null);
		}
		else
		{
			tempArmyData.mSide = ArmySide.Attack;
			tempArmyData.id = id;
			mAttackArmys[tempArmyData.id] = null;
		}
		
		tempArmyData.hero = Util.DeepCopy(heroData);
		
		tempArmyData.soldiers = new SoldierData[soldiercount];
		SoldierData tempSoldierData = new SoldierData();
		tempSoldierData.InitById(0, ((ArmyHeroData)tempArmyData.hero).soliderid / 100 * 100 + 1, ((ArmyHeroData)tempArmyData.hero).soliderid % 100);
		for (int s = 0; s < soldiercount; s++)
		{
			tempArmyData.soldiers[s] = Util.DeepCopy(tempSoldierData);
		}
		
		mMyArmyDatas.Add(tempArmyData);
		
		MakeArmyTalentData(tempArmyData);
		
		ArmyFactory.GetInstance().GenerateArmyForCache(tempArmyData);

        return tempArmyData;
	}

	/// <summary>
	/// Enemy search and path refresh run only while the fight is not over and the battle has
	/// started. The placement trace runs every frame and makes its own state checks.
	/// </summary>
	void Update()
	{
		if (mState != FightManagerState.GAME_OVER)
		{
			if (FightSceneController.GetInstance().BattleIsStarted())
			{
				ExecuteSearchEnemy();
				ExecutePathFind();
			}
		}

		CheckTracePlaceArmyArea();
	}

    /*
     * 游戏开始之前做一些准备工作
     * */
    void Start()
	{
		// Returns at once outside fight scenes. Otherwise the order matters. First the place-area
		// registry is cleared, the handlers are registered and the command recorder is emptied.
		// Next the map or the buildings are created for the enter mode. Last the buildings are
		// counted and BUILDING_CREATE_END_FOR_FIGHT is broadcast, so its listeners see every
		// building.
		if (SceneConfig.GetInstance().GetSceneType() != SceneType.Fight)
		{
			return;
		}

		mPlaceArmyAreaDictionary.Clear();

        // PAWN_DEATH_BY_ATTACK is handled twice: here for the guide-pause cache and by
        // OnObjectDeath for end-of-fight checks. OnSingletonDestroy removes the same set of
        // handlers.
        Messenger.AddListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnGameObjectDeath);

		Messenger.AddListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnGameObjectDeath);

		Messenger.AddListener<bool>("NOTIFY_PAUSE", OnPauseForUserGuide);

		Messenger.AddListener<object, Vector3>("TOUCH_LAND", OnTouchLand);

		Messenger.AddListener<PlaceArmyArea>("TOUCH_PLACE_ARMY_AREA", OnPlaceArmyArea);

		Messenger.AddListener("MAIN_BUILDING_DESTORY", OnMainBuildingDestroy);

		Messenger.AddListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnObjectDeath);

		Messenger.AddListener<GameObject>("COMMANDER_DEATH_BY_ATTACK", OnCommanderDeath);

		Messenger.AddListener("CLOSE_GUIDE_WORD", OnCloseGuideWord);

		// Recording starts from an empty queue, so the video sent at the end holds only this
		// fight's commands.
		FightCommandRecorder.GetInstance().ClearCommands();

		StartBeginDialog();

		SceneConfig.GetInstance().GetSceneGridPlane().InitGridPlane();

		EnterMapModle enterMapModle = MapDataManager.GetInstance().GetEnterMapModle();

		//新手引导打开首次战斗的特殊分支
		if (!UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight))
		{
			// An unfinished first-fight guide takes this branch before any enter mode is checked,
			// and it loads the guide map whatever mode was requested.
			UserGuideManager.GetInstance().SetGuideStepInfo(GuideGroupEnum.FirstFight, 1);

			InitGuideFightData();

			MapReader.GetInstance().MapFileLoad("guanka_guide1", SceneConfig.GetInstance().GetSceneGridPlane().gameObject);

			// Broadcasting the pause reaches OnPauseForUserGuide, which attaches the three pause
			// impacts built by InitGuideFightData to every army and building present.
			Messenger.Broadcast<bool>("NOTIFY_PAUSE", true);
		}
		else if (enterMapModle == EnterMapModle.FAMILY_PVE_DETECT ||
		    enterMapModle == EnterMapModle.FAMILY_PVE_ATTACK)
		{
			// Family PVE modes take their map name from the family checkpoint table; the plain PVE
			// and activity modes below use the map table row for the entered map id.
			int checkpointID = MapDataManager.GetInstance().GetCheckpointIDForFamilyPVE();
			string mapName = TableDataManager.GetInstance().family_pveguankaTable.GetString(checkpointID, "mapname");
			
			MapReader.GetInstance().MapFileLoad(mapName, SceneConfig.GetInstance().GetSceneGridPlane().gameObject);
		}
		else if (enterMapModle == EnterMapModle.ATTACK_PVE ||
		         enterMapModle == EnterMapModle.DETECT_PVE ||
		         enterMapModle == EnterMapModle.ACTIVITY_EXPLORE_HAR_DETECT ||
				 enterMapModle == EnterMapModle.ACTIVITY_DETECT_PVE ||
		         enterMapModle == EnterMapModle.ACTIVITY_EXPEDITION_ATTACK ||
				 enterMapModle == EnterMapModle.ACTIVITY_EXPEDITION_DETECT ||
		         enterMapModle == EnterMapModle.ACTIVITY_EXPLORE_HAR ||
				 enterMapModle == EnterMapModle.ACTIVITY_ATTACK_PVE||
				 enterMapModle == EnterMapModle.LEGEND)
		{
			string mapName = TableDataManager.GetInstance().mapidTable.GetString(MapDataManager.GetInstance().GetEnterMapID(), "mapname");
			MapReader.GetInstance().MapFileLoad(mapName, SceneConfig.GetInstance().GetSceneGridPlane().gameObject);
		}
		else if (enterMapModle == EnterMapModle.ATTACK_PVP ||
		         enterMapModle == EnterMapModle.FAMILY_PVP_ATTACK ||
		         enterMapModle == EnterMapModle.FIGHT_BACK_PVP ||
		         enterMapModle == EnterMapModle.DETECT_PVP ||
		         enterMapModle == EnterMapModle.ACTIVITY_ATTACK_PVP ||
		         enterMapModle == EnterMapModle.FRIENDS_BATTLE ||
		         enterMapModle == EnterMapModle.FAMILY_PVP_DETECT)
		{
			//分析出来目标玩家建筑的占地和寻路地块
			InitTargetBuildingsPosForPVP();

			//创建玩家建筑
			CreateBuildingsForPVP();
		}
		else if (enterMapModle == EnterMapModle.DEFENSE)
		{
			// In DEFENSE the player's own base is built only when the map point is the main base
			// position; any other point loads nothing here.
			if (MapDataManager.GetInstance().GetMapPointOnlyID() == GlobalConfig.GetInstance().MainBasePositionInMap)
			{
				//分析出来玩家自己建筑的占地和寻路地块
				InitMyBuildingPosForFight();
				
				//创建玩家自己的建筑
				CreateBuildingFormPlayerDataForFight();
				
				// The defense script is parsed after the buildings exist.
				DefenseFightScriptManager.GetInstance().DefenseFightScriptParse();
			}
		}
		else if (enterMapModle == EnterMapModle.ATTACK_SELF)
		{

			//分析出来玩家自己建筑的占地和寻路地块
			InitMyBuildingPosForFight();
			
			//创建玩家自己的建筑
			CreateBuildingFormPlayerDataForFight();

		}
		else if (enterMapModle == EnterMapModle.FIGHT_VIDEO_REPLAY ||
			enterMapModle == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY ||
			enterMapModle == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY ||
			enterMapModle == EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY)
		{
			if (enterMapModle == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY)
			{
				int checkpointID = MapDataManager.GetInstance().GetCheckpointIDForFamilyPVE();
				string mapName = TableDataManager.GetInstance().family_pveguankaTable.GetString(checkpointID, "mapname");
				
				MapReader.GetInstance().MapFileLoad(mapName, SceneConfig.GetInstance().GetSceneGridPlane().gameObject);
			}
			else if (enterMapModle == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY)
			{
				string mapName = TableDataManager.GetInstance().mapidTable.GetString(MapDataManager.GetInstance().GetEnterMapID(), "mapname");
				MapReader.GetInstance().MapFileLoad(mapName, SceneConfig.GetInstance().GetSceneGridPlane().gameObject);
			}
			else
			{
				//分析出来目标玩家建筑的占地和寻路地块
				InitTargetBuildingsPosForPVP();
				
				//创建玩家建筑
				CreateBuildingForVideoReplay();
			}

            GameObject uiFight = GameObject.Find("UIFight");
			if (uiFight != null && MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_PVE_VIDEO_REPLAY && 
				MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY &&
				MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY &&
				MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_VIDEO_REPLAY)
			{
				FightManager.GetInstance().CreateArmys(MapDataManager.GetInstance().GetAttendBattleHeroList());
                FightManager.GetInstance().CreateCommanderData();
			}

            // Replays hide the EnemyCanvas object when it is present.
            GameObject enemyCanvas = GameObject.Find("EnemyCanvas");
			if (enemyCanvas != null)
			{
				enemyCanvas.SetActive(false);
			}

			// Replay talents are attached to a placeholder attack-side ArmyData that is not in
			// mMyArmyDatas. Only the ALL_* select types, which check the owner's side, can match a
			// real army, while owner-matched types find no match.
			List<int> talentList = FightCommandPlayer.GetInstance().GetTalentList();
			ArmyData tempArmyData = new ArmyData();
			tempArmyData.mSide = ArmySide.Attack;
			for (int i = 0; i < talentList.Count; i++)
			{
				MakeTalentData(talentList[i], tempArmyData, -1);
			}
		}
		else if(enterMapModle == EnterMapModle.User_GuideAttack)
		{
			// The user-guide attack uses a fixed row of the map table for its map name.
			string mapName = TableDataManager.GetInstance().mapidTable.GetString (1000000, "mapname");
			MapReader.GetInstance().MapFileLoad(mapName, SceneConfig.GetInstance().GetSceneGridPlane().gameObject);
		}
		else if (enterMapModle == EnterMapModle.DETECT_FROM_RANK)
		{
			InitTargetBuildingsPosForRanking();
			CreateBuildingsForRanking();
		}
		else if (enterMapModle == EnterMapModle.ACTIVITY_KING_DEFENSE || enterMapModle == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			// King defense modes rebuild the player's own base, and only then is IsFristEnter
			// cleared, so later calls treat the stored building data as already copied.
			InitMyBuildingPosForFight();

			CreateBuildingFormPlayerDataForFight();

			ActivityKingDefenseFightScriptManager.GetInstance().IsFristEnter = false;
		}

		// Counted after every creation path above, so it includes buildings from map files and
		// from player data.
		mSpecifyBuildingCount = BuildingManager.GetInstance().GetNormalBuildings().Count;

		Messenger.Broadcast("BUILDING_CREATE_END_FOR_FIGHT");
	}

	/// <summary>
	/// Builds the three guide pause impacts at level 0 from fixed impact ids, queues the guide's
	/// enemy armies from a defense script file, and creates the dragon effect hidden for later use.
	/// </summary>
	void InitGuideFightData()
	{
		mImpactData1ForUserGuidePause = new ImpactData();
		mImpactData1ForUserGuidePause.InitById(90162101, 0);
		mImpactData2ForUserGuidePause = new ImpactData();
		mImpactData2ForUserGuidePause.InitById(90172201, 0);
		mImpactData3ForUserGuidePause = new ImpactData();
		mImpactData3ForUserGuidePause.InitById(90182301, 0);

		string fileName = "DefenseFightScript/900001.txt";
		mUserGuideEnemyArmyInfo = DefenseFightScriptManager.ParseDefenseFile(fileName);

		mDragonAppearEffectForUserGuide = GameObject.Instantiate(Util.LoadResource<GameObject>("Prefab/Effects/" + GuideCanvasController.GetInstance().DragonAppearEffect), Vector3.zero, Quaternion.identity) as GameObject;
		mDragonAppearEffectForUserGuide.SetActive(false);
	}

	/// <summary>
	/// Removes the first cached pause controller on the dead object. Each paused object carries
	/// three controllers, so two of its entries stay in the cache, and the resume loop skips
	/// entries whose gameObject is null.
	/// </summary>
	void OnGameObjectDeath(GameObject go)
	{
		for (int i = 0; i < mImpactControllerCacheForUserGuidePause.Count; i++)
		{
			if (mImpactControllerCacheForUserGuidePause[i] == null)
			{
				continue;
			}
			if (mImpactControllerCacheForUserGuidePause[i].gameObject == go)
			{
				mImpactControllerCacheForUserGuidePause.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// Every normal building, pitfall and totem gets three new ImpactController components, one per
	/// pause impact, and each one is cached so the resume path can undo it. Normal buildings are
	/// reached through their component's gameObject, while pitfalls and totems are stored as
	/// GameObjects.
	/// </summary>
	void PauseAllBuilding(ImpactData data1, ImpactData data2, ImpactData data3)
	{
		foreach (var item in BuildingManager.GetInstance().GetNormalBuildings())
		{
			if (item.Value == null)
			{
				continue;
			}
			ImpactController temp1 = item.Value.gameObject.AddComponent<ImpactController>();
			temp1.Init(data1, null);
			mImpactControllerCacheForUserGuidePause.Add(temp1);

			ImpactController temp2 = item.Value.gameObject.AddComponent<ImpactController>();
			temp2.Init(data2, null);
			mImpactControllerCacheForUserGuidePause.Add(temp2);

			ImpactController temp3 = item.Value.gameObject.AddComponent<ImpactController>();
			temp3.Init(data3, null);
			mImpactControllerCacheForUserGuidePause.Add(temp3);
		}

		foreach (var item in BuildingManager.GetInstance().GetPitfallAndTotem())
		{
			if (item.Value == null)
			{
				continue;
			}
			
			ImpactController temp1 = item.Value.AddComponent<ImpactController>();
			temp1.Init(data1, null);
			mImpactControllerCacheForUserGuidePause.Add(temp1);
			
			ImpactController temp2 = item.Value.AddComponent<ImpactController>();
			temp2.Init(data2, null);
			mImpactControllerCacheForUserGuidePause.Add(temp2);

			ImpactController temp3 = item.Value.AddComponent<ImpactController>();
			temp3.Init(data3, null);
			mImpactControllerCacheForUserGuidePause.Add(temp3);
		}
	}

	/// <summary>
	/// Adds one controller carrying the given impact to the hero and to each non-null soldier of
	/// every placed army; OnPauseForUserGuide calls it once per impact per side.
	/// </summary>
	void PauseAllPawn(Dictionary<int, Army> armys, ImpactData impact)
	{
		foreach (var item in armys)
		{
			if (item.Value == null)
			{
				continue;
			}

			if (item.Value.GetHero() != null)
			{
				ImpactController temp = item.Value.GetHero().AddComponent<ImpactController>();
				temp.Init(impact, null);
				mImpactControllerCacheForUserGuidePause.Add(temp);
			}
			
			for (int i = 0; i < item.Value.GetSoldiers().Count; i++)
			{
				if (item.Value.GetSoldiers()[i] == null)
				{
					continue;
				}
				ImpactController temp = item.Value.GetSoldiers()[i].AddComponent<ImpactController>();
				temp.Init(impact, null);
				mImpactControllerCacheForUserGuidePause.Add(temp);
			}
		}
	}

	private bool mIsPauseForGuide = false;

	public bool IsPauseForGuide()
	{
		return mIsPauseForGuide;
	}

	/// <summary>
	/// Pausing attaches the three impacts to both sides' units and to all buildings. Resuming calls
	/// UnImpactGameObject on each cached controller. The cache is left as it is on resume, so a
	/// later pause appends to it.
	/// </summary>
	void OnPauseForUserGuide(bool bPause)
	{
		mIsPauseForGuide = bPause;

		if (bPause)
		{
			PauseAllPawn(mAttackArmys, mImpactData1ForUserGuidePause);
			PauseAllPawn(mAttackArmys, mImpactData2ForUserGuidePause);
			PauseAllPawn(mAttackArmys, mImpactData3ForUserGuidePause);
			PauseAllPawn(mDefendArmys, mImpactData1ForUserGuidePause);
			PauseAllPawn(mDefendArmys, mImpactData2ForUserGuidePause);
			PauseAllPawn(mDefendArmys, mImpactData3ForUserGuidePause);
			
			PauseAllBuilding(mImpactData1ForUserGuidePause, mImpactData2ForUserGuidePause, mImpactData3ForUserGuidePause);
		}
		else
		{
			for (int i = 0; i < mImpactControllerCacheForUserGuidePause.Count; i++)
			{
				if (mImpactControllerCacheForUserGuidePause[i] == null)
				{
					continue;
				}
				if (mImpactControllerCacheForUserGuidePause[i].gameObject == null)
				{
					continue;
				}
				mImpactControllerCacheForUserGuidePause[i].UnImpactGameObject();
			}
		}
	}

	/// <summary>
	/// No dialogue in the detect and activity-PVP modes, and only boss map points are checked. The
	/// dialogue plays when the table array's first id is positive, and the place-army hint is
	/// hidden first so the two do not overlap.
	/// </summary>
	void StartBeginDialog()
	{
		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP ||
			MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DETECT_PVE ||
			MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_DETECT ||
			MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_DETECT ||
			MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_DETECT_PVE)
		{
			return;
		}

		if (MapDataManager.GetInstance().CurFightMapPointIsBoss())
		{
			int[] beforeFightDialogue = TableDataManager.GetInstance().mapidTable.GetIntArray(MapDataManager.GetInstance().GetEnterMapID(), "beforefightdialogue");
			if (beforeFightDialogue.Length > 0 && beforeFightDialogue[0] > 0)
			{
				//隐藏摆兵提示
				Messenger.Broadcast("HIDE_PLACE_ARMY_HINT");
                DialogController.GetInstance().StartDialog(beforeFightDialogue);
			}
		}
	}

	/// <summary>
	/// Each list entry is copied to a local because a list element cannot be passed by ref; any
	/// reassignment made through the ref only changes the local. Normal buildings are created
	/// first, then pitfalls and totems.
	/// </summary>
	void CreateBuildingsForPVP()
	{
		List<MapBuilding> buildingInfo =  MapDataManager.GetInstance().GetTargetPlayerNormalBuildingList();
		for (int i = 0; i < buildingInfo.Count; i++)
		{
			MapBuilding temp = buildingInfo[i];

			CreateBuildingForFight(SceneConfig.GetInstance().GetSceneGridPlane().gameObject, ref temp, buildingInfo[i].id, buildingInfo[i].dataId,
			                       buildingInfo[i].GridPosIndexForPlace.XIndex, buildingInfo[i].GridPosIndexForPlace.ZIndex);
		}
		
		List<MapBuilding> pitfallTotemInfo =  MapDataManager.GetInstance().GetTargetPlayerPitfallTotemList();
		for (int i = 0; i < pitfallTotemInfo.Count; i++)
		{
			MapBuilding temp1 = pitfallTotemInfo[i];

			CreateBuildingForFight(SceneConfig.GetInstance().GetSceneGridPlane().gameObject, ref temp1, pitfallTotemInfo[i].id, pitfallTotemInfo[i].dataId,
			                       pitfallTotemInfo[i].GridPosIndexForPlace.XIndex, pitfallTotemInfo[i].GridPosIndexForPlace.ZIndex);
		}
	}

	/// <summary>
	/// Creates the player's own buildings for a defense fight. On a king defense first entry, each
	/// building is deep-copied so fight damage does not reach the player's stored data. On later
	/// entries the stored objects are used directly. Pitfalls and totems are created only on first
	/// entry.
	/// </summary>
	public void CreateBuildingFormPlayerDataForFight()
	{
		Dictionary<int, MapBuilding>.Enumerator enumerator = PlayerData.GetInstance().GetNormalBuildingDatas().GetEnumerator();

		//王座防守战中，首次进入时清除建筑数据
		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			if (ActivityKingDefenseFightScriptManager.GetInstance().IsFristEnter)
			{
				PlayerData.GetInstance().ClearKingDefBuildingData();
			}
		}

		while (enumerator.MoveNext())
		{
			MapBuilding buildingInfo = null;
			if (ActivityKingDefenseFightScriptManager.GetInstance().IsFristEnter)
			{
				buildingInfo = Util.DeepCopy(enumerator.Current.Value);
			}
			else
			{
				buildingInfo = enumerator.Current.Value;
			}

			//王座防守中排除将筹码塔
			if (BuildingEditor.IsPlaceArmyBuilding(enumerator.Current.Value.dataId))
			{
				// In the king defense modes, buildings that count as place-army buildings are left
				// out.
				if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
					MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
				{
					continue;
				}
			}

			CreateDefenseFightBuilding(buildingInfo, SceneConfig.GetInstance().GetSceneGridPlane().gameObject, 
				enumerator.Current.Value.id, enumerator.Current.Value.dataId, 
				enumerator.Current.Value.GridPosIndexForPlace.XIndex, 
				enumerator.Current.Value.GridPosIndexForPlace.ZIndex);
		}

		//王座防守战中创建普通陷阱和图腾
		if (!ActivityKingDefenseFightScriptManager.GetInstance().IsFristEnter)
		{
			return;
		}

		// Pitfalls and totems share one id counter starting at 0, so with two set pitfalls the
		// totems start at id 2. Only those marked IsSet are created, each as a deep copy.
		int virtualID = 0;
		Dictionary<int, TrapAndStatueBase>.Enumerator pitfallEnumerator = PlayerData.GetInstance().GetMyAllPitfall().GetEnumerator();
		while (pitfallEnumerator.MoveNext())
		{
			if (!pitfallEnumerator.Current.Value.IsSet)
			{
				continue;
			}

			TrapAndStatueBase pitfallData = Util.DeepCopy(pitfallEnumerator.Current.Value);

			pitfallData.id = virtualID++;
			
			CreateDefenseFightBuilding(pitfallData, SceneConfig.GetInstance().GetSceneGridPlane().gameObject
				, pitfallData.id, pitfallEnumerator.Current.Value.dataId
				, pitfallEnumerator.Current.Value.GridPosIndexForPlace.XIndex
				, pitfallEnumerator.Current.Value.GridPosIndexForPlace.ZIndex);
		}

		Dictionary<int, TrapAndStatueBase>.Enumerator totemEnumerator = PlayerData.GetInstance().GetMyAllTotem().GetEnumerator();
		while (totemEnumerator.MoveNext())
		{
			  if (!totemEnumerator.Current.Value.IsSet)
			  {
			   	  continue;
			  }

			  TrapAndStatueBase totemData = Util.DeepCopy(totemEnumerator.Current.Value);
			  
			  totemData.id = virtualID++;

			  CreateDefenseFightBuilding(totemData, SceneConfig.GetInstance().GetSceneGridPlane().gameObject
			                             , totemData.id, totemEnumerator.Current.Value.dataId
			                             , totemEnumerator.Current.Value.GridPosIndexForPlace.XIndex
			                             , totemEnumerator.Current.Value.GridPosIndexForPlace.ZIndex);
		}
	}

	/// <summary>
	/// Creates the buildings stored in the replay data through the same ref-local pattern used for
	/// PVP.
	/// </summary>
	public void CreateBuildingForVideoReplay()
	{
		List<MapBuilding> buildingInfo = FightCommandPlayer.GetInstance().GetBuildingInfo();
		for (int i = 0; i < buildingInfo.Count; i++)
		{
			MapBuilding temp = buildingInfo[i];
			
			CreateBuildingForFight(SceneConfig.GetInstance().GetSceneGridPlane().gameObject, ref temp, buildingInfo[i].id, buildingInfo[i].dataId,
			                       buildingInfo[i].GridPosIndexForPlace.XIndex, buildingInfo[i].GridPosIndexForPlace.ZIndex);
		}
	}

	/// <summary>
	/// MapStrParse creates the scene object. Unattackable and obstacle buildings are registered as
	/// static info even when no object came back. Other types are registered with BuildingManager
	/// only when an object exists. Flag types also go to the pitfall manager, and when they have no
	/// Attackable their CapsuleCollider is removed, except in king defense modes.
	/// </summary>
	public void CreateBuildingForFight(GameObject gridPanel, ref MapBuilding mapBuilding
		, int buildingFactor1, int buildingFactor2, int buildingFactor3, int buildingFactor4, int buildingFactor5 = 0, bool isPitfallOrTotem = false)
	{
		GameObject go = MapReader.MapStrParse(gridPanel, ref mapBuilding
			, buildingFactor1, buildingFactor2, buildingFactor3, buildingFactor4, buildingFactor5, isPitfallOrTotem);

		if (mapBuilding.type == MapBuildingType.Unattackable || mapBuilding.type == MapBuildingType.Obstacle)
		{
			BuildingManager.GetInstance().AddStaticGameObjectInfo(mapBuilding, go);
		}
		else if (go != null)
		{
			BuildingManager.GetInstance().BuildingAdd(mapBuilding.id, go, mapBuilding.type);
		}

		if (mapBuilding.type == MapBuildingType.Flag)
		{
			PitfallBuilding pb = mapBuilding as PitfallBuilding;
			FightPitfallManager.GetInstance().AddPitfallBuilding(pb);

			// The Flag branch uses go without a null check, so MapStrParse has to return an object
			// for flag buildings.
			if (go.GetComponent<Attackable>() == null)
			{
				if (MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_KING_DEFENSE &&
				    MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.INTRUSION_KING_DEFENSE)
				{
					GameObject.Destroy(go.GetComponent<CapsuleCollider>());
				}
			}
		}
	}

	/*
	 * 防守战创建建筑
	 **/
	void CreateDefenseFightBuilding(MapBuilding building, GameObject gridPanel, int buildingFactor1, int buildingFactor2, int buildingFactor3, int buildingFactor4)
	{
		//王座防守战中记录建筑数据
		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			PlayerData.GetInstance().AddKingDefBuildingData(building);
		}

		CreateBuildingForFight(gridPanel, ref building, buildingFactor1, buildingFactor2, buildingFactor3, buildingFactor4);
	}

	public void setState(FightManagerState stateValue)
	{
		mState = stateValue;
	}

	/// <summary>
	/// The previous button's selected animation is turned off only when a different, non-null panel
	/// is passed in. PLACE_ARMY is entered only for an existing, unplaced army. Any selected skill
	/// is deselected, so choosing an army always cancels skill targeting.
	/// </summary>
	public void SelectArmy(int id, FightArmyButtonAnimator selectedFightHeroPanel)
	{
		mCurrentArmyId = id;

		if (selectedFightHeroPanel != null &&
		    selectedFightHeroPanel != mCurSelectedFightHeroAnimator &&
		    mCurSelectedFightHeroAnimator != null)
		{
			mCurSelectedFightHeroAnimator.GetButtonAnimator().SetBool("IsSelected", false);
		}

		mCurSelectedFightHeroAnimator = selectedFightHeroPanel;

		if (id < mMyArmyDatas.Count && !mMyArmyDatas[id].isHavePlaced)
		{
			setState(FightManagerState.PLACE_ARMY);
			Messenger.Broadcast("PRE_ARMY_PLACE");
			Messenger.Broadcast<bool>("SHOW_SKILL_RANGE", false);
		}

		if (SkillManager.GetInstance().GetCurrentSelectedSkillId() > -1)
		{
			SkillManager.GetInstance().SkillSelected(-1);
			
			//关闭上次用过的技能按钮的动画
			Messenger.Broadcast<int>("STOP_FIGHT_SKILL_BUTTON_ANIM", -1);
		}
	}

	/// <summary>
	/// Locking sets the army's building target and lock state, which CalculateAttackTargets checks
	/// first, so the army keeps that building until the lock is changed elsewhere.
	/// </summary>
	public void ArmyLockBuildingTarget(Army army, GameObject building)
	{
		if (army == null)
		{
			return;
		}

		army.Attack(building);
		army.SetTargetLockState(true);
		army.SetTargetBuilding(building);
	}

	/// <summary>
	/// Target search for a locked army. A locked building wins outright. Otherwise only the locked
	/// army's hero and soldiers with HP above 0 are added. There is no upper range limit, only the
	/// minimum, and no air filtering, unlike the unlocked path.
	/// </summary>
	void CalculateAttackTargetsWhenLock(GameObject AttackSource, float minRange, ArmySide SourceSide, AttackTargets targets)
	{
		Vector3 SourcePos = AttackSource.transform.position;
		Army armyOfAttack = AttackSource.GetComponent<FightObject>().GetArmy();
		if (armyOfAttack == null)
		{
			return;
		}

		GameObject targetBuilding = armyOfAttack.GetTargetBuilding();
		if (targetBuilding != null)
		{
			Vector3 distance = targetBuilding.transform.position - SourcePos;
			float distanceCurrent = distance.magnitude;
			// Distance equal to minRange still counts, so targets exactly at the minimum are
			// accepted.
			if (distanceCurrent >= minRange)
			{
				targets.AddBuilding(targetBuilding, distanceCurrent);
			}
			return;
		}

		int targetArmyID = armyOfAttack.GetTargetArmyID();
		if (targetArmyID == -1)
		{
			return;
		}

		Army armyTarget = null;
		if (SourceSide == ArmySide.Attack)
		{
			if (GetDefendArmys().ContainsKey(targetArmyID) == false || GetDefendArmys()[targetArmyID] == null)
			{
				return;
			}

			armyTarget = GetDefendArmys()[targetArmyID];
		}
		else if (SourceSide == ArmySide.Defend)
		{
			if (GetAttackArmys().ContainsKey(targetArmyID) == false || GetAttackArmys()[targetArmyID] == null)
			{
				return;
			}
			
			armyTarget = GetAttackArmys()[targetArmyID];
		}

		GameObject hero = armyTarget.GetHero();
		if (hero != null)
		{
			Vector3 distance = hero.transform.position - SourcePos;
			float distanceCurrent = distance.magnitude;
			if (distanceCurrent >= minRange)
			{
				Attackable attackableHero = (Attackable)hero.GetComponent<Attackable>();
				if (attackableHero.GetHp() > 0)
				{
					targets.AddHero(hero, distanceCurrent);
				}
			}
		}

		List<GameObject> soldiers = armyTarget.GetSoldiers();
		if (soldiers == null)
		{
			return;
		}
		for (int i = 0; i < soldiers.Count; i++)
		{
			if (soldiers[i] == null)
			{
				continue;
			}
			Vector3 distance = soldiers[i].transform.position - SourcePos;
			float distanceCurrent = distance.magnitude;
			if (distanceCurrent >= minRange)
			{
				Attackable attackableSoldier = (Attackable)soldiers[i].GetComponent<Attackable>();
				if (attackableSoldier.GetHp() > 0)
				{
					targets.AddSoldier(soldiers[i], distanceCurrent);
				}
			}
		}
	}

	/// <summary>
	/// For a building's attack: an attack-side source also gathers enemy buildings in range through
	/// BuildingManager. Pawns count only strictly between minRange and range, so both ends are
	/// excluded. When bCanAttackAir is false, airborne targets are skipped.
	/// </summary>
	public void CalculateBuildingAttackTarget(GameObject attackSource, float range, float minRange, ArmySide sourceSide, bool bCanAttackAir, AttackTargets target)
	{
		Vector3 SourcePos = attackSource.transform.position;

		Dictionary<int, Army> pawnList = null;
		if (sourceSide == ArmySide.Defend)
		{
			pawnList = GetAttackArmys();
		}
		else if (sourceSide == ArmySide.Attack)
		{
			pawnList = GetDefendArmys();

			BuildingManager.GetInstance().CalculateTargetBuildingsInRange(SourcePos, range, target, minRange);
		}

		FightObject targetFightObject = null;
		foreach (var item in pawnList)
		{
			if (item.Value == null)
			{
				continue;
			}

			GameObject hero = item.Value.GetHero();
			if (hero != null)
			{
				Attackable attackableHero = (Attackable)hero.GetComponent<Attackable>();
				if (attackableHero != null && attackableHero.GetHp() > 0)
				{
					Vector3 distance = hero.transform.position - SourcePos;
					float distanceCurrent = distance.magnitude;
					if (distanceCurrent < range && distanceCurrent > minRange)
					{
						targetFightObject = hero.GetComponent<FightObject>();
						if (bCanAttackAir || (!bCanAttackAir && !targetFightObject.GetAttackControllerComponent().GetAttackData().bIsAir))
						{
							target.AddHero(hero, distanceCurrent);
						}
					}
				}
			}
			
			List<GameObject> soldiers = item.Value.GetSoldiers();
			if (soldiers == null)
			{
				continue;
			}
			for (int i = 0; i < soldiers.Count; i++)
			{
				if (soldiers[i] == null)
				{
					continue;
				}
				
				Attackable attackableSoldier = (Attackable)soldiers[i].GetComponent<Attackable>();
				if (attackableSoldier != null && attackableSoldier.GetHp() > 0)
				{
					float distanceCurrent = (soldiers[i].transform.position - SourcePos).magnitude;
					if (distanceCurrent < range && distanceCurrent > minRange)
					{
						targetFightObject = soldiers[i].GetComponent<FightObject>();
						if (bCanAttackAir || (!bCanAttackAir && !targetFightObject.GetAttackControllerComponent().GetAttackData().bIsAir))
						{
							target.AddSoldier(soldiers[i], distanceCurrent);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The target source is chosen in this order: a locked target first, then, for attack-side
	/// armies only, an assigned target building, then the army stored as the target army id. A dead
	/// or missing target army adds nothing. Units at exactly minRange are included.
	/// </summary>
	public void CalculateAttackTargets(GameObject attackSource, float minRange, ArmySide sourceSide, AttackTargets targets)
	{
		Vector3 SourcePos = attackSource.transform.position;
		FightObject fightObject = attackSource.GetComponent<FightObject>();
		Army armyOfAttack = fightObject.GetArmy();
		if (armyOfAttack == null)
		{
			return;
		}
		if (armyOfAttack.IsTargetLockState())
		{
			CalculateAttackTargetsWhenLock(attackSource, minRange, sourceSide, targets);
			return;
		}

		if (sourceSide == ArmySide.Attack && armyOfAttack.GetTargetBuilding() != null)
		{
			GameObject targetBuilding = armyOfAttack.GetTargetBuilding();
			if (targetBuilding != null)
			{
				Vector3 distance = targetBuilding.transform.position - SourcePos;
				float distanceCurrent = distance.magnitude;
				if (distanceCurrent >= minRange)
				{
					targets.AddBuilding(targetBuilding, distanceCurrent);
				}
			}
			return;
		}

		if (armyOfAttack.GetTargetArmyID() == -1)
		{
			return;
		}
		
		Army armyTarget = null;
		if (sourceSide == ArmySide.Attack && GetDefendArmys().ContainsKey(armyOfAttack.GetTargetArmyID()))
		{
			armyTarget = GetDefendArmys()[armyOfAttack.GetTargetArmyID()];
		}
		else if (sourceSide == ArmySide.Defend && GetAttackArmys().ContainsKey(armyOfAttack.GetTargetArmyID()))
		{
			armyTarget = GetAttackArmys()[armyOfAttack.GetTargetArmyID()];
		}
		
		if (armyTarget == null || armyTarget.IsAlive() == false)
		{
			return;
		}

		GameObject hero = armyTarget.GetHero();
		if (hero != null)
		{
			Vector3 distance = hero.transform.position - SourcePos;
			float distanceCurrent = distance.magnitude;
			if (distanceCurrent >= minRange)
			{
				FightObject heroFightObject = hero.GetComponent<FightObject>();

				// A target is accepted when it is on the ground, or when it is airborne and the
				// attacker's data allows attacking air.
				if (!heroFightObject.GetAttackControllerComponent().GetAttackData().bIsAir ||
					(heroFightObject.GetAttackControllerComponent().GetAttackData().bIsAir &&
					fightObject.GetAttackControllerComponent().GetAttackData().bCanAttackAir))
				{
					if (heroFightObject.GetAttackableComponent().GetHp() > 0)
					{
						targets.AddHero(hero, distanceCurrent);
					}
				}
			}
		}

		FightObject soldierFightObject = null;
		List<GameObject> soldiers = armyTarget.GetSoldiers();
		if (soldiers != null)
		{
			for (int i = 0; i < soldiers.Count; i++)
			{
				if (soldiers[i] == null)
				{
					continue;
				}
				float distanceCurrent = (soldiers[i].transform.position - SourcePos).magnitude;
				if (distanceCurrent >= minRange)
				{
					soldierFightObject = soldiers[i].GetComponent<FightObject>();

					if (!soldierFightObject.GetAttackControllerComponent().GetAttackData().bIsAir ||
						(soldierFightObject.GetAttackControllerComponent().GetAttackData().bIsAir &&
						 fightObject.GetAttackControllerComponent().GetAttackData().bCanAttackAir))
					{
						if (soldierFightObject.GetAttackableComponent().GetHp() > 0)
						{
							targets.AddSoldier(soldiers[i], distanceCurrent);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// One shared result object is cleared and refilled by each GetAttackTarget call, so a caller
	/// must finish with the returned object before the next call replaces its contents.
	/// </summary>
	SkillTarget mSkillTargetForOptimize = new SkillTarget();

	/// <summary>
	/// Fills and returns the shared SkillTarget with units and buildings hit by an area around
	/// vPos. Pawns are measured from a point raised by hitYOffset times their Y scale. Their
	/// squared distance must be strictly below range squared; with range 5, a unit 4 units away
	/// counts (16 &lt; 25) and one 5 away does not.
	/// </summary>
	public SkillTarget GetAttackTarget(ArmySide targetSide, SkillTargetType type, Vector3 vPos, int range, bool bCanAttackAir = true)
	{
		FightObject fightObject = null;

		mSkillTargetForOptimize.ClearTarget();

		if (targetSide == ArmySide.Attack || targetSide == ArmySide.All)
		{
			foreach (var item in GetAttackArmys())
			{
				if (item.Value == null)
				{
					continue;
				}

				if (type == SkillTargetType.Hero || type == SkillTargetType.Unit || type == SkillTargetType.All || type == SkillTargetType.AllBuildingAndPawn)
				{
					if (item.Value.GetHero() != null)
					{
						fightObject = item.Value.GetHero().GetComponent<FightObject>();

						float size = ((Attackable)fightObject.GetAttackableComponent()).GetAttackableData().hitYOffset * item.Value.GetHero().transform.localScale.y;

						Vector3 temp1 = item.Value.GetHero().transform.position;
						temp1.y += size;
						
						if ((temp1 - vPos).sqrMagnitude < (range * range))
						{
							if (bCanAttackAir || (!bCanAttackAir && !fightObject.GetAttackControllerComponent().GetAttackData().bIsAir))
							{
								mSkillTargetForOptimize.targets.Add(item.Value.GetHero());
								mSkillTargetForOptimize.PawnTargets.Add(item.Value.GetHero());
							}
						}
					}
				}

				if (type == SkillTargetType.Soldier || type == SkillTargetType.Unit || type == SkillTargetType.All || type == SkillTargetType.AllBuildingAndPawn)
				{
					List<GameObject> soldiers = item.Value.GetSoldiers();
					for (int i = 0; i < soldiers.Count; i++)
					{
						if (soldiers[i] == null)
						{
							continue;
						}
						
						fightObject = soldiers[i].GetComponent<FightObject>();

						float size = ((Attackable)fightObject.GetAttackableComponent()).GetAttackableData().hitYOffset * soldiers[i].transform.localScale.y;
						
						Vector3 temp2 = soldiers[i].transform.position;
						temp2.y += size;

						if ((temp2 - vPos).sqrMagnitude < (range * range))
						{
							if (bCanAttackAir || (!bCanAttackAir && !fightObject.GetAttackControllerComponent().GetAttackData().bIsAir))
							{
								mSkillTargetForOptimize.targets.Add(soldiers[i]);
								mSkillTargetForOptimize.PawnTargets.Add(soldiers[i]);
							}
						}
					}
				}
			}
		}

		// Buildings are examined only inside the Defend or All branch, so a building-type request
		// against the attack side returns no buildings.
		if (targetSide == ArmySide.Defend || targetSide == ArmySide.All)
		{
			foreach (var item in GetDefendArmys())
			{
				if (item.Value == null)
				{
					continue;
				}

				if (type == SkillTargetType.Hero || type == SkillTargetType.Unit || type == SkillTargetType.All || type == SkillTargetType.AllBuildingAndPawn)
				{
					if (item.Value.GetHero() != null)
					{
						fightObject = item.Value.GetHero().GetComponent<FightObject>();

						float size = ((Attackable)fightObject.GetAttackableComponent()).GetAttackableData().hitYOffset * item.Value.GetHero().transform.localScale.y;
						
						Vector3 temp1 = item.Value.GetHero().transform.position;
						temp1.y += size;

						if ((temp1 - vPos).sqrMagnitude < (range * range))
						{
							if (bCanAttackAir || (!bCanAttackAir && !fightObject.GetAttackControllerComponent().GetAttackData().bIsAir))
							{
								mSkillTargetForOptimize.targets.Add(item.Value.GetHero());
								mSkillTargetForOptimize.PawnTargets.Add(item.Value.GetHero());
							}
						}
					}
				}

				if (type == SkillTargetType.Soldier || type == SkillTargetType.Unit || type == SkillTargetType.All || type == SkillTargetType.AllBuildingAndPawn)
				{
					for (int i = 0; i < item.Value.GetSoldiers().Count; i++)
					{
						if (item.Value.GetSoldiers()[i] == null)
						{
							continue;
						}
						
						fightObject = item.Value.GetSoldiers()[i].GetComponent<FightObject>();

						float size = ((Attackable)fightObject.GetAttackableComponent()).GetAttackableData().hitYOffset * item.Value.GetSoldiers()[i].transform.localScale.y;
						
						Vector3 temp2 = item.Value.GetSoldiers()[i].transform.position;
						temp2.y += size;

						if ((temp2 - vPos).sqrMagnitude < (range * range))
						{
							if (bCanAttackAir || (!bCanAttackAir && !fightObject.GetAttackControllerComponent().GetAttackData().bIsAir))
							{
								mSkillTargetForOptimize.targets.Add(item.Value.GetSoldiers()[i]);
								mSkillTargetForOptimize.PawnTargets.Add(item.Value.GetSoldiers()[i]);
							}
						}
					}
				}
			}
			//不区分建筑类型, 建筑类型由策略去判断
			if (type == SkillTargetType.Building || type == SkillTargetType.All || type == SkillTargetType.AllBuildingAndPawn || type == SkillTargetType.AllBuilding)
			{
				foreach (var item in BuildingManager.GetInstance().GetNormalBuildings())
				{
					if (item.Value == null)
					{
						continue;
					}

					if (!Util.CircleAndBuildingIsOverlap(vPos, range, item.Value.GetBuildingComponent().GetBuildingData()))
					{
						continue;
					}
					
					mSkillTargetForOptimize.targets.Add(item.Value.gameObject);
					mSkillTargetForOptimize.AllBuildingTargets.Add(item.Value.gameObject);
				}

				// Pitfalls and totems are added only for AllBuildingAndPawn and AllBuilding, not
				// for Building or All. Those of Flag type are also listed as traps.
				if (type == SkillTargetType.AllBuildingAndPawn || type == SkillTargetType.AllBuilding)
				{
					foreach (var item in BuildingManager.GetInstance().GetPitfallAndTotem())
					{
						if (item.Value == null)
						{
							continue;
						}

						Building building = item.Value.GetComponent<Building>();
						if (building == null)
						{
							continue;
						}
						
						if (Util.CircleAndBuildingIsOverlap(vPos, range, building.GetBuildingData()))
						{
							mSkillTargetForOptimize.targets.Add(item.Value);

							mSkillTargetForOptimize.AllBuildingTargets.Add(item.Value);

							if (building.GetBuildingData().type == MapBuildingType.Flag)
							{
								mSkillTargetForOptimize.TrapTargets.Add(item.Value);
							}
						}
					}
				}
			}
		}

		return mSkillTargetForOptimize;
	}

	/// <summary>
	/// Spawns the click effect at the placement point and lets GameObjectAutoDestroy remove it
	/// after a LifeTime of 1.
	/// </summary>
	public void GeneratePlaceArmyEffect(Vector3 pos)
	{
		GameObject obj = GameObject.Instantiate(
			ResourcePreCacheManager.GetInstance().GetEffectsCache("effects_ui_click_2")) as GameObject;
		obj.AddComponent<GameObjectAutoDestroy>().LifeTime = 1;
		obj.transform.position = pos;
	}

	/// <summary>
	/// Places the commander in mMyArmyDatas. first check is MapDataManager.GetInstance().GetAttendCommanderInfo() is null,is null return
	/// </summary>
	/// <param name="area">Area.</param>
	/// <param name="position">position, zero in default</param>
	public void PlaceCommander(PlaceArmyArea area = null, Vector3 position = default(Vector3))
	{
		// The entry at Count - 1 of mMyArmyDatas is used as the commander. With an area,
		// CalculateArmyPos writes the spot into hero.offset, which is moved to startPos and
		// cleared. Without one, the given position is used directly. A place command is recorded
		// only when an area is given, timed from the recording start or at 0 if recording has not
		// begun.
		if (MapDataManager.GetInstance().GetAttendCommanderInfo() == null)
		{
			return;
		}
		
		ArmyData lastArmyData = mMyArmyDatas[mMyArmyDatas.Count - 1];

		if (lastArmyData.hero == null)
		{
			return;
		}

		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
			MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
			MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			lastArmyData.mSide = ArmySide.Defend;
		}
		else
		{
			lastArmyData.mSide = ArmySide.Attack;
		}

		if (area == null)
		{
			lastArmyData.startPos = position;
			lastArmyData.hero.offset = Vector3.zero;
		}
		else
		{
			area.CalculateArmyPos(lastArmyData);
			lastArmyData.startPos = lastArmyData.hero.offset;
			lastArmyData.hero.offset = Vector3.zero;
		}

		GeneratePlaceArmyEffect(lastArmyData.startPos);

		if (area != null)
		{
			FightCommandRecorder.GetInstance().AddPlaceCommand(((mStartRecordVideoTime > 0) ? (Time.time - mStartRecordVideoTime) : 0), area.GetAreaBuildingID(), lastArmyData.hero.heroID, 0, ((CommanderHeroData)lastArmyData.hero).curSkill, -1, lastArmyData.startPos);
		}

		Army tempArmy = ArmyFactory.GetInstance().CreateArmy(lastArmyData, null);
		ArmyFactory.ArmyPositionSet(tempArmy, tempArmy.GetArmyData().startPos);

		ArmyFactory.CheckBattleTalentTrigger(tempArmy);

		// The commander is stored under key Count - 1, which matches the id from
		// CreateCommanderData only while mMyArmyDatas holds exactly one entry per attending hero
		// plus the commander.
		GetMyArmys()[mMyArmyDatas.Count - 1] = tempArmy;
		lastArmyData.isHavePlaced = true;

		setState(FightManagerState.READY);

		AudioPlayer.GetInstance().PlayAudio(tempArmy.GetPlaceAudio());

		// Placing the commander also starts the battle, so Update begins running searches and path
		// finding.
		FightSceneController.GetInstance().SetBattleStart();

		Messenger.Broadcast("ARMYPLACE");
		Messenger.Broadcast("COMMANDERPLACE");
	}

	/* 
	 * UIHandler调用此方法来放置军队
	 * */
	public void PlaceArmy(int id, PlaceArmyArea area)
	{
		// The battle starts on the first placement. An army is placed only when its slot in the
		// side's dictionary is still empty, so a second call for the same id just broadcasts
		// NOTIFY_PLACE_ARMY. The recorded model type is the first soldier's LevelOneID, or 0 for
		// an army without soldiers.
		if (!FightSceneController.GetInstance().BattleIsStarted())
		{
			FightSceneController.GetInstance().SetBattleStart();
		}

		ArmyData armyData;
		armyData = mMyArmyDatas[id];
		if (armyData != null && GetMyArmys()[id] == null)
		{
			armyData.isHavePlaced = true;

			// CalculateArmyPos returns the spot through hero.offset; it is moved into startPos and
			// the offset reset, so the offset does not also shift the units.
			area.CalculateArmyPos(armyData);
			armyData.startPos = armyData.hero.offset; 
			armyData.hero.offset = Vector3.zero;

			if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
				MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
				MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
			{
				armyData.mSide = ArmySide.Defend;
			}
			else
			{
				armyData.mSide = ArmySide.Attack;
			}

			if (area != null)
			{
				int modelTType = armyData.soldiers.Length <= 0 ? 0 : armyData.soldiers[0].LevelOneID;
				FightCommandRecorder.GetInstance().AddPlaceCommand(((mStartRecordVideoTime > 0) ? (Time.time - mStartRecordVideoTime) : 0), area.GetAreaBuildingID(), armyData.hero.heroID, armyData.hero.GetCurSoldierCount(), ((ArmyHeroData)armyData.hero).talentCurrentLv, modelTType, armyData.startPos);
			}

			Army tempArmy = ArmyFactory.GetInstance().CreateArmy(armyData, null);
			ArmyFactory.ArmyPositionSet(tempArmy, tempArmy.GetArmyData().startPos);
			ArmyFactory.CheckBattleTalentTrigger(tempArmy);
			GetMyArmys()[id] = tempArmy;
			
			GeneratePlaceArmyEffect(tempArmy.GetArmyData().startPos);
			
			setState(FightManagerState.READY);

			AudioPlayer.GetInstance().PlayAudio(tempArmy.GetPlaceAudio());

			Messenger.Broadcast("ARMYPLACE");

            GameObject fightObject = GameObject.Find("UIFight");
            if (fightObject != null)
			{
				UIFight uiFight = fightObject.GetComponent<UIFight>();
				if (uiFight != null)
				{
					uiFight.PlaceAArmyWhenBattle(armyData);
					uiFight.ArrangeHeroButtons(armyData);
					bool isAllPlaced = true;
					// The hero button area is hidden only when every entry, the commander
					// included, has been placed.
					for (int i = 0; i < mMyArmyDatas.Count; i++)
					{
						if (!mMyArmyDatas[i].isHavePlaced)
						{
							isAllPlaced = false;
							break;
						}
					}
					if (isAllPlaced)
					{
						uiFight.goArmyHeroButtonAreas.SetActive(false);
					}
				}
			}

			// During the first-fight guide, a newly placed army is paused at once like every other
			// unit.
			if (UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.FirstFight)
			{
				PauseArmyForGuide(tempArmy);
			}
		}

		Messenger.Broadcast("NOTIFY_PLACE_ARMY");
	}

	/// <summary>
	/// Attaches the three guide pause impacts to the army's hero and to each soldier, caching the
	/// controllers so the resume path can release them.
	/// </summary>
	public void PauseArmyForGuide(Army army)
	{
		if (army.GetHero() != null)
		{
			ImpactController temp1 = army.GetHero().AddComponent<ImpactController>();
			temp1.Init(mImpactData1ForUserGuidePause, null);
			mImpactControllerCacheForUserGuidePause.Add(temp1);
			ImpactController temp2 = army.GetHero().AddComponent<ImpactController>();
			temp2.Init(mImpactData2ForUserGuidePause, null);
			mImpactControllerCacheForUserGuidePause.Add(temp2);
			ImpactController temp3 = army.GetHero().AddComponent<ImpactController>();
			temp3.Init(mImpactData3ForUserGuidePause, null);
			mImpactControllerCacheForUserGuidePause.Add(temp3);
		}

		for (int i = 0; i < army.GetSoldiers().Count; i++)
		{
			if (army.GetSoldiers()[i] == null)
			{
				continue;
			}
			
			ImpactController temp1 = army.GetSoldiers()[i].AddComponent<ImpactController>();
			temp1.Init(mImpactData1ForUserGuidePause, null);
			mImpactControllerCacheForUserGuidePause.Add(temp1);
			ImpactController temp2 = army.GetSoldiers()[i].AddComponent<ImpactController>();
			temp2.Init(mImpactData2ForUserGuidePause, null);
			mImpactControllerCacheForUserGuidePause.Add(temp2);
			ImpactController temp3 = army.GetSoldiers()[i].AddComponent<ImpactController>();
			temp3.Init(mImpactData3ForUserGuidePause, null);
			mImpactControllerCacheForUserGuidePause.Add(temp3);
		}
	}

	/*
	 * UIHandler调用此接口以移动军队
	 * */
	public void MoveArmy(int id, Vector3 vPos, ArmyMoveTargetType armyMoveTargetType, float speed)
	{
        // The move is ignored for a missing army or hero and for a hero under pitfall effect 16 or
        // 17.
        if (id < GetMyArmys().Count 
	        && GetMyArmys()[id] != null 
	        && GetMyArmys()[id].GetHero() != null
	        && !FightPitfallManager.GetInstance().IsUnderPitfallEffect(16, GetMyArmys()[id].GetHero())  //16减速效果不能移动
	        && !FightPitfallManager.GetInstance().IsUnderPitfallEffect(17, GetMyArmys()[id].GetHero()))   //17加速效果也不能移动
        {
			GetMyArmys()[id].MoveTo(vPos, armyMoveTargetType);

			// The recorded move command carries the speed in the Y component in place of a height.
			// When recording has not started, mStartRecordVideoTime is -1, so the stored time is
			// Time.time + 1.
			vPos.y = speed;

			FightCommandRecorder.GetInstance().AddMoveCommand(Time.time - mStartRecordVideoTime, vPos);
        }
    }

	/*
	 * UIHandler调用此接口以添加技能
	 * */
	public void AddSkill(Vector3 vPos, WhereForClick where = WhereForClick.LAND)
	{
		// The currently selected skill id is used as an index into the skill list, so a skill has
		// to be selected (id 0 or above) before this is called.
		SkillManager.GetInstance().AddSkill(vPos, SkillManager.GetInstance().GetSkills()[SkillManager.GetInstance().GetCurrentSelectedSkillId()], where);
		Messenger.Broadcast("NOTIFY_PLACE_SKILL");
	}

	/// <summary>
	/// Any side other than Attack goes to the defend lookup.
	/// </summary>
	public Dictionary<int, Army> GetArmysIncludeCaptainByArmySide(ArmySide side, ref int captainIndex)
	{
		if (side == ArmySide.Attack)
		{
	        return this.GetAttackArmysIncludeCaptain(ref captainIndex);
	    }
	    return this.GetDefendArmysIncludeCaptain(ref captainIndex);
	}

	/// <summary>
	/// The three defense modes count as the player's own side being Defend; every other mode counts
	/// as Attack.
	/// </summary>
	public Dictionary<int, Army> GetMyArmys()
	{
		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
			MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
			MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			return GetDefendArmys();
		}
		return GetAttackArmys();
	}

	/// <summary>
	/// Always returns the attack dictionary. captainIndex is set to the current battle hero count
	/// only when a commander exists and the last army data is not on the defending side; otherwise
	/// the caller's value is left unchanged.
	/// </summary>
	public Dictionary<int, Army> GetAttackArmysIncludeCaptain(ref int captainIndex)
	{
		if (MapDataManager.GetInstance().GetAttendCommanderInfo() == null)
	    {
	        return mAttackArmys;
	    }
	    else
	    {
	        if (mMyArmyDatas[mMyArmyDatas.Count - 1].mSide == ArmySide.Defend)
	        {
	            return mAttackArmys;
	        }
	        captainIndex = ArmyHeroManager.GetInstance().GetCurBattleHeroCount();
	        return mAttackArmys;
	    }
	}

	public Dictionary<int, Army> GetAttackArmys()
	{
		return mAttackArmys;
	}

	/// <summary>
	/// Same as the attack version with sides swapped: captainIndex changes only when the commander
	/// is on the defending side.
	/// </summary>
	public Dictionary<int, Army> GetDefendArmysIncludeCaptain(ref int captainIndex)
	{
		if (MapDataManager.GetInstance().GetAttendCommanderInfo() == null)
	    {
	        return mDefendArmys;
	    }
	    else
	    {
	        if (mMyArmyDatas[mMyArmyDatas.Count - 1].mSide == ArmySide.Attack)
	        {
                return mDefendArmys;
	        }
	        captainIndex = ArmyHeroManager.GetInstance().GetCurBattleHeroCount();
			return mDefendArmys;
		}
	}

	public Dictionary<int, Army> GetDefendArmys()
	{
		return mDefendArmys;
	}

    public msg_MapFightCaptainInfo GetCaptainInfoWhenFightEnd()
    {
        return mFightCaptainInfoWhenFightEnd;
    }

	/*
	 * 游戏结束并判断游戏胜利/失败
	 **/
	public void GameOver(EFightResult GameResult)
	{
		// A second call returns at once, so the first result stands. Replay modes only tell the
		// replay object to end. Otherwise a building-death command with id -1 closes the
		// recording, the hero and captain summaries are built, and the result goes to the server
		// call for the mode. Modes that do not return early end with the screen locked until a
		// reply arrives.
		if (mState == FightManagerState.GAME_OVER)
		{
			return;
		}

		MapDataManager.GetInstance().ClearRewardInfo();

		FightResult = GameResult;

		mState = FightManagerState.GAME_OVER;

		Messenger.Broadcast("GAMEOVER");

		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_VIDEO_REPLAY || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_PVE_VIDEO_REPLAY || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVE_VIDEO_REPLAY ||
			MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_FIGHT_PVP_VIDEO_REPLAY)
		{
			GameObject videoReplayGameObject = GameObject.Find("VideoReplay");
			if (videoReplayGameObject == null)
			{
				return;
			}
			VideoReplay videoReplay = videoReplayGameObject.GetComponent<VideoReplay>();
			if (videoReplay == null)
			{
				return;
			}
			videoReplay.PlayEnd();
			return;
		}

		float temptime = FightManager.GetInstance().GetStartRecordVideoTime();
		float tt = 0f;
		if (temptime >= 0f)
		{
			// The end time is measured from the recording start; with recording never started, the
			// fixed value below is used.
			tt = Time.time - temptime;
		}
		else
		{
			tt = 3.0f;//意味着倒计时结束时游戏主基地血量已经为0
		}
		FightCommandRecorder.GetInstance().AddBuildingDeathCommand(tt, -1);

		if (FightHeroList != null && FightHeroList.Count > 0)
		{
			FightHeroList.Clear();
		}
		FightHeroList = GetFightHeroes();

        mFightCaptainInfoWhenFightEnd = GetFightCaptainInfoWhenFightEnd();

		// The first guided fight only completes its guide group and shows the guide text; no
		// result message is sent from here.
		if (!UserGuideManager.GetInstance().GuideGroupIsCompleted(GuideGroupEnum.FirstFight))
		{
			UserGuideManager.GetInstance().CompleteGroup(GuideGroupEnum.FirstFight);
			UserGuideManager.GetInstance().CreateGuideWordCanvas(UserGuideManager.GetInstance().GetGuideStepInfo());
			//新手引导第一次战斗
			return;
		}

		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_ATTACK)
		{
			// InitBattleVideo drains the recorder into pveVideo_Info before the result messages go
			// out, so those messages do not carry the commands.
			this.InitBattleVideo();

			NetFamilyPVEGameOver(GameResult);
			NetAttackResult(FightHeroList, mFightCaptainInfoWhenFightEnd);
		}
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_ATTACK)
		{
			FamilyMapDataManager.GetInstance().ResetPVPProtocolReceiveState();
			this.InitBattleVideo();
			NetFamilyPVPGameOver(GameResult);
			NetAttackResult(FightHeroList, mFightCaptainInfoWhenFightEnd);
		}
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE ||
		         MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE)
		{
			NetPVEGameOver(FightHeroList, mFightCaptainInfoWhenFightEnd);
		}
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP)
		{
			NetPVPGameOver(FightHeroList, mFightCaptainInfoWhenFightEnd);
		}
		//玩家复仇，赶走进攻玩家建筑的敌人
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP)
		{
			NetLogFightBackGameOver(FightHeroList, mFightCaptainInfoWhenFightEnd);
		}
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPEDITION_ATTACK ||
			   	 MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR ||
			     MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE)
		{
			NetAttackResult(FightHeroList, mFightCaptainInfoWhenFightEnd);
		}
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE)
		{
			if (GameResult == EFightResult.Fail)
			{
				NetKingDefenseResult(false);
			}
			else
			{
				NetKingDefenseResult();
			}
		}
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			// Losing an intrusion defense returns before the final screen lock, because
			// NerIntrusionResult unlocks the screen and shows the settlement locally.
			if (GameResult == EFightResult.Fail)
			{
				NerIntrusionResult(false);
				return;
			}
			else
			{
				NerIntrusionResult();
			}
		}
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP)
		{
			if (GameResult == EFightResult.Fail)
			{
				NetActivePvpResult(false);
			}
			else
			{
				NetActivePvpResult(true);
			}
		}
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FRIENDS_BATTLE)
		{
			// Friend battles and self-attacks show the result panel without sending anything, and
			// they return before the screen lock.
			this.InitBattleVideo();
			FightManager.GetInstance().ShowFinalResultPanel();
			return;
		}
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_SELF)
		{
			FightManager.GetInstance().ShowFinalResultPanel();
			this.InitBattleVideo();
			FightManager.GetInstance().SetPveVideoInfo(pveVideo_Info);
			return;
		}
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.LEGEND)
		{
			// A lost LEGEND fight shows its panel and skips the lock; a won one falls through to
			// the lock.
			if (FightResult != EFightResult.Succese)
			{
				FightManager.GetInstance().ShowFinalResultPanel();
				return;
			}
		}

		LockCanvasManager.GetInstance().LockScreen();
	}

	/// <summary>
	/// Drains the recorder's queue into a new pveVideo_Info by command type, leaving the queue
	/// empty, so any later drain in the same fight gets nothing. The talent list receives the
	/// positive talentID of each army that was never placed.
	/// </summary>
	public void InitBattleVideo()
	{
		Queue<FightCommand> fightCommands = FightCommandRecorder.GetInstance().GetCommands();

		pveVideo_Info = new msg_FightVideoInfo();

		FightCommand fightCommand;
		while (fightCommands.Count > 0)
		{
			fightCommand = fightCommands.Dequeue();
			switch (fightCommand.Type)
			{
			case FightCommandType.BUILDING_DEATH:
				pveVideo_Info.FightBuildingDeathArr.Add(((FightCommandBuildingDeath)fightCommand).BuildingDeathCommand);
				break;
			case FightCommandType.MOVE_ARMY:
				pveVideo_Info.FightArmyMoveArr.Add(((FightCommandArmyMove)fightCommand).MoveArmyCommand);
				break;
			case FightCommandType.PAWN_DEATH:
				pveVideo_Info.FightPawnDeathArr.Add(((FightCommandPawnDeath)fightCommand).PawnDeathCommand);
				break;
			case FightCommandType.PLACE_ARMY:
				pveVideo_Info.FightArmyArr.Add(((FightCommandPlaceArmy)fightCommand).PlaceArmyCommond);
				break;
			case FightCommandType.USE_SKILL:
				pveVideo_Info.FightUseSkillsArr.Add(((FightCommandUseSkill)fightCommand).UseSkillCommand);
				break;
			case FightCommandType.LOCK_BUILDING_TARGET:
				pveVideo_Info.FightLockBuildingArr.Add(((FightCommandLockBuildingTarget)fightCommand).LockBuildingTargetCommand);
				break;
			case FightCommandType.LOCK_HERO_TARGET:
				pveVideo_Info.FightLockHeroArr.Add(((FightCommandLockHeroTarget)fightCommand).LockHeroTargetCommand);
				break;
			case FightCommandType.LOCK_SOLDIER_TARGET:
				pveVideo_Info.FightLockSoldier.Add(((FightCommandLockSoldierTarget)fightCommand).LockSoldierTargetCommand);
				break;
			}
		}

		for (int i = 0; i < GetArmyDatas().Count; i++)
		{
			if (GetArmyDatas()[i].isHavePlaced)
			{
				continue;
			}
			if (GetArmyDatas()[i].hero.talentID <= 0)
			{
				continue;
			}
			pveVideo_Info.talentList.Add(GetArmyDatas()[i].hero.talentID);
		}
	}

	/// <summary>
	/// Closes open message boxes, then shows the success or failure canvas with FightHeroList. Any
	/// other result, or a missing UIFight object, shows nothing.
	/// </summary>
	public void ShowFinalResultPanel()
	{
		MessageBoxManager.GetInstance().CloseMessageBox();

		GameObject UIFightObject = GameObject.Find("UIFight");
		if (UIFightObject != null)
		{
			if (FightResult == EFightResult.Succese)
			{
				UIFightObject.GetComponent<UIFight>().ShowSuccessCanves(FightHeroList);
			}
			else if (FightResult == EFightResult.Fail)
			{
				UIFightObject.GetComponent<UIFight>().ShowFailedCanves(FightHeroList);
			}
		}
	}

	/// <summary>
	/// Needed legend heroes are added first, then current battle heroes not already needed, each
	/// cast to uint. Duplicates within the needed list itself are kept.
	/// </summary>
	private void AddHerosForLegendFightEnd(List<uint> outList)
	{
		List<int> needHeros = ArmyHeroManager.GetInstance().GetLegendNeedHeros();
		List<int> curHeros = ArmyHeroManager.GetInstance().GetCurBattleHeroIds();

		for(int i=0;i<needHeros.Count;i++)
		{
			outList.Add((uint)needHeros[i]);
		}

		for(int i=0;i<curHeros.Count;i++)
		{
			if(needHeros.Contains(curHeros[i]))
				continue;
			outList.Add((uint)curHeros[i]);
		}
	}

	private void NetGuideFirstFightEnd()
	{
		msg_c2g_newbie_battle sendMsg = new msg_c2g_newbie_battle();
		sendMsg.guid = PlayerManager.GetInstance().Guid;
		NetController.Send<msg_c2g_newbie_battle>(10016, sendMsg, true);
	}

	/// <summary>
	/// The fight result is cast straight to the message's battle_status; the same cast is used by
	/// the PVE, PVP and fight-back senders below.
	/// </summary>
	private void NetFamilyPVPGameOver(EFightResult result)
	{
		msg_c2g_coc_kgvg_fight_end sendMsg = new msg_c2g_coc_kgvg_fight_end();
		sendMsg.guid = PlayerManager.GetInstance().Guid;
		sendMsg.battle_result = (msg_c2g_coc_kgvg_fight_end.battle_status)result;
		NetController.Send<msg_c2g_coc_kgvg_fight_end>(12333, sendMsg, true);
	}

	private void NetFamilyPVEGameOver(EFightResult result)
	{
		msg_c2g_coc_combat_pve_end sendMsg = new msg_c2g_coc_combat_pve_end();
		sendMsg.guid = PlayerManager.GetInstance().Guid;
		sendMsg.battle_result = (msg_c2g_coc_combat_pve_end.battle_status)result;
		NetController.Send<msg_c2g_coc_combat_pve_end>(12383, sendMsg, true);
	}

	/*向服务器发送玩家游戏胜利/失败消息
	 * 
	 */
	public void NetPVEGameOver(List<msg_MapFightHeroes> fightHeroList, msg_MapFightCaptainInfo commander)
	{
		// The command video is rebuilt into pveVideo_Info for later GetPveVideoInfo calls. The
		// message itself carries the result, map point id, hero list, captain info and cooldown.
		msg_c2g_map_fight_result sendMsg = new msg_c2g_map_fight_result();
		sendMsg.guid = PlayerManager.GetInstance().Guid;
		sendMsg.boss_id = (uint)MapDataManager.GetInstance().GetMapPointOnlyID();
		sendMsg.battle_result = (msg_c2g_map_fight_result.battle_status)FightResult;
        sendMsg.captain = commander;
		for (int i = 0; i < fightHeroList.Count; i++)
		{
			sendMsg.hero.Add(fightHeroList[i]);
		}
		
		Queue<FightCommand> fightCommands = FightCommandRecorder.GetInstance().GetCommands();
		
		pveVideo_Info = new msg_FightVideoInfo();
		
		FightCommand fightCommand;
		while (fightCommands.Count > 0)
		{
			fightCommand = fightCommands.Dequeue();
			switch (fightCommand.Type)
			{
			case FightCommandType.BUILDING_DEATH:
				pveVideo_Info.FightBuildingDeathArr.Add(((FightCommandBuildingDeath)fightCommand).BuildingDeathCommand);
				break;
			case FightCommandType.MOVE_ARMY:
				pveVideo_Info.FightArmyMoveArr.Add(((FightCommandArmyMove)fightCommand).MoveArmyCommand);
				break;
			case FightCommandType.PAWN_DEATH:
				pveVideo_Info.FightPawnDeathArr.Add(((FightCommandPawnDeath)fightCommand).PawnDeathCommand);
				break;
			case FightCommandType.PLACE_ARMY:
				pveVideo_Info.FightArmyArr.Add(((FightCommandPlaceArmy)fightCommand).PlaceArmyCommond);
				break;
			case FightCommandType.USE_SKILL:
				pveVideo_Info.FightUseSkillsArr.Add(((FightCommandUseSkill)fightCommand).UseSkillCommand);
				break;
			case FightCommandType.LOCK_BUILDING_TARGET:
				pveVideo_Info.FightLockBuildingArr.Add(((FightCommandLockBuildingTarget)fightCommand).LockBuildingTargetCommand);
				break;
			case FightCommandType.LOCK_HERO_TARGET:
				pveVideo_Info.FightLockHeroArr.Add(((FightCommandLockHeroTarget)fightCommand).LockHeroTargetCommand);
				break;
			case FightCommandType.LOCK_SOLDIER_TARGET:
				pveVideo_Info.FightLockSoldier.Add(((FightCommandLockSoldierTarget)fightCommand).LockSoldierTargetCommand);
				break;
			}
		}
		
		for (int i = 0; i < GetArmyDatas().Count; i++)
		{
			if (GetArmyDatas()[i].isHavePlaced)
			{
				continue;
			}
			if (GetArmyDatas()[i].hero.talentID <= 0)
			{
				continue;
			}
			pveVideo_Info.talentList.Add(GetArmyDatas()[i].hero.talentID);
		}

		// CalculateFightCDTime reads the FightHeroList field, not the fightHeroList argument, so
		// GameOver must set the field before this runs.
		sendMsg.cd_tm = (uint)CalculateFightCDTime();

		NetController.Send<msg_c2g_map_fight_result>(10605, sendMsg, true);
	}

	public msg_FightVideoInfo GetPveVideoInfo()
	{
		return pveVideo_Info;
	}

	public void SetPveVideoInfo(msg_FightVideoInfo info)
	{
		pveVideo_Info = info;
	}

	/// <summary>
	/// The throne PVP result sends only the win flag and the drained command video; its talent list
	/// is filled by the same never-placed rule as InitBattleVideo.
	/// </summary>
	private void NetActivePvpResult(bool iswin = false)
	{
		msg_c2g_throne_result sendMsg = new msg_c2g_throne_result();
		sendMsg.guid = PlayerManager.GetInstance().Guid;
		sendMsg.is_suc = iswin;

		Queue<FightCommand> fightCommands = FightCommandRecorder.GetInstance().GetCommands();

		pveVideo_Info = new msg_FightVideoInfo();

		FightCommand fightCommand;
		while (fightCommands.Count > 0)
		{
			fightCommand = fightCommands.Dequeue();
			switch (fightCommand.Type)
			{
			case FightCommandType.BUILDING_DEATH:
				pveVideo_Info.FightBuildingDeathArr.Add(((FightCommandBuildingDeath)fightCommand).BuildingDeathCommand);
				break;
			case FightCommandType.MOVE_ARMY:
				pveVideo_Info.FightArmyMoveArr.Add(((FightCommandArmyMove)fightCommand).MoveArmyCommand);
				break;
			case FightCommandType.PAWN_DEATH:
				pveVideo_Info.FightPawnDeathArr.Add(((FightCommandPawnDeath)fightCommand).PawnDeathCommand);
				break;
			case FightCommandType.PLACE_ARMY:
				pveVideo_Info.FightArmyArr.Add(((FightCommandPlaceArmy)fightCommand).PlaceArmyCommond);
				break;
			case FightCommandType.USE_SKILL:
				pveVideo_Info.FightUseSkillsArr.Add(((FightCommandUseSkill)fightCommand).UseSkillCommand);
				break;
			case FightCommandType.LOCK_BUILDING_TARGET:
				pveVideo_Info.FightLockBuildingArr.Add(((FightCommandLockBuildingTarget)fightCommand).LockBuildingTargetCommand);
				break;
			case FightCommandType.LOCK_HERO_TARGET:
				pveVideo_Info.FightLockHeroArr.Add(((FightCommandLockHeroTarget)fightCommand).LockHeroTargetCommand);
				break;
			case FightCommandType.LOCK_SOLDIER_TARGET:
				pveVideo_Info.FightLockSoldier.Add(((FightCommandLockSoldierTarget)fightCommand).LockSoldierTargetCommand);
				break;
			}
		}

		for (int i = 0; i < GetArmyDatas().Count; i++)
		{
			if (GetArmyDatas()[i].isHavePlaced)
			{
				continue;
			}
			if (GetArmyDatas()[i].hero.talentID <= 0)
			{
				continue;
			}
			pveVideo_Info.talentList.Add(GetArmyDatas()[i].hero.talentID);
		}

		sendMsg.video = pveVideo_Info;

		NetController.Send<msg_c2g_throne_result>(12204, sendMsg, true);
	}

	/// <summary>
	/// 通知国王保卫战保卫战的结算
	/// </summary>
	/// <param name="iswin">If set to <c>true</c> iswin.</param>
	public void NetKingDefenseResult(bool iswin = true)
	{
		//先锁屏，不让玩家操作
		LockCanvasManager.GetInstance().LockScreen();
		//发消息给服务器
		NetProto.msg_c2g_kingdefence_result sendMsg = new NetProto.msg_c2g_kingdefence_result();
		// The win flag is also stored on the king defense manager, where the settlement reads it
		// after the reply.
		sendMsg.charguid = PlayerManager.GetInstance().Guid;
		sendMsg.is_win = iswin;
		ActivityKingDefenseFightScriptManager.GetInstance().isWin = iswin;
		NetController.Send<msg_c2g_kingdefence_result>(11408, sendMsg, true);

	}

	/// <summary>
	/// A win sends the invade result and waits for the server. A loss sends nothing: it unlocks the
	/// screen and broadcasts the settlement event locally.
	/// </summary>
	public void NerIntrusionResult(bool iswin = true)
	{
		if(iswin)
		{
			msg_c2g_invade_result sendMsg = new msg_c2g_invade_result();
			sendMsg.guid = PlayerManager.GetInstance().Guid;
			ActivityKingDefenseFightScriptManager.GetInstance().isWin = iswin;
			NetController.Send<msg_c2g_invade_result>(11421, sendMsg, true);
		}
		else
		{
			LockCanvasManager.GetInstance().UnlockScreen();
			ActivityKingDefenseFightScriptManager.GetInstance().isWin = iswin;
			Messenger.Broadcast("SHOW_KING_SETELEMENT");
		}
	}

	/*
	 * 向服务器发送游戏胜利/失败消息
	 **/
    public void NetAttackResult(List<msg_MapFightHeroes> fightHeroList, msg_MapFightCaptainInfo commander)
	{
		// Sends heroes, captain info and cooldown, with no command video.
		msg_c2g_attack_calc_result sendMsg = new msg_c2g_attack_calc_result();
		sendMsg.charguid = PlayerManager.GetInstance().Guid;
		sendMsg.captain = commander;
		for (int i = 0; i < fightHeroList.Count; i++)
		{
			sendMsg.hero.Add(fightHeroList[i]);
		}

		sendMsg.cd_tm = (uint)CalculateFightCDTime();

		NetController.Send<msg_c2g_attack_calc_result>(11501, sendMsg, true);
	}

	/// <summary>
	/// Cooldown returned by this fight. It is 0 while the base building level is below 3, and 0 for
	/// modes outside the listed attack modes. Each hero adds base^(lv × G1 / 1000) × k / 1000 × (1
	/// − r / 1000), where lv is the hero's grade plus 1 and r is the knights hall's heroexplimit.
	/// The sum is truncated to int.
	/// </summary>
	int CalculateFightCDTime()
	{
		int hallOfKingLv = Singleton<PlayerData>.GetInstance().GetBaseBuildingLevel();
		if( hallOfKingLv< 3)
		{
			return 0;
		}
		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVP ||
		    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_EXPLORE_HAR ||
		    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_ATTACK_PVE ||
		    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVE ||
		    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVE_ATTACK ||
		    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ATTACK_PVP ||
		    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FAMILY_PVP_ATTACK ||
		    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.FIGHT_BACK_PVP)
		{
			
			// float.Parse throws when a shareconfig value is not a number in the current culture's
			// format.
			float Gtao = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100119, "value"));//boss的hp基数
			float Gtao1 = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100120, "value"));//等级基数
			float k = float.Parse(TableDataManager.GetInstance().shareconfigTable.GetString(100121, "value"));//系数
			
			int hallOfMightLv = Singleton<PlayerData>.GetInstance().GetKnightsHallID();
			int hallOfMightLvReduceRatio = TableDataManager.GetInstance().buildingsTable.GetInt(hallOfMightLv, "heroexplimit");
			
			float result = 0 ;
			for (int i = 0; i < FightHeroList.Count; i++) {
				int lv = ArmyHeroManager.GetInstance().GetAHeroFromList((int)FightHeroList [i].hero_id).grade + 1;
				msg_MapFightHeroes.status aStatus = (msg_MapFightHeroes.status)FightHeroList[i].hero_state;
				// A hero that brought no soldiers adds to the cooldown only if it died, with base
				// 1 + G / 1000.
				if (FightHeroList[i].soldier_num == 0)
				{
					if ( aStatus == msg_MapFightHeroes.status.hero_die)
					{
						result+= Mathf.Pow((1 + Gtao / 1000),lv * Gtao1 / 1000) * k / 1000 * (1 - hallOfMightLvReduceRatio * 1.0f / 1000);
					}
				}
				else
				{
					// With soldiers, the base is the fraction that died, plus G / 1000 if the hero
					// died. Example with G 500, G1 1000, k 2000, r 0, hero grade 1 (lv 2), 5 of 10
					// soldiers dead and the hero dead: base 0.5 + 0.5 = 1, 1^2 = 1, times 2 gives
					// 2. A surviving hero with no losses has base 0 and adds 0.
					result += Mathf.Pow(((float)FightHeroList [i].die_soldier_num / (float)FightHeroList [i].soldier_num + Gtao / 1000 *(aStatus == msg_MapFightHeroes.status.hero_die ? 1 : 0)),lv * Gtao1 / 1000) * k / 1000 * (1 - hallOfMightLvReduceRatio * 1.0f / 1000);
				}
			}

			return (int)result;
		}

        return 0;
	}

    /*玩家完成某个进攻玩家建筑的事件
	 * 
	 */
    public void NetLogFightBackGameOver(List<msg_MapFightHeroes> fightHeroList, msg_MapFightCaptainInfo commander)
    {
        // Attaches the drained command video to the message and keeps the same object in
        // pveVideo_Info.
        msg_c2g_map_log_fight_back_result sendMsg = new msg_c2g_map_log_fight_back_result();
        sendMsg.guid = PlayerManager.GetInstance().Guid;
        sendMsg.log_id = (uint)MapDataManager.GetInstance().GetMapPointOnlyID();
		sendMsg.battle_result = (msg_c2g_map_log_fight_back_result.battle_status)FightResult;
        sendMsg.captain = commander;
        for (int i = 0; i < fightHeroList.Count; i++)
        {
            sendMsg.hero.Add(fightHeroList[i]);
        }

        Queue<FightCommand> fightCommands = FightCommandRecorder.GetInstance().GetCommands();

        sendMsg.video = new msg_FightVideoInfo();

        FightCommand fightCommand;
        while (fightCommands.Count > 0)
        {
            fightCommand = fightCommands.Dequeue();
            switch (fightCommand.Type)
            {
                case FightCommandType.BUILDING_DEATH:
                    sendMsg.video.FightBuildingDeathArr.Add(((FightCommandBuildingDeath)fightCommand).BuildingDeathCommand);
                    break;
                case FightCommandType.MOVE_ARMY:
                    sendMsg.video.FightArmyMoveArr.Add(((FightCommandArmyMove)fightCommand).MoveArmyCommand);
                    break;
                case FightCommandType.PAWN_DEATH:
                    sendMsg.video.FightPawnDeathArr.Add(((FightCommandPawnDeath)fightCommand).PawnDeathCommand);
                    break;
                case FightCommandType.PLACE_ARMY:
                    sendMsg.video.FightArmyArr.Add(((FightCommandPlaceArmy)fightCommand).PlaceArmyCommond);
                    break;
                case FightCommandType.USE_SKILL:
                    sendMsg.video.FightUseSkillsArr.Add(((FightCommandUseSkill)fightCommand).UseSkillCommand);
                    break;
                case FightCommandType.LOCK_BUILDING_TARGET:
                    sendMsg.video.FightLockBuildingArr.Add(((FightCommandLockBuildingTarget)fightCommand).LockBuildingTargetCommand);
                    break;
                case FightCommandType.LOCK_HERO_TARGET:
                    sendMsg.video.FightLockHeroArr.Add(((FightCommandLockHeroTarget)fightCommand).LockHeroTargetCommand);
                    break;
                case FightCommandType.LOCK_SOLDIER_TARGET:
                    sendMsg.video.FightLockSoldier.Add(((FightCommandLockSoldierTarget)fightCommand).LockSoldierTargetCommand);
                    break;
            }
        }

        for (int i = 0; i < GetArmyDatas().Count; i++)
        {
            if (GetArmyDatas()[i].isHavePlaced)
            {
                continue;
            }
            if (GetArmyDatas()[i].hero.talentID <= 0)
            {
                continue;
            }
            sendMsg.video.talentList.Add(GetArmyDatas()[i].hero.talentID);
        }

        sendMsg.cd_tm = (uint)CalculateFightCDTime();

        pveVideo_Info = sendMsg.video;

        NetController.Send<msg_c2g_map_log_fight_back_result>(10635, sendMsg, true);
    }

	/*玩家完成某个进攻玩家建筑的事件
	 * 
	 */
	public void NetPVPGameOver(List<msg_MapFightHeroes> fightHeroList, msg_MapFightCaptainInfo commander)
    {
		// Uses the same message type and id as the PVE result, but attaches the video and keeps it
		// in pveVideo_Info.
		msg_c2g_map_fight_result sendMsg = new msg_c2g_map_fight_result();
		sendMsg.guid = PlayerManager.GetInstance().Guid;
		sendMsg.boss_id = (uint)MapDataManager.GetInstance().GetMapPointOnlyID();
		sendMsg.battle_result = (msg_c2g_map_fight_result.battle_status)FightResult;
        sendMsg.captain = commander;
		for (int i = 0; i < fightHeroList.Count; i++)
		{
			sendMsg.hero.Add(fightHeroList[i]);
		}
		
		Queue<FightCommand> fightCommands = FightCommandRecorder.GetInstance().GetCommands();
		
		sendMsg.video = new msg_FightVideoInfo();
		
		FightCommand fightCommand;
		while (fightCommands.Count > 0)
		{
			fightCommand = fightCommands.Dequeue();
			switch (fightCommand.Type)
			{
			case FightCommandType.BUILDING_DEATH:
				sendMsg.video.FightBuildingDeathArr.Add(((FightCommandBuildingDeath)fightCommand).BuildingDeathCommand);
				break;
			case FightCommandType.MOVE_ARMY:
				sendMsg.video.FightArmyMoveArr.Add(((FightCommandArmyMove)fightCommand).MoveArmyCommand);
				break;
			case FightCommandType.PAWN_DEATH:
				sendMsg.video.FightPawnDeathArr.Add(((FightCommandPawnDeath)fightCommand).PawnDeathCommand);
				break;
			case FightCommandType.PLACE_ARMY:
				sendMsg.video.FightArmyArr.Add(((FightCommandPlaceArmy)fightCommand).PlaceArmyCommond);
				break;
			case FightCommandType.USE_SKILL:
				sendMsg.video.FightUseSkillsArr.Add(((FightCommandUseSkill)fightCommand).UseSkillCommand);
				break;
			case FightCommandType.LOCK_BUILDING_TARGET:
				sendMsg.video.FightLockBuildingArr.Add(((FightCommandLockBuildingTarget)fightCommand).LockBuildingTargetCommand);
				break;
			case FightCommandType.LOCK_HERO_TARGET:
				sendMsg.video.FightLockHeroArr.Add(((FightCommandLockHeroTarget)fightCommand).LockHeroTargetCommand);
				break;
			case FightCommandType.LOCK_SOLDIER_TARGET:
				sendMsg.video.FightLockSoldier.Add(((FightCommandLockSoldierTarget)fightCommand).LockSoldierTargetCommand);
				break;
			}
		}
		
		for (int i = 0; i < GetArmyDatas().Count; i++)
		{
			if (GetArmyDatas()[i].isHavePlaced)
			{
				continue;
			}
			if (GetArmyDatas()[i].hero.talentID <= 0)
			{
				continue;
			}
			sendMsg.video.talentList.Add(GetArmyDatas()[i].hero.talentID);
		}

		sendMsg.cd_tm = (uint)CalculateFightCDTime();

		pveVideo_Info = sendMsg.video;

		NetController.Send<msg_c2g_map_fight_result>(10605, sendMsg, true);
	}

	/// <summary>
	/// Builds one hero's end-of-fight record. The soldier count comes from the map data and the
	/// level from the first soldier. An army that is missing or was never placed is reported alive
	/// with 0 losses. Otherwise losses are the created soldier count minus soldiers with HP above
	/// 0, floored at 0; for example, 10 created with 7 alive gives 3.
	/// </summary>
	msg_MapFightHeroes GetFightEndHeroData(int armyID)
	{
		msg_MapFightHeroes heroData = new msg_MapFightHeroes();
		heroData.hero_id = (uint)mMyArmyDatas[armyID].hero.id;
        heroData.soldier_num = (uint)MapDataManager.GetInstance().GetAttendBattleSoldiersCount(mMyArmyDatas[armyID].hero.id);
        if (armyID < mMyArmyDatas.Count && mMyArmyDatas[armyID].soldiers.Length > 0)
        {
            heroData.soldier_lev = (uint)mMyArmyDatas[armyID].soldiers[0].level;
        }
		if (mMyArmyDatas == null || GetMyArmys() == null ||
		    armyID >= mMyArmyDatas.Count || armyID >= GetMyArmys().Count ||
		    mMyArmyDatas[armyID] == null || GetMyArmys()[armyID] == null ||
		    !mMyArmyDatas[armyID].isHavePlaced)
        {
			heroData.hero_state = (uint)msg_MapFightHeroes.status.hero_alive;
			heroData.die_soldier_num = 0;
			return heroData;
        }
		int makeSureSoldierCount = mMyArmyDatas[armyID].soldiers.Length;
		int currentAliveSoldierCount = 0;
		for (int i = 0; i < GetMyArmys()[armyID].GetSoldiers().Count; i++)
		{
            if (GetMyArmys()[armyID].GetSoldiers()[i] != null 
			    	&& GetMyArmys()[armyID].GetSoldiers()[i].GetComponent<Attackable>().GetHp() > 0)
			{
				currentAliveSoldierCount++;
			}
		}

		if (GetMyArmys()[armyID].GetHero() != null && GetMyArmys()[armyID].GetHero().GetComponent<Attackable>().GetHp() > 0)
		{
			heroData.hero_state = (uint)msg_MapFightHeroes.status.hero_alive;
		}
		else
		{
			heroData.hero_state = (uint)msg_MapFightHeroes.status.hero_die;
		}

		heroData.die_soldier_num = (uint)((makeSureSoldierCount - currentAliveSoldierCount) <= 0 ? 0 : (makeSureSoldierCount - currentAliveSoldierCount));	//防止传负的死亡兵力数
		return heroData;
	}

	/// <summary>
	/// Returns null without a commander. Otherwise the commander at Count - 1 is reported alive (1)
	/// when it was never placed or its hero still has HP, and dead (0) when its hero object is gone
	/// or its HP is 0 or less.
	/// </summary>
	msg_MapFightCaptainInfo GetFightCaptainInfoWhenFightEnd()
	{
		if (MapDataManager.GetInstance().GetAttendCommanderInfo() == null)
		{
			return null;
		}
		
		msg_MapFightCaptainInfo fightCaptainInfo = new msg_MapFightCaptainInfo();
		fightCaptainInfo.dataid = (uint)mMyArmyDatas[mMyArmyDatas.Count - 1].hero.heroID;

		//commander没放置 
		if (GetMyArmys() == null ||
		    mMyArmyDatas.Count - 1 >= GetMyArmys().Count ||
		    GetMyArmys()[mMyArmyDatas.Count - 1] == null ||
		    !mMyArmyDatas[mMyArmyDatas.Count - 1].isHavePlaced)
		{
			fightCaptainInfo.alive = 1;
		}
		else if (GetMyArmys()[mMyArmyDatas.Count - 1].GetHero() != null)
		{
			Attackable att = (Attackable)GetMyArmys()[mMyArmyDatas.Count - 1].GetHero().GetComponent<Attackable>();
			if (att.GetHp() > 0)
			{
				fightCaptainInfo.alive = 1;
			}
			else
			{
				fightCaptainInfo.alive = 0;
			}
		}
		else
		{
			fightCaptainInfo.alive = 0;
		}

		return fightCaptainInfo;
	}

	/// <summary>
	/// The last entry is left out when a commander exists, so only heroes are reported; null
	/// entries are skipped.
	/// </summary>
	List<msg_MapFightHeroes> GetFightHeroes()
	{
		List<msg_MapFightHeroes> heroDatas = new List<msg_MapFightHeroes>();
		int makeSureCount = mMyArmyDatas.Count;
		if (MapDataManager.GetInstance().GetAttendCommanderInfo() != null)
		{
			makeSureCount = mMyArmyDatas.Count - 1;
		}
		
		for (int i = 0; i < makeSureCount; i++)
		{
			if (mMyArmyDatas[i] == null)
			{
				continue;
			}
			
			heroDatas.Add(GetFightEndHeroData(i));
		}

		return heroDatas;
	}

	public List<ArmyData> GetArmyDatas()
	{
		return mMyArmyDatas;
	}

	public ArmySide GetMyArmySide()
	{
		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
			MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
		    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			return ArmySide.Defend;
		}

		return ArmySide.Attack;
	}

	/// <summary>
	/// Creates an army on the given grid cells and stores it right away. Dictionary.Add throws on
	/// an id already in use, and armies on sides other than Attack or Defend are returned but not
	/// stored.
	/// </summary>
	public Army CreateArmySpecifyGrid(ArmyData TempArmyData, List<GridIndex> armyPosGrids)
	{
	    Army tempArmy = ArmyFactory.GetInstance().CreateArmy(TempArmyData, armyPosGrids);
	    ArmyFactory.CheckBattleTalentTrigger(tempArmy);
	    if (TempArmyData.mSide == ArmySide.Attack)
	    {
	        mAttackArmys.Add(TempArmyData.id, tempArmy);
	    }
	    else if (TempArmyData.mSide == ArmySide.Defend)
	    {
	        mDefendArmys.Add(TempArmyData.id, tempArmy);
	    }

	    return tempArmy;
	}

	public bool IsPreGameOver()
	{
		return mState == FightManagerState.PRE_GAME_OVER;
	}

	public bool IsGameOver()
	{
		return mState == FightManagerState.GAME_OVER;
	}

	public FightManagerState GetFightManagerState()
	{
		return mState;
	}

	/// <summary>
	/// Uninitialises every placed army on both sides and removes the same handlers Start added.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		GLogger.LogInformation(3, "fight_dev", "FightManager Uninitialized!");

		foreach (var item in mAttackArmys)
		{
			if (item.Value == null)
			{
				continue;
			}

			item.Value.Uninit();
		}

		foreach (var item in mDefendArmys)
		{
			if (item.Value == null)
			{
				continue;
			}

			item.Value.Uninit();
		}

		Messenger.RemoveListener<GameObject>("BUILDING_DEATH_BY_ATTACK", OnGameObjectDeath);
		
		Messenger.RemoveListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnGameObjectDeath);
		
		Messenger.RemoveListener<bool>("NOTIFY_PAUSE", OnPauseForUserGuide);
		
		Messenger.RemoveListener<object, Vector3>("TOUCH_LAND", OnTouchLand);
		
		Messenger.RemoveListener<PlaceArmyArea>("TOUCH_PLACE_ARMY_AREA", OnPlaceArmyArea);
		
		Messenger.RemoveListener("MAIN_BUILDING_DESTORY", OnMainBuildingDestroy);
		
		Messenger.RemoveListener<GameObject>("PAWN_DEATH_BY_ATTACK", OnObjectDeath);
		
		Messenger.RemoveListener<GameObject>("COMMANDER_DEATH_BY_ATTACK", OnCommanderDeath);

		Messenger.RemoveListener("CLOSE_GUIDE_WORD", OnCloseGuideWord);

		mFightBeginTime = 0;
	}

	/// <summary>
	/// Only first-fight guide steps act here. Step 100 starts the battle and resets both whitelists
	/// to a single null entry. It also turns the guide camera toggle on, blocks touching the land
	/// and spawns the guide's enemies. Step 32000 reports the guide fight's end, clears the guide's
	/// placeholder data in three managers and locks the screen.
	/// </summary>
	void OnCloseGuideWord()
	{
		if (UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.FirstFight)
		{
			if (UserGuideManager.GetInstance().GetGuideStepInfo().Step == 100)
			{
				FightSceneController.GetInstance().SetBattleStart();

				EventTriggerManager.ClearWhiteList();
				UserGuideWhiteList.ClearWhiteList();

				EventTriggerManager.AddWhiteList(null);
				UserGuideWhiteList.AddWhiteList(null);
				
				UserGuideManager.GetInstance().SetCameraToggleInGuide(true);
				UserGuideWhiteList.IfCanTouchLand = false;

				AppearEnemyArmyForUserGuideFight();
			}
			else if (UserGuideManager.GetInstance().GetGuideStepInfo().Step == 32000)
			{
				NetGuideFirstFightEnd();

				ArmyHeroManager.GetInstance().CleanGuideFaleData();
				CommanderHeroManager.GetInstance().CleanGuideFaleData();
				TreasureManager.GetInstance().CleanGuideFaleData();
				
				LockCanvasManager.GetInstance().LockScreen();
			}
		}
	}

	/// <summary>
	/// Cancels a commander skill that is being dragged or dropped, hiding its preview and arrow and
	/// returning to READY.
	/// </summary>
	void OnCommanderDeath(GameObject go)
	{
		if (mState == FightManagerState.CAPTAIN_SKILL_DRAGING ||
		    mState == FightManagerState.CAPTAIN_SKILL_DROP)
		{
			CommanderSkillManager.GetInstance().HidePreDropEffect();
			CommanderSkillManager.GetInstance().HideSkillArrow();
			setState(FightManagerState.READY);
		}
	}

	/// <summary>
	/// The DEFENSE and king defense modes check for a win on each death. The other modes check
	/// whether all the player's armies are gone, and if so schedule the loss two seconds later.
	/// Each such death schedules another call, but OnMyArmyAllDead returns once the fight is over,
	/// so only the first can end it.
	/// </summary>
	void OnObjectDeath(GameObject sender)
	{
        if (sender == null)
        {
            return;
        }

		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE)
		{
			CheckMainBaseDefenseFightEndWhenObjectDeath(sender);
		}
		else if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
		         MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
				CheckActivityKingDefenseFightEndWhenObjectDeath(sender);
		}
		else if (IsMyArmyAllDead())
		{
			Invoke("OnMyArmyAllDead", 2.0f);
		}
	}

	void OnMyArmyAllDead()
	{
		if (mState == FightManagerState.GAME_OVER)
		{
			return;
		}

		GameOver(EFightResult.Fail);
	}

	/// <summary>
	/// True only when every army data has been placed and every slot in the player's dictionary
	/// holds an army that is no longer alive. An unplaced army or an empty slot means false.
	/// </summary>
	bool IsMyArmyAllDead()
	{
		for (int i = 0; i < mMyArmyDatas.Count; i++)
		{
			if (mMyArmyDatas[i] != null && mMyArmyDatas[i].isHavePlaced == false)
			{
				return false;
			}
		}

		foreach (var item in GetMyArmys())
		{
			if (item.Value == null)
			{
				return false;
			}

			if (item.Value.IsAlive())
			{
				return false;
			}
		}
		
		return true;
	}

	/// <summary>
	/// True as soon as any attack-side hero or soldier has HP above 0.
	/// </summary>
	bool HasAttackPawn()
	{
		Dictionary<int, Army> attackArmys = GetAttackArmys();

		foreach (var item in attackArmys)
		{
			if (item.Value == null)
			{
				continue;
			}
			
			if (item.Value.GetHero() != null)
			{
				if (item.Value.GetHero().GetComponent<Attackable>().GetHp() > 0)
				{
					return true;
				}
			}
		
			for (int i = 0; i < item.Value.GetSoldiers().Count; i++)
			{
				if (item.Value.GetSoldiers()[i] == null)
				{
					continue;
				}
				
				if (item.Value.GetSoldiers()[i].GetComponent<Attackable>().GetHp() > 0)
				{
					return true;
				}
				
			}
		}
		
		return false;
	}

	//防御关卡每一波结束后，恢复hp
	public void RefreshCommanderHP()
	{
		// Returns when the player's dictionary holds two armies or fewer, or slot 0 is empty.
		// Otherwise the last army data's slot is treated as the commander and its hero's HP is set
		// to maximum.
		if (GetMyArmys() == null)
		{
			return;
		}

		if (GetMyArmys().Count <= 2)
		{
			return;
		}
		
		if (GetMyArmys()[0] == null)
		{
			return;
		}

		if (MapDataManager.GetInstance().GetAttendCommanderInfo() == null)
	    {
	        return;
	    }
	    else
	    {
	        if (GetMyArmys()[GetArmyDatas().Count - 1] == null)
	        {
	            return;
	        }

	        if (GetMyArmys()[GetArmyDatas().Count - 1].GetHero() == null)
	        {
	            return;
	        }

	        Attackable att = GetMyArmys()[GetArmyDatas().Count - 1].GetHero().GetComponent<Attackable>();
	        att.SetHp(att.GetHpMax(), SetHpSource.NONE);
	    }
	}

	/// <summary>
	/// Order used between king defense waves: the timer is reset and the battle paused before the
	/// level switch is announced and the next level entered. The commander is then healed and a
	/// garbage collection forced during the pause.
	/// </summary>
	public void EnterNextDefenseLevelForActivityKing()
	{
		FightSceneController.GetInstance().ResetTimeCount();
		FightSceneController.GetInstance().SetBattlePause();
		
		Messenger.Broadcast("ACTIVITY_KING_DEFENSE_LEVEL_SWITCH");
		
		ActivityKingDefenseFightScriptManager.GetInstance().EnterNextLevel(true);
	
		//充满commander血量
		RefreshCommanderHP();

		System.GC.Collect();
	}

	/// <summary>
	/// Only the death of an attack-side unit can end a wave. The next level starts once no attacker
	/// is alive and the current level has finished spawning.
	/// </summary>
	private void CheckActivityKingDefenseFightEndWhenObjectDeath(object deathObject)
	{
		//防守战中object的死亡
		GameObject targetObject = deathObject as GameObject;
		if (targetObject == null)
		{
			return;
		}
		
		FightObject fightObject = (FightObject)targetObject.GetComponent<FightObject>();
		if (fightObject == null)
		{
			return;
		}
		
		Army army = fightObject.GetArmy();
		if (army == null)
		{
			return;
		}
		
		if (army.GetArmyData().mSide != ArmySide.Attack)
		{
			return;
		}
		
		//目前场景中还有活着的敌人
		if (HasAttackPawn())
		{
			return;
		}

		if (ActivityKingDefenseFightScriptManager.GetInstance().IsCurLevelGenerateArmyEnd())
		{
			EnterNextDefenseLevelForActivityKing();
		}
	}

    /// <summary>
    /// Drops both sides' stored talent impacts, so armies created afterwards get only talents added
    /// from then on.
    /// </summary>
    public void ClearSideTalentByKingDefense()
    {
        mAttackSideTalentCollect.Clear();
        mDefenseSideTalentCollect.Clear();
    }

	/// <summary>
	/// True only for a GameObject whose WorldObject is a Pawn and whose army data is flagged as the
	/// commander.
	/// </summary>
	public bool IsCommander(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		
		WorldObject targetObject = (obj as GameObject).GetComponent<WorldObject>();
		if (targetObject == null)
		{
			return false;
		}
		
		if (targetObject.WOType != WorldObjectType.Pawn)
		{
			return false;
		}
		
		FightObject fightObject = (obj as GameObject).GetComponent<FightObject>();
		if (fightObject == null)
		{
			return false;
		}
		
		if (!fightObject.GetArmy().GetArmyData().isCommander)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// The DEFENSE win rule: the death of an attack-side unit ends the fight as a success once no
	/// attacker is alive and the defense script has spawned all its armies.
	/// </summary>
	void CheckMainBaseDefenseFightEndWhenObjectDeath(object deathObject)
	{
		//防守战中object的死亡
		GameObject targetObject = deathObject as GameObject;
		if (targetObject == null)
		{
			return;
		}

		FightObject fightObject = (FightObject)targetObject.GetComponent<FightObject>();
		if (fightObject == null)
		{
			return;
		}

		Army army = fightObject.GetArmy();
		if (army == null)
		{
			return;
		}

		if (army.GetArmyData().mSide != ArmySide.Attack)
		{
			return;
		}

		//目前场景中还有活着的敌人
		if (HasAttackPawn())
		{
			return;
		}

		if (DefenseFightScriptManager.GetInstance().IsGenerateArmyEnd())
		{
			FightManager.GetInstance().GameOver(EFightResult.Succese);
		}
	}

	/*
	 * 场景中主基地被摧毁的时候，游戏等待2秒钟然后运行GameOver.
	 **/
	void OnMainBuildingDestroy()
	{
		// PRE_GAME_OVER holds the fight for two seconds. The dialogue is scheduled at 1.9 seconds
		// so it starts just before OnGameOver applies the result.
		mState = FightManagerState.PRE_GAME_OVER;
		Invoke("OnGameOver", 2.0f);
		Invoke("ShowGameOverDialog", 1.9f);
	}

	/// <summary>
	/// Boss map points only; plays the after-fight dialogue when the table array's first id is
	/// positive.
	/// </summary>
	void ShowGameOverDialog()
	{
		if (MapDataManager.GetInstance().CurFightMapPointIsBoss())
		{
			int[] afterFightDialogue = TableDataManager.GetInstance().mapidTable.GetIntArray(MapDataManager.GetInstance().GetEnterMapID(), "afterfightdialogue");
			if (afterFightDialogue.Length > 0 && afterFightDialogue[0] > 0)
			{
                DialogController.GetInstance().StartDialog(afterFightDialogue);
			}
		}
	}

	/// <summary>
	/// Losing the main building means failure in the three defense modes and success for an
	/// attacker everywhere else.
	/// </summary>
	void OnGameOver()
	{
		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE || MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
		    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			GameOver(EFightResult.Fail);
		}
		else
		{
			GameOver(EFightResult.Succese);
		}
	}
	
	/// <summary>
	/// A commander is never placed through an area in the defense modes; there OnTouchLand places
	/// it at the touched point instead.
	/// </summary>
	void OnPlaceArmyArea(PlaceArmyArea args)
	{
		if (mState != FightManagerState.PLACE_ARMY)
		{
			return;
		}

		if (mMyArmyDatas[mCurrentArmyId].isCommander)
		{
			if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
			    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
			    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
			{
				return;
			}
		}

		if (mMyArmyDatas[mCurrentArmyId].isCommander)
		{
			PlaceCommander(args);
		}
		else
		{
			PlaceArmy(mCurrentArmyId, args);
		}
	}

	void OnTouchLand(object sender, Vector3 args)
	{
		// Skill placement is refused in king defense modes until the activity is in its Start
		// state. During the first-fight guide, step 6000 refuses every touch, and steps 5000 and
		// 8000 accept only touches within 300 units, on the ground plane, of the guide's skill
		// positions.
		if (mState == FightManagerState.SELECT_SKILL)
		{
			if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
				MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
			{
				if (ActivityKingDefenseFightScriptManager.GetInstance().mState != KingDefState.Start)
				{
					return;
				}
			}
			if (UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.FirstFight)
			{
				if (UserGuideManager.GetInstance().GetGuideStepInfo().Step == 6000)
				{
					return;
				}
				else if (UserGuideManager.GetInstance().GetGuideStepInfo().Step == 5000)//火龙
				{
					Vector3 a = GuideCanvasController.GetInstance().SkillPos1;
					Vector3 b = args;
					b.y = 0;
					if ((a - b).magnitude > 300)
					{
						return;
					}
				}
				else if (UserGuideManager.GetInstance().GetGuideStepInfo().Step == 8000)//台风
				{
					Vector3 a = GuideCanvasController.GetInstance().SkillPos2;
					Vector3 b = args;
					b.y = 0;
					if ((a - b).magnitude > 300)
					{
						return;
					}
				}
			}
			AddSkill(args);
		}
		else if (mState == FightManagerState.PLACE_ARMY && mMyArmyDatas[mCurrentArmyId].isCommander)
		{
			// A defending commander is placed at the touched point, but only when that point falls
			// inside the building grid.
			if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.DEFENSE ||
				MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
				MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
			{
				GridIndex index = GridPlane.GetBuildingGridOriginIndex(args);
				if (index.XIndex < 0 || index.XIndex >= GridPlane.GetXGridCountForBuilding() ||
					index.ZIndex < 0 || index.ZIndex >= GridPlane.GetZGridCountForBuilding())
				{
					return;
				}
				PlaceCommander(null, args);
			}
		}
		else if (mState == FightManagerState.CAPTAIN_SKILL_DRAGING)
		{
            if (MapDataManager.GetInstance().GetAttendCommanderInfo() == null)
		    {
                return;
		    }

			// While a commander skill is dragged, the point is clamped to the path plane. The
			// preview turns red and the arrow is hidden when the point is closer to the commander
			// than its minimum range plus the skill radius; otherwise it is white and an arrow
			// runs from the commander to the point.
			CommanderSkillData curSkillData = CommanderSkillManager.GetInstance().CurSkillData;
			if (curSkillData == null || !curSkillData.Enable)
			{
				return;
			}

			// 技能区域必须在hero最小范围外
			if (mMyArmyDatas.Count <= 0 ||
				GetMyArmys()[mMyArmyDatas.Count - 1] == null ||
				GetMyArmys()[mMyArmyDatas.Count - 1].GetHero() == null)
			{
				return;
			}
			args = LimitCommanderSkillPos(GetMyArmys()[mMyArmyDatas.Count - 1].GetHero().transform.position, args);
			int heroMinAttackRange = CommanderHeroManager.GetInstance().GetSpecialCaptainByDataId((int)MapDataManager.GetInstance().GetAttendCommanderInfo().dataid).MinAttackRange;
			int skillRadius = curSkillData.GetRadius();

			Vector3 vTowerPos = GetMyArmys()[mMyArmyDatas.Count - 1].GetHero().transform.position;
			// The commander point is lifted to Y 10 here, so the measured distance includes that
			// vertical offset; the drop check below uses Y 0.
			Vector3 vTower = new Vector3(vTowerPos.x, 10, GetMyArmys()[mMyArmyDatas.Count - 1].GetHero().transform.position.z);
			Vector3 vEndEnermy = new Vector3(args.x, 0, args.z);
			float distance = (vTower - vEndEnermy).magnitude;
			if (distance < (heroMinAttackRange + skillRadius))
			{
				CommanderSkillManager.GetInstance().SetSkillPreDropEffectColor(new Color(1, 0, 0, 1));
				CommanderSkillManager.GetInstance().HideSkillArrow();
			}
			else
			{
				CommanderSkillManager.GetInstance().SetSkillPreDropEffectColor(new Color(1, 1, 1, 1));
				CommanderSkillManager.GetInstance().SetCommanderSkillArrowInfo((vTower + vEndEnermy) / 2, distance, vEndEnermy - vTower);
			}
			
			CommanderSkillManager.GetInstance().SetSkillPreDropEffectPos(args);
		}
		else if (mState == FightManagerState.CAPTAIN_SKILL_DROP)
		{
            if (MapDataManager.GetInstance().GetAttendCommanderInfo() == null)
		    {
		        return;
		    }

			CommanderSkillData data;

			data = CommanderSkillManager.GetInstance().CurSkillData;
			// A drop needs a placed commander, a selected skill and a point outside the minimum
			// range plus the skill radius. The commander then walks toward the point, and the stop
			// distance is passed to MoveArmy in the speed argument.
			if (mMyArmyDatas[mMyArmyDatas.Count - 1].isHavePlaced)
			{
				Vector3 tempVector = Vector3.zero;
				if (mMyArmyDatas.Count - 1 < GetMyArmys().Count &&
				    GetMyArmys()[mMyArmyDatas.Count - 1] != null &&
				    GetMyArmys()[mMyArmyDatas.Count - 1].GetHero() != null)
                {
                    GameObject heroObject = GetMyArmys()[mMyArmyDatas.Count - 1].GetHero();
					
					int heroMinAttackRange = ((CommanderHeroData)heroObject.GetComponent<HeroController>().GetHeroData()).MinAttackRange;

                    if (data == null)
                    {
                        return;
                    }

					// 限制技能中心位置
					args = LimitCommanderSkillPos(heroObject.transform.position, args);

					int skillRadius = data.GetRadius();
					
					Vector3 vTowerPos = GetMyArmys()[mMyArmyDatas.Count - 1].GetHero().transform.position;
					Vector3 vTower = new Vector3(vTowerPos.x, 0, GetMyArmys()[mMyArmyDatas.Count - 1].GetHero().transform.position.z);
					Vector3 vEndEnermy = new Vector3(args.x, 0, args.z);
					if ((vTower - vEndEnermy).magnitude < (heroMinAttackRange + skillRadius))
					{
						return;
					}

					float distanceForCommanderToStop = 0.0f;
					switch (data.AreaType)
					{
					// Road skills use the full distance to the point as the stop distance and play
					// the skill animation at once.
					case CommanderAreaType.Road:
						distanceForCommanderToStop = (args - GetMyArmys()[mMyArmyDatas.Count - 1].GetArmyPosition()).magnitude;
						AnimationController aController = heroObject.GetComponent<AnimationController>();
						aController.SetState(AnimationState.skill);
						break;
					case CommanderAreaType.Circle:
						// Circle skills stop short by the minimum range plus the radius; for
						// example, a point 20 away with minimum range 5 and radius 3 gives a stop
						// distance of 12.
						distanceForCommanderToStop = (args - GetMyArmys()[mMyArmyDatas.Count - 1].GetArmyPosition()).magnitude - heroMinAttackRange - skillRadius;
						break;
					}

					CommanderSkillManager.GetInstance().ReadyForSkill(args, distanceForCommanderToStop);
					
					tempVector = GetMyArmys()[mMyArmyDatas.Count - 1].GetArmyPosition() + (args - GetMyArmys()[mMyArmyDatas.Count - 1].GetArmyPosition()).normalized * distanceForCommanderToStop;

					MoveArmy(mMyArmyDatas.Count - 1, args, ArmyMoveTargetType.COMMANDER_SKILL, distanceForCommanderToStop);

					if (UserGuideManager.GetInstance().GetGuideStepInfo().Group == GuideGroupEnum.FirstFight)
					{
						// At guide step 10000, dropping the skill advances the guide to 32000,
						// resumes the paused units, allows land touches and clears both
						// whitelists.
						if (UserGuideManager.GetInstance().GetGuideStepInfo().Step == 10000)
						{
							UserGuideManager.GetInstance().SetGuideStepInfo(UserGuideManager.GetInstance().GetGuideStepInfo().Group, 32000);
							Messenger.Broadcast<bool>("NOTIFY_PAUSE", false);
							Messenger.Broadcast("NOTIFY_HIDE_HAND_IMAGE_FOR_COMMANDER_SKILL");
							UserGuideWhiteList.IfCanTouchLand = true;
							Messenger.Broadcast<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", true);
							EventTriggerManager.ClearWhiteList();
							UserGuideWhiteList.ClearWhiteList();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Clamps a skill point to the path plane's rectangle, one edge at a time, in the order low Z,
	/// low X, high Z, high X. When an axis is clamped, the other axis slides along the line from
	/// the commander so the direction is kept. Example: commander (10, 0, 10), point (20, 0, -10),
	/// lower Z 0: Z becomes 0 and X becomes 10 + 10 × (0 − 10) / (−10 − 10) = 15. Y is never
	/// changed.
	/// </summary>
	public Vector3 LimitCommanderSkillPos(Vector3 commanderPos, Vector3 originalPos)
	{
		if (commanderPos == originalPos)
		{
			return originalPos;
		}

		Vector3 limitedPos = originalPos;

		if (limitedPos.z < SceneConfig.GetInstance().GetSceneGridPlane().GetPathPlaneOriginCoordinate().z)
		{
			limitedPos.z = SceneConfig.GetInstance().GetSceneGridPlane().GetPathPlaneOriginCoordinate().z;
			// The slide is skipped when the commander and the point share this coordinate, because
			// the division would be by zero.
			if (commanderPos.z != originalPos.z)
			{
				limitedPos.x = commanderPos.x + (originalPos.x - commanderPos.x) * (limitedPos.z - commanderPos.z) / (originalPos.z - commanderPos.z);
			}
		}

		if (limitedPos.x < SceneConfig.GetInstance().GetSceneGridPlane().GetPathPlaneOriginCoordinate().x)
		{
			limitedPos.x = SceneConfig.GetInstance().GetSceneGridPlane().GetPathPlaneOriginCoordinate().x;
			if (commanderPos.x != originalPos.x)
			{
				limitedPos.z = commanderPos.z + (originalPos.z - commanderPos.z) * (limitedPos.x - commanderPos.x) / (originalPos.x - commanderPos.x);
			}
		}

		if (limitedPos.z > SceneConfig.GetInstance().GetSceneGridPlane().GetPathPlaneOriginCoordinate().z + GridPlane.GetZGridCountForPath() * GlobalConfig.GetInstance().GridSizeForPath)
		{
			limitedPos.z = SceneConfig.GetInstance().GetSceneGridPlane().GetPathPlaneOriginCoordinate().z + GridPlane.GetZGridCountForPath() * GlobalConfig.GetInstance().GridSizeForPath;
			if (commanderPos.z != originalPos.z)
			{
				limitedPos.x = commanderPos.x + (originalPos.x - commanderPos.x) * (limitedPos.z - commanderPos.z) / (originalPos.z - commanderPos.z);
			}
		}

		if (limitedPos.x > SceneConfig.GetInstance().GetSceneGridPlane().GetPathPlaneOriginCoordinate().x + GridPlane.GetXGridCountForPath() * GlobalConfig.GetInstance().GridSizeForPath)
		{
			limitedPos.x = SceneConfig.GetInstance().GetSceneGridPlane().GetPathPlaneOriginCoordinate().x + GridPlane.GetXGridCountForPath() * GlobalConfig.GetInstance().GridSizeForPath;
			if (commanderPos.x != originalPos.x)
			{
				limitedPos.z = commanderPos.z + (originalPos.z - commanderPos.z) * (limitedPos.x - commanderPos.x) / (originalPos.x - commanderPos.x);
			}
		}

		return limitedPos;
	}

	public float GetStartRecordVideoTime()
	{
		return mStartRecordVideoTime;
	}
	
	/// <summary>
	/// Indexer assignment, so an army with an id already present replaces the stored one.
	/// </summary>
	public void AddAttackArmy(Army army)
	{
		mAttackArmys[army.GetArmyData().id] = army;
	}

	/// <summary>
	/// Tracks press and release on place-army areas, only in PLACE_ARMY and while land touches are
	/// allowed. Editor and Windows Store platforms use the left mouse button. Touch devices and
	/// those same Store platforms track touches, so both paths run on the Store platforms.
	/// </summary>
	void CheckTracePlaceArmyArea()
	{
		if (!UserGuideWhiteList.IfCanTouchLand)
		{
			return;
		}
		
		if (FightManager.GetInstance().GetFightManagerState() != FightManagerState.PLACE_ARMY)
		{
			return;
		}

		//编辑器和桌面平台用鼠标进行摆兵
		if ((Application.platform == RuntimePlatform.OSXEditor) 
			|| (Application.platform == RuntimePlatform.WindowsEditor) 
			|| (Application.platform == RuntimePlatform.WP8Player)
			|| (Application.platform == RuntimePlatform.WSAPlayerARM) 
			|| (Application.platform == RuntimePlatform.WSAPlayerX64) 
			|| (Application.platform == RuntimePlatform.WSAPlayerX86))
		{
			if (Input.GetMouseButtonDown(0))
			{
				Util.PlaceArmyAreaTrace(Input.mousePosition, true);
			}
			else if(Input.GetMouseButtonUp(0))
			{
				Util.PlaceArmyAreaTrace(Input.mousePosition, false);
			}
		}
		
		if (Util.IsOnTouchDevice() ||
			(Application.platform == RuntimePlatform.WP8Player) ||
			(Application.platform == RuntimePlatform.WSAPlayerARM) ||
			(Application.platform == RuntimePlatform.WSAPlayerX64) ||
			(Application.platform == RuntimePlatform.WSAPlayerX86))
		{
			if (Input.touchCount == 0)
			{
                // With no touches at all, the land drag flag and any traced area are reset, so the
                // next touch starts fresh.
                Land.SetLandDraged(false);

				if (mCurTracedPlaceArmyArea != null)
				{
					mCurTracedPlaceArmyArea = null;
				}
				return;
			}

			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Began)
				{
					// While an area is traced, a new touch return leaves the whole method, so a
					// second finger cannot start another trace.
					if (mCurTracedPlaceArmyArea != null)
					{
						return;
					}
					
					// Touches over UI are passed over. The first touch that hits an area becomes
					// the traced one.
					if (Util.IsPointerOverUIObject(new Vector2(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y)))
					{
						continue;
					}
					
					mCurTracedPlaceArmyArea = Util.PlaceArmyAreaTrace(Input.GetTouch(i).position, true);
					
					if (mCurTracedPlaceArmyArea != null)
					{
						break;
					}
				}
				else if (touch.phase == TouchPhase.Ended)
				{
					if (mCurTracedPlaceArmyArea == null)
					{
						return;
					}
					
					if (Util.IsPointerOverUIObject(new Vector2(Input.GetTouch(i).position.x, Input.GetTouch(i).position.y)))
					{
						continue;
					}
					
					PlaceArmyArea area = Util.PlaceArmyAreaTrace(Input.GetTouch(i).position, false);
					if (area != null)
					{
						// The trace is cleared only when the touch ends on the same area it began
						// on; ending elsewhere keeps it traced.
						if (area == mCurTracedPlaceArmyArea)
						{
							mCurTracedPlaceArmyArea = null;
						}
					}
				}
			}
		}
	}

	public void StopCurSelectedFightHeroPanelAnim()
	{
		if (mCurSelectedFightHeroAnimator == null)
		{
			return;
		}
		
		Animator mAnimator = mCurSelectedFightHeroAnimator.GetButtonAnimator();
		
		if (mAnimator != null)
		{
			mAnimator.SetBool("IsSelected", false);
		}
	}

	Dictionary<int, PlaceArmyArea> mPlaceArmyAreaDictionary = new Dictionary<int, PlaceArmyArea>();

	/// <summary>
	/// The first area registered for an id is kept; later ones and null areas are ignored.
	/// </summary>
	public void AddPlaceArmyArea(int id, PlaceArmyArea area)
	{
		if (mPlaceArmyAreaDictionary.ContainsKey(id) || area == null)
		{
			return;
		}

		mPlaceArmyAreaDictionary.Add(id, area);
	}

	public Dictionary<int, PlaceArmyArea> GetPlaceArmyAreaDictionary()
	{
		return mPlaceArmyAreaDictionary;
	}

	//修改玩家自己的mapBuilding数据
	public void InitMyBuildingPosForFight()
	{
		// Recomputes each building's center from its placement grid and size, and derives the
		// lower-left path grid from that center. The PlayerData objects are changed in place, so
		// this must run before the buildings are created. Pitfalls and totems that are not set are
		// skipped.
		Dictionary<int, MapBuilding>.Enumerator enumerator = PlayerData.GetInstance().GetNormalBuildingDatas().GetEnumerator();
		while (enumerator.MoveNext())
		{
			enumerator.Current.Value.CenterPos = Building.GetCenterPos(enumerator.Current.Value.GridPosIndexForPlace, enumerator.Current.Value.BuildingGridSize);
			enumerator.Current.Value.GridPosIndexForPath = MapParser.GetLeftDownGrid(enumerator.Current.Value.PathGridSize, enumerator.Current.Value.CenterPos);
		}

		Dictionary<int, TrapAndStatueBase>.Enumerator trapEnumerator = PlayerData.GetInstance().GetMyAllPitfall().GetEnumerator();
		while (trapEnumerator.MoveNext())
		{
			if (trapEnumerator.Current.Value.IsSet == false)
			{
				continue;
			}

			trapEnumerator.Current.Value.CenterPos = Building.GetCenterPos(trapEnumerator.Current.Value.GridPosIndexForPlace, trapEnumerator.Current.Value.BuildingGridSize);
			trapEnumerator.Current.Value.GridPosIndexForPath = MapParser.GetLeftDownGrid(trapEnumerator.Current.Value.PathGridSize, trapEnumerator.Current.Value.CenterPos);
		}

		Dictionary<int, TrapAndStatueBase>.Enumerator totemEnumerator = PlayerData.GetInstance().GetMyAllTotem().GetEnumerator();
		while (totemEnumerator.MoveNext())
		{
			if (totemEnumerator.Current.Value.IsSet == false)
			{
				continue;
			}
			
			totemEnumerator.Current.Value.CenterPos = Building.GetCenterPos(totemEnumerator.Current.Value.GridPosIndexForPlace, totemEnumerator.Current.Value.BuildingGridSize);
			totemEnumerator.Current.Value.GridPosIndexForPath = MapParser.GetLeftDownGrid(totemEnumerator.Current.Value.PathGridSize, totemEnumerator.Current.Value.CenterPos);
		}
	}

	/// <summary>
	/// Live PVP modes take the target's buildings from the map data, while the others, the replays,
	/// take them from the replay player. Pitfalls and totems always come from the map data.
	/// </summary>
	void InitTargetBuildingsPosForPVP()
	{
		EnterMapModle modle = MapDataManager.GetInstance().GetEnterMapModle();

		List<MapBuilding> targetBuildings;
		if (modle == EnterMapModle.ATTACK_PVP ||
			modle == EnterMapModle.FAMILY_PVP_ATTACK ||
			modle == EnterMapModle.FAMILY_PVP_DETECT ||
			modle == EnterMapModle.FIGHT_BACK_PVP ||
		    modle == EnterMapModle.DETECT_PVP ||
		    modle == EnterMapModle.ACTIVITY_ATTACK_PVP ||
		    modle == EnterMapModle.FRIENDS_BATTLE )
		{
			targetBuildings = MapDataManager.GetInstance().GetTargetPlayerNormalBuildingList();
		}
		else
		{
			targetBuildings = FightCommandPlayer.GetInstance().GetBuildingInfo();
		}

		for (int i = 0; i < targetBuildings.Count; i++)
		{
			targetBuildings[i].CenterPos = Building.GetCenterPos(targetBuildings[i].GridPosIndexForPlace, targetBuildings[i].BuildingGridSize);
			targetBuildings[i].GridPosIndexForPath = MapParser.GetLeftDownGrid(targetBuildings[i].PathGridSize, targetBuildings[i].CenterPos);
		}

		List<MapBuilding> targetPitfallTotems = MapDataManager.GetInstance().GetTargetPlayerPitfallTotemList();
		for (int i = 0; i < targetPitfallTotems.Count; i++)
		{
			targetPitfallTotems[i].CenterPos = Building.GetCenterPos(targetPitfallTotems[i].GridPosIndexForPlace, targetPitfallTotems[i].BuildingGridSize);
			targetPitfallTotems[i].GridPosIndexForPath = MapParser.GetLeftDownGrid(targetPitfallTotems[i].PathGridSize, targetPitfallTotems[i].CenterPos);
		}
	}

	//是否场上有Commander
	public bool CommanderIsPlaced()
	{
		// The last army data is taken as the commander; the result is false when there is no
		// commander at all.
		if (MapDataManager.GetInstance().GetAttendCommanderInfo() == null)
		{
			return false;
		}

		int index = FightManager.GetInstance().GetArmyDatas().Count - 1;

		if (mMyArmyDatas[index].isHavePlaced)
		{
			return true;
		}

		return false;
	}

	//Commander是否存活
	public bool CommanderIsLive()
	{
		// The dictionary indexer throws when the commander's key is absent, so its id must have
		// been reserved by CreateCommanderData before this is called.
		if (MapDataManager.GetInstance().GetAttendCommanderInfo() == null)
		{
			return false;
		}

		int index = mMyArmyDatas.Count - 1;
		if (GetMyArmys()[index] == null)
		{
			return false;
		}
		
		if (GetMyArmys()[index].GetHero() == null)
		{
			return false;
		}

		if (GetMyArmys()[index].GetHero().GetComponent<Attackable>().GetHp() <= 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Ranking views compute centers and path grids for the checked player's buildings, using the
	/// same rule as the PVP path.
	/// </summary>
	void InitTargetBuildingsPosForRanking()
	{
		List<MapBuilding> targetBuildings;
		
		targetBuildings = MapDataManager.GetInstance().GetRankingCheckPlayerBuilding();

		for (int i = 0; i < targetBuildings.Count; i++)
		{
			targetBuildings[i].CenterPos = Building.GetCenterPos(targetBuildings[i].GridPosIndexForPlace, targetBuildings[i].BuildingGridSize);
			targetBuildings[i].GridPosIndexForPath = MapParser.GetLeftDownGrid(targetBuildings[i].PathGridSize, targetBuildings[i].CenterPos);
		}
	}

	void CreateBuildingsForRanking()
	{
		List<MapBuilding> buildingInfo = MapDataManager.GetInstance().GetRankingCheckPlayerBuilding();
		
		for (int i = 0; i < buildingInfo.Count; i++)
		{
			MapBuilding temp = buildingInfo[i];
			
			CreateBuildingForFight(SceneConfig.GetInstance().GetSceneGridPlane().gameObject, ref temp, buildingInfo[i].id, buildingInfo[i].dataId,
			                       buildingInfo[i].GridPosIndexForPlace.XIndex, buildingInfo[i].GridPosIndexForPlace.ZIndex);
		}
	}

	public void SetCommanderDeadpos(Vector3 pos)
	{
		mCommanderDeadpos = pos;
	}

	public Vector3 GetCommanderDeadpos()
	{
		return mCommanderDeadpos;
	}

	#region 技能召唤的Army的ID的参与部分代码

	/// <summary>
	/// Incremented before use, so the first summoned army on each side gets id 101, apart from the
	/// low ids given to heroes and the commander.
	/// </summary>
	int mAttackArmySeries = 100;			//100是攻击方起始军队ID
	int mDefenseArmySeries = 100;			//100是防守方起始军队ID

	/// <summary>
	/// Each side counts separately; sides other than Attack and Defend get -1.
	/// </summary>
	public int GenerateArmyID(ArmySide side)
	{
		if (side == ArmySide.Attack)
		{
			mAttackArmySeries++;
			return mAttackArmySeries;
		}
		else if (side == ArmySide.Defend)
		{
			mDefenseArmySeries++;
			return mDefenseArmySeries;
		}
		return -1;
	}

	//记录主动技能中召唤英雄的ID的部分代码
	Dictionary<int, Queue<int>> mSummonArmyIDForInitiativeSkill = new Dictionary<int, Queue<int>>();	//主动技有可能召唤的多个同一技能的英雄
	
	public void AddInitiativeSummonSkillArmyID(int skillID, int armyID)
	{
		if (mSummonArmyIDForInitiativeSkill.ContainsKey(skillID))
		{
			mSummonArmyIDForInitiativeSkill[skillID].Enqueue(armyID);
		}
		else
		{
			Queue<int> temp = new Queue<int>(7);
			temp.Enqueue(armyID);
			mSummonArmyIDForInitiativeSkill.Add(skillID, temp);
		}
	}
	
	/// <summary>
	/// Returns -1 when the skill has no queue or its queue is empty; otherwise the oldest id,
	/// removing it.
	/// </summary>
	public int GetInitiativeSummonSkillArmyID(int skillID)
	{
		if (!mSummonArmyIDForInitiativeSkill.ContainsKey(skillID))
		{
			return -1;
		}
		if (mSummonArmyIDForInitiativeSkill[skillID].Count > 0)
		{
			return mSummonArmyIDForInitiativeSkill[skillID].Dequeue();
		}
		return -1;
	}

	#endregion

	/// <summary>
	/// Only the king defense modes clear the summon queues.
	/// </summary>
	public void KingDefenseClearSummonArmy()
	{
		if (MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.ACTIVITY_KING_DEFENSE ||
		    MapDataManager.GetInstance().GetEnterMapModle() == EnterMapModle.INTRUSION_KING_DEFENSE)
		{
			mSummonArmyIDForInitiativeSkill.Clear();
		}
	}
	#region 记录寻路的代码部分
	
	/// <summary>
	/// The priority queues have no duplicate check. The normal queues are checked against the
	/// instance-id lists beside them, so a pawn waits at most once in each.
	/// </summary>
	Queue<PawnMoveControllerInfo> mPriorityPawnMoveControllerInfos = new Queue<PawnMoveControllerInfo>(64);
	Queue<PawnMoveControllerInfo> mPawnMoveControllerInfos = new Queue<PawnMoveControllerInfo>(256);
	List<int> mPawnInstanceIDForPathFind = new List<int>(256);
	
	Queue<PawnSearchEnemyInfo> mPriorityPawnSearchEnemyInfos = new Queue<PawnSearchEnemyInfo>(64);
	Queue<PawnSearchEnemyInfo> mPawnSearchEnemyInfos = new Queue<PawnSearchEnemyInfo>(256);
	List<int> mPawnInstanceIDForSearchEnemy = new List<int>(256);

	//新手引导战斗中暂停用的效果和敌军信息
	List<ImpactController> mImpactControllerCacheForUserGuidePause = new List<ImpactController>(256);
	/// <summary>
	/// Filled from the guide's defense script by InitGuideFightData and emptied one army at a time
	/// by the coroutine below.
	/// </summary>
	Queue<ScriptEnemyData> mUserGuideEnemyArmyInfo = new Queue<ScriptEnemyData>();
	
	/// <summary>
	/// Spawns one queued guide enemy every 0.1 seconds until the queue is empty, then schedules
	/// OnAfterEnemyArmyAppear after the guide's wait time.
	/// </summary>
	IEnumerator IEAppearEnemyArmyForUserGuideFight()
	{
		while (mUserGuideEnemyArmyInfo.Count > 0)
		{
			yield return new WaitForSeconds(0.1f);
			ScriptEnemyData tempEnemyInfo = mUserGuideEnemyArmyInfo.Dequeue();

			Army tempArmy = DefenseFightScriptManager.GenerateArmy(tempEnemyInfo);
		}

		Invoke("OnAfterEnemyArmyAppear", GuideCanvasController.GetInstance().WaitTimeAfterEnemyArmyAppear);
		yield return null;
	}

	/// <summary>
	/// Resets both whitelists to a single null entry, turns the guide camera toggle off and blocks
	/// touching the land. It then tweens the main camera to the guide's first end position. When
	/// the tween finishes, OnCameraMoveEnd1 pauses the battle, sets guide step 1000 and shows the
	/// guide text 0.5 seconds later.
	/// </summary>
	void OnAfterEnemyArmyAppear()
	{
		EventTriggerManager.ClearWhiteList();
		UserGuideWhiteList.ClearWhiteList();

		EventTriggerManager.AddWhiteList(null);
		UserGuideWhiteList.AddWhiteList(null);

		UserGuideManager.GetInstance().SetCameraToggleInGuide(false);
		UserGuideWhiteList.IfCanTouchLand = false;

		DG.Tweening.TweenExtensions.Play(DG.Tweening.ShortcutExtensions.DOMove(Camera.main.gameObject.transform, GuideCanvasController.GetInstance().CameraEndPos1, GuideCanvasController.GetInstance().CamraTotalMoveTime1, false)).OnComplete(OnCameraMoveEnd1);
	}

	void OnCameraMoveEnd1()
	{
		Messenger.Broadcast<bool>("NOTIFY_PAUSE", true);
		UserGuideManager.GetInstance().SetGuideStepInfo(GuideGroupEnum.FirstFight, 1000);
		Invoke("OnAfterCameraMoveEnd1", 0.5f);
	}

	void OnAfterCameraMoveEnd1()
	{
		UserGuideManager.GetInstance().CreateGuideWordCanvas(UserGuideManager.GetInstance().GetGuideStepInfo());
	}
	
	public void AppearEnemyArmyForUserGuideFight()
	{
		StartCoroutine(IEAppearEnemyArmyForUserGuideFight());
	}
	
	/// <summary>
	/// Priority requests are always queued, even when the same pawn is already waiting.
	/// </summary>
	public void AddPriorityPawnMoveControllerInfos(int instanceID, MoveController moveController)
	{
		PawnMoveControllerInfo data;
		data.PawnInstanceID = instanceID;
		data.MoveControllerComponent = moveController;
		mPriorityPawnMoveControllerInfos.Enqueue(data);
	}
	
	/// <summary>
	/// A pawn already waiting in either queue is not queued again. Both checks are linear scans
	/// over the waiting entries.
	/// </summary>
	public void AddPawnMoveControllerInfo(int instanceID, MoveController moveController)
	{
		if (mPawnInstanceIDForPathFind.Contains(instanceID))
		{
			return;
		}
		
		foreach (var item in mPriorityPawnMoveControllerInfos)
		{
			if (item.PawnInstanceID == instanceID)
			{
				return;
			}
		}
		
		PawnMoveControllerInfo data;
		data.PawnInstanceID = instanceID;
		data.MoveControllerComponent = moveController;
		mPawnMoveControllerInfos.Enqueue(data);
		mPawnInstanceIDForPathFind.Add(instanceID);
	}
	
	public void AddPriorityPawnSearchEnemyInfos(int instanceID, SearchEnemyController searchEnemyController)
	{
		PawnSearchEnemyInfo data;
		data.PawnInstanceID = instanceID;
		data.SearchEnemyControllerComponent = searchEnemyController;
		mPriorityPawnSearchEnemyInfos.Enqueue(data);
	}
	
	/// <summary>
	/// Only the normal queue is checked, so a pawn may wait in both the priority and normal search
	/// queues at once.
	/// </summary>
	public void AddPawnSearchEnemyInfo(int instanceID, SearchEnemyController searchEnemyController)
	{
		if (mPawnInstanceIDForSearchEnemy.Contains(instanceID))
		{
			return;
		}
		
		PawnSearchEnemyInfo data;
		data.PawnInstanceID = instanceID;
		data.SearchEnemyControllerComponent = searchEnemyController;
		mPawnSearchEnemyInfos.Enqueue(data);
		mPawnInstanceIDForSearchEnemy.Add(instanceID);
	}
	
	/// <summary>
	/// Spends up to MaxSearchEnemyCountPerFrame searches per frame, on the priority queue first.
	/// Example: a budget of 10 with 4 priority and 20 normal entries runs 4 + 6 and leaves 14 for
	/// later frames. Entries whose component or object is gone are dropped without using the
	/// budget. The duplicate list is cleared whenever the normal queue is empty.
	/// </summary>
	void ExecuteSearchEnemy()
	{
		if (mPawnSearchEnemyInfos.Count == 0)
		{
			mPawnInstanceIDForSearchEnemy.Clear();
			if (mPriorityPawnSearchEnemyInfos.Count == 0)
			{
				return;
			}
		}
		
		int availableUpdateCount = GlobalConfig.GetInstance().MaxSearchEnemyCountPerFrame;
		while (mPriorityPawnSearchEnemyInfos.Count > 0 && availableUpdateCount > 0)
		{
			PawnSearchEnemyInfo temp = mPriorityPawnSearchEnemyInfos.Dequeue();
			if (temp.SearchEnemyControllerComponent == null ||
			    temp.SearchEnemyControllerComponent.gameObject == null)
			{
				continue;
			}
			temp.SearchEnemyControllerComponent.SearchEnemy(false);
			availableUpdateCount--;
		}
		
		while (mPawnSearchEnemyInfos.Count > 0 && availableUpdateCount > 0)
		{
			PawnSearchEnemyInfo temp = mPawnSearchEnemyInfos.Dequeue();
			mPawnInstanceIDForSearchEnemy.Remove(temp.PawnInstanceID);
			if (temp.SearchEnemyControllerComponent == null ||
			    temp.SearchEnemyControllerComponent.gameObject == null)
			{
				continue;
			}
			temp.SearchEnemyControllerComponent.SearchEnemy(false);
			availableUpdateCount--;
		}
	}
	
	/// <summary>
	/// Same budget scheme as ExecuteSearchEnemy, using MaxPathFindCountPerFrame and RefreshPath.
	/// </summary>
	void ExecutePathFind()
	{
		if (mPawnMoveControllerInfos.Count == 0)
		{
			mPawnInstanceIDForPathFind.Clear();
			if (mPriorityPawnMoveControllerInfos.Count == 0)
			{
				return;
			}
		}
		
		int availableUpdateCount = GlobalConfig.GetInstance().MaxPathFindCountPerFrame;
		while (mPriorityPawnMoveControllerInfos.Count > 0 && availableUpdateCount > 0)
		{
			PawnMoveControllerInfo temp = mPriorityPawnMoveControllerInfos.Dequeue();
			if (temp.MoveControllerComponent == null ||
			    temp.MoveControllerComponent.gameObject == null)
			{
				continue;
			}
			temp.MoveControllerComponent.RefreshPath();
			availableUpdateCount--;
		}
		
		while (availableUpdateCount > 0 && mPawnMoveControllerInfos.Count > 0)
		{
			PawnMoveControllerInfo temp = mPawnMoveControllerInfos.Dequeue();
			mPawnInstanceIDForPathFind.Remove(temp.PawnInstanceID);
			if (temp.MoveControllerComponent == null ||
			    temp.MoveControllerComponent.gameObject == null)
			{
				continue;
			}
			temp.MoveControllerComponent.RefreshPath();
			availableUpdateCount--;
		}
	}
	
	#endregion

	/// <summary>
	/// Removes every defending army between king defense rounds. It empties the normal search
	/// queue, clears bullets on heroes and soldiers and destroys their objects. Both the defend
	/// dictionary and mMyArmyDatas are cleared, so the player's armies must be created again before
	/// any commander lookup by index.
	/// </summary>
	public void KingDefClearDefHero()
	{
		Dictionary<int, Army>.Enumerator enumertor = mDefendArmys.GetEnumerator();

		mPawnSearchEnemyInfos.Clear();

		while (enumertor.MoveNext())
		{
			if (enumertor.Current.Value != null)
			{
				GameObject tempHero = enumertor.Current.Value.GetHero();
				
				if (tempHero != null)
				{
					AttackController temp1 = tempHero.GetComponent<AttackController>();
					if (temp1 != null)
					{
						temp1.ClearBulletForCircleByKingDefense();
					}

					GameObject.Destroy(tempHero);
				}

				if (enumertor.Current.Value.GetSoldiersFightObjectComponent() != null)
				{
					if (enumertor.Current.Value.GetSoldiersFightObjectComponent().Count > 0)
					{
						for (int i = 0; i < enumertor.Current.Value.GetSoldiersFightObjectComponent().Count; i++)
						{
							if (enumertor.Current.Value.GetSoldiersFightObjectComponent()[i] != null)
							{
								GameObject tempSoldier = enumertor.Current.Value.GetSoldiersFightObjectComponent()[i].gameObject;
								if (tempSoldier != null)
								{
									AttackController temp = tempSoldier.GetComponent<AttackController>();
									if (temp != null) 
									{
										temp.ClearBulletForCircleByKingDefense();
									}
								}

								GameObject.Destroy(enumertor.Current.Value.GetSoldiersFightObjectComponent()[i].gameObject);
							}
						}
					}
				}
			}
		}

		mDefendArmys.Clear();

		mMyArmyDatas.Clear();
	}

	/// <summary>
	/// Adds the impact to every defending hero. The ImpactControllerManager is fetched and used
	/// without a null check.
	/// </summary>
	public void SetKingDefImpact(ImpactData impact)
	{
		Dictionary<int, Army>.Enumerator enumertor = mDefendArmys.GetEnumerator();
		while (enumertor.MoveNext())
		{
			if (enumertor.Current.Value != null)
			{
				enumertor.Current.Value.GetHeroFightObjectComponent().GetComponent<ImpactControllerManager>().AddImpact(impact, false);
			}
		}
	}

	/// <summary>
	/// Returns the index of the first army data whose hero has this id, or -1 when none does.
	/// </summary>
	public int GetMyArmyDatasIDByHeroId(int id)
	{
		for (int i = 0; i < mMyArmyDatas.Count; i++)
		{
			if (mMyArmyDatas[i].hero.heroID == id)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Places the effect at the hero of the last army's slot, which is the commander, and schedules
	/// its destruction after the guide's persist time.
	/// </summary>
	public void ShowDragonAppearEffectForUserGuide()
	{
		mDragonAppearEffectForUserGuide.transform.position = GetMyArmys()[mMyArmyDatas.Count - 1].GetHero().transform.position;
		mDragonAppearEffectForUserGuide.SetActive(true);
		Invoke("DestroyDragonAppearEffect", GuideCanvasController.GetInstance().DragonAppearEffectPersistTime);
	}

	/// <summary>
	/// The reference is nulled after Destroy, so a second ShowDragonAppearEffectForUserGuide call
	/// would find no effect to show.
	/// </summary>
	void DestroyDragonAppearEffect()
	{
		GameObject.Destroy(mDragonAppearEffectForUserGuide);
		mDragonAppearEffectForUserGuide = null;
	}
}
