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
}
