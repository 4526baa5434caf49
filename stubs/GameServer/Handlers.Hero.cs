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
        handlers[(int)c2g_packet_id.packet_c2g_heroes_add_exp] = p => AddExp(p.GetProtoData<msg_c2g_heroes_add_exp>());
        handlers[(int)c2g_packet_id.packet_c2g_heroes_repatriate] = p => Repatriate(p.GetProtoData<msg_c2g_hero_repatriate>());
        handlers[(int)c2g_packet_id.packet_c2g_items_sale] = p => SellItem(p.GetProtoData<msg_c2g_items_sale>());
        handlers[(int)c2g_packet_id.packet_c2g_items_compose_and_use] = p => UseItem(p.GetProtoData<msg_c2g_items_compose_and_use>());
        handlers[(int)c2g_packet_id.packet_c2g_treasures_request_info] = p => world.treasures;
        handlers[(int)c2g_packet_id.packet_c2g_items_request_info] = p => BagInfo();
        handlers[(int)c2g_packet_id.packet_c2g_treasures_levelup] = p => TreasureLevelUp(p.GetProtoData<msg_c2g_treasures_levelup>());
        handlers[(int)c2g_packet_id.packet_c2g_captain_skill_strong] = p => CaptainSkill(p.GetProtoData<msg_c2g_captain_skill_strong>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_seal_random] = p => DrawSeal(p.GetProtoData<msg_c2g_coc_seal_random>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_seal_buy_platform] = p => BuyPlatform();
        handlers[(int)c2g_packet_id.packet_c2g_captain_user_exp_item] = p => CaptainExpItem(p.GetProtoData<msg_c2g_captain_user_exp_item>());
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

    // Feeds `num` EXP items to a hero: its EXP rises; each level's cost reached raises its level (the data id's last digits).
    msg_g2c_heroes_add_exp AddExp(msg_c2g_heroes_add_exp req)
    {
        msg_g2c_heroes_add_exp rsp = new msg_g2c_heroes_add_exp { server_timestampms = NowMs(), result = msg_g2c_heroes_add_exp.status.failed };
        msg_Heros hero = world.heroes.herosArray.FirstOrDefault(h => h.id == req.heroid);
        int item = world.item_rules.FirstOrDefault(r => r.Value.hero_exp > 0).Key;
        if (hero == null || req.num == 0 || BagCount(item) < req.num) return rsp;
        uint level = hero.dataid % 100, exp = hero.hero_exp + req.num * world.item_rules[item].hero_exp;
        while (level < world.hero_max_level && exp >= world.level_exp[(int)level + 1]) exp -= world.level_exp[(int)++level];
        hero.dataid = hero.dataid / 100 * 100 + level;
        hero.hero_exp = exp;
        AddToBag(item, -(int)req.num);
        rsp.result = msg_g2c_heroes_add_exp.status.success;
        rsp.hero.Add(hero);
        rsp.del_item.Add(new msg_item { itemid = item, count = req.num });
        return rsp;
    }

    // Dismisses heroes not in the squad for their items; free a few times, then for diamonds (base + step a time, capped).
    msg_g2c_hero_repatriate Repatriate(msg_c2g_hero_repatriate req)
    {
        msg_g2c_hero_repatriate rsp = new msg_g2c_hero_repatriate { server_timestamps = NowSec(), result = (msg_g2c_hero_repatriate.status)1 };
        var heroes = req.hero_arr.Select(id => world.heroes.herosArray.FirstOrDefault(h => h.id == id)).ToList();
        HeroRepatriate r = world.repatriate;
        uint times = world.heroes.repat_times;
        uint cost = times < r.free ? 0 : Math.Min(r.cost + r.step * (uint)Math.Round((times - r.free) * 1.0 / r.per), r.max);
        if (heroes.Count > 0 && heroes.All(h => h != null && !world.heroes.fightingids.Contains((int)h.id)) && Pay(0, cost))
        {
            foreach (msg_Heros h in heroes)
            {
                world.heroes.herosArray.Remove(h);
                rsp.del_hero.Add(h.id);
                msg_item gain = r.items[(int)(h.dataid / 10000)];
                AddToBag(gain.itemid, (int)gain.count);
                rsp.item.Add(new msg_item { itemid = gain.itemid, count = gain.count });
            }
            world.heroes.repat_times = rsp.repat_times = times + 1;
            rsp.result = msg_g2c_hero_repatriate.status.success;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_items_sync_info BagInfo()
    {
        msg_g2c_items_sync_info rsp = new msg_g2c_items_sync_info();
        rsp.items.AddRange(world.bag);
        return rsp;
    }

    msg_g2c_items_sale SellItem(msg_c2g_items_sale req)
    {
        msg_g2c_items_sale rsp = new msg_g2c_items_sale();
        HeroItem rule;
        if (req.item != null && req.item.count > 0 && BagCount(req.item.itemid) >= req.item.count && world.item_rules.TryGetValue(req.item.itemid, out rule))
        {
            AddToBag(req.item.itemid, -(int)req.item.count);
            world.player.money[1] += rule.price * req.item.count;
            rsp.itemid = req.item.itemid;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Uses `count` of a resource item: each adds its amount of its resource.
    msg_g2c_items_compose_and_use UseItem(msg_c2g_items_compose_and_use req)
    {
        msg_g2c_items_compose_and_use rsp = new msg_g2c_items_compose_and_use { server_timestampms = NowMs(), result = (msg_g2c_items_compose_and_use.status)1 };
        HeroItem rule;
        if (req.count > 0 && BagCount(req.itemid) >= req.count && world.item_rules.TryGetValue(req.itemid, out rule) && rule.res_type >= 0)
        {
            AddToBag(req.itemid, -req.count);
            world.player.money[rule.res_type] += rule.res_amount * (uint)req.count;
            rsp.result = msg_g2c_items_compose_and_use.status.success;
            rsp.itemid = (uint)req.itemid;
            rsp.del_item.Add(new msg_item { itemid = req.itemid, count = (uint)req.count });
            rsp.add_money.Add(new msg_RewardRes { res_type = (uint)rule.res_type, res_num = rule.res_amount * (uint)req.count });
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Levels a treasure up one step (data id + 100) for that next level's items and gold.
    msg_g2c_treasures_levelup TreasureLevelUp(msg_c2g_treasures_levelup req)
    {
        msg_g2c_treasures_levelup rsp = new msg_g2c_treasures_levelup { server_timestampms = NowMs(), result = (msg_g2c_treasures_levelup.status)1, uniqueid = req.uniqueid };
        msg_treasure t = world.treasures.treasures.FirstOrDefault(x => x.uniqueid == req.uniqueid);
        HeroTreasureLevel cost;
        if (t != null && world.treasure_levels.TryGetValue(t.treasureid / 100 * 100 + 100, out cost) && BagCount(cost.item) >= cost.items && Pay(1, cost.gold))
        {
            AddToBag(cost.item, -(int)cost.items);
            t.treasureid += 100;
            rsp.result = msg_g2c_treasures_levelup.status.success;
            rsp.treasures = t;
            rsp.del_item.Add(new msg_item { itemid = cost.item, count = cost.items });
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Feeds EXP items to a captain: its EXP rises and each step reached moves its data id on.
    msg_g2c_captain_user_exp_item CaptainExpItem(msg_c2g_captain_user_exp_item req)
    {
        msg_g2c_captain_user_exp_item rsp = new msg_g2c_captain_user_exp_item { result = 1 };
        msg_Captain c = world.captains.captain_array.FirstOrDefault(x => x.dataid == req.dataid);
        HeroItem rule;
        if (c == null || req.count <= 0 || BagCount((int)req.itemid) < req.count || !world.item_rules.TryGetValue((int)req.itemid, out rule) || rule.captain_exp == 0)
            return rsp;
        AddToBag((int)req.itemid, -req.count);
        c.exp += rule.captain_exp * (uint)req.count;
        for (int step = (int)(c.dataid % 100); step < world.captain_level_exp.Count && c.exp >= world.captain_level_exp[step]; step++)
            c.dataid++;
        rsp.result = 0;
        rsp.del_item.Add(new msg_item { itemid = (int)req.itemid, count = (uint)req.count });
        rsp.new_captain = c;
        return rsp;
    }

    // Raises a captain's skill one step (up to the last) for that step's books.
    msg_g2c_captain_skill_strong CaptainSkill(msg_c2g_captain_skill_strong req)
    {
        msg_g2c_captain_skill_strong rsp = new msg_g2c_captain_skill_strong { server_timestamps = NowMs(), result = 1, dataid = req.dataid };
        msg_Captain c = world.captains.captain_array.FirstOrDefault(x => x.dataid == req.dataid);
        HeroCaptainSkill k = world.captain_skill;
        if (c != null && c.skill_step < k.counts.Count + 1 && BagCount(k.itemid) >= k.counts[(int)c.skill_step - 1])
        {
            AddToBag(k.itemid, -(int)k.counts[(int)c.skill_step - 1]);
            c.skill_step++;
            rsp.result = 0;
        }
        rsp.skill_step = c?.skill_step ?? 0;
        return rsp;
    }

    // Buys the next seal platform (id = count + 1, level 0, empty) for its price in diamonds.
    msg_g2c_coc_seal_buy_platform BuyPlatform()
    {
        msg_g2c_coc_seal_buy_platform rsp = new msg_g2c_coc_seal_buy_platform { result = 1 };
        uint id = (uint)world.platforms.Count + 1;
        uint price;
        if (world.platform_prices.TryGetValue((int)id, out price) && Pay(0, price))
        {
            msg_coc_platform plat = new msg_coc_platform { id = id, lv = 0, hero_uid = 65535, seal_uid = 255 };
            world.platforms.Add(plat);
            rsp.coc_plat.Add(plat);
            rsp.result = 0;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Draws a seal with the chosen offer's price (money type, amount): the next seal of the pool, plus the offer's bonus.
    msg_g2c_coc_seal_random DrawSeal(msg_c2g_coc_seal_random req)
    {
        msg_g2c_coc_seal_random rsp = new msg_g2c_coc_seal_random { result = (proto_enums_common_result_id)1 };
        HeroSealDraw d = world.seal_draw;
        uint[] price;
        if (d.prices.TryGetValue((int)req.rand_id, out price) && Pay((int)price[0], price[1]))
        {
            msg_coc_seal seal = new msg_coc_seal { uid = (uint)world.seals.Count + 1, data_id = d.pool[d.next++ % d.pool.Count] };
            seal.property.Add(d.property);
            world.seals.Add(seal);
            world.player.money[d.bonus_type] += d.bonus_num;
            rsp.coc_seal.Add(seal);
            rsp.add_res.Add(new msg_RewardRes { res_type = (uint)d.bonus_type, res_num = d.bonus_num });
            rsp.result = proto_enums_common_result_id.PROTO_COMMON_RESULT_OK;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }
}
