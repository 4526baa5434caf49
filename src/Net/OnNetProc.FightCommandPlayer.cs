/*
 * Receives a recorded fight from the server and plays it back frame by frame. When the fight-video
 * message arrives, OnGetFightVideo syncs server time. On success it turns the message into a
 * sorted list of replay commands plus building, trap and totem objects, switches the enter-map
 * mode to FIGHT_VIDEO_REPLAY and loads the scene. StartReplay copies the stored commands into an
 * active list and notes the start time, and Update then executes and removes each command once the
 * elapsed time passes its time stamp. EndReplay stops playback and clears the per-fight state, but
 * the stored commands survive for another StartReplay.
 */
using Common.Base;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 回放战斗指令播放器
/// </summary>
public class FightCommandPlayer:Common.Base.MonoSingleton<FightCommandPlayer>
{
    private bool mStartReplay  = false;
	private float mStartReplayTime = 0;
	
	/// <summary>
	/// Master copy of the decoded commands, sorted once; playback consumes a separate list so the
	/// same video can be started again.
	/// </summary>
	private List<FightCommand> mFightCommandsStorage = new List<FightCommand>();
	private List<FightCommand> mFightCommands = new List<FightCommand>();
    /// <summary>
    /// -1 means no commander army index has been set; EndReplay restores it.
    /// </summary>
    private int mCommanderArmyIndex = -1;
	Dictionary<int,PlaceArmyArea> mPlaceArmyAreaDictionary = new Dictionary<int, PlaceArmyArea>();
    private Dictionary<int, List<NetProto.msg_CampHero>> mBarrackInfo = new Dictionary<int, List<NetProto.msg_CampHero>>();
    private List<MapBuilding> mBuildingInfo = new List<MapBuilding>();
    private List<int> mTalentList = new List<int>();

    void Start()	{
        // Registered in Start and removed in OnDestroy, so videos are handled only while this
        // component exists.
        NetMsgQueue.AddHandler(((uint)NetProto.MsgDefine.MSG_G2C_MAP_FIGHT_VIDEO), OnGetFightVideo);
    }
    void OnDestroy()	{
        NetMsgQueue.RemoveHandler(((uint)NetProto.MsgDefine.MSG_G2C_MAP_FIGHT_VIDEO), OnGetFightVideo);
    }

	public void AddPlaceArmyArea(int id,PlaceArmyArea placeArmyArea)	{
		// Duplicate ids and null areas are ignored, so the first area registered for an id stays
		// until EndReplay clears the dictionary.
		if(mPlaceArmyAreaDictionary.ContainsKey(id) ||
           placeArmyArea == null)
			return;
		mPlaceArmyAreaDictionary.Add(id,placeArmyArea);
	}

    public  Dictionary<int, List<NetProto.msg_CampHero>> GetBarrackInfo()
    {
        return mBarrackInfo;
    }

    public void SetBarrackInfo(Dictionary<int, List<NetProto.msg_CampHero>> info)
    {
        mBarrackInfo = info;
    }
    public List<int> GetTalentList()
    {
        return mTalentList;
    }
    public List<MapBuilding> GetBuildingInfo()
    {
        return mBuildingInfo;
    }
    public void SetBuildingInfo(List<MapBuilding> info)
    {
        mBuildingInfo = info;
    }

    public Dictionary<int,PlaceArmyArea> GetPlaceArmyAreaDictionary()	{
		return mPlaceArmyAreaDictionary;
	}

	public void StartReplay()	{
		mStartReplay = true;
		// Command time stamps are measured from this moment.
		mStartReplayTime = Time.time;
		mFightCommands.Clear();
		// Copying rather than moving keeps mFightCommandsStorage intact for a later replay.
		mFightCommands.AddRange(mFightCommandsStorage);
	}

	public void EndReplay()	{
		mStartReplay = false;
		mFightCommands.Clear();
		// mFightCommandsStorage is not cleared here, so StartReplay can replay the same video
		// until SetFightVideoCmd replaces it.
		mPlaceArmyAreaDictionary.Clear();
        mCommanderArmyIndex = -1;
        mBarrackInfo.Clear();
        mBuildingInfo.Clear();
        mTalentList.Clear();
    }

    public void SetCommanderArmyIndex(int index)
    {
        mCommanderArmyIndex   = index;
    }
    public int GetCommanderArmyIndex()
    {
        return mCommanderArmyIndex;
    }
	// Update is called once per frame
	void Update ()
	{
	    if (!mStartReplay || mFightCommands.Count == 0)
	        return;
	    // Walking backwards lets RemoveAt drop an executed command without shifting the indices
	    // still to be visited. Every command due this frame runs, highest index first.
	    for (int i = mFightCommands.Count - 1; i >= 0; --i)
	    {
	        // The test is strict. With the replay started at Time.time 10.0, a command stamped 2.0
	        // runs on the first frame where Time.time exceeds 12.0, and a command stamped 0 waits
	        // for the first frame after the start.
	        if (Time.time - mStartReplayTime > mFightCommands[i].time)
	        {
	            mFightCommands[i].Excute();
	            mFightCommands.RemoveAt(i);
	        }
	    }
	} 

