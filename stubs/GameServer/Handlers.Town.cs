// Stand-in for the game's servers: replies of the town area (buildings: load, build, move, upgrade, cancel, speed up,
// finish, remove; traps and totems: load, place, level up, speed up, finish, evolve, decompose, recover; resource points:
// upgrade, speed up, finish, collect), computed from the request, the world and the game's tables.
// Times are server milliseconds (resource points: seconds); "requiretime"/"uptime" in the tables are milliseconds.
// A timer that ends on the server finishes there and pushes its result (the reply of the game's own "completed" request).
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;

public partial class Handlers
{
    partial void AddTownHandlers()
    {
        handlers[(int)c2g_packet_id.packet_c2g_building_load_info] = p => BuildingLoad();
        handlers[(int)c2g_packet_id.packet_c2g_building_create] = p => CreateBuild(p.GetProtoData<msg_c2g_create_build>());
        handlers[(int)c2g_packet_id.packet_c2g_building_destroy] = p => DestroyBuild(p.GetProtoData<msg_c2g_destroy_build>());
        handlers[(int)c2g_packet_id.packet_c2g_building_levelup] = p => BuildingLevelup(p.GetProtoData<msg_c2g_building_levelup>());
        handlers[(int)c2g_packet_id.packet_c2g_building_cancel_levelup] = p => CancelLevelup(p.GetProtoData<msg_c2g_cancel_building_levelup>());
        handlers[(int)c2g_packet_id.packet_c2g_building_speed_levelup] = p => SpeedLevelup(p.GetProtoData<msg_c2g_building_speed_levelup>());
        handlers[(int)c2g_packet_id.packet_c2g_building_set_pos] = p => SetPos(p.GetProtoData<msg_c2g_set_pos>());
        handlers[(int)c2g_packet_id.packet_c2g_building_levelup_completed] = p => LevelupCompleted(p.GetProtoData<msg_c2g_building_levelup_completed>());
        handlers[(int)c2g_packet_id.packet_c2g_trap_totem_load] = p => TrapTotemLoad();
        handlers[(int)c2g_packet_id.packet_c2g_trap_totem_set] = p => TrapTotemSet(p.GetProtoData<msg_c2g_trap_totem_set>());
        handlers[(int)c2g_packet_id.packet_c2g_trap_totem_level_up] = p => TrapTotemLevelUp(p.GetProtoData<msg_c2g_trap_totem_level_up>());
        handlers[(int)c2g_packet_id.packet_c2g_trap_totem_lvup_com] = p => TrapTotemLvupCom(p.GetProtoData<msg_c2g_trap_totem_lvup_com>());
        handlers[(int)c2g_packet_id.packet_c2g_trap_totem_speed_levelup] = p => TrapTotemSpeed(p.GetProtoData<msg_c2g_trap_totem_speed_levelup>());
        handlers[(int)c2g_packet_id.packet_c2g_trap_totem_evolve] = p => TrapTotemEvolve(p.GetProtoData<msg_c2g_trap_totem_evolve>());
        handlers[(int)c2g_packet_id.packet_c2g_trap_totem_decompose] = p => TrapTotemDecompose(p.GetProtoData<msg_c2g_trap_totem_decompose>());
        handlers[(int)c2g_packet_id.packet_c2g_trap_totem_recover] = p => TrapTotemRecover(p.GetProtoData<msg_c2g_trap_totem_recover>());
        handlers[(int)c2g_packet_id.packet_c2g_map_res_levelup] = p => ResLevelup(p.GetProtoData<msg_c2g_map_res_levelup>());
        handlers[(int)c2g_packet_id.packet_c2g_map_res_speed_levelup] = p => ResSpeedLevelup(p.GetProtoData<msg_c2g_map_res_speed_levelup>());
        handlers[(int)c2g_packet_id.packet_c2g_map_res_levelup_completed] = p => ResLevelupCompleted(p.GetProtoData<msg_c2g_map_res_levelup_completed>());
        handlers[(int)c2g_packet_id.packet_c2g_map_res_collect] = p => ResCollect(p.GetProtoData<msg_c2g_map_res_collect>());
        handlers[(int)c2g_packet_id.packet_c2g_map_res_collect_once] = p => ResCollectOnce();
    }

