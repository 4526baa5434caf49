// Stand-in for the game's servers: replies of the social area (mail, rankings, friends, friend chat, world and family
// chat), computed from the request and the world.
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;

public partial class Handlers
{
    const int RankPageSize = 10;
    uint chatSeq;

    partial void AddSocialHandlers()
    {
        handlers[(int)c2g_packet_id.packet_c2g_mail_load] = p => MailLoad();
        handlers[(int)c2g_packet_id.packet_c2g_mail_mark_read] = p => MailMarkRead(p.GetProtoData<msg_c2g_mail_mark_read>());
        handlers[(int)c2g_packet_id.packet_c2g_mail_delete] = p => MailDelete(p.GetProtoData<msg_c2g_mail_delete>());
        handlers[(int)c2g_packet_id.packet_c2g_mail_delete_all] = p => MailDeleteAll();
        handlers[(int)c2g_packet_id.packet_c2g_mail_receive] = p => MailReceive(p.GetProtoData<msg_c2g_mail_receive_attachment>());
        handlers[(int)c2g_packet_id.packet_c2g_ranking_single] = p => RankingSingle(p.GetProtoData<msg_c2g_ranking_single>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_rank_list] = p => FamilyRanking();
        handlers[(int)c2g_packet_id.packet_c2g_friend_load] = p => FriendLoad();
        handlers[(int)c2g_packet_id.packet_c2g_friend_maybe] = p => FriendMaybe();
        handlers[(int)c2g_packet_id.packet_c2g_load_other_info_by_guid] = p => FindPlayers(o => o.guid == p.GetProtoData<msg_c2g_load_other_info_by_guid>().tar_guid);
        handlers[(int)c2g_packet_id.packet_c2g_load_other_info_by_name] = p => SearchByName(p.GetProtoData<msg_c2g_load_other_info_by_name>());
        handlers[(int)c2g_packet_id.packet_c2g_friend_req_add] = p => FriendReqAdd(p.GetProtoData<msg_c2g_friend_req_add>());
        handlers[(int)c2g_packet_id.packet_c2g_friend_deal_req] = p => FriendDealReq(p.GetProtoData<msg_c2g_friend_deal_req>());
        handlers[(int)c2g_packet_id.packet_c2g_friend_delete] = p => FriendDelete(p.GetProtoData<msg_c2g_friend_delete>());
        handlers[(int)c2g_packet_id.packet_c2g_friend_send_power] = p => FriendSendPower(p.GetProtoData<msg_c2g_friend_send_power>());
        handlers[(int)c2g_packet_id.packet_c2g_friend_send_chat] = p => FriendChat(p.GetProtoData<msg_c2g_friend_chat>());
        handlers[(int)c2g_packet_id.packet_c2g_chat_send] = p => WorldChatSend(p.GetProtoData<msg_c2g_chat_world_send>());
        handlers[(int)c2g_packet_id.packet_c2g_chat_request] = p => WorldChatRequest();
        handlers[(int)c2g_packet_id.packet_c2g_coc_chat_send] = p => FamilyChatSend(p.GetProtoData<msg_c2g_coc_chat_send>());
        handlers[(int)c2g_packet_id.packet_c2g_check_other_by_guid] = p => CheckOther(p.GetProtoData<msg_c2g_check_other_by_guid>());
        handlers[(int)c2g_packet_id.packet_c2g_friend_fight_play] = p => FriendFight(p.GetProtoData<msg_c2g_friend_fight_play>());
    }

    msg_g2c_mail_load MailLoad()
    {
        msg_g2c_mail_load rsp = new msg_g2c_mail_load();
        rsp.mail.AddRange(world.mails);
        rsp.mailids.AddRange(world.mails.Select(m => m.mailid));
        return rsp;
    }

    msg_g2c_mail_mark_read MailMarkRead(msg_c2g_mail_mark_read req)
    {
        msg_mail mail = world.mails.FirstOrDefault(m => m.mailid == req.mailid);
        if (mail != null && mail.status == 0)
            mail.status = 1;
        return new msg_g2c_mail_mark_read();
    }

    msg_g2c_mail_delete MailDelete(msg_c2g_mail_delete req)
    {
        world.mails.RemoveAll(m => m.mailid == req.mailid);
        return new msg_g2c_mail_delete();
    }

