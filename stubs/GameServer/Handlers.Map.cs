// Stand-in for the game's servers: replies of the world map and its battles (look over, scout, attack, fight result),
// computed from the request, the world and the game's tables.
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;

public partial class Handlers
{
    partial void AddMapHandlers()
    {
        handlers[(int)c2g_packet_id.packet_c2g_map_look_over] = p => MapLookOver();
        handlers[(int)c2g_packet_id.packet_c2g_map_open_cloud] = p => MapOpenCloud(p.GetProtoData<msg_c2g_map_open_cloud>());
        handlers[(int)c2g_packet_id.packet_c2g_map_detect_pve] = p => MapDetectPve(p.GetProtoData<msg_c2g_map_detect_pve>());
        handlers[(int)c2g_packet_id.packet_c2g_map_attack] = p => MapAttack(p.GetProtoData<msg_c2g_map_attack>());
        handlers[(int)c2g_packet_id.packet_c2g_map_detect_pvp] = p => MapDetectPvp(p.GetProtoData<msg_c2g_map_detect_pvp>());
        handlers[(int)c2g_packet_id.packet_c2g_map_fight_change_pvp] = p => MapChangePvp(p.GetProtoData<msg_c2g_map_fight_change_pvp>());
        handlers[(int)c2g_packet_id.packet_c2g_map_log_buy_fight_back_times] = p => MapBuyFightBack();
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

    // Exploring a cloud: costs its gold (explore costresourceamount); the points under it (explore bosspoint,
    // resourcepoint, activitypoint) come with the reply.
    msg_g2c_map_open_cloud MapOpenCloud(msg_c2g_map_open_cloud req)
    {
        msg_g2c_map_open_cloud rsp = new msg_g2c_map_open_cloud { guid = world.guid, server_timestamps = MapNowMs(), cloud_id = req.cloud_id };
        int cloud = req.cloud_id;
        if (!world.exploreTable.Has(cloud) || world.map_clouds.Contains((uint)cloud)
            || !TownPay(new[] { 1 }, new[] { world.exploreTable.Int(cloud, "costresourceamount") }))
            rsp.result = msg_g2c_map_open_cloud.status.fail;
        else
        {
            world.map_clouds.Add((uint)cloud);
            int[] points = world.exploreTable.Ints(cloud, "bosspoint").Concat(world.exploreTable.Ints(cloud, "activitypoint"))
                .Append(world.exploreTable.Int(cloud, "resourcepoint")).ToArray();
            rsp.BossPointArr.AddRange(world.map_boss_points.Where(b => points.Contains((int)b.boss_id)));
            rsp.PvpPointArr.AddRange(world.map_pvp_points.Where(b => points.Contains((int)b.boss_id)));
            rsp.ResPointArr.AddRange(world.resource_points.Where(b => points.Contains((int)b.boss_id)));
            rsp.ActPointArr.AddRange(world.map_act_points.Where(b => points.Contains((int)b.boss_id)));
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Scouting a boss point: only a point the player sees on the map.
    msg_g2c_map_detect_pve MapDetectPve(msg_c2g_map_detect_pve req)
    {
        bool seen = world.map_boss_points.Any(b => b.boss_id == req.boss_id);
        return new msg_g2c_map_detect_pve { guid = world.guid, server_timestamps = MapNowMs(), boss_id = req.boss_id,
            result = seen ? msg_g2c_map_detect_pve.status.success : msg_g2c_map_detect_pve.status.fail };
    }

    // Attacking a boss point or another player's castle: costs the gold of the player's level (character table); the
    // squad (the fighting heroes with their soldiers, the commander in battle) and a castle's buildings go with the reply.
    msg_g2c_map_attack MapAttack(msg_c2g_map_attack req)
    {
        msg_g2c_map_attack rsp = new msg_g2c_map_attack { guid = world.guid, server_timestamps = MapNowMs(), boss_id = req.boss_id };
        int cost = world.characterTable.Int(100000 + (int)world.player.level, "cost");
        msg_PvpPoint pvp = world.map_pvp_points.FirstOrDefault(b => b.boss_id == req.boss_id);
        if (pvp == null && !world.map_boss_points.Any(b => b.boss_id == req.boss_id))
            rsp.result = msg_g2c_map_attack.status.err_not_find;
        else if (!TownPay(new[] { 1 }, new[] { cost }))
            rsp.result = msg_g2c_map_attack.status.err_cost_res;
        else
        {
            foreach (msg_Heros h in world.heroes.herosArray.Where(h => world.heroes.fightingids.Contains((int)h.id)))
                rsp.HeroInfo.Add(new msg_FightHeroes { hero_id = h.id, soldier_num = h.soldiercount, hero_exp = h.hero_exp });
            rsp.CaptainInfo = world.captains.captain_array.FirstOrDefault(c => c.state == 1);
            if (pvp != null)
            {
                rsp.playerInfo = pvp.enemy_info;
                rsp.buildingInfo.AddRange(MapPvpBase(pvp));
            }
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

    List<msg_PlayerBuildingInfo> MapPvpBase(msg_PvpPoint point) =>
        world.map_pvp_bases.TryGetValue(point.enemy_info.guid, out var b) ? b : new List<msg_PlayerBuildingInfo>();

    // Scouting another player's castle: its owner's buildings as the server keeps them.
    msg_g2c_map_detect_pvp MapDetectPvp(msg_c2g_map_detect_pvp req)
    {
        msg_PvpPoint point = world.map_pvp_points.FirstOrDefault(b => b.boss_id == req.boss_id);
        msg_g2c_map_detect_pvp rsp = new msg_g2c_map_detect_pvp { guid = world.guid, server_timestamps = MapNowMs(), boss_id = req.boss_id };
        if (point == null) rsp.result = msg_g2c_map_detect_pvp.status.fail;
        else
        {
            rsp.playerInfo = point.enemy_info;
            rsp.buildingInfo.AddRange(MapPvpBase(point));
        }
        return rsp;
    }

    // Re-rolling another player's castle: the next opponent of the pool takes the point; none left is a failure.
    msg_g2c_map_fight_change_pvp MapChangePvp(msg_c2g_map_fight_change_pvp req)
    {
        msg_PvpPoint point = world.map_pvp_points.FirstOrDefault(b => b.boss_id == req.boss_id);
        msg_g2c_map_fight_change_pvp rsp = new msg_g2c_map_fight_change_pvp { guid = world.guid, server_timestamps = MapNowMs(), boss_id = req.boss_id };
        if (point == null)
            rsp.result = msg_g2c_map_fight_change_pvp.status.err_not_find;
        else if (world.map_pvp_pool.Count == 0)
            rsp.result = msg_g2c_map_fight_change_pvp.status.fail;
        else
        {
            msg_PlayerInfo next = world.map_pvp_pool[0];
            world.map_pvp_pool.RemoveAt(0);
            point.enemy_info = next;
            point.last_refresh_time = (uint)(MapNowMs() / 1000);
            world.map_pvp_changes++;
            rsp.pvp_point = point;
        }
        rsp.chg_times = (uint)world.map_pvp_changes;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Buying one more revenge attempt for diamonds (shareconfig 100129).
    msg_g2c_map_log_buy_fight_back_times MapBuyFightBack()
    {
        msg_g2c_map_log_buy_fight_back_times rsp = new msg_g2c_map_log_buy_fight_back_times { guid = world.guid, server_timestamps = MapNowMs() };
        if (!TownPay(new[] { 0 }, new[] { world.mapShareconfigTable.Int(100129, "value") }))
            rsp.result = msg_g2c_map_log_buy_fight_back_times.status.money_unenough;
        else
        {
            world.map_fight_back_bought++;
            world.map_fight_back_left++;
        }
        rsp.fight_back_buy_n = world.map_fight_back_bought;
        rsp.fight_back_remain_n = world.map_fight_back_left;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }
}
