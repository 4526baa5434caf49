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
        handlers[(int)c2g_packet_id.packet_c2g_map_fight_video] = p => MapFightVideo(p.GetProtoData<msg_c2g_map_fight_video>());
        handlers[(int)c2g_packet_id.packet_c2g_map_log_fight_back] = p => MapFightBack(p.GetProtoData<msg_c2g_map_log_fight_back>());
        handlers[(int)c2g_packet_id.packet_c2g_map_log_fight_back_result] = p => MapFightBackResult(p.GetProtoData<msg_c2g_map_log_fight_back_result>());
        handlers[(int)c2g_packet_id.packet_c2g_clear_com_attack_cd_tm] = p => MapClearAttackCd();
    }

    msg_g2c_map_look_over MapLookOver()
    {
        msg_g2c_map_look_over rsp = new msg_g2c_map_look_over { guid = world.guid, server_timestamps = world.NowMs };
        rsp.cloudArr.AddRange(world.map_clouds);
        rsp.forceArr.AddRange(world.map_forces);
        rsp.BossPointArr.AddRange(world.map_boss_points);
        rsp.PvpPointArr.AddRange(world.map_pvp_points);
        rsp.ResPointArr.AddRange(world.resource_points);
        rsp.MyPointArr.AddRange(world.map_my_points);
        rsp.ActPointArr.AddRange(world.map_act_points);
        // the kept logs reach the game as pushes (its log list request 10630 has no caller), a second after the reply: the
        // MapDataManager a log-in makes with this request listens from its first frame on (Start); raids start their timers
        List<msg_LogInfos> kept = world.map_logs.ToList();
        Later(TimeSpan.FromSeconds(1), () => { foreach (msg_LogInfos log in kept) Push((int)g2c_packet_id.packet_g2c_map_log_push, new msg_g2c_map_log_push { guid = world.guid, log = log }); });
        foreach (MapRaid raid in world.map_raids.Where(r => !r.done)) { raid.done = true; Later(TimeSpan.FromSeconds(raid.after_s), () => MapRaidHome(raid)); }
        return rsp;
    }

    // Another player raids the player's home: takes loss_percent of each resource, keeps the log and the raid's
    // commands as a video of the home's layout, and pushes the log and the money left.
    void MapRaidHome(MapRaid raid)
    {
        msg_LogInfos log = raid.log;
        log.event_time = (uint)(world.NowMs / 1000);
        log.lost_money.Clear();
        for (int i = 0; i < world.player.money.Count; i++)
        {
            uint lost = i >= 1 && i <= 4 ? world.player.money[i] * (uint)raid.loss_percent / 100 : 0;
            world.player.money[i] -= lost;
            log.lost_money.Add(lost);
        }
        world.map_videos[log.video_id] = raid.video;
        world.map_logs.Add(log);
        Push((int)g2c_packet_id.packet_g2c_map_log_push, new msg_g2c_map_log_push { guid = world.guid, log = log });
        msg_g2c_money_data_sync_push money = new msg_g2c_money_data_sync_push();
        money.money.AddRange(world.player.money);
        Push((int)g2c_packet_id.packet_g2c_money_data_sync_push, money);
    }

    // A fight's replay: its commands and the layout it was fought on (a raid: the player's home with its deploy zones;
    // a layout reads ids 3xxxx/4xxxx as traps and totems, which the home's buildings list does not hold).
    msg_g2c_map_fight_video MapFightVideo(msg_c2g_map_fight_video req)
    {
        msg_g2c_map_fight_video rsp = new msg_g2c_map_fight_video { server_timestamps = (uint)(world.NowMs / 1000) };
        if (!world.map_videos.TryGetValue(req.video_id, out var video)) { rsp.result = 1; return rsp; }
        rsp.video = video;
        rsp.buildingInfo.AddRange(world.buildings.Where(b => b.data_id / 10000 != 3 && b.data_id / 10000 != 4).Select(b => new msg_PlayerBuildingInfo { dataId = b.data_id, buildingId = (int)b.id, posX = b.pos_x, posY = b.pos_y }));
        return rsp;
    }

    // Revenge on a log's raider: one attempt left and not taken yet; the raider's castle and the squad go with the reply.
    msg_g2c_map_log_fight_back MapFightBack(msg_c2g_map_log_fight_back req)
    {
        msg_LogInfos log = world.map_logs.FirstOrDefault(l => l.log_id == req.log_id);
        msg_g2c_map_log_fight_back rsp = new msg_g2c_map_log_fight_back { guid = world.guid, server_timestamps = world.NowMs, log_id = req.log_id };
        if (log == null) rsp.result = msg_g2c_map_log_fight_back.status.log_expired;
        else if (log.is_fight_back > 0) rsp.result = msg_g2c_map_log_fight_back.status.have_fight;
        else if (world.map_fight_back_left == 0) rsp.result = msg_g2c_map_log_fight_back.status.no_times;
        else
        {
            world.map_fight_back_left--;
            log.is_fight_back = 1;
            rsp.playerInfo = new msg_PlayerInfo { guid = log.enemy_guid, level = log.enemy_lev, name = log.enemy_name, photo = log.enemy_ph };
            rsp.buildingInfo.AddRange(world.map_pvp_bases.TryGetValue(log.enemy_guid, out var b) ? b : new List<msg_PlayerBuildingInfo>());
            foreach (msg_Heros h in world.heroes.herosArray.Where(h => world.heroes.fightingids.Contains((int)h.id)))
                rsp.HeroInfo.Add(new msg_FightHeroes { hero_id = h.id, soldier_num = h.soldiercount, hero_lv = h.dataid % 100, hero_exp = h.hero_exp });
            rsp.CaptainInfo = FightCaptain();
        }
        rsp.fight_back_buy_n = world.map_fight_back_bought;
        rsp.fight_back_remain_n = world.map_fight_back_left;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // The end of a revenge, as the client's fight decided it: the heroes keep the soldiers left; a won revenge takes
    // back what the raid took.
    msg_g2c_map_log_fight_back_result MapFightBackResult(msg_c2g_map_log_fight_back_result req)
    {
        msg_LogInfos log = world.map_logs.FirstOrDefault(l => l.log_id == req.log_id);
        msg_g2c_map_log_fight_back_result rsp = new msg_g2c_map_log_fight_back_result { guid = world.guid, server_timestamps = world.NowMs, log_id = req.log_id,
            battle_result = (msg_g2c_map_log_fight_back_result.battle_status)req.battle_result, attack_cd_tm = req.cd_tm };
        if (log == null) rsp.result = msg_g2c_map_log_fight_back_result.status.fail;
        else
        {
            MapKeepSoldiers(req.hero, rsp.hero);
            world.map_attack_cd_end_ms = world.NowMs + req.cd_tm * 1000UL;
            if (req.battle_result == msg_c2g_map_log_fight_back_result.battle_status.battle_success)
                for (int i = 1; i < log.lost_money.Count; i++)
                    if (log.lost_money[i] > 0)
                    {
                        TownGain(i, (int)log.lost_money[i]);
                        rsp.reward_res.Add(new msg_RewardRes { res_type = (uint)i, res_num = log.lost_money[i] });
                    }
        }
        rsp.fight_back_buy_n = world.map_fight_back_bought;
        rsp.fight_back_remain_n = world.map_fight_back_left;
        rsp.money.AddRange(world.player.money);
        rsp.money_bound.AddRange(world.player.money_bound.Select(b => (int)b));
        return rsp;
    }

    void MapKeepSoldiers(List<msg_MapFightHeroes> fought, List<msg_FightHeroes> kept)
    {
        foreach (msg_MapFightHeroes f in fought)
        {
            msg_Heros h = world.heroes.herosArray.FirstOrDefault(x => x.id == f.hero_id);
            if (h == null) continue;
            h.soldiercount = f.soldier_num - f.die_soldier_num;
            kept.Add(new msg_FightHeroes { hero_id = h.id, soldier_num = h.soldiercount, hero_lv = h.dataid % 100, hero_exp = h.hero_exp });
        }
    }

    // Exploring a cloud: costs its gold (explore costresourceamount); the points under it (explore bosspoint,
    // resourcepoint, activitypoint) come with the reply.
    msg_g2c_map_open_cloud MapOpenCloud(msg_c2g_map_open_cloud req)
    {
        msg_g2c_map_open_cloud rsp = new msg_g2c_map_open_cloud { guid = world.guid, server_timestamps = world.NowMs, cloud_id = req.cloud_id };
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
        return new msg_g2c_map_detect_pve { guid = world.guid, server_timestamps = world.NowMs, boss_id = req.boss_id,
            result = seen ? msg_g2c_map_detect_pve.status.success : msg_g2c_map_detect_pve.status.fail };
    }

    // Attacking a boss point or another player's castle: refused while the attack cooldown runs; costs the gold of the
    // player's level (character table); the squad (the fighting heroes with their soldiers, the commander in battle)
    // and a castle's buildings go with the reply.
    msg_g2c_map_attack MapAttack(msg_c2g_map_attack req)
    {
        msg_g2c_map_attack rsp = new msg_g2c_map_attack { guid = world.guid, server_timestamps = world.NowMs, boss_id = req.boss_id };
        int cost = world.characterTable.Int(100000 + (int)world.player.level, "cost");
        msg_PvpPoint pvp = world.map_pvp_points.FirstOrDefault(b => b.boss_id == req.boss_id);
        if (pvp == null && !world.map_boss_points.Any(b => b.boss_id == req.boss_id))
            rsp.result = msg_g2c_map_attack.status.err_not_find;
        else if (world.map_attack_cd_end_ms > world.NowMs)
            rsp.result = msg_g2c_map_attack.status.err_in_cd_tm;
        else if (!TownPay(new[] { 1 }, new[] { cost }))
            rsp.result = msg_g2c_map_attack.status.err_cost_res;
        else
        {
            foreach (msg_Heros h in world.heroes.herosArray.Where(h => world.heroes.fightingids.Contains((int)h.id)))
                rsp.HeroInfo.Add(new msg_FightHeroes { hero_id = h.id, soldier_num = h.soldiercount, hero_lv = h.dataid % 100, hero_exp = h.hero_exp });
            rsp.CaptainInfo = FightCaptain();
            if (pvp != null)
            {
                rsp.playerInfo = pvp.enemy_info;
                rsp.buildingInfo.AddRange(MapPvpBase(pvp));
            }
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // The end of a boss point or castle fight, as the client's fight decided it: the heroes keep the soldiers they have
    // left and the attack cools down for the fight's cd_tm; a won boss point gives the map's gains (mapid
    // gaintype/gainamount resources, gainitems one each); a won castle gives the loot its point offers; either changes
    // on the map (MapPointWon).
    msg_g2c_map_fight_result MapFightResult(msg_c2g_map_fight_result req)
    {
        msg_g2c_map_fight_result rsp = new msg_g2c_map_fight_result { guid = world.guid, server_timestamps = world.NowMs, boss_id = req.boss_id,
            battle_result = (msg_g2c_map_fight_result.battle_status)req.battle_result, attack_cd_tm = req.cd_tm };
        msg_BossPoint point = world.map_boss_points.FirstOrDefault(b => b.boss_id == req.boss_id);
        msg_PvpPoint castle = world.map_pvp_points.FirstOrDefault(b => b.boss_id == req.boss_id);
        bool won = req.battle_result == msg_c2g_map_fight_result.battle_status.battle_success;
        if (point == null && castle == null)
            rsp.result = msg_g2c_map_fight_result.status.fail;
        else
        {
            MapKeepSoldiers(req.hero, rsp.hero);
            world.map_attack_cd_end_ms = world.NowMs + req.cd_tm * 1000UL;
            if (won && castle != null)
                foreach (msg_RewardRes loot in castle.reward)
                {
                    TownGain((int)loot.res_type, (int)loot.res_num);
                    rsp.reward_res.Add(loot);
                }
            else if (won)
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
            }
            if (won) MapPointWon(castle, point, req.boss_id);
        }
        rsp.money.AddRange(world.player.money);
        rsp.money_bound.AddRange(world.player.money_bound.Select(b => (int)b));
        return rsp;
    }

    // A won point's new state, pushed (20650): a castle takes the next opponent of the pool; a boss point, or a castle
    // with no opponent left, becomes the player's own point.
    void MapPointWon(msg_PvpPoint castle, msg_BossPoint point, uint id)
    {
        msg_g2c_map_point_push push = new msg_g2c_map_point_push { guid = world.guid, server_timestamps = world.NowMs };
        if (castle != null && world.map_pvp_pool.Count > 0)
        {
            castle.enemy_info = world.map_pvp_pool[0];
            world.map_pvp_pool.RemoveAt(0);
            castle.last_refresh_time = (uint)(world.NowMs / 1000);
            push.PvpPoint = castle;
        }
        else
        {
            world.map_boss_points.Remove(point);
            world.map_pvp_points.Remove(castle);
            push.MyPoint = new msg_MyPoint { boss_id = id };
            world.map_my_points.Add(push.MyPoint);
        }
        Push((int)g2c_packet_id.packet_g2c_map_point_push, push);
    }

    List<msg_PlayerBuildingInfo> MapPvpBase(msg_PvpPoint point) =>
        world.map_pvp_bases.TryGetValue(point.enemy_info.guid, out var b) ? b : new List<msg_PlayerBuildingInfo>();

    // Scouting another player's castle: its owner's buildings as the server keeps them.
    msg_g2c_map_detect_pvp MapDetectPvp(msg_c2g_map_detect_pvp req)
    {
        msg_PvpPoint point = world.map_pvp_points.FirstOrDefault(b => b.boss_id == req.boss_id);
        msg_g2c_map_detect_pvp rsp = new msg_g2c_map_detect_pvp { guid = world.guid, server_timestamps = world.NowMs, boss_id = req.boss_id };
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
        msg_g2c_map_fight_change_pvp rsp = new msg_g2c_map_fight_change_pvp { guid = world.guid, server_timestamps = world.NowMs, boss_id = req.boss_id };
        if (point == null)
            rsp.result = msg_g2c_map_fight_change_pvp.status.err_not_find;
        else if (world.map_pvp_pool.Count == 0)
            rsp.result = msg_g2c_map_fight_change_pvp.status.fail;
        else
        {
            msg_PlayerInfo next = world.map_pvp_pool[0];
            world.map_pvp_pool.RemoveAt(0);
            point.enemy_info = next;
            point.last_refresh_time = (uint)(world.NowMs / 1000);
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
        msg_g2c_map_log_buy_fight_back_times rsp = new msg_g2c_map_log_buy_fight_back_times { guid = world.guid, server_timestamps = world.NowMs };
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

    // Clearing the attack cooldown for the diamonds of the seconds left (TownSpeedCost); none left is a failure.
    msg_g2c_clear_com_attack_cd_tm MapClearAttackCd()
    {
        msg_g2c_clear_com_attack_cd_tm rsp = new msg_g2c_clear_com_attack_cd_tm { server_timestampms = (uint)(world.NowMs / 1000) };
        long left = ((long)world.map_attack_cd_end_ms - (long)world.NowMs + 999) / 1000;
        if (left <= 0 || !TownPay(new[] { 0 }, new[] { TownSpeedCost(world.map_attack_cd_end_ms) }))
            rsp.result = 1;
        else
            world.map_attack_cd_end_ms = 0;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }
}