    // Deletes every read mail that holds nothing left to take.
    msg_g2c_mail_delete_all MailDeleteAll()
    {
        msg_g2c_mail_delete_all rsp = new msg_g2c_mail_delete_all();
        List<msg_mail> gone = world.mails.Where(m => m.status != 0 && m.attachments.Count == 0).ToList();
        rsp.mailids.AddRange(gone.Select(m => m.mailid));
        world.mails.RemoveAll(gone.Contains);
        return rsp;
    }

    // Attachment: type << 48 | id << 16 | count; a currency (type < 100) carries its amount in the id part.
    msg_g2c_mail_receive_attachment MailReceive(msg_c2g_mail_receive_attachment req)
    {
        msg_g2c_mail_receive_attachment rsp = new msg_g2c_mail_receive_attachment();
        msg_mail mail = world.mails.FirstOrDefault(m => m.mailid == req.mailid);
        if (mail == null)
            return rsp;
        foreach (ulong a in mail.attachments)
        {
            uint type = (uint)(a >> 48 & 0xFFFF), amount = (uint)(a >> 16 & 0xFFFFFFFF);
            if (type == 104)   // a captain: its data id in the id part
            {
                msg_Captain captain = new msg_Captain { dataid = amount, skill_step = 1 };
                world.captains.captain_array.Add(captain);
                rsp.captain.Add(captain);
            }
            if (type >= 100)
                continue;
            world.player.money[(int)type] += amount;
            rsp.reward_res.Add(new msg_RewardRes { res_type = type, res_num = amount });
        }
        rsp.money.AddRange(world.player.money);
        world.mails.Remove(mail);
        return rsp;
    }

    // The server's players (the player too), most cups first; a page of ten.
    msg_g2c_ranking_single RankingSingle(msg_c2g_ranking_single req)
    {
        OtherPlayer self = new OtherPlayer { guid = world.guid, name = world.player.name, level = world.player.level,
            photo_id = world.player.photo_id, cups = world.player.money[(int)SourceType.Resource_Medal] };
        List<OtherPlayer> ranked = world.others.Append(self).OrderByDescending(o => o.cups).ThenBy(o => o.guid).ToList();
        msg_g2c_ranking_single rsp = new msg_g2c_ranking_single { self_pos = (uint)ranked.IndexOf(self) + 1 };
        for (int i = (int)req.page * RankPageSize; i < Math.Min(ranked.Count, (int)(req.page + 1) * RankPageSize); i++)
        {
            OtherPlayer o = ranked[i];
            rsp.rank_array.Add(new msg_Ranking { guid = (uint)o.guid, pos = (uint)i + 1, level = o.level, player_name = o.name,
                family_icon = o.family_icon, family_name = o.family_name, cups = o.cups, photo_id = o.photo_id });
        }
        return rsp;
    }

    // The server's families, most cups of their members first.
    msg_g2c_coc_rank_list FamilyRanking()
    {
        msg_g2c_coc_rank_list rsp = new msg_g2c_coc_rank_list();
        uint pos = 0;
        foreach (msg_coc_base f in world.families.Select(FamilyBase).OrderByDescending(f => f.sum_cup).ThenBy(f => f.coc_id))
            rsp.coc_arr.Add(new msg_coc_rank { rank_id = ++pos, coc_id = f.coc_id, name = f.name, photo_id = f.photo_id, lv = f.lv, mem_n = f.mem_n, cup = f.sum_cup });
        return rsp;
    }

    // Another player's base to look at (one of the server's players or a raider of the map's logs): who he is (level,
    // name, cups) and his buildings.
    msg_g2c_check_other_by_guid CheckOther(msg_c2g_check_other_by_guid req)
    {
        OtherPlayer o = Other(req.check_guid) ?? world.map_logs.Where(l => l.enemy_guid == req.check_guid).Select(l => new OtherPlayer { guid = l.enemy_guid,
            name = l.enemy_name, level = l.enemy_lev, photo_id = l.enemy_ph, cups = l.enemy_cups }).FirstOrDefault();
        msg_g2c_check_other_by_guid rsp = new msg_g2c_check_other_by_guid { server_timestamps = world.NowMs, result = o == null ? 1u : 0u };
        if (o == null)
            return rsp;
        rsp.check_player = new msg_PlayerInfo { guid = (uint)o.guid, level = o.level, name = o.name, photo = o.photo_id };
        rsp.check_player.money.AddRange(Enumerable.Range(0, world.player.money.Count).Select(i => i == (int)SourceType.Resource_Medal ? o.cups : 0u));
        if (world.map_pvp_bases.TryGetValue((uint)o.guid, out List<msg_PlayerBuildingInfo> b))
            rsp.check_player_build.AddRange(b);
        return rsp;
    }

