// Stand-in for the game's servers: the hero area's part of the world (tavern, bag, treasures, captains, seals),
// seeded from world.hero.json.
using System.Collections.Generic;
using NetProto;
using Newtonsoft.Json;

public partial class World
{
    public HeroTavern tavern = new HeroTavern();
    public List<msg_item> bag = new List<msg_item>();          // the player's items (id, count)
    public Dictionary<int, HeroItem> item_rules = new Dictionary<int, HeroItem>();
    public List<uint> level_exp = new List<uint>();            // the EXP a hero needs to reach each level from the one below (index = level)
    public uint hero_max_level;
    public msg_g2c_treasures_sync_info treasures = new msg_g2c_treasures_sync_info();
    public Dictionary<int, HeroTreasureLevel> treasure_levels = new Dictionary<int, HeroTreasureLevel>();   // the cost of reaching each treasure data id
    public HeroRepatriate repatriate = new HeroRepatriate();
    public List<msg_coc_seal> seals = new List<msg_coc_seal>();
    public HeroSealDraw seal_draw = new HeroSealDraw();
    public List<msg_coc_platform> platforms = new List<msg_coc_platform>();                       // seal platforms owned
    public Dictionary<int, uint> platform_prices = new Dictionary<int, uint>();                     // diamonds, by platform id
    public List<int> platform_rolls = new List<int>();         // the rolls of platform properties in turn, in percent of their range
    public int platform_roll;
    public HeroCaptainSkill captain_skill = new HeroCaptainSkill();
    public uint manual_award;                                  // diamonds the handbook gives for a hero at its last level
    public List<uint> captain_level_exp = new List<uint>();    // a captain's EXP to reach each next data id
    [JsonIgnore] public readonly Table heroesTable = new Table("heroes"), commandTable = new Table("commandid"), soldiersTable = new Table("soldiers"),
        captainTable = new Table("captain"), heroShareTable = new Table("shareconfig"), talentTable = new Table("talent"), heroesGainTable = new Table("heroesgain"),
        treasureTable = new Table("treasure"), jiangyintaiTable = new Table("jiangyintai"), jiangyintaiCostTable = new Table("jiangyintai_cost"),
        itemsTable = new Table("items"), jiangyinTable = new Table("jiangyin"), talentupTable = new Table("talentup");
}

// What an item is worth: its sale price in gold, the hero or captain EXP it gives, the resource it adds when used.
public class HeroItem { public uint price, hero_exp, captain_exp; public int res_type = -1; public uint res_amount; }

// Dismissing heroes: free times, then diamonds (cost + step * round((times - free) / per), at most max); the items each
// hero type (data id / 10000) gives back.
public class HeroRepatriate { public uint free, cost, step, per, max; public Dictionary<int, msg_item> items = new Dictionary<int, msg_item>(); }

// What raising a captain's skill from each step costs (item, counts by step).
public class HeroCaptainSkill { public int itemid; public List<uint> counts = new List<uint>(); }

// Seal draws: each offer's price (money type, amount) by offer id, the seals drawn in turn, the bonus each draw gives.
public class HeroSealDraw { public Dictionary<int, uint[]> prices = new Dictionary<int, uint[]>(); public List<uint> pool = new List<uint>(); public int next; public uint property; public int bonus_type; public uint bonus_num; }

// What reaching a treasure level costs.
public class HeroTreasureLevel { public int item; public uint items, gold; }

// The tavern's rules: free summons a day and their cooldown, prices (prestige 13 / advices 9), and the pool the
// summons draw from in turn (a hero data id, or an item id when below 10000000).
public class HeroTavern
{
    public uint free_times, free_tm, one_tm, free_cd, one_cd;
    public uint prestige_one, prestige_ten, advices_one, advices_ten;
    public List<int> pool = new List<int>();
    public int next;
}
