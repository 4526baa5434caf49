/*
 * Replayable fight commands. Each subclass wraps one network message and, in Excute, reproduces
 * its effect on the live fight: placing an ordinary or commander army, steering the commander,
 * casting a treasure skill, or forcing a building or pawn to die. The base class carries the
 * command's time and type and orders commands by time, latest first. Commander placement stores
 * the commander army index in FightCommandPlayer, and the move command reads it, so a move only
 * has an effect after a commander has been placed. The placement and skill commands flag the
 * battle as started.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NetProto;
using Common.Base;
public class FightCommand : IComparable
{
    public float time;
    public FightCommandType Type;

    /// <summary>
    /// Sorts in descending time order. Against a command with a later time this returns 1, so the
    /// latest command comes first; equal times compare as 0.
    /// </summary>
    public int CompareTo(System.Object obj)
    {
        FightCommand fightCommand = obj as FightCommand;
        if (fightCommand.time > time)
        {
            return 1;
        }
        else if (fightCommand.time == time)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }

    public virtual void Excute()
    { }
}

public class FightCommandPlaceArmy : FightCommand
{
    public msg_FightCommondPlaceArmy PlaceArmyCommond = new msg_FightCommondPlaceArmy();
    public int skill_lv;
    public int SoldierCount;
    /// <summary>
    /// Skill level and soldier count are copied from the message before branching because both
    /// paths use them. A negative SoldierID marks a commander placement, which Excute1 handles.
    /// </summary>
    public override void Excute()
    {

        skill_lv = PlaceArmyCommond.Skill_lv;
        SoldierCount = PlaceArmyCommond.SoldierCount;
        if (PlaceArmyCommond.SoldierID < 0)
        {
            Excute1();
            return;
        }
        // The new army data takes the current count of army datas as its index.
        ArmyData placeArmyData = FightManager.GetInstance().CreateArmys(FightManager.GetInstance().GetArmyDatas().Count, PlaceArmyCommond.HeroID, skill_lv, SoldierCount);
        PlaceArmyArea area = FightCommandPlayer.GetInstance().GetPlaceArmyAreaDictionary()[PlaceArmyCommond.PlaceArmyAreaID];
        area.CalculateArmyPos(placeArmyData);
        // The position from CalculateArmyPos is replaced by the recorded position from the
        // message, and the hero offset is zeroed.
        placeArmyData.startPos = new Vector3(PlaceArmyCommond.pos_x, PlaceArmyCommond.pos_y, PlaceArmyCommond.pos_z);
        placeArmyData.hero.offset = Vector3.zero;
        // The created army overwrites the entry in the player's army collection at the index found
        // for this hero ID.
        int heroarmyID = FightManager.GetInstance().GetMyArmyDatasIDByHeroId(PlaceArmyCommond.HeroID);
        Army army = ArmyFactory.GetInstance().CreateArmy(placeArmyData, null);
        ArmyFactory.ArmyPositionSet(army, army.GetArmyData().startPos);
        ArmyFactory.CheckBattleTalentTrigger(army);
        FightManager.GetInstance().GetMyArmys()[heroarmyID] = army;
        FightSceneController.GetInstance().SetBattleStart();

    }
    /// <summary>
    /// Builds a commander army from scratch. Its ID is the current number of attack armies, and
    /// that ID is also stored as the commander army index that move commands use. Unlike Excute,
    /// the start position is the offset CalculateArmyPos leaves on the hero, and the offset is
    /// zeroed afterwards.
    /// </summary>
    public void Excute1()
    {
        ArmyData placeArmyData = new ArmyData();
        placeArmyData.id = FightManager.GetInstance().GetAttackArmys().Count;
        placeArmyData.isCommander = true;
        CommanderHeroData commanderHeroData = new CommanderHeroData();
        FightCommandPlayer.GetInstance().SetCommanderArmyIndex(placeArmyData.id);
        placeArmyData.hero = commanderHeroData;
        placeArmyData.hero.InitById(placeArmyData.id, PlaceArmyCommond.HeroID);
        ((CommanderHeroData)placeArmyData.hero).curSkill = skill_lv;
        placeArmyData.mSide = ArmySide.Attack;
        if (placeArmyData.hero != null)
        {
            // Damage factors are set up from the hero's talent ID, which InitById has just filled
            // in.
            FightManager.GetInstance().InitHeroDamageFactor(placeArmyData, placeArmyData.hero.talentID);
        }
        PlaceArmyArea area = FightCommandPlayer.GetInstance().GetPlaceArmyAreaDictionary()[PlaceArmyCommond.PlaceArmyAreaID];
        area.CalculateArmyPos(placeArmyData);
        placeArmyData.startPos = placeArmyData.hero.offset;
        placeArmyData.hero.offset = Vector3.zero;
        Army army = ArmyFactory.GetInstance().CreateArmy(placeArmyData, null);
        ArmyFactory.ArmyPositionSet(army, army.GetArmyData().startPos);
        ArmyFactory.CheckBattleTalentTrigger(army);
        // The army is marked as placed and the fight is set to READY before the army is added to
        // the attack armies.
        placeArmyData.isHavePlaced = true;
        FightManager.GetInstance().setState(FightManagerState.READY);
        FightManager.GetInstance().AddAttackArmy(army);
        // The hero ID and skill level are also stored in CommanderHeroManager's VIDEO_ fields.
        CommanderHeroManager.GetInstance().VIDEO_HERO_ID = PlaceArmyCommond.HeroID;
        CommanderHeroManager.GetInstance().VIDEO_curSkill = skill_lv;
        CommanderSkillOperate operate = army.GetHero().GetComponent<CommanderSkillOperate>();
        operate.Init();
        // Road-type commander skills also get the floor effect set up.
        if (operate.GetCommanderSkillData().AreaType == CommanderAreaType.Road)
        {
            CommanderSkillManager.GetInstance().InitCommanderSkillFloorEffect();
        }
        // Listeners receive both an army-placement and a commander-placement broadcast.
        Messenger.Broadcast("ARMYPLACE");
        Messenger.Broadcast("COMMANDERPLACE");
        FightSceneController.GetInstance().SetBattleStart();
    }
}

public class FightCommandArmyMove : FightCommand
{
    public msg_FightCommandArmyMove MoveArmyCommand = new msg_FightCommandArmyMove();
    public override void Excute()
    {
        // A negative index means no commander has been placed yet, so the move is ignored.
        int armyIndex = FightCommandPlayer.GetInstance().GetCommanderArmyIndex();
        if (armyIndex < 0)
        {
            return;
        }
        // Height is fixed at 0.5. The message's pos_y is passed separately as a Y offset to both
        // the skill preparation and the move.
        Vector3 targetPos = new Vector3(MoveArmyCommand.pos_x, 0.5f, MoveArmyCommand.pos_z);
		GameObject heroObj = FightManager.GetInstance().GetMyArmys()[armyIndex].GetHero();
		AnimationController ac = heroObj.GetComponent<AnimationController >();
		// The commander hero switches to its skill animation before the move is issued.
		ac.SetState(AnimationState.skill);
		float aomyOffSetY = MoveArmyCommand.pos_y;
        CommanderSkillManager.GetInstance().ReadyForSkill(targetPos, aomyOffSetY);
        FightManager.GetInstance().MoveArmy(armyIndex, targetPos, ArmyMoveTargetType.COMMANDER_SKILL, aomyOffSetY);
    }
}

public class FightCommandUseSkill : FightCommand
{
    public msg_FightCommandUseSkill UseSkillCommand = new msg_FightCommandUseSkill();
    public int skillType = -1;
    public override void Excute()
    {
        // The packed treasure ID splits into level, ID and kind. For example, 10000305 gives level
        // 5, ID 100003 and kind 1; the ID keeps the leading kind digit.
        int treasureLv = UseSkillCommand.treasureID % 100;
        int treasureId = UseSkillCommand.treasureID / 100;
        int treasureType = UseSkillCommand.treasureID / 10000000;
        SkillTreasureData skillData = SkillManager.MakeSkillData(0, (SkillKind)treasureType, treasureId, treasureLv);
        skillData.Enable = true;
        // The skill is applied at the recorded position as a land click.
        SkillManager.GetInstance().AddSkill(new Vector3(UseSkillCommand.pos_x, UseSkillCommand.pos_y, UseSkillCommand.pos_z), skillData, WhereForClick.LAND);
        FightSceneController.GetInstance().SetBattleStart();
    }
}

public class FightCommandBuildingDeath : FightCommand
{
    public msg_FightCommandBuildingDeath BuildingDeathCommand = new msg_FightCommandBuildingDeath();
    public override void Excute()
    {
        // A building ID of -1 ends the fight with result NONE instead of killing a building.
        if (BuildingDeathCommand.buildingID == -1)
        {
            FightManager.GetInstance().GameOver(EFightResult.NONE);
            return;
        }
        GameObject building = null;
        // IDs below 1000 are normal buildings. From 1000 upward they are pitfalls and totems keyed
        // by ID minus 1000, so 1005 looks up key 5. Unknown IDs, and buildings without an
        // Attackable, return without effect.
        if (BuildingDeathCommand.buildingID < 1000)
        {
            building = BuildingManager.GetInstance().GetNormalBuilding(BuildingDeathCommand.buildingID);
        }
        else if(BuildingManager.GetInstance().GetPitfallAndTotem().ContainsKey(BuildingDeathCommand.buildingID - 1000))
        {
            building = BuildingManager.GetInstance().GetPitfallAndTotem()[BuildingDeathCommand.buildingID - 1000];
        }
        if (building == null)
        {
            return;
        }
        Attackable attackable = building.GetComponent<Attackable>();
        if (attackable == null)
        {
            return;
        }
        attackable.ForceObjectDeathForCommandPlayer();
    }
}

public class FightCommandPawnDeath : FightCommand
{
    public msg_FightCommandPawnDeath PawnDeathCommand = new msg_FightCommandPawnDeath();
    public override void Excute()
    {
        Dictionary<int, Army> armys = null;
        // armySide 1 selects the attack armies and 2 selects the defend armies.
        if (PawnDeathCommand.armySide == 1)
        {
            armys = FightManager.GetInstance().GetAttackArmys();
        }
        else if (PawnDeathCommand.armySide == 2)
        {
            armys = FightManager.GetInstance().GetDefendArmys();
        }
        using (Dictionary<int, Army>.Enumerator it = armys.GetEnumerator())
        {
            while (it.MoveNext())
            {
                // Armies are matched by their hero's heroID; entries that lack army data or a hero
                // are passed over.
                if (it.Current.Value == null
                    || it.Current.Value.GetArmyData() == null
                    || it.Current.Value.GetArmyData().hero == null
                    || it.Current.Value.GetArmyData().hero.heroID != PawnDeathCommand.heroID)
                {
                    continue;
                }
                // A soldierIndex of -1 targets the hero itself. Any other value indexes the army's
                // soldier list, and the command is ignored when the index is out of range or the
                // slot is empty.
                if (PawnDeathCommand.soldierIndex == -1)
                {
                    if (it.Current.Value.GetHero() == null)
                    {
                        return;
                    }
                    Attackable attackable = it.Current.Value.GetHero().GetComponent<Attackable>();
                    if (attackable == null)
                    {
                        return;
                    }
                    attackable.ForceObjectDeathForCommandPlayer();
                }
                else
                {
                    if (it.Current.Value.GetSoldiers().Count <= PawnDeathCommand.soldierIndex)
                    {
                        return;
                    }
                    if (it.Current.Value.GetSoldiers()[PawnDeathCommand.soldierIndex] == null)
                    {
                        return;
                    }
                    Attackable attackable = it.Current.Value.GetSoldiers()[PawnDeathCommand.soldierIndex].GetComponent<Attackable>();
                    if (attackable == null)
                    {
                        return;
                    }
                    attackable.ForceObjectDeathForCommandPlayer();
                }
                // Only the first army with a matching hero is handled; the method returns after it
                // whether or not a death was forced.
                return;
            }
        }
    }
}

public class FightCommandLockBuildingTarget : FightCommand
{
    public msg_FightCommandLockBuildingTarget LockBuildingTargetCommand = new msg_FightCommandLockBuildingTarget();
    public override void Excute()
    {

    }
}

public class FightCommandLockHeroTarget : FightCommand
{
    public msg_FightCommandLockHeroTarget LockHeroTargetCommand = new msg_FightCommandLockHeroTarget();
    public override void Excute()
    {
        
    }
}

public class FightCommandLockSoldierTarget : FightCommand
{
    public msg_FightCommandLockSoldierTarget LockSoldierTargetCommand = new msg_FightCommandLockSoldierTarget();
    public override void Excute()
    {
        
    }
}
