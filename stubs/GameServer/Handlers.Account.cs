// Stand-in for the game's servers: replies of the account area (settings, rename, photo, gift codes, feedback,
// tutorial guide, GM commands), computed from the request and the world.
using System;
using NetProto;

public partial class Handlers
{
    const msg_result_type Refused = (msg_result_type)1;

    partial void AddAccountHandlers()
    {
        handlers[(int)c2g_packet_id.packet_c2g_change_name] = p => ChangeName(p.GetProtoData<msg_c2g_change_name>());
        handlers[(int)c2g_packet_id.packet_c2g_change_photo] = p => ChangePhoto(p.GetProtoData<msg_c2g_change_photo>());
        handlers[(int)c2g_packet_id.packet_c2g_use_gift_code] = p => UseGiftCode(p.GetProtoData<msg_c2g_use_gift_code>());
        handlers[(int)c2g_packet_id.packet_c2g_user_feedback_send] = p => SendFeedback(p.GetProtoData<msg_c2g_user_feedback_send>());
        handlers[(int)c2g_packet_id.packet_c2g_load_custom_service] = p => world.custom_service;
        handlers[(int)c2g_packet_id.packet_c2g_guide_load] = p => GuideLoad();
        handlers[(int)c2g_packet_id.packet_c2g_guide_chapter_completed] = p => GuideChapterCompleted(p.GetProtoData<msg_c2g_guide_chapter_completed>());
        handlers[(int)c2g_packet_id.packet_c2g_newbie_battle] = p => NewbieBattle();
        handlers[(int)c2g_packet_id.packet_c2g_execute_gm_cmd] = p => ExecuteGmCmd(p.GetProtoData<msg_c2g_execute_gm_cmd>());
    }

    uint Now() => (uint)(world.NowMs / 1000);

    msg_g2c_change_name ChangeName(msg_c2g_change_name req)
    {
        uint cost = world.player.name.Contains("#") ? 0 : world.rename_cost;
        msg_g2c_change_name rsp = new msg_g2c_change_name { result = Refused, name = world.player.name };
        if (!string.IsNullOrEmpty(req.name) && !req.name.Contains("#") && world.player.money[0] >= cost)
        {
            world.player.money[0] -= cost;
            world.player.name = req.name;
            rsp.result = msg_result_type.OK;
            rsp.name = req.name;
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_change_photo ChangePhoto(msg_c2g_change_photo req)
    {
        bool ok = world.player.photo_ids.Contains(req.photo);
        if (ok) world.player.photo_id = req.photo;
        return new msg_g2c_change_photo { result = ok ? msg_result_type.OK : Refused, photo = world.player.photo_id, server_timestamps = Now() };
    }

    msg_g2c_use_gift_code UseGiftCode(msg_c2g_use_gift_code req)
    {
        string code = (req.code ?? "").Trim().ToUpperInvariant();
        msg_g2c_use_gift_code gift;
        if (!world.gift_codes.TryGetValue(code, out gift) || world.used_gift_codes.Contains(code))
            return new msg_g2c_use_gift_code { result = Refused };
        world.used_gift_codes.Add(code);
        msg_g2c_use_gift_code rsp = new msg_g2c_use_gift_code { result = msg_result_type.OK };
        rsp.item.AddRange(gift.item);
        rsp.hero.AddRange(gift.hero);
        rsp.treasure.AddRange(gift.treasure);
        rsp.trap.AddRange(gift.trap);
        return rsp;
    }

    msg_g2c_user_feedback_send SendFeedback(msg_c2g_user_feedback_send req)
    {
        uint id = (uint)world.feedbacks.Count + 1;
        msg_feedback feedback = new msg_feedback { id = id, feedback = req.feedback, respond = "" };
        world.feedbacks.Add(feedback);
        Later(TimeSpan.FromSeconds(world.feedback_respond_after_s), () =>
        {
            feedback.respond = world.feedback_respond;
            msg_g2c_user_feedback_push push = new msg_g2c_user_feedback_push();
            push.msg.Add(feedback);
            Push(NetMsgNo.msg_g2c_user_feedback_push, push);
        });
        return new msg_g2c_user_feedback_send { result = msg_g2c_user_feedback_send.status.succeed, id = id, server_timestampms = Now() };
    }

    msg_g2c_guide_load GuideLoad()
    {
        msg_g2c_guide_load rsp = new msg_g2c_guide_load();
        rsp.chapters.AddRange(world.guide_chapters);
        return rsp;
    }

    msg_g2c_guide_chapter_completed GuideChapterCompleted(msg_c2g_guide_chapter_completed req)
    {
        if (!world.guide_chapters.Contains(req.chapter)) world.guide_chapters.Add(req.chapter);
        return new msg_g2c_guide_chapter_completed { result = 0, chapter = req.chapter };
    }

    // the guide's first battle (GuideGroupEnum.FirstFight = 1) is done: its chapter is kept; once only, it gives newbie_reward
    msg_g2c_newbie_battle NewbieBattle()
    {
        msg_g2c_newbie_battle rsp = new msg_g2c_newbie_battle { server_timestamps = Now(), result = 1 };
        if (!world.guide_chapters.Contains(1)) world.guide_chapters.Add(1);
        if (!world.newbie_battle_done)
        {
            world.newbie_battle_done = true;
            rsp.result = 0;
            rsp.reward_res.AddRange(world.newbie_reward.reward_res);
            rsp.reward_item.AddRange(world.newbie_reward.reward_item);
            rsp.reward_treasure.AddRange(world.newbie_reward.reward_treasure);
            rsp.reward_trap_totem.AddRange(world.newbie_reward.reward_trap_totem);
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // GM commands: "money INDEX AMOUNT" sets a currency (pushed to the game); anything else does nothing
    msg_g2c_execute_gm_cmd ExecuteGmCmd(msg_c2g_execute_gm_cmd req)
    {
        string[] words = (req.cmd ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
        uint a, b;
        if (words.Length == 3 && words[0] == "money" && uint.TryParse(words[1], out a) && uint.TryParse(words[2], out b) && a < world.player.money.Count)
        {
            world.player.money[(int)a] = b;
            msg_g2c_money_data_sync_push sync = new msg_g2c_money_data_sync_push();
            sync.money.AddRange(world.player.money);
            Push(NetMsgNo.msg_g2c_money_data_sync_push, sync);
        }
        return new msg_g2c_execute_gm_cmd { server_timestamps = Now() };
    }
}
