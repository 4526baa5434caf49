// Stand-in for the game's servers: the hero area's part of the world (tavern, bag, treasures, captains, seals),
// seeded from world.hero.json.
using System.Collections.Generic;
using NetProto;

public partial class World
{
    public HeroTavern tavern = new HeroTavern();
    public List<msg_item> bag = new List<msg_item>();          // the player's items (id, count)
}

// The tavern's rules: free summons a day and their cooldown, prices (prestige 13 / advices 9), and the pool the
// summons draw from in turn (a hero data id, or an item id when below 10000000).
public class HeroTavern
{
    public uint free_times, free_total, free_tm, one_tm, free_cd, one_cd;
    public uint prestige_one, prestige_ten, advices_one, advices_ten;
    public List<int> pool = new List<int>();
    public int next;
}