    // Takes the costs (money index = SourceType) if the player has all of them.
    bool TownPay(int[] types, int[] amounts)
    {
        List<uint> money = world.player.money;
        for (int i = 0; i < types.Length && i < amounts.Length; i++)
            if (types[i] >= 0 && money[types[i]] < amounts[i]) return false;
        for (int i = 0; i < types.Length && i < amounts.Length; i++)
            if (types[i] >= 0) money[types[i]] -= (uint)amounts[i];
        return true;
    }

    // diamonds to finish a timer now, as the game shows them: its "diamond" table on the seconds left (DiamondManeger, SourceType.Time)
    int TownSpeedCost(ulong endMs) => TownDiamonds((long)Math.Ceiling(Math.Max(0, (long)endMs - (long)world.NowMs) / 1000.0), "time");

    // diamonds for `left` of a resource as the game prices it (DiamondManeger.GetNeedDiamondOneSource): the table's columns of
    // that name ("time", "rouleau" for advices)
    int TownDiamonds(long left, string res)
    {
        int row = world.diamondTable.Ids().FirstOrDefault(id => left >= world.diamondTable.Int(id, res + "min") && left <= world.diamondTable.Int(id, res + "max"), world.diamondTable.Ids().First());
        int cost = (int)Math.Ceiling((left - world.diamondTable.Int(row, res + "min")) / world.diamondTable.Float(row, "trans" + res) + world.diamondTable.Float(row, res + "value"));
        return Math.Max(0, cost);
    }

    void TownGain(int type, int amount)
    {
        List<uint> money = world.player.money;
        money[type] = (uint)Math.Min((long)money[type] + amount, type < world.player.money_bound.Count && world.player.money_bound[type] > 0 ? world.player.money_bound[type] : long.MaxValue);
    }

    // at the timer's end: the change, if the world still waits for it, pushed as the given message
    void TownTimer(ulong startMs, int requireMs, Func<bool> waiting, Action finish, int pushId, Func<object> msg)
    {
        Later(TimeSpan.FromMilliseconds(Math.Max(0, (long)(startMs + (ulong)requireMs) - (long)world.NowMs)), () =>
        {
            if (!waiting()) return;
            finish();
            Push(pushId, msg());
        });
    }

    void TownBuildTimer(msg_Building b)
    {
        ulong start = b.lvup_tm;
        TownTimer(start, world.buildingsTable.Int(TownTargetRow(b), "requiretime"), () => world.buildings.Contains(b) && b.lvup_tm == start,
            () => TownFinish(b), (int)g2c_packet_id.packet_g2c_building_levelup_completed, () => TownBuildDone(b));
    }

    msg_g2c_building_levelup_completed TownBuildDone(msg_Building b)
    {
        msg_g2c_building_levelup_completed rsp = new msg_g2c_building_levelup_completed { server_timestamps = world.NowMs, result = 0, buildId = b.id, user_level = world.player.level };
        rsp.money.AddRange(world.player.money);
        rsp.money_bound.AddRange(world.player.money_bound);
        return rsp;
    }

    uint TownIdleWorkers() => (uint)Math.Max(0, world.workers - world.buildings.Count(b => b.lvup_tm > 0));

    msg_Building TownFindBuilding(uint id) => world.buildings.FirstOrDefault(b => b.id == id);

    // the row a building is going to (create: its own row, upgrade: the next level's)
    int TownTargetRow(msg_Building b) => b.create_tm == b.lvup_tm ? (int)b.data_id : (int)b.data_id + 1;