    // A friendly battle on a friend's base: his buildings, the player's fighting heroes with their soldiers and his captain.
    msg_g2c_friend_fight_play FriendFight(msg_c2g_friend_fight_play req)
    {
        OtherPlayer o = world.friends.Contains(req.tar_guid) ? Other(req.tar_guid) : null;
        msg_g2c_friend_fight_play rsp = new msg_g2c_friend_fight_play { server_timestamps = world.NowMs, result = o == null ? 1u : 0u };
        if (o == null)
            return rsp;
        rsp.playerInfo = new msg_PlayerInfo { guid = (uint)o.guid, level = o.level, name = o.name, photo = o.photo_id };
        if (world.map_pvp_bases.TryGetValue((uint)o.guid, out List<msg_PlayerBuildingInfo> b))
            rsp.buildingInfo.AddRange(b);
        foreach (msg_Heros h in world.heroes.herosArray.Where(h => world.heroes.fightingids.Contains((int)h.id)))
            rsp.HeroInfo.Add(new msg_FightHeroes { hero_id = h.id, soldier_num = h.soldiercount, hero_exp = h.hero_exp });
        rsp.CaptainInfo = FightCaptain();
        return rsp;
    }

    OtherPlayer Other(ulong guid) => world.others.FirstOrDefault(o => o.guid == guid);

    msg_friend_d FriendEntry(OtherPlayer o) => new msg_friend_d { guid = (uint)o.guid, name = o.name, photo_id = o.photo_id,
        partyid = o.family_id, user_lv = o.level, party_name = o.family_name, cup_num = o.cups, party_ph = o.family_icon,
        is_send = world.power_sent.Contains(o.guid) };

    msg_friend_info PlayerEntry(OtherPlayer o) => new msg_friend_info { guid = (uint)o.guid, name = o.name, level = o.level,
        photo_id = o.photo_id, partyid = o.family_id, partyname = o.family_name, cupnum = o.cups, party_photo = o.family_icon };

    msg_g2c_friend_load_info FriendLoad()
    {
        msg_g2c_friend_load_info rsp = new msg_g2c_friend_load_info { server_timestampms = world.NowMs, recv_times = world.power_received };
        rsp.list.AddRange(world.friends.Select(Other).Where(o => o != null).Select(FriendEntry));
        rsp.req.AddRange(world.friend_requests.Select(Other).Where(o => o != null).Select(FriendEntry));
        if (world.friend_lines.Count > 0)   // what friends wrote while the player was away comes once the list is out
        {
            msg_g2c_friend_chat_push lines = new msg_g2c_friend_chat_push();
            lines.chat_msg.AddRange(world.friend_lines);
            world.friend_lines.Clear();
            Push((int)g2c_packet_id.packet_g2c_friend_send_chat_push, lines);
        }
        return rsp;
    }

    // People the player may know: players of the player's level band who are neither friends nor asking.
    msg_g2c_friend_maybe FriendMaybe()
    {
        msg_g2c_friend_maybe rsp = new msg_g2c_friend_maybe();
        rsp.user_info.AddRange(world.others.Where(o => !world.friends.Contains(o.guid) && !world.friend_requests.Contains(o.guid)
            && Math.Abs((int)o.level - (int)world.player.level) <= 10).Select(PlayerEntry));
        return rsp;
    }

    msg_g2c_load_other_info FindPlayers(Func<OtherPlayer, bool> match)
    {
        msg_g2c_load_other_info rsp = new msg_g2c_load_other_info { server_timestamps = world.NowMs };
        rsp.user_data.AddRange(world.others.Where(match).Select(PlayerEntry));
        rsp.result = rsp.user_data.Count == 0 ? 1u : 0u;
        return rsp;
    }

    // Both searches answer with the one reply id 20005 (there is no 20006): sent as the server's own message, no reply of 10006.
    object SearchByName(msg_c2g_load_other_info_by_name req)
    {
        Push((int)g2c_packet_id.packet_g2c_load_other_info, FindPlayers(o => o.name == req.name));
        return null;
    }

