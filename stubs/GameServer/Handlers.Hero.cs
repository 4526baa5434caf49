// Stand-in for the game's servers: replies of the hero area (tavern, heroes, squad, captains, treasures, seals, items),
// computed from the request and the world.
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;

public partial class Handlers
{
    const int Prestige = 13, Advices = 9;

    partial void AddHeroHandlers()
    {
        handlers[(int)c2g_packet_id.packet_c2g_tavern_base] = p => TavernBase();
        handlers[(int)c2g_packet_id.packet_c2g_tavern_explore_free] = p => Explore<msg_g2c_tavern_explore_free>(1, Prestige, true);
        handlers[(int)c2g_packet_id.packet_c2g_tavern_explore_one] = p => Explore<msg_g2c_tavern_explore_one>(1, Advices, true);
        handlers[(int)c2g_packet_id.packet_c2g_tavern_explore_free_ten] = p => Explore<msg_g2c_tavern_explore_free_ten>(10, Prestige, false);
        handlers[(int)c2g_packet_id.packet_c2g_tavern_explore_ten] = p => Explore<msg_g2c_tavern_explore_ten>(10, Advices, false);
    }

    static ulong NowMs() => (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    static uint NowSec() => (uint)(NowMs() / 1000);

    // Takes `cost` of money type `type` if the player has it.
    bool Pay(int type, uint cost)
    {
        if (world.player.money[type] < cost) return false;
        world.player.money[type] -= cost;
        return true;
    }

    void AddToBag(int itemid, int count)
    {
        msg_item have = world.bag.FirstOrDefault(i => i.itemid == itemid);
        if (have == null) world.bag.Add(have = new msg_item { itemid = itemid });
        have.count = (uint)Math.Max(0, have.count + count);
        if (have.count == 0) world.bag.Remove(have);
    }

    uint BagCount(int itemid) => world.bag.FirstOrDefault(i => i.itemid == itemid)?.count ?? 0;

    msg_Heros NewHero(uint dataid)
    {
        uint id = world.heroes.herosArray.Count == 0 ? 1 : world.heroes.herosArray.Max(h => h.id) + 1;
        msg_Heros hero = new msg_Heros { dataid = dataid, id = id, state = 100000, soldiercount = 0, seq = 0, skilllv = 1 };
        world.heroes.herosArray.Add(hero);
        return hero;
    }

    msg_g2c_tavern_base TavernBase()
    {
        HeroTavern t = world.tavern;
        return new msg_g2c_tavern_base { server_timestampms = NowMs(), explore_free_times = t.free_times, explore_free_tm = t.free_tm, explore_one_tm = t.one_tm };
    }

    // A summon: the single ones are free once their cooldown has passed (the prestige one while free times remain),
    // else they cost prestige or advices; each draw takes the next entry of the pool.
    T Explore<T>(int draws, int type, bool single) where T : new()
    {
        HeroTavern t = world.tavern;
        uint now = NowSec();
        bool prestige = type == Prestige;
        bool free = single && (prestige ? t.free_times > 0 && now - t.free_tm >= t.free_cd : now - t.one_tm >= t.one_cd);
        uint cost = prestige ? (single ? t.prestige_one : t.prestige_ten) : (single ? t.advices_one : t.advices_ten);
        var heroes = new List<msg_Heros>();
        var items = new List<msg_item>();
        uint result = 0;
        if (free)
        {
            if (prestige) { t.free_times--; t.free_tm = now; }
            else t.one_tm = now;
        }
        else if (!Pay(type, cost)) result = 1;
        for (int i = 0; result == 0 && i < draws; i++)
        {
            int drawn = t.pool[t.next++ % t.pool.Count];
            if (drawn >= 10000000) heroes.Add(NewHero((uint)drawn));
            else
            {
                AddToBag(drawn, 1);
                items.Add(new msg_item { itemid = drawn, count = 1, isnew = true });
            }
        }
        dynamic rsp = new T();
        rsp.result = result;
        rsp.heroes.AddRange(heroes);
        rsp.items.AddRange(items);
        rsp.money.AddRange(world.player.money);
        if (rsp is msg_g2c_tavern_explore_free f) { f.server_timestampms = NowMs(); f.explore_free_tm = t.free_tm; f.explore_free_times = t.free_times; }
        if (rsp is msg_g2c_tavern_explore_one o) { o.server_timestampms = NowMs(); o.free_tm = t.one_tm; }
        return rsp;
    }
}
