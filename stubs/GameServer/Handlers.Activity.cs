// Stand-in for the game's servers: replies of the activity area (monthly and 7-day sign-in, quests and liveness boxes,
// seven-day goals, the dragon rescue, the online chest), computed from the request, the world and the game's tables.
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;

public partial class Handlers
{
    partial void AddActivityHandlers()
    {
        ulong now = world.NowMs;
        if (world.new_task_start == 0) world.new_task_start = now / 1000;
        world.ol_since = now - world.ol_counted * 1000ul;
        if (world.dragon_began == 0) world.dragon_began = now / 1000;
        Func<NetPackage, object> items = handlers[(int)c2g_packet_id.packet_c2g_items_request_info];
        handlers[(int)c2g_packet_id.packet_c2g_items_request_info] = p => { object r = items(p); DeadlinePush(); QuestPush(); return r; };
        handlers[(int)c2g_packet_id.packet_c2g_sign_load] = p => SignLoad();
        handlers[(int)c2g_packet_id.packet_c2g_sign_result] = p => SignResult();
        handlers[(int)c2g_packet_id.packet_c2g_new_signin_load] = p => NewSignLoad();
        handlers[(int)c2g_packet_id.packet_c2g_new_signin_award] = p => NewSignAward();
        handlers[(int)c2g_packet_id.packet_c2g_quest_load] = p => QuestLoad();
        handlers[(int)c2g_packet_id.packet_c2g_quest_reward] = p => QuestReward(p.GetProtoData<msg_c2g_quest_reward>());
        handlers[(int)c2g_packet_id.packet_c2g_quest_reward_act] = p => QuestRewardAct(p.GetProtoData<msg_c2g_quest_reward_act>());
        handlers[(int)c2g_packet_id.packet_c2g_new_task_load] = p => NewTaskLoad();
        handlers[(int)c2g_packet_id.packet_c2g_new_task_reward] = p => NewTaskReward(p.GetProtoData<msg_c2g_new_task_reward>());
        handlers[(int)c2g_packet_id.packet_c2g_new_task_reward_act] = p => NewTaskRewardAct(p.GetProtoData<msg_c2g_new_task_reward_act>());
        handlers[(int)c2g_packet_id.packet_c2g_get_deadline_reward] = p => DeadlineReward();
        handlers[(int)c2g_packet_id.packet_c2g_olreward_load] = p => OlRewardLoad();
        handlers[(int)c2g_packet_id.packet_c2g_olreward_reward] = p => OlReward();
        handlers[(int)c2g_packet_id.packet_c2g_activity_base_load] = p => new msg_g2c_activity_base_load { ad_times = world.adventure_times };
        handlers[(int)c2g_packet_id.packet_c2g_kingdefence_load] = p => new msg_g2c_kingdefence_load { remain_times = world.king_remain_times, buy_times = world.king_buy_times,
            open_diff = (uint)KingDiffs().Where(g => world.guardTable.Int(g, "level") <= CastleLevel()).Select(g => world.guardTable.Int(g, "grade")).DefaultIfEmpty(0).Max() };
        handlers[(int)c2g_packet_id.packet_c2g_kingdefence_start] = p => KingStart(p.GetProtoData<msg_c2g_kingdefence_start>());
        handlers[(int)c2g_packet_id.packet_c2g_kingdefence_result] = p => KingResult(p.GetProtoData<msg_c2g_kingdefence_result>());
        handlers[(int)c2g_packet_id.packet_c2g_kingdefence_buy_times] = p => KingBuyTimes();
        handlers[(int)c2g_packet_id.packet_c2g_kingdefence_fight] = p => KingFight();
        handlers[(int)c2g_packet_id.packet_c2g_kingdefence_buy_magic] = p => new msg_g2c_kingdefence_buy_magic { charguid = world.guid, server_timestampms = world.NowMs,
            result = world.king_defenc_id != 0 ? msg_g2c_kingdefence_buy_magic.status.succeed : msg_g2c_kingdefence_buy_magic.status.no_existed };   // a wave's start (999) or a boost bought with its tokens
        handlers[(int)c2g_packet_id.packet_c2g_defence_load_status] = p => DefenceLoadStatus();
        handlers[(int)c2g_packet_id.packet_c2g_attack_load_status] = p => AttackLoadStatus();
        handlers[(int)c2g_packet_id.packet_c2g_pveact_refresh] = p => PveRefresh();
        handlers[(int)c2g_packet_id.packet_c2g_pveact_buy_times] = p => PveBuyTimes();
        handlers[(int)c2g_packet_id.packet_c2g_pveact_fight] = p => PveFight(p.GetProtoData<msg_c2g_pveact_fight>());
        handlers[(int)c2g_packet_id.packet_c2g_pveact_result] = p => PveResult();
        handlers[(int)c2g_packet_id.packet_c2g_activity_load_task] = p => ActLoadTask();
        handlers[(int)c2g_packet_id.packet_c2g_throne_load_base] = p => ThroneLoad();
        handlers[(int)c2g_packet_id.packet_c2g_throne_fight] = p => ThroneFight();
        handlers[(int)c2g_packet_id.packet_c2g_throne_result] = p => ThroneResult(p.GetProtoData<msg_c2g_throne_result>());
        handlers[(int)c2g_packet_id.packet_c2g_activity_load_base] = p => ActLoadBase(p.GetProtoData<msg_c2g_act_load_base>());
        handlers[(int)c2g_packet_id.packet_c2g_activity_get_award] = p => ActGetAward(p.GetProtoData<msg_c2g_act_get_award>());
    }

