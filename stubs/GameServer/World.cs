// Stand-in for the game's servers: the one player's world, seeded from world.json (and each area's world.<area>.json)
// and kept in memory.
using System;
using System.IO;
using NetProto;
using Newtonsoft.Json;

public partial class World
{
    public ulong guid;
    public msg_g2c_load_info player;
    public msg_g2c_get_all_heros heroes;
    public msg_g2c_captain_load captains;
    public uint[] module_flags;
    public long clock_shift_ms;   // moves the server's clock (0: real time)
    [JsonIgnore] public ulong NowMs => (ulong)(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + clock_shift_ms);

    // the key the login server gave out last; the gateway's login_check must bring it back
    [JsonIgnore] public uint loginKey;

    public static World Load(string file)
    {
        World world = JsonConvert.DeserializeObject<World>(File.ReadAllText(file));
        foreach (string part in Directory.GetFiles(Path.GetDirectoryName(file), "world.*.json"))
            JsonConvert.PopulateObject(File.ReadAllText(part), world);
        return world;
    }
}
