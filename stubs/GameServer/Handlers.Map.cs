// Stand-in for the game's servers: replies of the world map and its battles (look over, scout, attack, fight result),
// computed from the request, the world and the game's tables.
using System;
using System.Linq;
using NetProto;

public partial class Handlers
{
    partial void AddMapHandlers()
    {
        handlers[(int)c2g_packet_id.packet_c2g_map_look_over] = p => MapLookOver();
        handlers[(int)c2g_packet_id.packet_c2g_map_detect_pve] = p => MapDetectPve(p.GetProtoData<msg_c2g_map_detect_pve>());
        handlers[(int)c2g_packet_id.packet_c2g_map_attack] = p => MapAttack(p.GetProtoData<msg_c2g_map_attack>());
        handlers[(int)c2g_packet_id.packet_c2g_map_fight_result] = p => MapFightResult(p.GetProtoData<msg_c2g_map_fight_result>());
    }

    static ulong MapNowMs() => (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    msg_g2c_map_look_over MapLookOver()
    {
        msg_g2c_map_look_over rsp = new msg_g2c_map_look_over { guid = world.guid, server_timestamps = MapNowMs() };
        rsp.cloudArr.AddRange(world.map_clouds);
        rsp.forceArr.AddRange(world.map_forces);
        rsp.BossPointArr.AddRange(world.map_boss_points);
        rsp.PvpPointArr.AddRange(world.map_pvp_points);
        rsp.ResPointArr.AddRange(world.resource_points);
        rsp.MyPointArr.AddRange(world.map_my_points);
        rsp.ActPointArr.AddRange(world.map_act_points);
        return rsp;
    }

    // Scouting a boss point: only a point the player sees on the map.
    msg_g2c_map_detect_pve MapDetectPve(msg_c2g_map_detect_pve req)
    {
        bool seen = world.map_boss_points.Any(b => b.boss_id == req.boss_id);
        return new msg_g2c_map_detect_pve { guid = world.guid, server_timestamps = MapNowMs(), boss_id = req.boss_id,
            result = seen ? msg_g2c_map_detect_pve.status.success : msg_g2c_map_detect_pve.status.fail };
    }

    // Attacking a boss point: costs the gold of the player's level (character table); the squad (the fighting heroes
    // with their soldiers, the commander in battle) goes with the reply.
    msg_g2c_map_attack MapAttack(msg_c2g_map_attack req)
    {
        msg_g2c_map_attack rsp = new msg_g2c_map_attack { guid = world.guid, server_timestamps = MapNowMs(), boss_id = req.boss_id };
        int cost = world.characterTable.Int(100000 + (int)world.player.level, "cost");
        if (!world.map_boss_points.Any(b => b.boss_id == req.boss_id))
            rsp.result = msg_g2c_map_attack.status.err_not_find;
        else if (!TownPay(new[] { 1 }, new[] { cost }))
            rsp.result = msg_g2c_map_attack.status.err_cost_res;
        else
        {
            foreach (msg_Heros h in world.heroes.herosArray.Where(h => world.heroes.fightingids.Contains((int)h.id)))
                rsp.HeroInfo.Add(new msg_FightHeroes { hero_id = h.id, soldier_num = h.soldiercount, hero_exp = h.hero_exp });
            rsp.CaptainInfo = world.captains.captain_array.FirstOrDefault(c => c.state == 1);
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // The end of a boss point fight, as the client's fight decided it: the heroes keep the soldiers they have left;
    // a won point gives the map's gains (mapid gaintype/gainamount resources, gainitems one each) and leaves the map.
    msg_g2c_map_fight_result MapFightResult(msg_c2g_map_fight_result req)
    {
        msg_g2c_map_fight_result rsp = new msg_g2c_map_fight_result { guid = world.guid, server_timestamps = MapNowMs(), boss_id = req.boss_id,
            battle_result = (msg_g2c_map_fight_result.battle_status)req.battle_result, attack_cd_tm = req.cd_tm };
        msg_BossPoint point = world.map_boss_points.FirstOrDefault(b => b.boss_id == req.boss_id);
        if (point == null)
            rsp.result = msg_g2c_map_fight_result.status.fail;
        else
        {
            foreach (msg_MapFightHeroes fought in req.hero)
            {
                msg_Heros h = world.heroes.herosArray.FirstOrDefault(x => x.id == fought.hero_id);
                if (h == null) continue;
                h.soldiercount = fought.soldier_num;
                rsp.hero.Add(new msg_FightHeroes { hero_id = h.id, soldier_num = h.soldiercount, hero_exp = h.hero_exp });
            }
            if (req.battle_result == msg_c2g_map_fight_result.battle_status.battle_success)
            {
                int map = (int)point.map_id;
                int[] types = world.mapidTable.Ints(map, "gaintype"), amounts = world.mapidTable.Ints(map, "gainamount");
                for (int i = 0; i < types.Length && i < amounts.Length; i++)
                {
                    TownGain(types[i], amounts[i]);
                    rsp.reward_res.Add(new msg_RewardRes { res_type = (uint)types[i], res_num = (uint)amounts[i] });
                }
                foreach (int item in world.mapidTable.Ints(map, "gainitems").Where(i => i > 0))
                    rsp.reward_item.Add(new msg_item { itemid = item, count = 1, isnew = true });
                world.map_boss_points.Remove(point);
            }
        }
        rsp.money.AddRange(world.player.money);
        rsp.money_bound.AddRange(world.player.money_bound.Select(b => (int)b));
        return rsp;
    }
}