    private void ReceiveFightVideo(NetProto.msg_g2c_map_fight_video videoInfo)
    {
        // Both building calls append to mBuildingInfo.
        SetFightVideoCmd(videoInfo.video);
        SetFightVideoBuilding(videoInfo.buildingInfo);
        SetFightTrapAndTotemInfo(videoInfo.traptotemInfo);
    }
	public void SetFightVideoCmd(NetProto.msg_FightVideoInfo video)	{
		// The storage is emptied before the null check, so a null video leaves nothing to replay
		// while mTalentList keeps its previous value.
		mFightCommandsStorage.Clear();
        if (video == null)
        {

            return;
        }
		foreach(var placecmd in video.FightArmyArr)	{
			FightCommandPlaceArmy fightCommandPlaceArmy = new FightCommandPlaceArmy();
			fightCommandPlaceArmy.PlaceArmyCommond = placecmd;
			// Each wrapper's own time is copied from the protocol entry because Update compares
			// against that field.
			fightCommandPlaceArmy.time = placecmd.time;
			mFightCommandsStorage.Add(fightCommandPlaceArmy);
		}
		
		foreach(var moveCmd in video.FightArmyMoveArr)	{
			FightCommandArmyMove fightCommandArmyMove = new FightCommandArmyMove();
			fightCommandArmyMove.MoveArmyCommand = moveCmd;
			fightCommandArmyMove.time = moveCmd.time;
			mFightCommandsStorage.Add(fightCommandArmyMove);
		}
		
		foreach(var skillCmd in video.FightUseSkillsArr)	{
			FightCommandUseSkill fightCommandUseSkill = new FightCommandUseSkill();
			fightCommandUseSkill.UseSkillCommand = skillCmd;
			fightCommandUseSkill.time = skillCmd.time;
			mFightCommandsStorage.Add(fightCommandUseSkill);
		}
		foreach(var buildingcmd in video.FightBuildingDeathArr)	{
			FightCommandBuildingDeath fightCommandBuildingDeath = new FightCommandBuildingDeath();
			fightCommandBuildingDeath.BuildingDeathCommand = buildingcmd;
			fightCommandBuildingDeath.time = buildingcmd.time;
			mFightCommandsStorage.Add(fightCommandBuildingDeath);
		}
		foreach(var pawncmd in video.FightPawnDeathArr)	{
			FightCommandPawnDeath fightCommandPawnDeath = new FightCommandPawnDeath();
			fightCommandPawnDeath.PawnDeathCommand = pawncmd;
			fightCommandPawnDeath.time = pawncmd.time;
			mFightCommandsStorage.Add(fightCommandPawnDeath);
		}
		
		foreach(var lockBuildingcmd in video.FightLockBuildingArr)	{
			FightCommandLockBuildingTarget fightCommandLockBuildingTarget = new FightCommandLockBuildingTarget();
			fightCommandLockBuildingTarget.LockBuildingTargetCommand = lockBuildingcmd;
			fightCommandLockBuildingTarget.time = lockBuildingcmd.time;
			mFightCommandsStorage.Add(fightCommandLockBuildingTarget);
		}
		
		foreach(var lockHerocmd in video.FightLockHeroArr)	{
			FightCommandLockHeroTarget fightCommandLockHeroTarget = new FightCommandLockHeroTarget();
			fightCommandLockHeroTarget.LockHeroTargetCommand = lockHerocmd;
			fightCommandLockHeroTarget.time = lockHerocmd.time;
			mFightCommandsStorage.Add(fightCommandLockHeroTarget);
		}
		foreach(var soldierCmd in video.FightLockSoldier)
		{
			FightCommandLockSoldierTarget fightCommandLockSoldierTarget = new FightCommandLockSoldierTarget();
			fightCommandLockSoldierTarget.LockSoldierTargetCommand = soldierCmd;
			fightCommandLockSoldierTarget.time = soldierCmd.time;
			mFightCommandsStorage.Add(fightCommandLockSoldierTarget);
		}
		
		// Sorts with FightCommand's default comparison after all eight arrays have been appended
		// in type order.
		mFightCommandsStorage.Sort();

        mTalentList = video.talentList;
    }
    public void SetFightVideoBuilding(List<NetProto.msg_PlayerBuildingInfo> buildingInfo)
    {
        UInt32 nType = 0;        
        MapDataManager.GetInstance().SetTargetPlayerNormalBuildingInfoForPVP(buildingInfo);
        foreach (var info in buildingInfo)
        {
            // The type code is dataId divided by 10000 with integer division: 30012 gives 3
            // (pitfall), 40005 gives 4 (totem) and 10203 gives 1 (plain building). A code of 100
            // or more, such as 1234567 giving 123, is classified by
            // Util.GetHighestBitOfPitfallOrTotemID instead.
            nType = info.dataId / 10000;           
            MapBuilding building = null;
            if (nType < 100)
            {             
                if (nType == 3)
                {
                    building = new PitfallBuilding();
                    building.InitById((int)info.buildingId, (int)info.dataId);
                }
                else if (nType == 4)
                {
                    building = new TotemBuilding();
                    building.InitById((int)info.buildingId, (int)info.dataId);
                }
                else
                {
                    building = new MapBuilding();
                    building.InitById((int)info.buildingId, (int)info.dataId);
                }
            }
            else
            {
                if (Util.GetHighestBitOfPitfallOrTotemID((int)info.dataId) == 1)
                {
                    building = new PitfallBuilding();
                    building.InitById((int)info.buildingId, (int)info.dataId);
                }
                else if (Util.GetHighestBitOfPitfallOrTotemID((int)info.dataId) == 2)
                {
                    building = new TotemBuilding();
                    building.InitById((int)info.buildingId, (int)info.dataId);
                }
            }
            // Codes of 100 or more whose Util result is neither 1 nor 2 produce no building and
            // are skipped.
            if (building == null)
                continue;
            building.GridPosIndexForPlace.XIndex = info.posX;
            // The message's Y coordinate is placed on the grid's Z index.
            building.GridPosIndexForPlace.ZIndex = info.posY;
            mBuildingInfo.Add(building);
            
            if(building.type == MapBuildingType.Barrack)
            {

                // Only barracks keep their hero list, keyed by building id; a repeated id
                // overwrites the earlier list.
                mBarrackInfo[(int)info.buildingId] = info.hero;
            }
        }
    }
    public void SetFightTrapAndTotemInfo(List<NetProto.msg_PlayerTrapTotem> buildingInfo)
    {

        UInt32 nType = 0;
        MapDataManager.GetInstance().SetTargetPlayerOitfallTotemInfoForPVP(buildingInfo);
        for (int i = 0; i < buildingInfo.Count; ++i)
        {
            // Unlike SetFightVideoBuilding, entries here are classified only by
            // Util.GetHighestBitOfPitfallOrTotemID, and anything other than 1 or 2 is skipped.
            if (Util.GetHighestBitOfPitfallOrTotemID((int)buildingInfo[i].dataId) == 1)
            {               
                PitfallBuilding building = new PitfallBuilding();
                // The list index serves as the building id, so ids restart at 0 on every call.
                building.InitById(i, (int)buildingInfo[i].dataId);
                building.GridPosIndexForPlace.XIndex = buildingInfo[i].posX;
                building.GridPosIndexForPlace.ZIndex = buildingInfo[i].posY;
                building.Quality = (int)buildingInfo[i].qt;
                mBuildingInfo.Add(building);
            }
            else if (Util.GetHighestBitOfPitfallOrTotemID((int)buildingInfo[i].dataId) == 2)
            {
                TotemBuilding building = new TotemBuilding();
                building.InitById(i,(int)buildingInfo[i].dataId);
                building.GridPosIndexForPlace.XIndex = buildingInfo[i].posX;
                building.GridPosIndexForPlace.ZIndex = buildingInfo[i].posY;
                building.Quality = (int)buildingInfo[i].qt;
                mBuildingInfo.Add(building);
            }
        }
        
    }
    private void OnGetFightVideo(System.Object Sender, EventArgs Pack)
    {
        NetProto.msg_g2c_map_fight_video package = new NetProto.msg_g2c_map_fight_video();
        package = ((EventArgsNetPackage)Pack).package.GetProtoData<NetProto.msg_g2c_map_fight_video>();
        // 同步服务器时间
        ServerTimer.GetInstance().UpdateTime(package.server_timestamps);
        // The screen is unlocked and server time synced whatever the result, so a failed request
        // still releases the UI but changes no replay state or scene.
        LockCanvasManager.GetInstance().UnlockScreen();
        if (package.result == 0)
        {
            ReceiveFightVideo(package);
            // The mode is set before GetEnterSceneName is read for the scene load.
            MapDataManager.GetInstance().SetEnterMapInfo(0, 0, EnterMapModle.FIGHT_VIDEO_REPLAY);
            GSceneManager.GetInstance().LoadScene(MapDataManager.GetInstance().GetEnterSceneName());
        }
    }

    public override void OnUninitSingleton()
    {
    }
}
