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
        handlers[(int)c2g_packet_id.packet_c2g_heroes_get_man_award] = p => ManualAward(p.GetProtoData<msg_c2g_heroes_get_man_award>());
        handlers[(int)c2g_packet_id.packet_c2g_heroes_upgrade] = p => Compose(p.GetProtoData<msg_c2g_hero_gp>());
        handlers[(int)c2g_packet_id.packet_c2g_heroes_relive] = p => Rebirth(p.GetProtoData<msg_c2g_heroes_relive>());
        handlers[(int)c2g_packet_id.packet_c2g_heroes_skill_levelup] = p => SkillLevelUp(p.GetProtoData<msg_c2g_hero_skill_levelup>());
        handlers[(int)c2g_packet_id.packet_c2g_treasures_qt_up] = p => TreasureQualityUp(p.GetProtoData<msg_c2g_treasures_qt_up>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_seal_plat_open_prop] = p => OpenPlatformProperty(p.GetProtoData<msg_c2g_coc_seal_plat_open_prop>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_seal_platform_xl] = p => WashPlatformProperty(p.GetProtoData<msg_c2g_coc_seal_plat_xl>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_seal_decompose] = p => DecomposeSeals(p.GetProtoData<msg_c2g_coc_seal_decompose>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_seal_platform_jl] = p => RefinePlatform(p.GetProtoData<msg_c2g_coc_seal_plat_jl>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_seal_set_hero_seal] = p => SetPlatform(p.GetProtoData<msg_c2g_coc_seal_set_hero_seal>());
        handlers[(int)c2g_packet_id.packet_c2g_request_hero_fighting] = p => SetSquad(p.GetProtoData<msg_c2g_request_hero_fighting>());
        handlers[(int)c2g_packet_id.packet_c2g_treasures_equip] = p => EquipTreasures(p.GetProtoData<msg_c2g_treasures_equip>());
        handlers[(int)c2g_packet_id.packet_c2g_captain_fight_ready] = p => CaptainReady(p.GetProtoData<msg_c2g_captain_fight_ready>());
        handlers[(int)c2g_packet_id.packet_c2g_captain_recover_speed] = p => ReviveCaptain(p.GetProtoData<msg_c2g_captain_recover_speed>());
        handlers[(int)c2g_packet_id.packet_c2g_captain_recover_complete] = p => CaptainRecovered(p.GetProtoData<msg_c2g_captain_recover_complete>());
        handlers[(int)c2g_packet_id.packet_c2g_heroes_soldier_all] = p =>
        {
            var rsp = new msg_g2c_heroes_soldier_all { server_timestamps = NowSec() };
            rsp.result = (msg_g2c_heroes_soldier_all.status)(Refill(world.heroes.fightingids.Select(i => (uint)i), rsp.heroid) ? 0 : 1);
            rsp.money.AddRange(world.player.money);
            return rsp;
        };
        handlers[(int)c2g_packet_id.packet_c2g_heroes_training_speedup] = p =>
        {
            var rsp = new msg_g2c_hero_training_speedup { server_timestamps = NowSec() };
            rsp.result = (msg_g2c_hero_training_speedup.status)(Refill(p.GetProtoData<msg_c2g_hero_training_speedup>().heroid, rsp.heroid) ? 0 : 1);
            rsp.money.AddRange(world.player.money);
            return rsp;
        };
    }

    int Grade(uint dataid) => world.heroesTable.Int((int)(dataid / 100 * 100 + 1), "grade");

    // The data id of the tavern pool's hero of that grade (0: none); composing and rebirth give a new one at level 1.
    int PoolHero(int grade) => world.tavern.pool.FirstOrDefault(d => d >= 10000000 && Grade((uint)d) == grade);

    // Composing two heroes of one grade at their last level and skill level, outside the squad, for the first's
    // upgradecostgold: both go, a hero of the next grade comes.
    msg_g2c_hero_gp Compose(msg_c2g_hero_gp req)
    {
        msg_g2c_hero_gp rsp = new msg_g2c_hero_gp { server_timestamps = NowSec(), result = (msg_g2c_hero_gp.status)1 };
        var heroes = req.heroid.Select(id => world.heroes.herosArray.FirstOrDefault(h => h.id == id)).ToList();
        Func<msg_Heros, bool> full = h => h != null && !world.heroes.fightingids.Contains((int)h.id) && h.dataid % 100 == world.heroesTable.Int((int)(h.dataid / 100 * 100 + 1), "maxlv")
            && h.skilllv == world.talentTable.Int(world.heroesTable.Int((int)(h.dataid / 100 * 100 + 1), "talent"), "maxlv");
        if (heroes.Count == 2 && heroes[0] != heroes[1] && heroes.All(full) && Grade(heroes[0].dataid) == Grade(heroes[1].dataid)
            && PoolHero(Grade(heroes[0].dataid) + 1) != 0
            && Pay(1, (uint)world.heroesTable.Int((int)(heroes[0].dataid / 100 * 100 + 1), "upgradecostgold")))
        {
            foreach (msg_Heros h in heroes) { world.heroes.herosArray.Remove(h); rsp.del_id.Add(h.id); }
            rsp.hero = NewHero((uint)PoolHero(Grade(heroes[0].dataid) + 1));
            rsp.result = msg_g2c_hero_gp.status.success;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Rebirth of a hero outside the squad (grade at least shareconfig 100210): for heroesgain's items of its grade, or
    // its resource when the items are short, the hero goes and a hero of its grade comes at level 1.
    msg_g2c_heroes_relive Rebirth(msg_c2g_heroes_relive req)
    {
        msg_g2c_heroes_relive rsp = new msg_g2c_heroes_relive { server_timestamps = NowSec(), result = (msg_g2c_heroes_relive.status)1 };
        msg_Heros hero = world.heroes.herosArray.FirstOrDefault(h => h.id == req.heroid);
        int g = hero == null ? 0 : Grade(hero.dataid), item = world.heroesGainTable.Int(g, "rebirthitem"), items = world.heroesGainTable.Int(g, "rebirthitemnum");
        if (hero != null && !world.heroes.fightingids.Contains((int)hero.id) && g >= world.heroShareTable.Int(100210, "value") && world.heroesGainTable.Has(g) && PoolHero(g) != 0)
        {
            bool byItems = BagCount(item) >= items;
            if (byItems || Pay(world.heroesGainTable.Int(g, "rebirthres"), (uint)world.heroesGainTable.Int(g, "rebirthresnum")))
            {
                if (byItems) { AddToBag(item, -items); rsp.del_item.Add(new msg_item { itemid = item, count = (uint)items }); }
                world.heroes.herosArray.Remove(hero);
                rsp.hero = NewHero((uint)PoolHero(g));
                rsp.result = msg_g2c_heroes_relive.status.success;
            }
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Raises a hero's talent (its skill level) one level, up to the talent's maxlv, for the talent's upgradecostnumber at
    // that level of its upgradecost resource and the heroes offered (the player's, outside the squad and the defence),
    // who go. It takes when the hero's suc_rate and talentup's successrate for each offered hero's grade gap reach 10000
    // (then suc_rate starts again); else they add up in the hero's suc_rate.
    msg_g2c_hero_skill_levelup SkillLevelUp(msg_c2g_hero_skill_levelup req)
    {
        msg_g2c_hero_skill_levelup rsp = new msg_g2c_hero_skill_levelup { server_timestamps = NowSec(), result = msg_g2c_hero_skill_levelup.status.lvup_failed };
        msg_Heros hero = world.heroes.herosArray.FirstOrDefault(h => h.id == req.heroid);
        var used = req.use_uid.Distinct().Select(id => world.heroes.herosArray.FirstOrDefault(h => h.id == id)).ToList();
        int talent = hero == null ? 0 : world.heroesTable.Int((int)(hero.dataid / 100 * 100 + 1), "talent");
        int[] costs = world.talentTable.Ints(talent, "upgradecostnumber");
        if (hero != null && hero.skilllv < world.talentTable.Int(talent, "maxlv") && used.Count > 0
            && used.All(h => h != null && h != hero && h.state == 100000 && !world.heroes.fightingids.Contains((int)h.id))
            && Pay(world.talentTable.Int(talent, "upgradecost"), (uint)costs[hero.skilllv]))
        {
            foreach (msg_Heros h in used) { world.heroes.herosArray.Remove(h); rsp.del_id.Add(h.id); }
            uint rate = hero.suc_rate + (uint)used.Sum(h => world.talentupTable.Int(Grade(hero.dataid) - Grade(h.dataid), "successrate"));
            if (rate >= 10000)
            {
                hero.skilllv++;
                hero.suc_rate = 0;
                rsp.result = msg_g2c_hero_skill_levelup.status.success;
            }
            else hero.suc_rate = rate;
        }
        rsp.hero = hero;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // The handbook's reward for a hero brought to its last level (state 1), once (state 2): the world's diamonds.
    msg_g2c_heroes_get_man_award ManualAward(msg_c2g_heroes_get_man_award req)
    {
        msg_g2c_heroes_get_man_award rsp = new msg_g2c_heroes_get_man_award { result = (msg_g2c_heroes_get_man_award.status)1 };
        msg_hero_manual m = world.heroes.hero_manual.FirstOrDefault(x => x.id == req.heroid);
        if (m != null && m.state == 1)
        {
            m.state = 2;
            world.player.money[0] += world.manual_award;
            rsp.result = msg_g2c_heroes_get_man_award.status.success;
            rsp.award.Add(new msg_RewardRes { res_type = 0, res_num = world.manual_award });
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // The slots a building of that kind (601 knights' hall: heroes, 605 scholar tower: treasures) gives at its level;
    // without a scholar tower, shareconfig 100050's.
    int Slots(int kind)
    {
        msg_Building b = world.buildings.FirstOrDefault(x => x.data_id / 100 == kind);
        return b != null ? world.buildingsTable.Ints((int)b.data_id, "heroslots")[0] : kind == 601 ? world.buildingsTable.Ints(60101, "heroslots")[0] : world.heroShareTable.Int(100050, "value");
    }

    // The squad: heroes the player has, no more than the knights' hall's slots, no two of one kind.
    msg_g2c_sync_hero_fighting SetSquad(msg_c2g_request_hero_fighting req)
    {
        var heroes = req.heroid.Select(id => world.heroes.herosArray.FirstOrDefault(h => h.id == id)).ToList();
        bool ok = heroes.All(h => h != null) && heroes.Count <= Slots(601) && heroes.Select(h => h.dataid / 100).Distinct().Count() == heroes.Count;
        if (ok) { world.heroes.fightingids.Clear(); world.heroes.fightingids.AddRange(req.heroid); }
        return new msg_g2c_sync_hero_fighting { result = (msg_g2c_sync_hero_fighting.status)(ok ? 0 : 1) };
    }

    // The treasures taken to battle: ones the player has, no more than the scholar tower's slots.
    msg_g2c_treasures_equip EquipTreasures(msg_c2g_treasures_equip req)
    {
        bool ok = req.uniqueid.All(u => world.treasures.treasures.Any(t => t.uniqueid == u)) && req.uniqueid.Count <= Slots(605);
        if (ok) { world.treasures.equipids.Clear(); world.treasures.equipids.AddRange(req.uniqueid); }
        return new msg_g2c_treasures_equip { result = (msg_g2c_treasures_equip.status)(ok ? 0 : 1) };
    }

    // A captain is dead while its recover time (captain table, ms) since its death has not passed.
    bool Dead(msg_Captain c) => c.recover_tm != 0 && world.NowMs < c.recover_tm + (ulong)world.captainTable.Int((int)c.dataid, "recovertime");

    // The captain that goes to battle: one the player has, alive.
    msg_g2c_captain_fight_ready CaptainReady(msg_c2g_captain_fight_ready req)
    {
        msg_Captain c = world.captains.captain_array.FirstOrDefault(x => x.dataid == req.dataid);
        bool ok = c != null && !Dead(c);
        if (ok) foreach (msg_Captain x in world.captains.captain_array) x.state = x == c ? 1u : 0u;
        return new msg_g2c_captain_fight_ready { result = (msg_g2c_captain_fight_ready.status)(ok ? 0 : 1), dataid = req.dataid };
    }

    // The captain a fight takes: the one picked (state 1), alive, once the castle has the level that opens its slot (shareconfig 100072).
    msg_Captain FightCaptain() => CastleLevel() < world.heroShareTable.Int(100072, "value") ? null : world.captains.captain_array.FirstOrDefault(c => c.state == 1 && !Dead(c));

    // Reviving a dead captain at once for its reborn items (captain table).
    msg_g2c_captain_recover_speed ReviveCaptain(msg_c2g_captain_recover_speed req)
    {
        msg_Captain c = world.captains.captain_array.FirstOrDefault(x => x.dataid == req.dataid);
        int item = c == null ? 0 : world.captainTable.Int((int)c.dataid, "reborncostitemid"), count = c == null ? 0 : world.captainTable.Int((int)c.dataid, "reborncostitemamount");
        bool ok = c != null && Dead(c) && BagCount(item) >= count;
        if (ok) { AddToBag(item, -count); c.recover_tm = 0; }
        return new msg_g2c_captain_recover_speed { result = (msg_g2c_captain_recover_speed.status)(ok ? 0 : 1), dataid = req.dataid };
    }

    // A dead captain whose recover time has passed (the game's timer asks): alive again.
    msg_g2c_captain_recover_complete CaptainRecovered(msg_c2g_captain_recover_complete req)
    {
        msg_Captain c = world.captains.captain_array.FirstOrDefault(x => x.dataid == req.dataid);
        bool ok = c != null && c.recover_tm != 0 && !Dead(c);
        if (ok) c.recover_tm = 0;
        return new msg_g2c_captain_recover_complete { result = ok ? 0u : 1u, dataid = req.dataid };
    }

    // Fills the heroes' soldiers up to what they command (commandid lvlN / the soldier's needcommander) for gold (what
    // is lacking in diamonds): each missing soldier costs its (level-one) creatcost + costgrowth * (hero level - 1). Lists the heroes filled.
    bool Refill(IEnumerable<uint> ids, List<uint> filled)
    {
        var heroes = ids.Select(id => world.heroes.herosArray.FirstOrDefault(h => h.id == id)).Where(h => h != null).ToList();
        long gold = 0;
        var totals = new Dictionary<msg_Heros, uint>();
        foreach (msg_Heros h in heroes)
        {
            int first = (int)(h.dataid / 100 * 100 + 1), level = (int)(h.dataid % 100), soldier = world.heroesTable.Int(first, "soliderid");
            totals[h] = (uint)(world.commandTable.Int(world.heroesTable.Int(first, "commandid"), "lvl" + level) / Math.Max(1, world.soldiersTable.Int(soldier, "needcommander")));
            gold += (world.soldiersTable.Int(soldier, "creatcost") + world.soldiersTable.Int(soldier, "costgrowth") * (level - 1)) * Math.Max(0L, totals[h] - (long)h.soldiercount);
        }
        if (!PayOrDiamonds(1, (uint)gold, "gold")) return false;
        foreach (msg_Heros h in heroes) { h.soldiercount = Math.Max(h.soldiercount, totals[h]); filled.Add(h.id); }
        return true;
    }

    uint NowSec() => (uint)(world.NowMs / 1000);

    // Takes `cost` of money type `type` if the player has it.
    bool Pay(int type, uint cost)
    {
        if (world.player.money[type] < cost) return false;
        world.player.money[type] -= cost;
        return true;
    }

    // Takes `cost` of money type `type`, what the player lacks of it paid in diamonds at the diamond table's price (its `res` columns).
    bool PayOrDiamonds(int type, uint cost, string res) => world.player.money[type] >= cost ? Pay(type, cost)
        : TownPay(new[] { type, 0 }, new[] { (int)world.player.money[type], TownDiamonds(cost - world.player.money[type], res) });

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
        return new msg_g2c_tavern_base { server_timestampms = world.NowMs, explore_free_times = t.free_times, explore_free_tm = t.free_tm, explore_one_tm = t.one_tm };
    }

    // A summon: the single ones are free once their cooldown has passed (the prestige one while free times remain),
    // else they cost prestige or advices (the advices lacking paid in diamonds at the diamond table's price); each draw
    // takes the next entry of the pool.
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
        else if (!(prestige ? Pay(type, cost) : PayOrDiamonds(type, cost, "rouleau"))) result = 1;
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
        if (rsp is msg_g2c_tavern_explore_free f) { f.server_timestampms = world.NowMs; f.explore_free_tm = t.free_tm; f.explore_free_times = t.free_times; }
        if (rsp is msg_g2c_tavern_explore_one o) { o.server_timestampms = world.NowMs; o.free_tm = t.one_tm; }
        return rsp;
    }

    // Feeds `num` EXP items to a hero: its EXP rises; each level's cost reached raises its level (the data id's last digits).
    msg_g2c_heroes_add_exp AddExp(msg_c2g_heroes_add_exp req)
    {
        msg_g2c_heroes_add_exp rsp = new msg_g2c_heroes_add_exp { server_timestampms = world.NowMs, result = msg_g2c_heroes_add_exp.status.failed };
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

    // Uses `count` of a resource item: each adds its amount of its resource. A fragment (items rightuse 2) is composed
    // instead: necessarypropnum of it and consumernum of its consumer resource a time give its heroamount of its hero.
    msg_g2c_items_compose_and_use UseItem(msg_c2g_items_compose_and_use req)
    {
        msg_g2c_items_compose_and_use rsp = new msg_g2c_items_compose_and_use { server_timestampms = world.NowMs, result = (msg_g2c_items_compose_and_use.status)1 };
        HeroItem rule;
        if (world.itemsTable.Int(req.itemid, "rightuse") == 2)
        {
            int need = world.itemsTable.Ints(req.itemid, "necessarypropnum")[0] * req.count, res = world.itemsTable.Ints(req.itemid, "consumer")[0];
            if (req.count > 0 && BagCount(req.itemid) >= need && Pay(res, (uint)(world.itemsTable.Ints(req.itemid, "consumernum")[0] * req.count)))
            {
                AddToBag(req.itemid, -need);
                for (int i = 0; i < world.itemsTable.Ints(req.itemid, "heroamount")[0] * req.count; i++) rsp.hero.Add(NewHero((uint)world.itemsTable.Ints(req.itemid, "heroid")[0]));
                rsp.result = msg_g2c_items_compose_and_use.status.success;
                rsp.itemid = (uint)req.itemid;
                rsp.del_item.Add(new msg_item { itemid = req.itemid, count = (uint)need });
            }
        }
        else if (req.count > 0 && BagCount(req.itemid) >= req.count && world.item_rules.TryGetValue(req.itemid, out rule) && rule.res_type >= 0)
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
        msg_g2c_treasures_levelup rsp = new msg_g2c_treasures_levelup { server_timestampms = world.NowMs, result = (msg_g2c_treasures_levelup.status)1, uniqueid = req.uniqueid };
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

    // Raises a treasure's quality (up to 6) for the treasure table's improve items of its quality.
    msg_g2c_treasures_qt_up TreasureQualityUp(msg_c2g_treasures_qt_up req)
    {
        msg_g2c_treasures_qt_up rsp = new msg_g2c_treasures_qt_up { server_timestampms = (uint)NowSec(), result = (msg_g2c_treasures_qt_up.status)1 };
        msg_treasure t = world.treasures.treasures.FirstOrDefault(x => x.uniqueid == req.uniqueid);
        int row = t == null ? 0 : t.treasureid / 100 * 100, item = world.treasureTable.Int(row, "improvecostitemtype");
        int[] counts = t == null ? new int[0] : world.treasureTable.Ints(row, "improvecostitemamount");
        if (t != null && t.qt < 6 && t.qt < counts.Length && BagCount(item) >= counts[t.qt])
        {
            AddToBag(item, -counts[t.qt]);
            rsp.del_item.Add(new msg_item { itemid = item, count = (uint)counts[t.qt] });
            t.qt++;
            rsp.treasures = t;
            rsp.result = msg_g2c_treasures_qt_up.status.success;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Feeds EXP items to a captain: its EXP rises and each step reached moves its data id on, up to the castle's level.
    msg_g2c_captain_user_exp_item CaptainExpItem(msg_c2g_captain_user_exp_item req)
    {
        msg_g2c_captain_user_exp_item rsp = new msg_g2c_captain_user_exp_item { result = 1 };
        msg_Captain c = world.captains.captain_array.FirstOrDefault(x => x.dataid == req.dataid);
        HeroItem rule;
        if (c == null || req.count <= 0 || BagCount((int)req.itemid) < req.count || !world.item_rules.TryGetValue((int)req.itemid, out rule) || rule.captain_exp == 0)
            return rsp;
        AddToBag((int)req.itemid, -req.count);
        c.exp += rule.captain_exp * (uint)req.count;
        for (int step = (int)(c.dataid % 100); step < world.captain_level_exp.Count && step < CastleLevel() && c.exp >= world.captain_level_exp[step]; step++)
            c.dataid++;
        rsp.result = 0;
        rsp.del_item.Add(new msg_item { itemid = (int)req.itemid, count = (uint)req.count });
        rsp.new_captain = c;
        return rsp;
    }

    // Raises a captain's skill one step (up to the last) for that step's books.
    msg_g2c_captain_skill_strong CaptainSkill(msg_c2g_captain_skill_strong req)
    {
        msg_g2c_captain_skill_strong rsp = new msg_g2c_captain_skill_strong { server_timestamps = world.NowMs, result = 1, dataid = req.dataid };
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
            plat.property.AddRange(new uint[4]);   // its first level's four properties, none opened
            world.platforms.Add(plat);
            rsp.coc_plat.Add(plat);
            rsp.result = 0;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // What sits on a platform: a seal (255: none) and a hero (65535: none), each the player's and on no other platform.
    msg_g2c_coc_seal_set_hero_seal SetPlatform(msg_c2g_coc_seal_set_hero_seal req)
    {
        msg_g2c_coc_seal_set_hero_seal rsp = new msg_g2c_coc_seal_set_hero_seal { result = 1 };
        msg_coc_platform plat = world.platforms.FirstOrDefault(x => x.id == req.plat_id);
        var others = world.platforms.Where(x => x != plat).ToList();
        bool sealOk = req.seal_uid == 255 || world.seals.Any(x => x.uid == req.seal_uid) && others.All(x => x.seal_uid != req.seal_uid);
        bool heroOk = req.hero_uid == 65535 || world.heroes.herosArray.Any(x => x.id == req.hero_uid) && others.All(x => x.hero_uid != req.hero_uid);
        if (plat != null && sealOk && heroOk)
        {
            plat.seal_uid = req.seal_uid;
            plat.hero_uid = req.hero_uid;
            rsp.coc_plat.Add(plat);
            rsp.result = 0;
        }
        return rsp;
    }

    // A platform property's row of the jiangyintai table (platform id * 100 + its level page) and place in that row.
    (int row, int at) PropertyRow(uint plat, uint idx) => ((int)(plat * 100 + idx / 4), (int)(idx % 4));

    // Pays a cost row (jiangyintai_cost, or jiangyintai's upgradecost_ columns): its items (-1: none) and its resources.
    bool PayPlatformCost(int cost, List<msg_item> taken, Table t = null, string pre = "")
    {
        t ??= world.jiangyintaiCostTable;
        int[] items = t.Ints(cost, pre + "itemid"), counts = t.Ints(cost, pre + "itemnum"), res = t.Ints(cost, pre + "res"), amounts = t.Ints(cost, pre + "resnum");
        bool itemsOk = items.Select((it, i) => it == -1 || BagCount(it) >= counts[i]).All(b => b);
        bool resOk = res.Select((r, i) => r == -1 || world.player.money[r] >= amounts[i]).All(b => b);
        if (!itemsOk || !resOk) return false;
        for (int i = 0; i < items.Length; i++) if (items[i] != -1) { AddToBag(items[i], -counts[i]); taken.Add(new msg_item { itemid = items[i], count = (uint)counts[i] }); }
        for (int i = 0; i < res.Length; i++) if (res[i] != -1) world.player.money[res[i]] -= (uint)amounts[i];
        return true;
    }

    // The next roll of a property within its row's refresh_min..refresh_max (the world's rolls, in turn, in percent).
    uint RollProperty(int row, int at)
    {
        int min = world.jiangyintaiTable.Ints(row, "refresh_min")[at], max = world.jiangyintaiTable.Ints(row, "refresh_max")[at];
        return (uint)(min + (max - min) * world.platform_rolls[world.platform_roll++ % world.platform_rolls.Count] / 100);
    }

    // Opening a platform's property (not yet open) for its row's open cost: it gets a first roll.
    msg_g2c_coc_seal_plat_open_prop OpenPlatformProperty(msg_c2g_coc_seal_plat_open_prop req)
    {
        msg_g2c_coc_seal_plat_open_prop rsp = new msg_g2c_coc_seal_plat_open_prop { result = (msg_g2c_coc_seal_plat_open_prop.status)1, plat_id = req.plat_id, prop_idx = req.prop_idx };
        msg_coc_platform plat = world.platforms.FirstOrDefault(x => x.id == req.plat_id);
        var (row, at) = PropertyRow(req.plat_id, req.prop_idx);
        if (plat != null && req.prop_idx < plat.property.Count && plat.property[(int)req.prop_idx] == 0 && PayPlatformCost(world.jiangyintaiTable.Ints(row, "open")[at], rsp.del_item))
        {
            plat.property[(int)req.prop_idx] = rsp.prop_value = RollProperty(row, at);
            rsp.result = 0;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Washing an open property for its row's refresh cost: a new roll, kept only when higher (succeed_min when not).
    msg_g2c_coc_seal_plat_xl WashPlatformProperty(msg_c2g_coc_seal_plat_xl req)
    {
        msg_g2c_coc_seal_plat_xl rsp = new msg_g2c_coc_seal_plat_xl { server_timestampms = world.NowMs, result = msg_g2c_coc_seal_plat_xl.status.failed };
        msg_coc_platform plat = world.platforms.FirstOrDefault(x => x.id == req.plat_id);
        var (row, at) = PropertyRow(req.plat_id, req.prot_idx);
        if (plat != null && req.prot_idx < plat.property.Count && plat.property[(int)req.prot_idx] > 0 && PayPlatformCost(world.jiangyintaiTable.Ints(row, "refresh_costid")[at], rsp.del_item))
        {
            uint roll = RollProperty(row, at), old = plat.property[(int)req.prot_idx];
            plat.property[(int)req.prot_idx] = Math.Max(old, roll);
            rsp.result = roll > old ? msg_g2c_coc_seal_plat_xl.status.succeed : msg_g2c_coc_seal_plat_xl.status.succeed_min;
            rsp.plat_id = req.plat_id;
            rsp.prop_idx = req.prot_idx;
            rsp.property = roll;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Refining a platform to its next level (the jiangyintai row id * 100 + level + 1): its properties must add up to
    // that row's jiangyintai_value; the row's upgrade cost is paid and the level's properties come, none opened.
    msg_g2c_coc_seal_plat_jl RefinePlatform(msg_c2g_coc_seal_plat_jl req)
    {
        msg_g2c_coc_seal_plat_jl rsp = new msg_g2c_coc_seal_plat_jl { server_timestampms = world.NowMs, result = msg_g2c_coc_seal_plat_jl.status.failed };
        msg_coc_platform plat = world.platforms.FirstOrDefault(x => x.id == req.plat_id);
        int row = plat == null ? 0 : (int)(plat.id * 100 + plat.lv + 1);
        if (plat != null && world.jiangyintaiTable.Has(row) && plat.property.Sum(v => (long)v) >= world.jiangyintaiTable.Int(row, "jiangyintai_value")
            && PayPlatformCost(row, rsp.del_item, world.jiangyintaiTable, "upgradecost_"))
        {
            plat.lv++;
            plat.property.AddRange(new uint[world.jiangyintaiTable.Ints(row, "jiangyintai_addition").Length]);
            rsp.coc_plat.Add(plat);
            rsp.result = msg_g2c_coc_seal_plat_jl.status.succeed;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Decomposing seals (each the player's, on no platform): they go, each giving its jiangyin row's getitem_id/_num.
    msg_g2c_coc_seal_decompose DecomposeSeals(msg_c2g_coc_seal_decompose req)
    {
        msg_g2c_coc_seal_decompose rsp = new msg_g2c_coc_seal_decompose { result = (ErrorCode)1 };
        var seals = req.seal_uid.Distinct().Select(u => world.seals.FirstOrDefault(x => x.uid == u)).ToList();
        if (seals.Count > 0 && seals.All(x => x != null && world.platforms.All(p => p.seal_uid != x.uid)))
        {
            foreach (msg_coc_seal seal in seals)
            {
                world.seals.Remove(seal);
                rsp.seal_uid.Add(seal.uid);
                int[] ids = world.jiangyinTable.Ints((int)seal.data_id, "getitem_id"), nums = world.jiangyinTable.Ints((int)seal.data_id, "getitem_num");
                for (int i = 0; i < ids.Length; i++)
                {
                    AddToBag(ids[i], nums[i]);
                    msg_item got = rsp.add_item.FirstOrDefault(x => x.itemid == ids[i]);
                    if (got == null) rsp.add_item.Add(new msg_item { itemid = ids[i], count = (uint)nums[i] }); else got.count += (uint)nums[i];
                }
            }
            rsp.result = ErrorCode.Success;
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
            msg_coc_seal seal = new msg_coc_seal { uid = world.seals.Select(x => x.uid).DefaultIfEmpty(0u).Max() + 1, data_id = d.pool[d.next++ % d.pool.Count] };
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