    msg_g2c_friend_req_add FriendReqAdd(msg_c2g_friend_req_add req)
    {
        bool ok = Other(req.tar_guid) != null && !world.friends.Contains(req.tar_guid) && world.friends.Count < 50;
        return new msg_g2c_friend_req_add { server_timestampms = world.NowMs, result = ok ? 0u : 1u, tar_guid = (uint)req.tar_guid };
    }

    msg_g2c_friend_deal_req FriendDealReq(msg_c2g_friend_deal_req req)
    {
        bool ok = world.friend_requests.Remove(req.tar_guid);
        if (ok && req.is_agree)
            world.friends.Add(req.tar_guid);
        return new msg_g2c_friend_deal_req { server_timestampms = world.NowMs, result = ok ? 0u : 1u, tar_guid = (uint)req.tar_guid };
    }

    msg_g2c_friend_delete FriendDelete(msg_c2g_friend_delete req)
    {
        bool ok = world.friends.Remove(req.tar_guid);
        return new msg_g2c_friend_delete { server_timestampms = world.NowMs, result = ok ? 0u : 1u, tar_guid = (uint)req.tar_guid };
    }

    msg_g2c_friend_send_power FriendSendPower(msg_c2g_friend_send_power req)
    {
        msg_g2c_friend_send_power rsp = new msg_g2c_friend_send_power { server_timestampms = world.NowMs };
        foreach (ulong guid in req.tar_guid.Where(g => world.friends.Contains(g) && !world.power_sent.Contains(g)))
        {
            world.power_sent.Add(guid);
            rsp.tar_guid.Add(guid);
        }
        return rsp;
    }

    msg_g2c_friend_chat FriendChat(msg_c2g_friend_chat req)
    {
        bool ok = world.friends.Contains(req.tar_guid) && !string.IsNullOrEmpty(req.chat_msg);
        return new msg_g2c_friend_chat { server_timestampms = world.NowMs, result = ok ? 0u : 1u, param = req.param };
    }

    // A sent line joins the world chat; the chat requests hand out what the player has not had yet.
    msg_g2c_chat_world_send WorldChatSend(msg_c2g_chat_world_send req)
    {
        if (string.IsNullOrEmpty(req.msg))
            return new msg_g2c_chat_world_send { result = 1 };
        world.world_chat.Add(new chat_msg { guid = req.guid, msg = req.msg, send_tm = world.NowMs / 1000 << 32 | ++chatSeq,
            photo = (uint)req.photo, name = req.name, lv = (uint)req.lv, coc_id = req.coc_id });
        return new msg_g2c_chat_world_send();
    }

    msg_g2c_chat_world_request WorldChatRequest()
    {
        msg_g2c_chat_world_request rsp = new msg_g2c_chat_world_request();
        rsp.data.AddRange(world.world_chat.Skip(world.world_chat_delivered));
        world.world_chat_delivered = world.world_chat.Count;
        return rsp;
    }

    // A family line goes out to the family's members (the player too) as a push.
    msg_g2c_coc_chat_send FamilyChatSend(msg_c2g_coc_chat_send req)
    {
        msg_g2c_coc_chat_send rsp = new msg_g2c_coc_chat_send { guid = world.guid, server_timestampms = world.NowMs };
        msg_coc_member me = Me(MyFamily());
        if (me == null || string.IsNullOrEmpty(req.msg))
        {
            rsp.result = me == null ? msg_g2c_coc_chat_send.status.no_coc : msg_g2c_coc_chat_send.status.failed;
            return rsp;
        }
        msg_coc_chat_msg line = new msg_coc_chat_msg { msg_type = 1, msg_data = req.msg, msg_tm = world.NowMs / 1000, user_guid = world.guid,
            user_lv = world.player.level, user_name = world.player.name, user_ph = world.player.photo_id, user_post = me.post };
        msg_g2c_coc_chat_sync_push push = new msg_g2c_coc_chat_sync_push { guid = world.guid, server_timestampms = rsp.server_timestampms };
        push.chat_msg_info.Add(line);
        MyFamily().chat.Add(line);
        Push((int)g2c_packet_id.packet_g2c_coc_chat_sync_push, push);
        return rsp;
    }
}
