/*
 * Runs a defensive trap during a fight. Init stores the trap's PitfallBuilding data, hides
 * invisible traps in the Fight scene and, for the summoning kind, builds and caches a one-soldier
 * defending army ahead of time. OnPitfallTrigger reveals the trap, dispatches on CreateableType to
 * a handler for that kind (mine, stun, summon or taunt), then spawns the trigger effects. Stun and
 * taunt results are handed to FightPitfallManager as PitfallEffect records. The static
 * GetAttackTarget collects heroes, soldiers and buildings around a point by side, target type,
 * range and air flag, and Totem uses it as well.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Common.Base;

public class Pitfall : MonoBehaviour {
    /// <summary>
    /// Prefab name under Prefab/Effects/ that is spawned on every trigger when it is non-empty. It
    /// is separate from mPitfallBuilding.TriggerEffect.
    /// </summary>
    public string TriggerEffect;

    /// <summary>
    /// Set by Init. Every trigger path reads it, so Init must run before OnPitfallTrigger.
    /// </summary>
    PitfallBuilding mPitfallBuilding;

    /// <summary>
    /// Built only for summoning traps initialised in the Fight scene. OnTriggerForZhaoHuanXianJing
    /// passes it to CreateArmy.
    /// </summary>
    ArmyData mSummonArmyData;

    public void Init(PitfallBuilding data)
    {
        mPitfallBuilding = data;
        // Hidden only in the Fight scene, so the trap stays visible in other scenes.
        // OnPitfallTrigger turns it back on when it fires.
        if (mPitfallBuilding.VisibleType == DefenseFunctionBuildingVisibleType.INVISIBLE && MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {
            gameObject.SetActive(false);
        }

        // The summoned army is prepared here, at init, so its cache exists before the trap can be
        // triggered.
        if (mPitfallBuilding.CreateableType == MapBuildingCreateableType.ZhaoHuanXianJing 
            && MonoSceneSingleton<SceneConfig>.GetInstance().GetSceneType() == SceneType.Fight)
        {
            InitSummonArmyData();
        }
    }

    // 初始化召唤陷阱的部队数据
    void InitSummonArmyData()
    {
        mSummonArmyData = new ArmyData();
        mSummonArmyData.soldiers = new SoldierData[1];
        // The army starts at the trap's position when Init runs. OnTriggerForZhaoHuanXianJing
        // moves it to the trap's current position anyway.
        mSummonArmyData.startPos = this.gameObject.transform.position;
        mSummonArmyData.hero = null;

        // Runs exactly once and fills the single slot of soldiers, passing index 0 to InitById.
        for (int i = 0; i < 1; ++i)
        {
            SoldierData soldier = new SoldierData();
            // Splits the SummonID entry for the trap's Quality into two ids by integer arithmetic.
            // For example, 1205 gives 1205 / 100 * 100 + 1 = 1201 and 1205 % 100 = 5.
            soldier.InitById(
                            i,
                            mPitfallBuilding.SummonID[mPitfallBuilding.Quality] / 100 * 100 + 1,
                            mPitfallBuilding.SummonID[mPitfallBuilding.Quality] % 100);
                        soldier.offset = Vector3.zero;
                        mSummonArmyData.soldiers[i] = soldier;
        }

        // The side is set before the id is generated because GenerateArmyID takes the side as its
        // argument.
        mSummonArmyData.mSide = ArmySide.Defend;
        mSummonArmyData.id = MonoSceneSingleton<FightManager>.GetInstance().GenerateArmyID(mSummonArmyData.mSide);

        // 生成部队缓存池
        MonoSceneSingleton<ArmyFactory>.GetInstance().GenerateArmyForCache(mSummonArmyData);
    }

	void Start () {
		    
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Each handler may call Destroy, but Unity defers object destruction to the end of the frame.
    /// The effect and broadcast code below therefore still runs and can still read the trap's
    /// transform.
    /// </summary>
    public void OnPitfallTrigger()
    {
        // 不可见的陷阱触发时需要显示
        if (mPitfallBuilding.VisibleType == DefenseFunctionBuildingVisibleType.INVISIBLE)
        {
            // Reactivating first means a hidden trap's delayed destroy and any lingering stun or
            // taunt play out on a visible object.
            gameObject.SetActive(true);
        }

        // A CreateableType with no case here runs no handler, but the trigger effects below are
        // still spawned.
        switch (mPitfallBuilding.CreateableType)
        {
            case MapBuildingCreateableType.DiLeiXianJing:
                OnTriggerForDiLeiXianJing();
                break;
            case MapBuildingCreateableType.DingShenXianJing:
                OnTriggerForXuanyunXianJing();
                break;
            case MapBuildingCreateableType.ZhaoHuanXianJing:
                OnTriggerForZhaoHuanXianJing();
                break;
            case MapBuildingCreateableType.ChaoFengXianJing:
                OnTriggerForChaoFengXianJing();
                break;
        }

        // 陷阱触发后的特效
        if (TriggerEffect != null && TriggerEffect != string.Empty)
        {
            // The instance spawned here is not given a lifetime. The second effect below is
            // destroyed after 10 seconds.
            Instantiate(
                Util.LoadResource<GameObject>("Prefab/Effects/" + TriggerEffect),
                gameObject.transform.position,
                Quaternion.identity);
        }

        // A mine announces its removal with BUILDING_DESTROY so listeners can drop the
        // MapBuilding. Its handler has already requested Destroy on the same object.
        if (mPitfallBuilding.CreateableType == MapBuildingCreateableType.DiLeiXianJing)
        {
            Messenger.Broadcast<MapBuilding>("BUILDING_DESTROY", mPitfallBuilding);
            Destroy(gameObject);
        }

        // A configured value of "-1" means no effect.
        if (mPitfallBuilding.TriggerEffect != null 
            && mPitfallBuilding.TriggerEffect != "-1")
        {
            StringBuilder str = new StringBuilder("Prefab/Effects/");
            str.Append(mPitfallBuilding.TriggerEffect.ToString());
            GameObject effect = Instantiate(Util.LoadResource<GameObject>(str.ToString()),
                gameObject.transform.position,
                Quaternion.identity) as GameObject;

            // The spawned effect is removed 10 seconds after it appears.
            Destroy(effect, 10);
        }
    }

    // 生成陷阱损毁后的模型
    void GenerateDestroyedModel()
    {
		// "-1" means the trap leaves no wreck model behind.
		if( "-1" == mPitfallBuilding.destroyModel )
		{
			return;
		}
		
        Instantiate(
            Util.LoadResource<GameObject>("Prefab/Buildings/" + mPitfallBuilding.destroyModel),
            gameObject.transform.position,
            Quaternion.identity);
    }

    // 地雷陷阱触发后的效果
    void OnTriggerForDiLeiXianJing()
    {
        // The shared damage record is tagged as PITFALL before it is applied to every target.
        mPitfallBuilding.damage.DamageDetailType = DamageDetailType.PITFALL;
        DefenseBuildingTarget target = GetAttackTarget(
            (DefenseFunctionBuildingEffectTarget)mPitfallBuilding.EffectTarget, 
            (DefenseFunctionBuildingEffectTargetType)mPitfallBuilding.EffectTargetType, 
            this.gameObject.transform.position, 
            mPitfallBuilding.EffectRange, 
            mPitfallBuilding.bEffectAir);

        // 目标受到伤害
        for (int i = 0; i < target.targets.Count; ++i)
        {
            // Any target without an Attackable component, such as a building that lacks one, gets
            // neither the damage nor ImpactTarget.
            Attackable targetComponent = target.targets[i].GetComponent<Attackable>();
            if (targetComponent == null)
            {
                continue;
            }

            targetComponent.Attack(mPitfallBuilding.damage, null);
            mPitfallBuilding.ImpactTarget(target.targets[i]);
        }

        // The wreck is spawned at the trap's position before the trap itself is removed. A mine is
        // single-use.
        GenerateDestroyedModel();
        Destroy(this.gameObject);
    }

    // 眩晕陷阱触发后的效果
    void OnTriggerForXuanyunXianJing()
    {
        // Stun trap: pawns in range are forced idle and lose their army's target locks, while
        // buildings in range are only recorded in the effect.
        DefenseBuildingTarget target = GetAttackTarget(
            (DefenseFunctionBuildingEffectTarget)mPitfallBuilding.EffectTarget, 
            (DefenseFunctionBuildingEffectTargetType)mPitfallBuilding.EffectTargetType, 
            this.gameObject.transform.position, 
            mPitfallBuilding.EffectRange, 
            mPitfallBuilding.bEffectAir);

        // Collects the affected objects. After AddPitfallEffect, FightPitfallManager holds the
        // record, which also keeps a reference to the trap data.
        PitfallEffect effect = new PitfallEffect();
        effect.PitfallBuildingInfo = mPitfallBuilding;

        // 士兵目标
        for (int i = 0; i < target.PawnTargets.Count; ++i)
        {
            effect.EffectGameObjectList.Add(target.PawnTargets[i]);

            // 把目标设置成空闲状态
            AnimationController animationController = target.PawnTargets[i].GetComponent<AnimationController>();
            // Dead units keep their dead state, and every other pawn is set to idle.
            if (animationController != null && animationController.state != AnimationState.dead)
            {
                animationController.SetState(AnimationState.idle);
            }

            // 中断对建筑物的攻击
            FightObject fightObjComponnet = target.PawnTargets[i].GetComponent<FightObject>();
            // Clears both the target lock and the position lock (zero vector, NONE type) of the
            // pawn's army. The army then stops pressing its current target.
            if (fightObjComponnet != null && fightObjComponnet.GetArmy() != null)
            {
                fightObjComponnet.GetArmy().SetTargetLockState(false);
                fightObjComponnet.GetArmy().SetTargetPositionLock(Vector3.zero, ArmyMoveTargetType.NONE);
            }

            mPitfallBuilding.ImpactTarget(target.PawnTargets[i]);
        }

        // 建筑目标
        for (int i = 0; i < target.BuildingTargets.Count; ++i)
        {
            // Buildings are only listed in the effect, with no state change or ImpactTarget call.
            effect.EffectGameObjectList.Add(target.BuildingTargets[i]);
        }

        MonoSceneSingleton<FightPitfallManager>.GetInstance().AddPitfallEffect(effect);

        // 销毁
        float time = mPitfallBuilding.Duration.Length <= 1 ? 0f : mPitfallBuilding.Duration[mPitfallBuilding.Quality] * 1f / 1000;
        // The wreck model and the trap's removal are both scheduled with the same delay, so the
        // stun trap stays in the scene while its effect lasts.
        Invoke("GenerateDestroyedModel", time);
        Destroy(this.gameObject, time);
    }

    // 召唤陷阱触发后的效果
    void OnTriggerForZhaoHuanXianJing()
    {
        // Requires mSummonArmyData, which Init only builds for this trap kind in the Fight scene.
        Army army = MonoSceneSingleton<ArmyFactory>.GetInstance().CreateArmy(mSummonArmyData, null);

        // 设置部队位置
        ArmyFactory.ArmyPositionSet(army, gameObject.transform.position);

        // 检查兵种天赋
        ArmyFactory.CheckBattleTalentTrigger(army);

        // 开始战斗
        MonoSceneSingleton<FightManager>.GetInstance().AddNewArmyBySkill(army);

        object[] param = new object[] { army };
        // Uses the same Duration rule as the stun trap. A 0 delay hands the army to DestroyArmy
        // straight away.
        float time = mPitfallBuilding.Duration.Length <= 1 ? 0f : mPitfallBuilding.Duration[mPitfallBuilding.Quality] * 1f / 1000;
        // Passes the army to SkillManager.DestroyArmy inside the param array once the delay has
        // passed.
        MonoSingleton<MonoUtil>.GetInstance().DelayedExcuteFunction(
            SkillManager.DestroyArmy, time, param);

        // The wreck is spawned and the trap removed at once, while the summoned army keeps
        // fighting until its delay ends.
        GenerateDestroyedModel();

        Destroy(this.gameObject);
        
    }

    // 朝风陷阱触发后的效果
    void OnTriggerForChaoFengXianJing()
    {
        // Taunt trap: every army with a pawn in range is locked onto the trap, and all of that
        // army's members are recorded in one effect. Unlike the other handlers, it does not
        // destroy the trap.
        PitfallEffect effect = new PitfallEffect();
        effect.PitfallBuildingInfo = mPitfallBuilding;

        DefenseBuildingTarget target = GetAttackTarget(
            (DefenseFunctionBuildingEffectTarget)mPitfallBuilding.EffectTarget,
            (DefenseFunctionBuildingEffectTargetType)mPitfallBuilding.EffectTargetType,
            this.gameObject.transform.position,
            mPitfallBuilding.EffectRange,
            mPitfallBuilding.bEffectAir);

        // Pawns that are already in this effect, or already taunted by another trap, are skipped.
        // One pawn in range is enough to pull in its whole army.
        for (int i = 0; i < target.PawnTargets.Count; ++i)
        {
            // 记录特效对象
            if (effect.EffectGameObjectList.Contains(target.PawnTargets[i])
                || MonoSceneSingleton<FightPitfallManager>.GetInstance().GameObjectIsTaunting(target.PawnTargets[i]))
            {
                continue;
            }
            
            // Reads targets[i], which is the same object as PawnTargets[i]. GetAttackTarget
            // appends each pawn to both lists together and appends buildings only after all pawns.
            FightObject fightObj = target.targets[i].GetComponent<FightObject>();
            if (fightObj == null)
            {
                continue;
            }

            Army army = fightObj.GetArmy();

            // Looks up the trap's GameObject as registered in BuildingManager by its id, and uses
            // null if it is not registered.
            GameObject lockBuilding = MonoSceneSingleton<BuildingManager>.GetInstance().GetPitfallAndTotem().ContainsKey(mPitfallBuilding.id) ? MonoSceneSingleton<BuildingManager>.GetInstance().GetPitfallAndTotem()[mPitfallBuilding.id] : null;
            // The army is locked first to the registered object and, after its members are
            // recorded, again to this component's GameObject.
            MonoSceneSingleton<FightManager>.GetInstance().ArmyLockBuildingTarget(army, lockBuilding);

            // The hero is added at most once, and not at all if another trap is already taunting
            // it.
            if (army.GetHero() != null 
                && !effect.EffectGameObjectList.Contains(army.GetHero())
                && !MonoSceneSingleton<FightPitfallManager>.GetInstance().GameObjectIsTaunting(army.GetHero()))
            {
                effect.EffectGameObjectList.Add(army.GetHero());
            }

            // Walks every soldier in the army, including those outside the range. Empty slots,
            // soldiers already in this effect and soldiers taunted elsewhere are skipped.
            for (int j = 0; j < army.GetSoldiers().Count; ++j)
            {
                if (army.GetSoldiers()[j] == null)
                {
                    continue;
                }

                if (effect.EffectGameObjectList.Contains(army.GetSoldiers()[j])
                    || MonoSceneSingleton<FightPitfallManager>.GetInstance().GameObjectIsTaunting(army.GetSoldiers()[j]))
                {
                    continue;
                }
                
                effect.EffectGameObjectList.Add(army.GetSoldiers()[j]);
            }

            MonoSceneSingleton<FightManager>.GetInstance().ArmyLockBuildingTarget(army, this.gameObject);
        }

        // Registered even when no pawn was found, in which case its object list is empty.
        MonoSceneSingleton<FightPitfallManager>.GetInstance().AddPitfallEffect(effect);
    }

    // 得到陷阱的攻击目标 
    public static DefenseBuildingTarget GetAttackTarget(
        DefenseFunctionBuildingEffectTarget targetSide, 
        DefenseFunctionBuildingEffectTargetType type, 
        Vector3 vPos, 
        int range, 
        bool bEffectAir)
    {
        // fightObj is reused for each hero and soldier, only to read the air flag from its attack
        // data.
        FightObject fightObj = null;
        DefenseBuildingTarget target = new DefenseBuildingTarget();

        // 找敌方部队
        if (targetSide == DefenseFunctionBuildingEffectTarget.ENEMY
            || targetSide == DefenseFunctionBuildingEffectTarget.ALL
            || (int)targetSide == 0)
        {
            // Attacking armies are searched for ENEMY, ALL or a raw value of 0. The same test
            // covers the defending side below, so 0 behaves like ALL.
            foreach (var item in MonoSceneSingleton<FightManager>.GetInstance().GetAttackArmys())
            {
                if (item.Value == null)
                {
                    continue;
                }

                // Heroes are included for ALL_HERO and for the three all-object types. Soldiers
                // are included for ALL_SOLDIER and the same three.
                if (type == DefenseFunctionBuildingEffectTargetType.ALL_HERO
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_GAME_OBJECT_EXCLUDE_BUILDING
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_GAME_OBJECT
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_BUILDING_AND_PAWN)
                {
                    // 英雄对象做特殊处理
                    if (item.Value.GetHero() != null)
                    {
                        // Compares squared distances, so no square root is needed. The test is
                        // strict: with range 5, a hero at distance exactly 5 is excluded, and a
                        // range of 0 matches nothing.
                        if ((item.Value.GetHero().transform.position - vPos).sqrMagnitude < range * range)
                        {
                            fightObj = item.Value.GetHero().GetComponent<FightObject>();
							// Equivalent to !bIsAir || bEffectAir. Ground units always pass, and
							// air units pass only when the caller allows air.
							if ( !fightObj.GetAttackControllerComponent().GetAttackData().bIsAir ||
								( fightObj.GetAttackControllerComponent().GetAttackData().bIsAir && bEffectAir != false ) )
							{
								target.targets.Add(item.Value.GetHero());
	                            target.PawnTargets.Add(item.Value.GetHero());
							}                            
                        }
                    }
                }

                if (type == DefenseFunctionBuildingEffectTargetType.ALL_SOLDIER
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_GAME_OBJECT_EXCLUDE_BUILDING
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_GAME_OBJECT
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_BUILDING_AND_PAWN)
                {
                    // 找到所有士兵
                    List<GameObject> soldiers = item.Value.GetSoldiers();
                    for (int i = 0; i < soldiers.Count; ++i)
                    {
                        // Soldier lists may hold null slots, which are skipped.
                        if (soldiers[i] != null)
                        {
                            if ((soldiers[i].transform.position - vPos).sqrMagnitude < range * range)
                            {
                                fightObj = soldiers[i].GetComponent<FightObject>();
								if ( !fightObj.GetAttackControllerComponent().GetAttackData().bIsAir ||
									( fightObj.GetAttackControllerComponent().GetAttackData().bIsAir && bEffectAir != false ) )
								{
								    target.targets.Add(soldiers[i]);
									target.PawnTargets.Add(soldiers[i]);	
								}
                            }
                        }
                    }
                }
            }
        }

        // 找我方部队
        if (targetSide == DefenseFunctionBuildingEffectTarget.MINE 
            || targetSide == DefenseFunctionBuildingEffectTarget.ALL
            || (int)targetSide == 0)
        {
            // Defending armies are filtered with the same type, range and air rules as attacking
            // armies.
            foreach (var item in MonoSceneSingleton<FightManager>.GetInstance().GetDefendArmys())
            {
                if (item.Value == null)
                {
                    continue;
                }

                // 英雄
                if (type == DefenseFunctionBuildingEffectTargetType.ALL_HERO
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_GAME_OBJECT_EXCLUDE_BUILDING
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_GAME_OBJECT
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_BUILDING_AND_PAWN)
                {
                    if (item.Value.GetHero() != null)
                    {
                        if ((item.Value.GetHero().transform.position - vPos).sqrMagnitude < range * range)
                        {
                            fightObj = item.Value.GetHero().GetComponent<FightObject>();
							if ( !fightObj.GetAttackControllerComponent().GetAttackData().bIsAir ||
								( fightObj.GetAttackControllerComponent().GetAttackData().bIsAir && bEffectAir != false ) )
							{
								target.targets.Add(item.Value.GetHero());
								target.PawnTargets.Add(item.Value.GetHero());
							}
                        }
                    }
                }

                if (type == DefenseFunctionBuildingEffectTargetType.ALL_SOLDIER
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_GAME_OBJECT_EXCLUDE_BUILDING
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_GAME_OBJECT
                    || type == DefenseFunctionBuildingEffectTargetType.ALL_BUILDING_AND_PAWN)
                {
                    List<GameObject> soldiers = item.Value.GetSoldiers();
                    for (int i = 0; i < soldiers.Count; ++i)
                    {
                        if (soldiers[i] != null)
                        {
                            if ((soldiers[i].transform.position - vPos).sqrMagnitude < range * range)
                            {
                                fightObj = soldiers[i].GetComponent<FightObject>();
								if ( !fightObj.GetAttackControllerComponent().GetAttackData().bIsAir ||
									( fightObj.GetAttackControllerComponent().GetAttackData().bIsAir && bEffectAir != false ) )
								{
                                	target.targets.Add(soldiers[i]);
									target.PawnTargets.Add(soldiers[i]);
								}
                            }
                        }
                    }
                }
            }

            // Buildings are scanned only inside the defending-side branch. With ENEMY alone, no
            // building is ever returned.
            if (type == DefenseFunctionBuildingEffectTargetType.ALL_NORMAL_BUILDING
                || type == DefenseFunctionBuildingEffectTargetType.ALL_GAME_OBJECT
                || type == DefenseFunctionBuildingEffectTargetType.ALL_BUILDING_AND_PAWN
                || type == DefenseFunctionBuildingEffectTargetType.All_BUILDING)
            {
                foreach (var item in MonoSceneSingleton<BuildingManager>.GetInstance().GetNormalBuildings())
                {
                    if (item.Value != null)
                    {
                        // Tests whether the circle overlaps the building's footprint rather than
                        // checking the building's centre, so large buildings can be hit from
                        // farther away.
                        if (Util.CircleAndBuildingIsOverlap(vPos, range, item.Value.GetBuildingComponent().GetBuildingData()))
                        {
                            target.targets.Add(item.Value.gameObject);
                            target.BuildingTargets.Add(item.Value.gameObject);
                        }
                    }
                }

                // Traps and totems are included only for ALL_BUILDING_AND_PAWN and All_BUILDING.
                // ALL_GAME_OBJECT and ALL_NORMAL_BUILDING leave them out.
                if (type == DefenseFunctionBuildingEffectTargetType.ALL_BUILDING_AND_PAWN 
                    || type == DefenseFunctionBuildingEffectTargetType.All_BUILDING)
                {
                    foreach (var item in MonoSceneSingleton<BuildingManager>.GetInstance().GetPitfallAndTotem())
                    {
                        if (item.Value == null)
                        {
                            continue;
                        }

                        Building building = item.Value.GetComponent<Building>();
                        if (Util.CircleAndBuildingIsOverlap(vPos, range, building.GetBuildingData()))
                        {
                            target.targets.Add(item.Value);
                            target.BuildingTargets.Add(item.Value);

                            // Flag-type buildings are also listed in TrapTargets, in addition to
                            // the two general lists.
                            if (building.GetBuildingData().type == MapBuildingType.Flag)
                            {
                                target.TrapTargets.Add(item.Value);
                            }
                        }
                    }
                }
            }
        }

        // All lists are empty, never null, when nothing matches.
        return target;
    }

    public PitfallBuilding GetPitfallBuilding()
    {
        return mPitfallBuilding;
    }
}