    DateTime ActNow() => DateTimeOffset.FromUnixTimeMilliseconds((long)world.NowMs).UtcDateTime;

    // Gives a table row's resources and items (ids "-1" or 0 are none); fills the reply's lists.
    void ActGive(Table table, int row, string resId, string resNum, string itemId, string itemNum, List<msg_RewardRes> res, List<msg_item> items)
    {
        int[] ids = table.Ints(row, resId), nums = table.Ints(row, resNum);
        for (int i = 0; i < ids.Length && i < nums.Length; i++)
        {
            if (ids[i] < 0 || nums[i] <= 0) continue;
            List<uint> money = world.player.money;
            int bound = ids[i] < world.player.money_bound.Count ? world.player.money_bound[ids[i]] : 0;
            money[ids[i]] = (uint)Math.Min((long)money[ids[i]] + nums[i], bound > 0 ? bound : uint.MaxValue);
            res?.Add(new msg_RewardRes { res_type = (uint)ids[i], res_num = (uint)nums[i] });
        }
        ids = table.Ints(row, itemId); nums = table.Ints(row, itemNum);
        for (int i = 0; i < ids.Length && i < nums.Length; i++)
        {
            if (ids[i] <= 0 || nums[i] <= 0) continue;
            AddToBag(ids[i], nums[i]);
            items?.Add(new msg_item { itemid = ids[i], count = (uint)nums[i], isnew = true });
        }
    }

    // ---- monthly sign-in: one day a calendar day; the month's n-th sign gives row 10000 + month*100 + n
    msg_g2c_sign_load SignLoad()
    {
        DateTime now = ActNow();
        if (world.sign_date.Length >= 7 && world.sign_date.Substring(0, 7) != now.ToString("yyyy-MM")) world.sign_day = 0;
        return new msg_g2c_sign_load { charguid = world.guid, server_timestampms = world.NowMs, sign_day = world.sign_day,
            today_flag = world.sign_date == now.ToString("yyyy-MM-dd") ? 1u : 0u };
    }

