/*
 * Collects, during a live attack, a queue of typed fight commands that a replay can later play
 * back: army placement, army moves, skill use, building and unit deaths, and building, hero or
 * soldier target locks. Each public Add method first asks ISRecordCommand whether the current
 * enter-map mode is one of the recorded attack modes, and returns without effect if it is not.
 * Otherwise it fills the matching command's nested protocol message, including its time stamp, and
 * enqueues it. Callers read the queue with GetCommands and empty it with ClearCommands.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;
using Common.Base;

/// <summary>
/// 战斗记录指令：记录整个攻城战斗过程
/// 记录方式：记录所有战斗指令，回放时逐条播放
/// 使用方式：攻城时战斗逻辑记录发生的指令，
/// </summary>
public class FightCommandRecorder : Singleton<FightCommandRecorder>
{
    /// <summary>
    /// The initial capacity of 512 only avoids early regrowth; the queue grows past it and is
    /// emptied only by ClearCommands.
    /// </summary>
    private Queue<FightCommand> mFightCommands = new Queue<FightCommand>(512);
    public void AddPlaceCommand(float time, int placeArmyAreaID, int heroID, int soldierCount, int skilllv,int soldierID,Vector3 pos)   
    {
        if (!ISRecordCommand())
        {
	        return;
        }
	    var placeCommand = new FightCommandPlaceArmy();
	    placeCommand.Type = FightCommandType.PLACE_ARMY;
        placeCommand.PlaceArmyCommond.time = time;
        placeCommand.PlaceArmyCommond.PlaceArmyAreaID = placeArmyAreaID;
        placeCommand.PlaceArmyCommond.HeroID = heroID;
        placeCommand.PlaceArmyCommond.SoldierCount = soldierCount;
        placeCommand.PlaceArmyCommond.SoldierID = soldierID;
        placeCommand.PlaceArmyCommond.Skill_lv = skilllv;
        // Placement coordinates are stored as ints by truncation toward zero, so (3.7, 0.2, -2.6)
        // is recorded as (3, 0, -2); move and skill commands keep full float positions.
        placeCommand.PlaceArmyCommond.pos_x = (int)pos.x;
		placeCommand.PlaceArmyCommond.pos_y =  (int)pos.y;
		placeCommand.PlaceArmyCommond.pos_z =  (int)pos.z;
	    AddFightCommands(placeCommand);
    }
    public void AddMoveCommand(float time, Vector3 vPos)    
    {
        if (!ISRecordCommand())
        {
	        return ;
        }
        var moveCommand = new FightCommandArmyMove();
        moveCommand.Type = FightCommandType.MOVE_ARMY;
        moveCommand.MoveArmyCommand.time = time;
        moveCommand.MoveArmyCommand.pos_x = vPos.x;
		moveCommand.MoveArmyCommand.pos_y = vPos.y;
		moveCommand.MoveArmyCommand.pos_z = vPos.z;
	    AddFightCommands(moveCommand);
    }
    public void AddSkillCommand(float time, int skillid,int type, int qt,Vector3 position)    
    {
        if (!ISRecordCommand())
        {
	        return ;
        }
        var skillCommand = new FightCommandUseSkill();
        skillCommand.Type = FightCommandType.USE_SKILL ;
        skillCommand.UseSkillCommand.time = time;
        // Skill id and quality are packed into one number, so skillid 12 with qt 3 gives 1203.
        // This stays unambiguous only while qt is within 0–99, and a very large skillid can
        // overflow int.
        skillCommand.UseSkillCommand.treasureID = skillid*100+qt;
        skillCommand.UseSkillCommand.pos_x = position.x;
        skillCommand.UseSkillCommand.pos_y = position.y;
        skillCommand.UseSkillCommand.pos_z = position.z;
	    AddFightCommands(skillCommand);
    }
    public void AddBuildingDeathCommand(float time, int buildingID) 
    {
        if (!ISRecordCommand())
        {
            return;
        }

        var commander = new FightCommandBuildingDeath();
        commander.Type = FightCommandType.BUILDING_DEATH;
        commander.BuildingDeathCommand.time = time;
        commander.BuildingDeathCommand.buildingID = buildingID;
        AddFightCommands(commander);
	}
    public void AddPawnDeathCommand(float time, ArmySide side,int heroID, int soldierIndex) 
    {
        if (!ISRecordCommand())
        {
            return;
        }

        var commander = new FightCommandPawnDeath();
        commander.Type = FightCommandType.PAWN_DEATH;
        commander.PawnDeathCommand.time = time;
        // The side enum is stored as its underlying int to fit the protocol field.
        commander.PawnDeathCommand.armySide = (int)side;
        commander.PawnDeathCommand.heroID = heroID;
        commander.PawnDeathCommand.soldierIndex = soldierIndex;
		AddFightCommands(commander);
	}
    public void AddLockBuildingTargetCommand(float time, int buildingID) 
    {
        if (!ISRecordCommand())
        {
            return;
        }

        var commander = new FightCommandLockBuildingTarget(); 
        commander.Type = FightCommandType.LOCK_BUILDING_TARGET;
        commander.LockBuildingTargetCommand.time = time;
        commander.LockBuildingTargetCommand.buildingID = buildingID;
        AddFightCommands(commander);
    }
    public void AddLockHeroTargetCommand(float time, int heroID) 
    {
        if (!ISRecordCommand())
        {
            return;
        }

        var commander = new FightCommandLockHeroTarget();
        commander.Type = FightCommandType.LOCK_HERO_TARGET;
        commander.LockHeroTargetCommand.time = time;
        commander.LockHeroTargetCommand.heroID = heroID;
		AddFightCommands(commander);
    }

	public void AddLockSoldierTargetCommand(float time, int heroID, int soldierIndex)
	{
        if (!ISRecordCommand())
        {
            return;
        }
		var cmdLockSoldier = new FightCommandLockSoldierTarget();
		cmdLockSoldier.Type = FightCommandType.LOCK_SOLDIER_TARGET;
		cmdLockSoldier.LockSoldierTargetCommand.time = time;
		cmdLockSoldier.LockSoldierTargetCommand.heroID = heroID;
		cmdLockSoldier.LockSoldierTargetCommand.soldierIndex = soldierIndex;
		AddFightCommands(cmdLockSoldier);
	}
    void AddFightCommands(FightCommand cmd)
    {
	    // The queue keeps insertion order, so GetCommands yields commands in the order the fight
	    // produced them, not sorted by time.
	    mFightCommands.Enqueue(cmd);
    }
    /// <summary>
    /// Returns the live queue, not a copy, so dequeuing or clearing it through this reference
    /// changes what the recorder holds.
    /// </summary>
    public Queue<FightCommand> GetCommands() 
    { 
	    return mFightCommands; 
    }
    public  void ClearCommands()    
    { 
	    mFightCommands.Clear();
    }
    /// <summary>
    /// Returns true only when the enter-map mode is one of the ten listed attack or battle modes.
    /// Any other mode, including FIGHT_VIDEO_REPLAY, which FightCommandPlayer sets before loading a
    /// replay, turns every Add method into a no-op, so a replayed fight is not recorded again.
    /// </summary>
    public bool ISRecordCommand()   
    {
        if (MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.ATTACK_PVP &&
            MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_PVP_ATTACK &&
            MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.FRIENDS_BATTLE &&
            MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.FIGHT_BACK_PVP && 
            MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.ATTACK_PVE && 
            MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.FAMILY_PVE_ATTACK && 
            MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_ATTACK_PVE &&
            MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_EXPLORE_HAR &&
            MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.ACTIVITY_ATTACK_PVP &&
            MapDataManager.GetInstance().GetEnterMapModle() != EnterMapModle.ATTACK_SELF)
        {
            return false;
        }
	    return true;
    }
}
