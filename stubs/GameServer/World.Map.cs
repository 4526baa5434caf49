// Stand-in for the game's servers: the world map's part of the world (opened clouds, NPC forces, boss/PVE points,
// other players' castles, the player's own points and activity points) and the tables its replies read.
using System.Collections.Generic;
using NetProto;
using Newtonsoft.Json;

public partial class World
{
    public List<uint> map_clouds = new List<uint>();
    public List<msg_force> map_forces = new List<msg_force>();
    public List<msg_BossPoint> map_boss_points = new List<msg_BossPoint>();
    public List<msg_PvpPoint> map_pvp_points = new List<msg_PvpPoint>();
    public List<msg_PlayerInfo> map_pvp_pool = new List<msg_PlayerInfo>();  // opponents a re-roll brings, in turn
    public Dictionary<uint, List<msg_PlayerBuildingInfo>> map_pvp_bases = new Dictionary<uint, List<msg_PlayerBuildingInfo>>(); // by player guid
    public int map_pvp_changes;                                             // re-rolls made
    public uint map_fight_back_bought, map_fight_back_left;                 // revenge attempts bought, left
    public ulong map_attack_cd_end_ms;                                      // when the attack cooldown of the last fight ends
    public List<msg_LogInfos> map_logs = new List<msg_LogInfos>();          // fights about the player's home
    public Dictionary<uint, msg_FightVideoInfo> map_videos = new Dictionary<uint, msg_FightVideoInfo>();   // fight commands by video id
    public List<MapRaid> map_raids = new List<MapRaid>();                   // raids on the player's home to come, after the map is looked over
    public List<msg_MyPoint> map_my_points = new List<msg_MyPoint>();
    public List<msg_ActPoint> map_act_points = new List<msg_ActPoint>();

    [JsonIgnore] public readonly Table exploreTable = new Table("explore"), mapidTable = new Table("mapid"), mapShareconfigTable = new Table("shareconfig"),
        characterTable = new Table("character");
}

public class MapRaid
{
    public int after_s, loss_percent;   // seconds after the map is looked over; share of each resource taken
    public msg_LogInfos log;
    public msg_FightVideoInfo video;    // the raider's commands
    public bool done;
}
