// Stand-in for the game's servers: the town area's part of the world (buildings, traps and totems, resource points,
// workers) and the tables its replies read (buildings, trigger, resourcebuilding, from the game's Resources).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetProto;
using Newtonsoft.Json;

public partial class World
{
    public List<msg_Building> buildings = new List<msg_Building>();
    public int next_build_id;
    public uint workers;                                   // builders; one is busy per building being built or upgraded
    public float restore_rate;                             // the share of an upgrade's cost a cancel gives back (the game's RestoreRate)
    public List<msg_TrapTotem> trap_totems = new List<msg_TrapTotem>();
    public List<msg_ResPoint> resource_points = new List<msg_ResPoint>();   // the player's resource points on the map

    [JsonIgnore] public readonly Dictionary<uint, ulong> res_settled_ms = new Dictionary<uint, ulong>();   // last settlement of each point
    [JsonIgnore] readonly long created_ms = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    [JsonIgnore] public ulong started_ms => (ulong)(created_ms + clock_shift_ms);
    [JsonIgnore] public readonly Table buildingsTable = new Table("buildings"), triggerTable = new Table("trigger"),
        resourceBuildingTable = new Table("resourcebuilding"), diamondTable = new Table("diamond");
}

// One table of the game (Resources/Tables/en/<name>.csv.txt: title, column names, types, then one row an id).
public class Table
{
    readonly string name;
    Dictionary<int, Dictionary<string, string>> rows;

    public Table(string name) { this.name = name; }

    public bool Has(int id) { Load(); return rows.ContainsKey(id); }
    public int Int(int id, string column) { string v = Get(id, column); return v == "" ? 0 : int.Parse(v); }
    public float Float(int id, string column) { string v = Get(id, column); return v == "" ? 0 : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
    public IEnumerable<int> Ids() { Load(); return rows.Keys; }
    public int[] Ints(int id, string column) => Get(id, column).Split('|').Where(s => s != "").Select(int.Parse).ToArray();
    string Get(int id, string column) { Load(); return rows.TryGetValue(id, out var row) && row.TryGetValue(column, out var v) ? v : ""; }

    void Load()
    {
        if (rows != null) return;
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Assembly-CSharp.csproj"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        string[] lines = File.ReadAllLines(Path.Combine(dir, "src", "Resources", "Tables", "en", name + ".csv.txt"));
        string[] columns = lines[1].Split(',');
        rows = new Dictionary<int, Dictionary<string, string>>();
        foreach (string line in lines.Skip(3).Where(l => l.Trim() != ""))
        {
            string[] cells = line.Split(',');
            rows[int.Parse(cells[0])] = columns.Zip(cells, (c, v) => (c, v)).ToDictionary(p => p.c, p => p.v);
        }
    }
}