    msg_g2c_building_load_info BuildingLoad()
    {
        msg_g2c_building_load_info rsp = new msg_g2c_building_load_info { server_timestamps = world.NowMs, next_build_id = world.next_build_id, idle_worker = TownIdleWorkers() };
        rsp.building_arr.AddRange(world.buildings);
        return rsp;
    }

    msg_g2c_create_build CreateBuild(msg_c2g_create_build req)
    {
        msg_g2c_create_build rsp = new msg_g2c_create_build { server_timestamps = world.NowMs, result = 1, buildId = (uint)world.next_build_id, nextBuildId = world.next_build_id };
        int row = (int)req.dataid;
        if (world.buildingsTable.Has(row) && TownIdleWorkers() > 0 && !TownOccupied(req.posx, req.posy, world.buildingsTable.Int(row, "floorspace"), 0)
            && TownPay(world.buildingsTable.Ints(row, "upgradecosttype"), world.buildingsTable.Ints(row, "upgradecostnumber")))
        {
            ulong now = world.NowMs;
            msg_Building b = new msg_Building { id = (uint)world.next_build_id, data_id = req.dataid, pos_x = req.posx, pos_y = req.posy, create_tm = now, lvup_tm = now };
            world.buildings.Add(b);
            TownBuildTimer(b);
            rsp.result = 0;
            rsp.nextBuildId = ++world.next_build_id;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // another building's place overlaps the square at (x, y) of the given size
    bool TownOccupied(int x, int y, int size, uint except)
    {
        foreach (msg_Building b in world.buildings)
        {
            int s = world.buildingsTable.Int((int)b.data_id, "floorspace");
            if (b.id != except && x < b.pos_x + s && b.pos_x < x + size && y < b.pos_y + s && b.pos_y < y + size) return true;
        }
        return false;
    }

    msg_g2c_destroy_build DestroyBuild(msg_c2g_destroy_build req)
    {
        msg_g2c_destroy_build rsp = new msg_g2c_destroy_build { server_timestamps = world.NowMs, result = (eResult)1, buildId = req.buildId };
        msg_Building b = TownFindBuilding(req.buildId);
        if (b != null && world.buildingsTable.Int((int)b.data_id, "type") != 1)
        {
            world.buildings.Remove(b);
            rsp.result = eResult.succeed;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_building_levelup BuildingLevelup(msg_c2g_building_levelup req)
    {
        msg_g2c_building_levelup rsp = new msg_g2c_building_levelup { server_timestamps = world.NowMs, result = (msg_g2c_building_levelup.status)1, buildId = req.buildId, is_immediately = req.is_immediately, user_level = world.player.level };
        msg_Building b = TownFindBuilding(req.buildId);
        int next = b == null ? 0 : (int)b.data_id + 1;
        if (b != null && b.lvup_tm == 0 && world.buildingsTable.Has(next) && (req.is_immediately != 0 || TownIdleWorkers() > 0)
            && (req.is_immediately != 0
                ? TownPay(new[] { 0 }, new[] { world.buildingsTable.Int(next, "diamondcost") })
                : TownPay(world.buildingsTable.Ints(next, "upgradecosttype"), world.buildingsTable.Ints(next, "upgradecostnumber"))))
        {
            if (req.is_immediately != 0) b.data_id = (uint)next;
            else
            {
                b.lvup_tm = world.NowMs;
                TownBuildTimer(b);
            }
            rsp.result = msg_g2c_building_levelup.status.succeed;
        }
        rsp.money.AddRange(world.player.money);
        rsp.money_bound.AddRange(world.player.money_bound);
        return rsp;
    }

    msg_g2c_cancel_building_levelup CancelLevelup(msg_c2g_cancel_building_levelup req)
    {
        msg_g2c_cancel_building_levelup rsp = new msg_g2c_cancel_building_levelup { server_timestamps = world.NowMs, result = (msg_g2c_cancel_building_levelup.status)1, buildId = req.buildId };
        msg_Building b = TownFindBuilding(req.buildId);
        if (b != null && b.lvup_tm > 0 && b.lvup_tm != b.create_tm)
        {
            int next = (int)b.data_id + 1;
            int[] types = world.buildingsTable.Ints(next, "upgradecosttype"), amounts = world.buildingsTable.Ints(next, "upgradecostnumber");
            for (int i = 0; i < types.Length && i < amounts.Length; i++)
                if (types[i] >= 0) TownGain(types[i], (int)(amounts[i] * world.restore_rate));
            b.lvup_tm = 0;
            rsp.result = msg_g2c_cancel_building_levelup.status.succeed;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_building_speed_levelup SpeedLevelup(msg_c2g_building_speed_levelup req)
    {
        msg_g2c_building_speed_levelup rsp = new msg_g2c_building_speed_levelup { server_timestamps = world.NowMs, result = (msg_g2c_building_speed_levelup.status)1, buildId = req.buildId, user_level = world.player.level };
        msg_Building b = TownFindBuilding(req.buildId);
        if (b != null && b.lvup_tm > 0 && TownPay(new[] { 0 }, new[] { TownSpeedCost(b.lvup_tm + (ulong)world.buildingsTable.Int(TownTargetRow(b), "requiretime")) }))
        {
            TownFinish(b);
            rsp.result = msg_g2c_building_speed_levelup.status.succeed;
        }
        rsp.money.AddRange(world.player.money);
        rsp.money_bound.AddRange(world.player.money_bound);
        return rsp;
    }

    void TownFinish(msg_Building b)
    {
        if (b.lvup_tm != b.create_tm) b.data_id++;
        b.lvup_tm = 0;
    }

    msg_g2c_set_pos SetPos(msg_c2g_set_pos req)
    {
        msg_Building b = TownFindBuilding(req.buildId);
        if (b != null && !TownOccupied(req.posX, req.posY, world.buildingsTable.Int((int)b.data_id, "floorspace"), b.id))
        {
            b.pos_x = req.posX;
            b.pos_y = req.posY;
        }
        return new msg_g2c_set_pos { server_timestamps = world.NowMs };
    }

    msg_g2c_building_levelup_completed LevelupCompleted(msg_c2g_building_levelup_completed req)
    {
        msg_Building b = TownFindBuilding(req.buildId);
        if (b != null && b.lvup_tm > 0 && world.NowMs >= b.lvup_tm + (ulong)world.buildingsTable.Int(TownTargetRow(b), "requiretime"))
        {
            TownFinish(b);
            return TownBuildDone(b);
        }
        msg_g2c_building_levelup_completed rsp = new msg_g2c_building_levelup_completed { server_timestamps = world.NowMs, result = 1, buildId = req.buildId, user_level = world.player.level };
        rsp.money.AddRange(world.player.money);
        rsp.money_bound.AddRange(world.player.money_bound);
        return rsp;
    }

    msg_TrapTotem TownFindTrap(uint id) => world.trap_totems.FirstOrDefault(t => t.id == id);

    // the trigger table's row of a trap or totem: its data id with the quality in the last two digits
    static int TownTrapRow(msg_TrapTotem t) => (int)t.data_id;

    msg_g2c_trap_totem_load TrapTotemLoad()
    {
        msg_g2c_trap_totem_load rsp = new msg_g2c_trap_totem_load { server_timestamps = world.NowMs };
        rsp.trap_totem_arr.AddRange(world.trap_totems);
        return rsp;
    }

    msg_g2c_trap_totem_set TrapTotemSet(msg_c2g_trap_totem_set req)
    {
        msg_g2c_trap_totem_set rsp = new msg_g2c_trap_totem_set { server_timestamps = world.NowMs, result = 1, id = req.id };
        msg_TrapTotem t = TownFindTrap(req.id);
        if (t != null)
        {
            t.is_set = 1;
            t.pos_x = req.pos_x;
            t.pos_y = req.pos_y;
            rsp.result = 0;
        }
        return rsp;
    }

    msg_g2c_trap_totem_level_up TrapTotemLevelUp(msg_c2g_trap_totem_level_up req)
    {
        msg_g2c_trap_totem_level_up rsp = new msg_g2c_trap_totem_level_up { server_timestamps = world.NowMs, result = 1, id = req.id };
        msg_TrapTotem t = TownFindTrap(req.id);
        int next = t == null ? 0 : TownTrapRow(t) + 100;
        if (t != null && t.lvup_tm == 0 && world.triggerTable.Has(next)
            && (req.way == 2
                ? TownPay(new[] { 0 }, new[] { world.triggerTable.Int(next, "updiamond") })
                : TownPay(world.triggerTable.Ints(next, "upcostresourcetype"), world.triggerTable.Ints(next, "upcostresourceamount"))))
        {
            if (req.way == 2) t.data_id = (uint)next;
            else
            {
                ulong start = t.lvup_tm = world.NowMs;
                TownTimer(start, world.triggerTable.Int(next, "uptime"), () => world.trap_totems.Contains(t) && t.lvup_tm == start, () => TownTrapUp(t),
                    (int)g2c_packet_id.packet_g2c_trap_totem_lvup_com, () => TownTrapDone(t, msg_g2c_trap_totem_lvup_com.status.succeed));
            }
            rsp.result = 0;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_trap_totem_lvup_com TrapTotemLvupCom(msg_c2g_trap_totem_lvup_com req)
    {
        msg_TrapTotem t = TownFindTrap(req.id);
        bool due = t != null && t.lvup_tm > 0 && world.NowMs >= t.lvup_tm + (ulong)world.triggerTable.Int(TownTrapRow(t) + 100, "uptime");
        if (due) TownTrapUp(t);
        return TownTrapDone(t ?? new msg_TrapTotem { id = req.id }, due ? msg_g2c_trap_totem_lvup_com.status.succeed : msg_g2c_trap_totem_lvup_com.status.err_time_not_arrive);
    }

    void TownTrapUp(msg_TrapTotem t)
    {
        t.data_id += 100;
        t.lvup_tm = 0;
    }

    msg_g2c_trap_totem_lvup_com TownTrapDone(msg_TrapTotem t, msg_g2c_trap_totem_lvup_com.status result)
    {
        msg_g2c_trap_totem_lvup_com rsp = new msg_g2c_trap_totem_lvup_com { server_timestamps = world.NowMs, result = result, id = t.id, user_level = world.player.level };
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_trap_totem_speed_levelup TrapTotemSpeed(msg_c2g_trap_totem_speed_levelup req)
    {
        msg_g2c_trap_totem_speed_levelup rsp = new msg_g2c_trap_totem_speed_levelup { server_timestamps = world.NowMs, result = 1, id = req.id };
        msg_TrapTotem t = TownFindTrap(req.id);
        if (t != null && t.lvup_tm > 0 && TownPay(new[] { 0 }, new[] { TownSpeedCost(t.lvup_tm + (ulong)world.triggerTable.Int(TownTrapRow(t) + 100, "uptime")) }))
        {
            t.data_id += 100;
            t.lvup_tm = 0;
            rsp.result = 0;
            msg_g2c_money_data_sync_push sync = new msg_g2c_money_data_sync_push();
            sync.money.AddRange(world.player.money);
            Push(NetMsgNo.msg_g2c_money_data_sync_push, sync);
        }
        return rsp;
    }

    // evolving takes the trap's "evolvecost" (other traps or totems of the same kind, chosen by the player) and raises its quality
    msg_g2c_trap_totem_evolve TrapTotemEvolve(msg_c2g_trap_totem_evolve req)
    {
        msg_g2c_trap_totem_evolve rsp = new msg_g2c_trap_totem_evolve { result = 1, id = req.id };
        msg_TrapTotem t = TownFindTrap(req.id);
        List<msg_TrapTotem> used = req.select_id.Select(TownFindTrap).ToList();
        int[] cost = t == null ? new int[0] : world.triggerTable.Ints(TownTrapRow(t), "evolvecost");
        if (t != null && cost.Length > 1 && used.Count == cost[1] && used.All(u => u != null && u != t && u.is_set == 0))
        {
            foreach (msg_TrapTotem u in used) world.trap_totems.Remove(u);
            t.quality++;
            rsp.result = 0;
        }
        return rsp;
    }

    msg_g2c_trap_totem_decompose TrapTotemDecompose(msg_c2g_trap_totem_decompose req)
    {
        msg_g2c_trap_totem_decompose rsp = new msg_g2c_trap_totem_decompose { result = req.ids.Count == 0 ? 1u : 0u };
        foreach (uint id in req.ids)
        {
            msg_TrapTotem t = TownFindTrap(id);
            if (t == null || t.is_set != 0) continue;
            int[] types = world.triggerTable.Ints(TownTrapRow(t), "delgettype"), amounts = world.triggerTable.Ints(TownTrapRow(t), "delgetnum");
            TownGain(types[Math.Min((int)t.quality, types.Length - 1)], amounts[Math.Min((int)t.quality, amounts.Length - 1)]);
            world.trap_totems.Remove(t);
            rsp.dec_ids.Add(id);
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_trap_totem_recover TrapTotemRecover(msg_c2g_trap_totem_recover req)
    {
        msg_g2c_trap_totem_recover rsp = new msg_g2c_trap_totem_recover { server_timestamps = world.NowMs, result = (eResult)1, id = req.id };
        msg_TrapTotem t = TownFindTrap(req.id);
        if (t != null && t.is_set != 0)
        {
            t.is_set = 0;
            rsp.result = eResult.succeed;
        }
        return rsp;
    }

    msg_ResPoint TownFindRes(uint id) => world.resource_points.FirstOrDefault(r => r.boss_id == id);

    uint TownNowS() => (uint)(world.NowMs / 1000);

    msg_g2c_map_res_levelup ResLevelup(msg_c2g_map_res_levelup req)
    {
        msg_g2c_map_res_levelup rsp = new msg_g2c_map_res_levelup { result = (ErrorCode)1, boss_id = req.boss_id, user_level = world.player.level };
        msg_ResPoint r = TownFindRes(req.boss_id);
        int next = r == null ? 0 : (int)r.dataid + 1;
        bool now = req.is_immediately == msg_c2g_map_res_levelup.opt.immediately;
        if (r != null && r.level_tm == 0 && world.resourceBuildingTable.Has(next) && world.resource_points.All(o => o.level_tm == 0 || now)
            && (now ? TownPay(new[] { 0 }, new[] { world.resourceBuildingTable.Int(next, "diamondcost") })
                    : TownPay(world.resourceBuildingTable.Ints(next, "upgradecosttype"), world.resourceBuildingTable.Ints(next, "upgradecostnumber"))))
        {
            if (now) TownLevelRes(r, next);
            else
            {
                uint start = r.level_tm = TownNowS();
                TownTimer(start * 1000ul, world.resourceBuildingTable.Int(next, "requiretime"), () => world.resource_points.Contains(r) && r.level_tm == start,
                    () => TownLevelRes(r, next), (int)g2c_packet_id.packet_g2c_map_res_levelup_completed, () => TownResDone(r));
            }
            rsp.result = 0;
        }
        rsp.res_info = r;
        rsp.levelTM = r == null ? 0 : r.level_tm;
        rsp.money.AddRange(world.player.money);
        rsp.money_bound.AddRange(world.player.money_bound);
        return rsp;
    }

    void TownLevelRes(msg_ResPoint r, int row)
    {
        TownSettle(r);
        r.dataid = (uint)row;
        r.level_tm = 0;
        r.speed = (uint)world.resourceBuildingTable.Int(row, "production");
    }

    msg_g2c_map_res_speed_levelup ResSpeedLevelup(msg_c2g_map_res_speed_levelup req)
    {
        msg_g2c_map_res_speed_levelup rsp = new msg_g2c_map_res_speed_levelup { result = (ErrorCode)1, boss_id = req.boss_id, user_level = world.player.level };
        msg_ResPoint r = TownFindRes(req.boss_id);
        if (r != null && r.level_tm > 0 && TownPay(new[] { 0 }, new[] { TownSpeedCost(r.level_tm * 1000ul + (ulong)world.resourceBuildingTable.Int((int)r.dataid + 1, "requiretime")) }))
        {
            TownLevelRes(r, (int)r.dataid + 1);
            rsp.result = 0;
        }
        rsp.res_info = r;
        rsp.money.AddRange(world.player.money);
        rsp.money_bound.AddRange(world.player.money_bound);
        return rsp;
    }

    msg_g2c_map_res_levelup_completed ResLevelupCompleted(msg_c2g_map_res_levelup_completed req)
    {
        msg_ResPoint r = TownFindRes(req.boss_id);
        if (r != null && r.level_tm > 0 && world.NowMs >= r.level_tm * 1000ul + (ulong)world.resourceBuildingTable.Int((int)r.dataid + 1, "requiretime"))
        {
            TownLevelRes(r, (int)r.dataid + 1);
            return TownResDone(r);
        }
        msg_g2c_map_res_levelup_completed rsp = new msg_g2c_map_res_levelup_completed { result = 1, user_level = world.player.level, res_info = r };
        rsp.money.AddRange(world.player.money);
        rsp.money_bound.AddRange(world.player.money_bound);
        return rsp;
    }

    msg_g2c_map_res_levelup_completed TownResDone(msg_ResPoint r)
    {
        msg_g2c_map_res_levelup_completed rsp = new msg_g2c_map_res_levelup_completed { result = 0, user_level = world.player.level, res_info = r };
        rsp.money.AddRange(world.player.money);
        rsp.money_bound.AddRange(world.player.money_bound);
        return rsp;
    }

    // a resource point gives what it holds plus "speed" an hour since it was last settled, up to its store limit
    void TownSettle(msg_ResPoint r)
    {
        ulong now = world.NowMs, since;
        if (!world.res_settled_ms.TryGetValue(r.boss_id, out since)) since = world.started_ms;
        long made = r.production + (long)((now - since) / 3600000.0 * r.speed);
        r.production = (uint)Math.Min(made, world.resourceBuildingTable.Int((int)r.dataid, "storelimitation"));
        world.res_settled_ms[r.boss_id] = now;
    }

    void TownCollect(msg_ResPoint r)
    {
        TownGain(world.resourceBuildingTable.Int((int)r.dataid, "producetype"), (int)r.production);
        r.production = 0;
    }

    msg_g2c_map_res_collect ResCollect(msg_c2g_map_res_collect req)
    {
        msg_g2c_map_res_collect rsp = new msg_g2c_map_res_collect { server_timestamps = world.NowMs, result = 1, boss_id = req.boss_id };
        msg_ResPoint r = TownFindRes(req.boss_id);
        if (r != null) TownSettle(r);
        if (r != null && r.production > 0)
        {
            TownCollect(r);
            rsp.result = 0;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_map_res_collect_once ResCollectOnce()
    {
        world.resource_points.ForEach(TownSettle);
        msg_g2c_map_res_collect_once rsp = new msg_g2c_map_res_collect_once { server_timestamps = world.NowMs, result = world.resource_points.Any(r => r.production > 0) ? 0u : 1u };
        foreach (msg_ResPoint r in world.resource_points) TownCollect(r);
        rsp.money.AddRange(world.player.money);
        return rsp;
    }
}