    msg_g2c_sign_result SignResult()
    {
        SignLoad();
        DateTime now = ActNow();
        msg_g2c_sign_result rsp = new msg_g2c_sign_result { charguid = world.guid, server_timestampms = world.NowMs, sign_day = world.sign_day };
        if (world.sign_date == now.ToString("yyyy-MM-dd"))
        {
            rsp.result = msg_g2c_sign_result.status.has_sighed;
            return rsp;
        }
        world.sign_day++;
        world.sign_date = now.ToString("yyyy-MM-dd");
        rsp.sign_day = world.sign_day;
        ActGive(world.signTable, 10000 + now.Month * 100 + (int)world.sign_day, "resourceid", "resourceamount", "itemsid", "itemsamount", rsp.add_money, rsp.add_item);
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // ---- 7-day sign: one row a day, in order; times in seconds
    msg_g2c_new_signin_load NewSignLoad() =>
        new msg_g2c_new_signin_load { server_timestampms = (uint)(world.NowMs / 1000), last_tm = world.new_sign_tm, sign_day = world.new_sign_day };

    msg_g2c_new_signin_award NewSignAward()
    {
        msg_g2c_new_signin_award rsp = new msg_g2c_new_signin_award { result = 1, sign_day = world.new_sign_day, last_tm = world.new_sign_tm };
        bool today = world.new_sign_tm > 0 && DateTimeOffset.FromUnixTimeSeconds(world.new_sign_tm).UtcDateTime.Date == ActNow().Date;
        if (today || !world.newSignTable.Has((int)world.new_sign_day + 1)) return rsp;
        rsp.result = 0;
        rsp.sign_day = ++world.new_sign_day;
        rsp.last_tm = world.new_sign_tm = (uint)(world.NowMs / 1000);
        ActGive(world.newSignTable, (int)world.new_sign_day, "resourceid", "resourcenum", "itemid", "itemnum", rsp.reward_res, rsp.item);
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // ---- quests (TaskState: 1 in progress, 2 done, 3 rewarded) and liveness boxes (activitybox: liveness needed, item)
    // the quests reach the town as pushes (21850, a quest's state; their load 11800 is sent only by the task screen), so
    // the HUD's task (TaskShortcut) shows the main line's
    void QuestPush()
    {
        foreach (msg_Quest quest in world.quests)
            Push(NetMsgNo.msg_g2c_quest_completed, new msg_g2c_quest_completed { guid = world.guid, server_timestamps = world.NowMs, completed = quest });
    }

    msg_g2c_quest_load QuestLoad()
    {
        msg_g2c_quest_load rsp = new msg_g2c_quest_load { guid = world.guid, server_timestamps = world.NowMs };
        rsp.quest_arr.AddRange(world.quests);
        rsp.act_box_arr.AddRange(world.quest_boxes);
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_quest_reward QuestReward(msg_c2g_quest_reward req)
    {
        msg_g2c_quest_reward rsp = new msg_g2c_quest_reward { guid = world.guid, server_timestamps = world.NowMs, data_id = req.data_id };
        msg_Quest quest = world.quests.FirstOrDefault(q => q.data_id == req.data_id);
        if (quest == null || quest.state != 2)
        {
            rsp.result = quest != null && quest.state == 3 ? msg_g2c_quest_reward.status.err_getted : msg_g2c_quest_reward.status.fail;
            return rsp;
        }
        quest.state = 3;
        ActGive(world.taskTable, (int)quest.data_id, "resourceid", "resourcenum", "itemid", "itemnum", rsp.reward_res, rsp.reward_item);
        int post = world.taskTable.Int((int)quest.data_id, "post");
        if (post > 0 && world.taskTable.Has(post))
        {
            world.quests.Remove(quest);
            int[] param = world.taskTable.Ints(post, "parameter");
            rsp.next = new msg_Quest { data_id = (uint)post, state = 1, total_step = param.Length > 0 ? (uint)param[param.Length - 1] : 1 };
            world.quests.Add(rsp.next);
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_quest_reward_act QuestRewardAct(msg_c2g_quest_reward_act req)
    {
        msg_g2c_quest_reward_act rsp = new msg_g2c_quest_reward_act { guid = world.guid, server_timestamps = world.NowMs, act_id = req.act_id };
        int row = (int)req.act_id;
        if (!world.activityBoxTable.Has(row) || world.quest_boxes.Contains(req.act_id)
            || world.player.money[(int)SourceType.LIVENESS] < world.activityBoxTable.Int(row, "activity"))
        {
            rsp.result = world.quest_boxes.Contains(req.act_id) ? msg_g2c_quest_reward_act.status.err_getted : msg_g2c_quest_reward_act.status.fail;
            return rsp;
        }
        world.quest_boxes.Add(req.act_id);
        AddToBag(world.activityBoxTable.Int(row, "itemid"), 1);
        rsp.reward_item.Add(new msg_item { itemid = world.activityBoxTable.Int(row, "itemid"), count = 1, isnew = true });
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // ---- seven-day goals: day n's goals open on the n-th day; a completion box needs the percent of goals reached (done
    // or rewarded) to come to its "completeinformation" (hundredths of a percent)
    msg_g2c_new_task_load NewTaskLoad()
    {
        ulong now = world.NowMs / 1000, end = world.new_task_start + 7 * 86400;
        msg_g2c_new_task_load rsp = new msg_g2c_new_task_load { guid = world.guid, server_timestamps = world.NowMs,
            done_n = (uint)world.new_tasks.Count(t => t.state >= 2), remain_tm = now < end ? (uint)(end - now) : 0,
            now_day_num = (uint)Math.Min(7, (now - Math.Min(now, world.new_task_start)) / 86400 + 1) };
        rsp.new_task_arr.AddRange(world.new_tasks);
        rsp.box_arr.AddRange(world.new_task_boxes);
        return rsp;
    }

    msg_g2c_new_task_reward NewTaskReward(msg_c2g_new_task_reward req)
    {
        msg_g2c_new_task_reward rsp = new msg_g2c_new_task_reward { guid = world.guid, server_timestamps = world.NowMs, data_id = req.data_id };
        msg_NewTask task = world.new_tasks.FirstOrDefault(t => t.data_id == req.data_id);
        if (task == null || task.state != 2 || world.newTargetTable.Int((int)task.data_id, "days") > NewTaskLoad().now_day_num)
        {
            rsp.result = task != null && task.state == 3 ? msg_g2c_new_task_reward.status.err_getted : msg_g2c_new_task_reward.status.fail;
            return rsp;
        }
        task.state = 3;
        ActGive(world.newTargetTable, (int)task.data_id, "resourceid", "resourcenum", "itemid", "itemnum", rsp.reward_res, rsp.reward_item);
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_new_task_reward_act NewTaskRewardAct(msg_c2g_new_task_reward_act req)
    {
        msg_g2c_new_task_reward_act rsp = new msg_g2c_new_task_reward_act { guid = world.guid, server_timestamps = world.NowMs, act_id = req.act_id };
        int row = (int)req.act_id, goals = world.new_tasks.Count;   // the world holds every goal
        int percent = goals == 0 ? 0 : world.new_tasks.Count(t => t.state >= 2) * 100 / goals;
        if (!world.newProgressTable.Has(row) || world.new_task_boxes.Contains(req.act_id) || percent < world.newProgressTable.Int(row, "completeinformation") / 100)
        {
            rsp.result = world.new_task_boxes.Contains(req.act_id) ? msg_g2c_new_task_reward_act.status.err_getted : msg_g2c_new_task_reward_act.status.fail;
            return rsp;
        }
        world.new_task_boxes.Add(req.act_id);
        ActGive(world.newProgressTable, row, "resourceid", "resourcenum", "itemid", "itemnum", rsp.reward_res, rsp.reward_item);
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // ---- dragon rescue: when the town asks for its bag, the server tells when the rescue began (s)
    void DeadlinePush() => Push(NetMsgNo.msg_g2c_deadline_reward_load, new msg_g2c_deadline_reward_load { deadline_status = (uint)world.dragon_began });

    // the seven items of shareconfig 102 (one each) buy the captain, once
    msg_g2c_get_deadline_reward DeadlineReward()
    {
        msg_g2c_get_deadline_reward rsp = new msg_g2c_get_deadline_reward { result = msg_result_type.REFUSED };
        int[] pieces = world.actShareconfigTable.Ints(102, "value");
        if (world.dragon_taken || pieces.Any(id => BagCount(id) < 1)) return rsp;
        foreach (int id in pieces)
        {
            AddToBag(id, -1);
            rsp.del_item.Add(new msg_item { itemid = id, count = 1 });
        }
        world.dragon_taken = true;
        msg_Captain captain = new msg_Captain { dataid = world.dragon_captain, skill_step = 1 };
        world.captains.captain_array.Add(captain);
        rsp.captain.Add(captain);
        rsp.result = msg_result_type.OK;
        return rsp;
    }

    // ---- online chest: row n opens after "times" seconds online; reward_tm = seconds counted so far
    uint OlCounted() => (uint)((world.NowMs - Math.Min(world.NowMs, world.ol_since)) / 1000);

    msg_g2c_olreward_load OlRewardLoad() =>
        new msg_g2c_olreward_load { guid = world.guid, server_timestampms = world.NowMs, reward_id = world.ol_reward_id, reward_tm = OlCounted() };

    msg_g2c_olreward_reward OlReward()
    {
        msg_g2c_olreward_reward rsp = new msg_g2c_olreward_reward { guid = world.guid, server_timestampms = world.NowMs, reward_id = world.ol_reward_id, reward_tm = OlCounted() };
        if (world.ol_reward_id <= 0 || !world.timeChestTable.Has(world.ol_reward_id))
            rsp.result = msg_g2c_olreward_reward.status.no_award;
        else if (OlCounted() < world.timeChestTable.Int(world.ol_reward_id, "times"))
            rsp.result = msg_g2c_olreward_reward.status.tm_unenough;
        else
        {
            ActGive(world.timeChestTable, world.ol_reward_id, "resourceid", "resourcenum", "itemsid", "itemsnum", rsp.add_res, rsp.item);
            world.ol_reward_id = world.timeChestTable.Has(world.ol_reward_id + 1) ? world.ol_reward_id + 1 : 0;
            world.ol_since = world.NowMs;
            rsp.reward_id = world.ol_reward_id;
            rsp.reward_tm = 0;
            rsp.money.AddRange(world.player.money);
        }
        return rsp;
    }

    // ---- promotions: the open events (times in seconds), their tasks (task_id / 1000 = the event; state: 1 in progress, 2 reached, 3 taken) and their awards (type << 48 | amount << 16 for resources, type << 48 | id << 16 | count for others)
    msg_g2c_act_load_task ActLoadTask()
    {
        msg_g2c_act_load_task rsp = new msg_g2c_act_load_task();
        rsp.base_info.AddRange(world.acts);
        rsp.base_task.AddRange(world.act_tasks);
        return rsp;
    }

    msg_g2c_act_load_base ActLoadBase(msg_c2g_act_load_base req)
    {
        msg_g2c_act_load_base rsp = new msg_g2c_act_load_base();
        rsp.open_task_act.AddRange(world.open_acts);
        rsp.base_info.AddRange(world.acts.Where(a => a.act_type == req.act_type));
        rsp.base_task.AddRange(world.act_tasks.Where(t => t.task_id / 1000 == req.act_type));
        rsp.shop_tm.AddRange(world.limit_shop_tm);
        rsp.charge_ex.AddRange(world.act_charge_ex);
        return rsp;
    }

    msg_g2c_act_get_award ActGetAward(msg_c2g_act_get_award req)
    {
        msg_g2c_act_get_award rsp = new msg_g2c_act_get_award { result = (AWARD_RESULT)1 };
        msg_act_base_task task = world.act_tasks.FirstOrDefault(t => t.task_id == req.task_id);
        msg_act_base_info act = world.acts.FirstOrDefault(a => task != null && a.act_type == task.task_id / 1000);
        ulong now = world.NowMs / 1000;
        if (task == null || act == null || task.state != 2 || act.process < task.condition || now < act.beg_tm || now >= act.end_tm) return rsp;
        task.state = 3;
        foreach (ulong award in task.award)
        {
            int type = (int)(award >> 48), id = (int)((award >> 16) & 0xFFFFFFFF), num = (int)(award & 0xFFFF);
            if (type < 100)
            {
                world.player.money[type] = (uint)Math.Min((long)world.player.money[type] + id,
                    type < world.player.money_bound.Count && world.player.money_bound[type] > 0 ? world.player.money_bound[type] : uint.MaxValue);
                rsp.reward_res.Add(new msg_RewardRes { res_type = (uint)type, res_num = (uint)id });
            }
            else if (type == 102)
            {
                AddToBag(id, num);
                rsp.item.Add(new msg_item { itemid = id, count = (uint)num, isnew = true });
            }
        }
        rsp.result = AWARD_RESULT.AWARD_OK;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // ---- king's defense attempts: the first costs shareconfig 100061 diamonds, the n-th after it that times
    // 100062/100 * n (the price the panel shows)
    msg_g2c_kingdefence_buy_times KingBuyTimes()
    {
        msg_g2c_kingdefence_buy_times rsp = new msg_g2c_kingdefence_buy_times { result = (EC)1, remain_times = world.king_remain_times, buy_times = world.king_buy_times };
        int price = world.actShareconfigTable.Int(100061, "value");
        if (world.king_buy_times > 0) price *= world.actShareconfigTable.Int(100062, "value") / 100 * (int)world.king_buy_times;
        if (world.player.money[(int)SourceType.Diamond] < price) return rsp;
        world.player.money[(int)SourceType.Diamond] -= (uint)price;
        rsp.result = EC.SUCCESS;
        rsp.remain_times = ++world.king_remain_times;
        rsp.buy_times = ++world.king_buy_times;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // ---- bounty hunt (PVE act point): a refresh (shareconfig 100105 diamonds) deals the next two stages of the pool the
    // player's level opens; the n-th attempt bought costs 100102 * (100103/100)^n diamonds
    msg_g2c_pveact_refresh PveRefresh()
    {
        msg_g2c_pveact_refresh rsp = new msg_g2c_pveact_refresh { guid = world.guid, server_timestampms = world.NowMs };
        uint[] open = world.pve_stages.Where(id => world.pveTable.Int((int)id, "levellv") <= world.player.level).ToArray();
        if (open.Length == 0 || !Pay((int)SourceType.Diamond, (uint)world.actShareconfigTable.Int(100105, "value")))
        {
            rsp.result = open.Length == 0 ? msg_g2c_pveact_refresh.status.failed : msg_g2c_pveact_refresh.status.money_unenough;
            return rsp;
        }
        world.pve_level_ids = Enumerable.Range(0, Math.Min(2, open.Length)).Select(i => open[(world.pve_next + i) % open.Length]).ToList();
        world.pve_next = (world.pve_next + 2) % open.Length;
        rsp.level_ids.AddRange(world.pve_level_ids);
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_pveact_buy_times PveBuyTimes()
    {
        msg_g2c_pveact_buy_times rsp = new msg_g2c_pveact_buy_times { guid = world.guid, server_timestampms = world.NowMs,
            remain_times = world.pve_remain_times, buy_times = world.pve_buy_times };
        double price = world.actShareconfigTable.Int(100102, "value") * Math.Pow(world.actShareconfigTable.Int(100103, "value") / 100.0, world.pve_buy_times);
        if (!Pay((int)SourceType.Diamond, (uint)price))
        {
            rsp.result = msg_g2c_pveact_buy_times.status.money_unenough;
            return rsp;
        }
        rsp.remain_times = ++world.pve_remain_times;
        rsp.buy_times = ++world.pve_buy_times;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // a dealt stage's fight needs an attempt, which its won end takes (11416, sent only for a win; its reply carries the
    // attempts left, the fight's start reply none, so a lost fight leaves them); the won end pays the stage map's resources
    // and items and the stage's rare item (pve rarerewardtype 102)
    msg_g2c_pveact_fight PveFight(msg_c2g_pveact_fight req)
    {
        msg_g2c_pveact_fight rsp = new msg_g2c_pveact_fight { guid = world.guid, server_timestampms = world.NowMs };
        if (!world.pve_level_ids.Contains(req.level_id)) rsp.result = msg_g2c_pveact_fight.status.no_exsit;
        else if (world.pve_remain_times == 0) rsp.result = msg_g2c_pveact_fight.status.no_times;
        else world.pve_fighting = req.level_id;
        return rsp;
    }

    msg_g2c_pveact_result PveResult()
    {
        msg_g2c_pveact_result rsp = new msg_g2c_pveact_result { guid = world.guid, server_timestampms = world.NowMs, remain_times = world.pve_remain_times, level_id = world.pve_fighting };
        if (world.pve_fighting == 0)
        {
            rsp.result = msg_g2c_pveact_result.status.no_start;
            return rsp;
        }
        int level = (int)world.pve_fighting, map = world.pveTable.Int(level, "mapid");
        world.pve_fighting = 0;
        rsp.remain_times = --world.pve_remain_times;
        ActGive(world.mapidTable, map, "gaintype", "gainamount", "-", "-", rsp.reward_res, null);   // the map's items come one each, below
        foreach (int item in world.mapidTable.Ints(map, "gainitems").Where(i => i > 0))
        {
            AddToBag(item, 1);
            rsp.item.Add(new msg_item { itemid = item, count = 1, isnew = true });
        }
        if (world.pveTable.Int(level, "rarerewardtype") == 102)
        {
            int item = world.pveTable.Int(level, "rarerewarditemid"), count = world.pveTable.Int(level, "rarerewarditemnumber");
            AddToBag(item, count);
            rsp.item.Add(new msg_item { itemid = item, count = (uint)count, isnew = true });
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // ---- group stage: the player's group with its scores; a fight (one power) is against the member ranked just above the
    // player (the top one fights the one below) on that member's base; a win adds throne_win_score to the player's score
    List<msg_throne_user> Group() => world.group_users.Append(new msg_throne_user { guid = (uint)world.guid, lv = world.player.level, name = world.player.name,
        photo = world.player.photo_id, score = world.throne_score, scoretm = world.throne_scoretm }).ToList();

    msg_g2c_throne_load_base ThroneLoad()
    {
        msg_g2c_throne_load_base rsp = new msg_g2c_throne_load_base { server_timestampms = (uint)(world.NowMs / 1000), power = world.throne_power, score = world.throne_score };
        rsp.user_data.AddRange(Group());
        return rsp;
    }

    msg_g2c_throne_fight ThroneFight()
    {
        msg_g2c_throne_fight rsp = new msg_g2c_throne_fight { guid = world.guid, server_timestampms = world.NowMs, result = msg_g2c_throne_fight.status.failed };
        List<msg_throne_user> ranked = Group().OrderByDescending(u => u.score).ThenBy(u => u.scoretm).ToList();
        int at = ranked.FindIndex(u => u.guid == (uint)world.guid);
        if (world.throne_power == 0 || ranked.Count < 2) return rsp;
        msg_throne_user target = ranked[at > 0 ? at - 1 : 1];
        world.throne_power--;
        world.throne_target = target.guid;
        rsp.result = msg_g2c_throne_fight.status.succeed;
        rsp.userinfo = new msg_PlayerInfo { guid = target.guid, level = target.lv, name = target.name, photo = target.photo };
        rsp.buildingInfo.AddRange(world.map_pvp_bases.TryGetValue(target.guid, out var b) ? b : new List<msg_PlayerBuildingInfo>());
        rsp.fight_heroes.AddRange(DefenceLoadStatus().hero);
        rsp.fight_captain = FightCaptain();
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_throne_result ThroneResult(msg_c2g_throne_result req)
    {
        msg_g2c_throne_result rsp = new msg_g2c_throne_result { server_timestampms = (uint)(world.NowMs / 1000), result = world.throne_target == 0 ? 1u : 0u };
        if (world.throne_target != 0 && req.is_suc)
        {
            world.throne_score += world.throne_win_score;
            world.throne_scoretm = (uint)(world.NowMs / 1000);
            rsp.add_score = world.throne_win_score;
        }
        world.throne_target = 0;
        rsp.user_data.AddRange(Group());
        return rsp;
    }

    // ---- king's defense from the hub: the guard takes an attempt and starts a run
    // ---- king's defense from the flag: a difficulty (guard rows by grade, open from their castle level) takes an attempt; each
    // wave after the first is asked for by 11407; the end gives the defensereward row of the difficulty's last wave (15th) on a win
    IEnumerable<int> KingDiffs() => Enumerable.Range(1, 99).Where(world.guardTable.Has);
    int CastleLevel() => (int)(world.buildings.First(b => b.data_id / 100 == 101).data_id % 100);
    IEnumerable<uint> KingMagics() => Enumerable.Range(1, 99).Where(world.guardItemTable.Has).Take(3).Select(i => (uint)i);

    msg_g2c_kingdefence_start KingStart(msg_c2g_kingdefence_start req)
    {
        int row = KingDiffs().FirstOrDefault(g => world.guardTable.Int(g, "grade") == req.diff_lv && world.guardTable.Int(g, "level") <= CastleLevel());
        if (row == 0 || world.king_remain_times == 0) return new msg_g2c_kingdefence_start { result = (EC)1 };
        world.king_remain_times--;
        world.king_defenc_id = (uint)row;
        msg_g2c_kingdefence_start rsp = new msg_g2c_kingdefence_start { defenc_id = (uint)row };
        rsp.magic_ids.AddRange(KingMagics());
        return rsp;
    }

    msg_g2c_kingdefence_result KingResult(msg_c2g_kingdefence_result req)
    {
        msg_g2c_kingdefence_result rsp = new msg_g2c_kingdefence_result { charguid = world.guid, server_timestampms = world.NowMs };
        if (world.king_defenc_id == 0) { rsp.result = msg_g2c_kingdefence_result.status.no_challenge; return rsp; }
        if (req.is_win) ActGive(world.defenseRewardTable, world.guardTable.Int((int)world.king_defenc_id, "grade") * 100 + 15, "gaintype", "gainamount", "itemtype", "itemamount", rsp.reward_res, rsp.item);
        world.king_defenc_id = 0;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_kingdefence_fight KingFight()
    {
        if (world.king_defenc_id == 0)
        {
            if (world.king_remain_times == 0) return new msg_g2c_kingdefence_fight { result = 1 };
            world.king_remain_times--;
            world.king_defenc_id = (uint)KingDiffs().First();   // the hub's guard names no row: the run stands on the hub's first (its own first pick)
        }
        msg_g2c_kingdefence_fight next = new msg_g2c_kingdefence_fight { defenc_id = world.king_defenc_id };
        next.magic_ids.AddRange(KingMagics().Select(i => new msg_magicr { magic_id = i }));
        return next;
    }

    // an activity attack's squad: its heroes with their soldiers and the captain in charge
    msg_g2c_attack_load_status AttackLoadStatus()
    {
        msg_g2c_attack_load_status rsp = new msg_g2c_attack_load_status { server_timestampms = (uint)(world.NowMs / 1000) };
        rsp.fight_heroes.AddRange(DefenceLoadStatus().hero);
        rsp.fight_captain = FightCaptain();
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // the squad's heroes with their soldiers and the captain in charge
    msg_g2c_defence_load_status DefenceLoadStatus()
    {
        msg_g2c_defence_load_status rsp = new msg_g2c_defence_load_status { server_timestampms = world.NowMs };
        foreach (msg_Heros h in world.heroes.herosArray.Where(h => world.heroes.fightingids.Contains((int)h.id)))
            rsp.hero.Add(new msg_FightHeroes { hero_id = h.id, soldier_num = h.soldiercount, hero_lv = h.dataid % 100, hero_exp = h.hero_exp });
        rsp.captain = FightCaptain();
        return rsp;
    }
}
