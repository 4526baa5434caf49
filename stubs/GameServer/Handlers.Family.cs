// Stand-in for the game's servers: replies of the family area (load, create, join, exit, join requests, search,
// members, posts, kicks, edit, sign-in and its box, donations, technologies, building and treasure assist requests,
// the campaign's load and score boxes, the domain, its war record, the war's sign-up, enemy, fights and rewards) and its
// pushes (at login the player's family and post; "family data valid" after joining; member changes; the war's state),
// computed from the request, the world's families and the game's tables.
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Base;
using NetProto;

public partial class Handlers
{
    const uint FamilyOwner = 0, AssistMax = 5, FamilyNewsJoined = 1001, FamilyNewsLeft = 1002;   // family_new ids

    partial void AddFamilyHandlers()
    {
        Func<NetPackage, object> check = handlers[(int)c2g_packet_id.packet_c2g_login_check];
        handlers[(int)c2g_packet_id.packet_c2g_login_check] = p => { object r = check(p); if (((msg_g2c_login_check)r).result == 0) FamilyLoginPush(); return r; };
        handlers[(int)c2g_packet_id.packet_c2g_coc_load_base] = p => FamilyLoadBase();
        handlers[(int)c2g_packet_id.packet_c2g_coc_create] = p => FamilyCreate(p.GetProtoData<msg_c2g_coc_create>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_join] = p => FamilyJoin(p.GetProtoData<msg_c2g_coc_join>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_exit] = p => FamilyExit();
        handlers[(int)c2g_packet_id.packet_c2g_coc_chat_load] = p => FamilyChatLoad();
        handlers[(int)c2g_packet_id.packet_c2g_coc_req_agree] = p => FamilyAgree(p.GetProtoData<msg_c2g_coc_req_agree>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_req_refuse] = p => FamilyRefuse(p.GetProtoData<msg_c2g_coc_req_refuse>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_search] = p => FamilySearch(p.GetProtoData<msg_c2g_coc_search>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_search_by_id] = p => FamilySearchById(p.GetProtoData<msg_c2g_coc_search_by_id>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_rand_list] = p => FamilyRandList();
        handlers[(int)c2g_packet_id.packet_c2g_coc_member_list] = p => FamilyMemberList(p.GetProtoData<msg_c2g_coc_member_list>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_change_base] = p => FamilyChangeBase(p.GetProtoData<msg_c2g_coc_change_base>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_change_post] = p => FamilyChangePost(p.GetProtoData<msg_c2g_coc_change_post>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_kick_member] = p => FamilyKick(p.GetProtoData<msg_c2g_coc_kick_member>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_sign_in] = p => FamilySignIn();
        handlers[(int)c2g_packet_id.packet_c2g_coc_sign_award] = p => FamilySignAward();
        handlers[(int)c2g_packet_id.packet_c2g_coc_donate] = p => FamilyDonate(p.GetProtoData<msg_c2g_coc_donate>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_tech_list] = p => FamilyTechList(p.GetProtoData<msg_c2g_coc_tech_list>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_tech_lvup] = p => FamilyTechLvup(p.GetProtoData<msg_c2g_coc_tech_lvup>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_tech_study] = p => FamilyTechStudy(p.GetProtoData<msg_c2g_coc_tech_study>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_ass_build_load] = p => AssBuildLoad();
        handlers[(int)c2g_packet_id.packet_c2g_coc_ass_build_request] = p => AssBuildRequest(p.GetProtoData<msg_c2g_coc_ass_build_request>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_ass_build_respond] = p => AssBuildRespond(p.GetProtoData<msg_c2g_coc_ass_build_respond>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_ass_trea_load] = p => AssTreaLoad();
        handlers[(int)c2g_packet_id.packet_c2g_coc_ass_trea_request] = p => AssTreaRequest(p.GetProtoData<msg_c2g_coc_ass_trea_request>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_ass_trea_respond] = p => AssTreaRespond(p.GetProtoData<msg_c2g_coc_ass_trea_respond>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_combat_pve_load] = p => PveLoad();
        handlers[(int)c2g_packet_id.packet_c2g_coc_combat_pve_begin] = p => PveBegin(p.GetProtoData<msg_c2g_coc_combat_pve_begin>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_combat_pve_end] = p => PveEnd(p.GetProtoData<msg_c2g_coc_combat_pve_end>());
        handlers[11501] = p => AttackCalc(p.GetProtoData<msg_c2g_attack_calc_result>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_my_manor_load] = p => ManorLoad();
        handlers[(int)c2g_packet_id.packet_c2g_coc_my_manor_set_mem] = p => ManorSetMem(p.GetProtoData<msg_c2g_coc_my_manor_set_mem>());
        handlers[12392] = p => GvgRecords();
        handlers[(int)c2g_packet_id.packet_c2g_coc_kgvg_load] = p => KgvgLoad();
        handlers[(int)c2g_packet_id.packet_c2g_coc_kgvg_sign_up] = p => KgvgSignUp();
        handlers[(int)c2g_packet_id.packet_c2g_coc_kgvg_fight_begin] = p => KgvgFightBegin(p.GetProtoData<msg_c2g_coc_kgvg_fight_begin>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_kgvg_fight_end] = p => KgvgFightEnd(p.GetProtoData<msg_c2g_coc_kgvg_fight_end>());
        handlers[(int)c2g_packet_id.packet_c2g_coc_kgvg_reward] = p => KgvgReward();
        handlers[(int)c2g_packet_id.packet_c2g_coc_combat_score_reward] = p => PveScoreReward(p.GetProtoData<msg_c2g_coc_combat_score_reward>());
    }

    Family FamilyById(uint id) => world.families.FirstOrDefault(f => f.base_info.coc_id == id);
    Family MyFamily() => FamilyById(world.my_coc_id);
    msg_coc_member Me(Family f) => f?.members.FirstOrDefault(m => m.guid == world.guid);
    bool MayManage(Family f, string right) => Me(f) is msg_coc_member me && world.familyPeopleTable.Int((int)me.post, right) == 1;
    uint Cups() => world.player.money[(int)SourceType.HONOR];
    int FamilyCap(Family f) => world.familyTable.Int((int)f.base_info.lv, "family_people");

    // The family's figures as the player sees them (member count from its members).
    msg_coc_base FamilyBase(Family f)
    {
        f.base_info.mem_n = (uint)f.members.Count;
        f.base_info.sum_cup = (uint)f.members.Sum(m => m.cup);
        return f.base_info;
    }

    msg_coc_simple FamilySimple(Family f)
    {
        msg_coc_base b = FamilyBase(f);
        return new msg_coc_simple { coc_id = b.coc_id, name = b.name, photo_id = b.photo_id, lv = b.lv, mem_n = b.mem_n, cup = b.sum_cup, join_type = b.join_type };
    }

    msg_coc_member NewMember(uint post) => new msg_coc_member { guid = world.guid, name = world.player.name, lv = world.player.level,
        photo_id = world.player.photo_id, cup = Cups(), post = post, join_tm = (uint)(world.NowMs / 1000) };

    // A family event (a family_new template and its parameters) goes into the family's chat.
    void FamilyEvent(Family f, uint news, string param) => f.chat.Add(new msg_coc_chat_msg { msg_type = news, msg_data = param, msg_tm = world.NowMs / 1000 });

    void FamilyEnter(Family f, uint post)
    {
        f.members.Add(NewMember(post));
        FamilyEvent(f, FamilyNewsJoined, world.player.name);
        f.reqers.RemoveAll(r => r.guid == world.guid);
        world.my_coc_id = f.base_info.coc_id;
        world.join_coc_tm = (uint)(world.NowMs / 1000);
        world.is_sign = world.is_sign_award = false;
    }

    // At login the server tells a member's game his family and post, and that its data is ready to load.
    void FamilyLoginPush()
    {
        Family f = MyFamily();
        if (f == null) return;
        msg_g2c_coc_base_info_push push = new msg_g2c_coc_base_info_push { guid = world.guid, server_timestampms = world.NowMs, coc_id = f.base_info.coc_id,
            name = f.base_info.name, lv = f.base_info.lv, photo_id = f.base_info.photo_id, post = Me(f).post };
        Later(TimeSpan.FromMilliseconds(50), () =>   // once the game's login has gone on to its next request
        {
            Push((int)g2c_packet_id.packet_g2c_coc_base_info_push, push);
            Push((int)g2c_packet_id.packet_g2c_coc_on_data_valid, new msg_g2c_coc_on_data_valid { guid = world.guid, server_timestampms = world.NowMs });
        });
    }

    msg_g2c_coc_load_base FamilyLoadBase()
    {
        Family f = MyFamily();
        msg_g2c_coc_load_base rsp = new msg_g2c_coc_load_base { guid = world.guid, server_timestampms = world.NowMs, result = msg_g2c_coc_load_base.status.no_coc };
        if (f == null) return rsp;
        rsp.result = msg_g2c_coc_load_base.status.succeed;
        rsp.base_info = FamilyBase(f);
        rsp.is_sign = world.is_sign;
        rsp.is_sign_award = world.is_sign_award;
        rsp.donate_nl = world.donate_nl;
        rsp.donate_sp = world.donate_sp;
        rsp.join_coc_tm = world.join_coc_tm;
        rsp.news_info.AddRange(f.news);
        return rsp;
    }

    msg_g2c_coc_create FamilyCreate(msg_c2g_coc_create req)
    {
        msg_g2c_coc_create rsp = new msg_g2c_coc_create { guid = world.guid, server_timestampms = world.NowMs };
        if (MyFamily() != null) rsp.result = msg_g2c_coc_create.status.have_coc;
        else if (string.IsNullOrEmpty(req.name) || world.families.Any(f => f.base_info.name == req.name)) rsp.result = msg_g2c_coc_create.status.failed;
        else
        {
            Family f = new Family { base_info = new msg_coc_base { coc_id = world.next_coc_id++, name = req.name, photo_id = req.photo_id, lv = 1,
                join_type = req.join_type, join_cup = req.join_cup, declaration = req.declaration ?? "" } };
            f.tech.AddRange(world.families.SelectMany(x => x.tech).Select(t => t.coc_tech_id / 100).Distinct().Select(l => new msg_coc_tech { coc_tech_id = l * 100 + 1, char_tech_id = l * 100 }));
            world.families.Add(f);
            FamilyEnter(f, FamilyOwner);
            rsp.base_info = FamilyBase(f);
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_coc_join FamilyJoin(msg_c2g_coc_join req)
    {
        msg_g2c_coc_join rsp = new msg_g2c_coc_join { guid = world.guid, server_timestampms = world.NowMs, coc_id = req.coc_id };
        Family f = FamilyById(req.coc_id);
        if (MyFamily() != null) rsp.result = msg_g2c_coc_join.status.have_coc;
        else if (f == null) rsp.result = msg_g2c_coc_join.status.invalid_id;
        else if (f.members.Count >= FamilyCap(f)) rsp.result = msg_g2c_coc_join.status.full_load;
        else if (Cups() < f.base_info.join_cup) rsp.result = msg_g2c_coc_join.status.cup_unenough;
        else if (f.base_info.join_type == (uint)FamilyJoinType.Close) rsp.result = msg_g2c_coc_join.status.failed;
        else if (f.base_info.join_type == (uint)FamilyJoinType.NeedAgree)
        {
            if (f.reqers.All(r => r.guid != world.guid))
                f.reqers.Add(new msg_coc_reqer { guid = world.guid, name = world.player.name, lv = world.player.level, photo_id = world.player.photo_id, cup = Cups() });
            rsp.result = msg_g2c_coc_join.status.succeed_req;
        }
        else
        {
            FamilyEnter(f, (uint)world.familyShareconfigTable.Int((int)ShareConfigID.FAMILY_JOIN_DEFAULT_POST, "value"));
            rsp.result = msg_g2c_coc_join.status.succeed;
            Push((int)g2c_packet_id.packet_g2c_coc_on_data_valid, new msg_g2c_coc_on_data_valid { guid = world.guid, server_timestampms = world.NowMs });
        }
        return rsp;
    }

    msg_g2c_coc_exit FamilyExit()
    {
        msg_g2c_coc_exit rsp = new msg_g2c_coc_exit { guid = world.guid, server_timestampms = world.NowMs };
        Family f = MyFamily();
        if (f == null) rsp.result = msg_g2c_coc_exit.status.no_coc;
        else if (Me(f).post == FamilyOwner && f.members.Count > 1) rsp.result = msg_g2c_coc_exit.status.need_trans;
        else
        {
            f.members.Remove(Me(f));
            FamilyEvent(f, FamilyNewsLeft, world.player.name);
            if (f.members.Count == 0) world.families.Remove(f);
            world.my_coc_id = 0;
            rsp.result = msg_g2c_coc_exit.status.succeed;
        }
        return rsp;
    }

    // The family chat's earlier lines and events.
    msg_g2c_coc_chat_load FamilyChatLoad()
    {
        Family f = MyFamily();
        msg_g2c_coc_chat_load rsp = new msg_g2c_coc_chat_load { result = f == null ? msg_g2c_coc_chat_load.status.no_coc : msg_g2c_coc_chat_load.status.succeed };
        if (f != null) rsp.chat_msg_info.AddRange(f.chat);
        return rsp;
    }

    msg_g2c_coc_req_agree FamilyAgree(msg_c2g_coc_req_agree req)
    {
        msg_g2c_coc_req_agree rsp = new msg_g2c_coc_req_agree { guid = world.guid, server_timestampms = world.NowMs, tar_guid = req.tar_guid };
        Family f = MyFamily();
        msg_coc_reqer r = f?.reqers.FirstOrDefault(x => x.guid == req.tar_guid);
        if (!MayManage(f, "manage_join")) rsp.result = msg_g2c_coc_req_agree.status.no_permission;
        else if (r == null) rsp.result = msg_g2c_coc_req_agree.status.failed;
        else if (f.members.Count >= FamilyCap(f)) rsp.result = msg_g2c_coc_req_agree.status.full_load;
        else
        {
            f.reqers.Remove(r);
            msg_coc_member m = new msg_coc_member { guid = r.guid, name = r.name, lv = r.lv, photo_id = r.photo_id, cup = r.cup,
                post = (uint)world.familyShareconfigTable.Int((int)ShareConfigID.FAMILY_JOIN_DEFAULT_POST, "value"), join_tm = (uint)(world.NowMs / 1000) };
            f.members.Add(m);
            FamilyEvent(f, FamilyNewsJoined, m.name);
            rsp.result = msg_g2c_coc_req_agree.status.succeed;
            FamilyMemberPush(m, 0);
        }
        return rsp;
    }

    msg_g2c_coc_req_refuse FamilyRefuse(msg_c2g_coc_req_refuse req)
    {
        msg_g2c_coc_req_refuse rsp = new msg_g2c_coc_req_refuse { guid = world.guid, server_timestampms = world.NowMs, tar_guid = req.tar_guid };
        Family f = MyFamily();
        if (!MayManage(f, "manage_join")) rsp.result = msg_g2c_coc_req_refuse.status.no_permission;
        else if (f.reqers.RemoveAll(x => x.guid == req.tar_guid) == 0) rsp.result = msg_g2c_coc_req_refuse.status.failed;
        else Push((int)g2c_packet_id.packet_g2c_coc_reqer_sync_push, new msg_g2c_coc_reqer_sync_push { guid = world.guid, server_timestampms = world.NowMs, del_reqer = { req.tar_guid } });
        return rsp;
    }

    // Families of at least the level and cups asked for and at most the members, whose name holds the text; "can join" leaves out
    // the closed and full ones and those asking more cups than the player has.
    msg_g2c_coc_search FamilySearch(msg_c2g_coc_search req)
    {
        msg_g2c_coc_search rsp = new msg_g2c_coc_search { guid = world.guid, server_timestampms = world.NowMs };
        foreach (Family f in world.families)
        {
            msg_coc_base b = FamilyBase(f);
            if (b.lv < req.lv || b.sum_cup < req.cup || b.mem_n > req.mem) continue;
            if (!string.IsNullOrEmpty(req.name) && b.name.IndexOf(req.name, StringComparison.OrdinalIgnoreCase) < 0) continue;
            if (req.filter_falg == 1 && (b.join_type == (uint)FamilyJoinType.Close || b.mem_n >= FamilyCap(f) || b.join_cup > Cups())) continue;
            rsp.coc_arr.Add(FamilySimple(f));
        }
        return rsp;
    }

    msg_g2c_coc_search_by_id FamilySearchById(msg_c2g_coc_search_by_id req)
    {
        Family f = FamilyById(req.coc_id);
        return f == null ? new msg_g2c_coc_search_by_id { result = 1 } : new msg_g2c_coc_search_by_id { base_info = FamilyBase(f) };
    }

    // Families the player may join, in random order.
    msg_g2c_coc_rand_list FamilyRandList()
    {
        msg_g2c_coc_rand_list rsp = new msg_g2c_coc_rand_list();
        rsp.coc_arr.AddRange(world.families.Where(f => f.base_info.coc_id != world.my_coc_id && f.base_info.join_type != (uint)FamilyJoinType.Close && f.members.Count < FamilyCap(f))
            .OrderBy(f => random.Next()).Select(FamilySimple));
        return rsp;
    }

    msg_g2c_coc_member_list FamilyMemberList(msg_c2g_coc_member_list req)
    {
        msg_g2c_coc_member_list rsp = new msg_g2c_coc_member_list();
        Family f = FamilyById(req.coc_id);
        if (f == null) return rsp;
        rsp.member.AddRange(f.members);
        if (f == MyFamily()) rsp.reqer.AddRange(f.reqers);
        return rsp;
    }

    msg_g2c_coc_change_base FamilyChangeBase(msg_c2g_coc_change_base req)
    {
        Family f = MyFamily();
        if (!MayManage(f, "manage_infor")) return new msg_g2c_coc_change_base { result = (msg_g2c_coc_change_base.status)1 };
        f.base_info.photo_id = req.photo_id;
        f.base_info.join_type = req.join_type;
        f.base_info.declaration = req.declaration ?? "";
        f.base_info.join_cup = req.join_cup;
        return new msg_g2c_coc_change_base { base_info = FamilyBase(f) };
    }

    // An officer may give a lower member any post below his own; the leader hands over leadership and becomes an elder.
    msg_g2c_coc_change_post FamilyChangePost(msg_c2g_coc_change_post req)
    {
        Family f = MyFamily();
        msg_coc_member me = Me(f), tar = f?.members.FirstOrDefault(m => m.guid == req.tar_guid);
        msg_g2c_coc_change_post rsp = new msg_g2c_coc_change_post { result = 1, post = me?.post ?? 0, tar_guid = req.tar_guid, tar_post = tar?.post ?? 0 };
        if (!MayManage(f, "manage_people") || tar == null || tar == me || tar.post <= me.post || req.post < me.post || !world.familyPeopleTable.Has((int)req.post)) return rsp;
        if (req.post == FamilyOwner) me.post = FamilyOwner + 1;
        tar.post = req.post;
        rsp.result = 0;
        rsp.post = me.post;
        rsp.tar_post = tar.post;
        return rsp;
    }

    // An officer removes a member of a lower post; the family's members learn of it.
    msg_g2c_coc_kick_member FamilyKick(msg_c2g_coc_kick_member req)
    {
        Family f = MyFamily();
        msg_coc_member me = Me(f), tar = f?.members.FirstOrDefault(m => m.guid == req.tar_guid);
        if (!MayManage(f, "manage_people") || tar == null || tar.post <= me.post) return new msg_g2c_coc_kick_member { tar_guid = req.tar_guid, result = 1 };
        f.members.Remove(tar);
        FamilyMemberPush(null, tar.guid);
        return new msg_g2c_coc_kick_member { tar_guid = tar.guid };
    }

    // The family's member list changed (one in, or one out): the server tells the members' games.
    void FamilyMemberPush(msg_coc_member added, ulong removed)
    {
        msg_g2c_coc_member_sync_push push = new msg_g2c_coc_member_sync_push { guid = world.guid, server_timestampms = world.NowMs };
        if (added != null) push.add_member.Add(added);
        if (removed != 0) push.del_member.Add(removed);
        Push((int)g2c_packet_id.packet_g2c_coc_member_sync_push, push);
    }

    void FamilyGive(IEnumerable<msg_RewardRes> rewards)
    {
        foreach (msg_RewardRes r in rewards) TownGain((int)r.res_type, (int)r.res_num);
    }

    msg_g2c_coc_sign_in FamilySignIn()
    {
        Family f = MyFamily();
        msg_g2c_coc_sign_in rsp = new msg_g2c_coc_sign_in { result = f == null ? 2u : world.is_sign ? 1u : 0u };
        if (rsp.result == 0)
        {
            world.is_sign = true;
            f.base_info.sign_mem++;
            FamilyGive(world.sign_reward);
            rsp.add_money.AddRange(world.sign_reward);
            rsp.base_info = FamilyBase(f);
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // The box opens once the player has signed in and enough members (family_sign of the family's level) have.
    msg_g2c_coc_sign_award FamilySignAward()
    {
        Family f = MyFamily();
        msg_g2c_coc_sign_award rsp = new msg_g2c_coc_sign_award { guid = world.guid, server_timestampms = world.NowMs };
        if (f == null) rsp.result = msg_g2c_coc_sign_award.status.failed;
        else if (!world.is_sign) rsp.result = msg_g2c_coc_sign_award.status.not_sign_in;
        else if (world.is_sign_award) rsp.result = msg_g2c_coc_sign_award.status.have_award;
        else if (f.base_info.sign_mem < world.familyTable.Int((int)f.base_info.lv, "family_sign")) rsp.result = msg_g2c_coc_sign_award.status.not_opend;
        else
        {
            world.is_sign_award = true;
            FamilyGive(world.sign_box_reward);
            rsp.add_money.AddRange(world.sign_box_reward);
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Type 0 pays the town hall's donate_cost of its donate_resource, type 1 its donate_diamondcost in diamonds, each up
    // to its daily count (shareconfig 100158 / 100159); it gives contribution, and the family exp and prosperity
    // (a level once the exp reaches the next level's family_exp).
    msg_g2c_coc_donate FamilyDonate(msg_c2g_coc_donate req)
    {
        Family f = MyFamily();
        msg_g2c_coc_donate rsp = new msg_g2c_coc_donate { guid = world.guid, server_timestampms = world.NowMs, donate_t = req.donate_t };
        int hall = (int)world.buildings.First(b => world.commonTable.Has((int)b.data_id)).data_id, t = req.donate_t == 0 ? 0 : 1;
        int type = t == 0 ? world.commonTable.Int(hall, "donate_resource") : (int)SourceType.Diamond;
        int cost = world.commonTable.Int(hall, t == 0 ? "donate_cost" : "donate_diamondcost");
        uint done = t == 0 ? world.donate_nl : world.donate_sp;
        if (f == null) rsp.result = msg_g2c_coc_donate.status.no_permission;
        else if (done >= world.familyShareconfigTable.Int(t == 0 ? 100158 : 100159, "value")) rsp.result = msg_g2c_coc_donate.status.no_times;
        else if (!TownPay(new[] { type }, new[] { cost })) rsp.result = msg_g2c_coc_donate.status.money_unenough;
        else
        {
            done++;
            if (t == 0) world.donate_nl = done; else world.donate_sp = done;
            uint gain = world.donate_gain[t];
            TownGain((int)SourceType.Coc_Donate, (int)gain);
            rsp.add_money.Add(new msg_RewardRes { res_type = (uint)SourceType.Coc_Donate, res_num = gain });
            f.base_info.prosperity += gain;
            f.base_info.coc_exp += gain;
            while (world.familyTable.Has((int)f.base_info.lv + 1) && f.base_info.coc_exp >= world.familyTable.Int((int)f.base_info.lv + 1, "family_exp"))
                f.base_info.lv++;
            rsp.base_info = FamilyBase(f);
        }
        rsp.donate_times = t == 0 ? world.donate_nl : world.donate_sp;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_coc_tech_list FamilyTechList(msg_c2g_coc_tech_list req)
    {
        Family f = FamilyById(req.coc_id);
        msg_g2c_coc_tech_list rsp = new msg_g2c_coc_tech_list { guid = world.guid, server_timestampms = world.NowMs, coc_id = req.coc_id,
            result = f == null ? msg_g2c_coc_tech_list.status.invalid_id : msg_g2c_coc_tech_list.status.succeed };
        if (f != null) rsp.tech.AddRange(f.tech);
        return rsp;
    }

    // An officer raises a technology's cap (below the family's level) with the family's resources (techmax_resource:
    // 0 prosperity, 1 family exp) named on the next level's row.
    msg_g2c_coc_tech_lvup FamilyTechLvup(msg_c2g_coc_tech_lvup req)
    {
        Family f = MyFamily();
        msg_coc_tech tech = f?.tech.FirstOrDefault(x => x.coc_tech_id == req.tech_id);
        msg_g2c_coc_tech_lvup rsp = new msg_g2c_coc_tech_lvup { guid = world.guid, server_timestampms = world.NowMs, coc_tech_id = req.tech_id };
        int next = (int)req.tech_id + 1;
        if (tech == null || !world.familyTechTable.Has(next)) rsp.result = msg_g2c_coc_tech_lvup.status.invalid_id;
        else if (!MayManage(f, "manage_tech")) rsp.result = msg_g2c_coc_tech_lvup.status.no_permission;
        else if (f.base_info.lv <= tech.coc_tech_id % 100) rsp.result = msg_g2c_coc_tech_lvup.status.level_limit;
        else
        {
            int[] res = world.familyTechTable.Ints(next, "techmax_resource"), cost = world.familyTechTable.Ints(next, "techmax_cost");
            uint Have(int r) => r == 0 ? f.base_info.prosperity : f.base_info.coc_exp;
            if (res.Select((r, i) => Have(r) < cost[i]).Any(x => x)) rsp.result = msg_g2c_coc_tech_lvup.status.money_unenough;
            else
            {
                for (int i = 0; i < res.Length; i++)
                    if (res[i] == 0) f.base_info.prosperity -= (uint)cost[i]; else f.base_info.coc_exp -= (uint)cost[i];
                rsp.coc_tech_id = ++tech.coc_tech_id;
            }
        }
        if (f != null) rsp.base_info = FamilyBase(f);
        return rsp;
    }

    // A member studies his own level of a technology up to the family's cap, paying tech_cost of tech_resource.
    msg_g2c_coc_tech_study FamilyTechStudy(msg_c2g_coc_tech_study req)
    {
        Family f = MyFamily();
        msg_coc_tech tech = f?.tech.FirstOrDefault(x => x.char_tech_id == req.tech_id);
        msg_g2c_coc_tech_study rsp = new msg_g2c_coc_tech_study { guid = world.guid, server_timestampms = world.NowMs, char_tech_id = req.tech_id };
        int next = (int)req.tech_id + 1;
        if (f == null) rsp.result = msg_g2c_coc_tech_study.status.no_coc;
        else if (tech == null || !world.familyTechTable.Has(next)) rsp.result = msg_g2c_coc_tech_study.status.invalid_id;
        else if (tech.char_tech_id % 100 >= tech.coc_tech_id % 100) rsp.result = msg_g2c_coc_tech_study.status.level_limit;
        else if (!TownPay(world.familyTechTable.Ints(next, "tech_resource"), world.familyTechTable.Ints(next, "tech_cost"))) rsp.result = msg_g2c_coc_tech_study.status.money_unenough;
        else rsp.char_tech_id = ++tech.char_tech_id;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_coc_ass_build_load AssBuildLoad()
    {
        Family f = MyFamily();
        msg_g2c_coc_ass_build_load rsp = new msg_g2c_coc_ass_build_load { guid = world.guid, server_timestampms = world.NowMs,
            result = f == null ? msg_g2c_coc_ass_build_load.status.no_coc : msg_g2c_coc_ass_build_load.status.succeed };
        if (f != null) rsp.assist_arr.AddRange(f.ass_build);
        return rsp;
    }

    // Asks the family to speed up a building that is being built or upgraded, once per kind of building (data_id: its row).
    msg_g2c_coc_ass_build_request AssBuildRequest(msg_c2g_coc_ass_build_request req)
    {
        Family f = MyFamily();
        msg_Building b = TownFindBuilding(req.build_id);
        msg_g2c_coc_ass_build_request rsp = new msg_g2c_coc_ass_build_request { guid = world.guid, server_timestampms = world.NowMs };
        if (f == null) rsp.result = msg_g2c_coc_ass_build_request.status.no_coc;
        else if (b == null || b.lvup_tm == 0) rsp.result = msg_g2c_coc_ass_build_request.status.not_lvup;
        else if (f.ass_build.Any(a => a.guid == world.guid && a.data_id == b.data_id)) rsp.result = msg_g2c_coc_ass_build_request.status.has_req;
        else
        {
            rsp.build_item = new msg_coc_ass_build { guid = world.guid, assist_id = f.next_assist_id++, data_id = b.data_id, max_count = AssistMax, req_tm = world.NowMs / 1000 };
            f.ass_build.Add(rsp.build_item);
        }
        return rsp;
    }

    msg_g2c_coc_ass_build_respond AssBuildRespond(msg_c2g_coc_ass_build_respond req)
    {
        Family f = MyFamily();
        msg_coc_ass_build a = f?.ass_build.FirstOrDefault(x => x.assist_id == req.assist_id);
        msg_g2c_coc_ass_build_respond rsp = new msg_g2c_coc_ass_build_respond { guid = world.guid, server_timestampms = world.NowMs, build_item = a };
        if (f == null) rsp.result = msg_g2c_coc_ass_build_respond.status.no_coc;
        else if (a == null || a.guid == world.guid || a.get_count >= a.max_count) rsp.result = msg_g2c_coc_ass_build_respond.status.failed;
        else if (world.assisted.Contains(a.assist_id)) rsp.result = msg_g2c_coc_ass_build_respond.status.has_res;
        else
        {
            a.get_count++;
            a.is_deal = 1;
            world.assisted.Add(a.assist_id);
        }
        return rsp;
    }

    msg_g2c_coc_ass_trea_load AssTreaLoad()
    {
        Family f = MyFamily();
        msg_g2c_coc_ass_trea_load rsp = new msg_g2c_coc_ass_trea_load { guid = world.guid, server_timestampms = world.NowMs,
            result = f == null ? msg_g2c_coc_ass_trea_load.status.no_coc : msg_g2c_coc_ass_trea_load.status.succeed };
        if (f != null)
        {
            rsp.assist_arr.AddRange(f.ass_trea);
            rsp.remain_times = (uint)f.ass_trea.Count(a => a.guid != world.guid && !world.assisted.Contains(a.assist_id));
        }
        return rsp;
    }

    // Asks the family for pieces of a treasure (item id), once at a time.
    msg_g2c_coc_ass_trea_request AssTreaRequest(msg_c2g_coc_ass_trea_request req)
    {
        Family f = MyFamily();
        msg_g2c_coc_ass_trea_request rsp = new msg_g2c_coc_ass_trea_request { guid = world.guid, server_timestampms = world.NowMs };
        if (f == null) rsp.result = msg_g2c_coc_ass_trea_request.status.no_coc;
        else if (req.trea_id == 0) rsp.result = msg_g2c_coc_ass_trea_request.status.no_trea;
        else if (f.ass_trea.Any(a => a.guid == world.guid && a.get_count < a.max_count)) rsp.result = msg_g2c_coc_ass_trea_request.status.has_req;
        else
        {
            rsp.trea_item = new msg_coc_ass_trea { guid = world.guid, assist_id = f.next_assist_id++, item_id = req.trea_id, max_count = AssistMax, req_tm = world.NowMs / 1000 };
            f.ass_trea.Add(rsp.trea_item);
        }
        return rsp;
    }

    // Gives one of the asked item from the player's bag; the giver earns contribution.
    msg_g2c_coc_ass_trea_respond AssTreaRespond(msg_c2g_coc_ass_trea_respond req)
    {
        Family f = MyFamily();
        msg_coc_ass_trea a = f?.ass_trea.FirstOrDefault(x => x.assist_id == req.assist_id);
        msg_item item = world.bag.FirstOrDefault(i => i.itemid == (int)req.item_id);
        msg_g2c_coc_ass_trea_respond rsp = new msg_g2c_coc_ass_trea_respond { guid = world.guid, server_timestampms = world.NowMs, trea_item = a };
        if (f == null) rsp.result = msg_g2c_coc_ass_trea_respond.status.no_coc;
        else if (a == null || a.item_id != req.item_id || a.guid == world.guid) rsp.result = msg_g2c_coc_ass_trea_respond.status.invalid_id;
        else if (world.assisted.Contains(a.assist_id) || a.get_count >= a.max_count) rsp.result = msg_g2c_coc_ass_trea_respond.status.has_res;
        else if (item == null || item.count == 0) rsp.result = msg_g2c_coc_ass_trea_respond.status.item_unenough;
        else
        {
            item.count--;
            a.get_count++;
            a.is_deal = 1;
            world.assisted.Add(a.assist_id);
            rsp.del_item.Add(new msg_item { itemid = item.itemid, count = 1 });
            uint gain = world.donate_gain[0];
            TownGain((int)SourceType.Coc_Donate, (int)gain);
            rsp.add_res.Add(new msg_RewardRes { res_type = (uint)SourceType.Coc_Donate, res_num = gain });
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_coc_combat_pve_load PveLoad()
    {
        Family f = MyFamily();
        if (f == null) return new msg_g2c_coc_combat_pve_load { guid = world.guid, server_timestampms = world.NowMs, result = msg_g2c_coc_combat_pve_load.status.no_coc };
        f.pve.guid = world.guid;
        f.pve.server_timestampms = world.NowMs;
        if (f.pve.group_end_tm == 0) f.pve.group_end_tm = (uint)(world.NowMs / 1000) + 3 * 86400;   // the campaign ends three days after it is first asked for
        return f.pve;
    }

    // Attacking a checkpoint: it must be there, not taken, not under attack, its earlier checkpoints (lastmapid) taken,
    // and the player must have attempts left (coc_battle_num); each attack uses one.
    msg_g2c_coc_combat_pve_begin PveBegin(msg_c2g_coc_combat_pve_begin req)
    {
        Family f = MyFamily();
        var rsp = new msg_g2c_coc_combat_pve_begin { guid = world.guid, server_timestampms = world.NowMs };
        msg_coc_pvegk gk = f?.pve.gk_list.Find(g => g.guanka_id == req.guanka_id);
        if (f == null) rsp.result = msg_g2c_coc_combat_pve_begin.status.no_coc;
        else if (gk == null) rsp.result = msg_g2c_coc_combat_pve_begin.status.failed;
        else if (gk.is_pass > 0) rsp.result = msg_g2c_coc_combat_pve_begin.status.is_pass;
        else if (gk.is_op > 0) rsp.result = msg_g2c_coc_combat_pve_begin.status.is_fight;
        else if (world.familyPveGuankaTable.Ints(gk.guanka_id, "lastmapid").Any(id => id > 0 && !f.pve.gk_list.Exists(g => g.guanka_id == id && g.is_pass > 0)))
            rsp.result = msg_g2c_coc_combat_pve_begin.status.cannot;
        else if (f.pve.my_battle_num >= f.pve.coc_battle_num) rsp.result = msg_g2c_coc_combat_pve_begin.status.no_times;
        else
        {
            f.pve.my_battle_num++;
            gk.is_op = 1;
            world.pve_fight_gk = gk.guanka_id;
            foreach (msg_Heros h in world.heroes.herosArray.Where(h => world.heroes.fightingids.Contains((int)h.id)))
                rsp.fight_heroes.Add(new msg_FightHeroes { hero_id = h.id, soldier_num = h.soldiercount, hero_lv = h.dataid % 100, hero_exp = h.hero_exp });
            rsp.fight_captain = FightCaptain();
        }
        rsp.my_battle_num = f?.pve.my_battle_num ?? 0;
        return rsp;
    }

    // The end of a checkpoint fight, as the client's fight decided it: a win counts towards the checkpoint
    // (familypveguanka_victorynum wins take it), sets the player's attacks back to none as the client does, adds to the
    // campaign's score and gives its gains (gainresource_type/num, gainid/gainquantity); the family's games are told the
    // checkpoint and the score.
    msg_g2c_coc_combat_pve_end PveEnd(msg_c2g_coc_combat_pve_end req)
    {
        Family f = MyFamily();
        msg_coc_pvegk gk = f?.pve.gk_list.Find(g => g.guanka_id == world.pve_fight_gk);
        var rsp = new msg_g2c_coc_combat_pve_end { guid = world.guid, server_timestampms = world.NowMs, battle_result = (msg_g2c_coc_combat_pve_end.battle_status)req.battle_result };
        if (gk == null) rsp.result = msg_g2c_coc_combat_pve_end.status.fail;
        else
        {
            int id = gk.guanka_id;
            world.pve_fight_gk = 0;
            gk.is_op = 0;
            if (req.battle_result == msg_c2g_coc_combat_pve_end.battle_status.battle_success)
            {
                if (++gk.win_n >= world.familyPveGuankaTable.Int(id, "familypveguanka_victorynum")) gk.is_pass = 1;
                f.pve.my_battle_num = 0;
                f.pve.now_score += world.pve_win_score;
                int[] types = world.familyPveGuankaTable.Ints(id, "gainresource_type"), nums = world.familyPveGuankaTable.Ints(id, "gainresource_num");
                for (int i = 0; i < types.Length && i < nums.Length; i++)
                    if (types[i] > 0) { TownGain(types[i], nums[i]); rsp.reward_res.Add(new msg_RewardRes { res_type = (uint)types[i], res_num = (uint)nums[i] }); }
                int[] items = world.familyPveGuankaTable.Ints(id, "gainid"), counts = world.familyPveGuankaTable.Ints(id, "gainquantity");
                for (int i = 0; i < items.Length && i < counts.Length; i++)
                    if (items[i] > 0) { AddToBag(items[i], counts[i]); rsp.reward_item.Add(new msg_item { itemid = items[i], count = (uint)counts[i], isnew = true }); }
            }
            var push = new msg_g2c_coc_kpve_sync_push { guid = world.guid, server_timestampms = world.NowMs, now_score = f.pve.now_score };
            push.gk_list.Add(gk);
            Push((int)g2c_packet_id.packet_g2c_coc_kpve_sync_push, push);
        }
        rsp.my_battle_num = f?.pve.my_battle_num ?? 0;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // A family fight's losses (sent beside its end): the heroes keep the soldiers they have left; the attack cool-down
    // the client worked out is kept.
    msg_g2c_attack_calc_result AttackCalc(msg_c2g_attack_calc_result req)
    {
        var rsp = new msg_g2c_attack_calc_result { server_timestampms = (uint)(world.NowMs / 1000), attack_cd_tm = req.cd_tm };
        MapKeepSoldiers(req.hero, rsp.heroes);
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // A score box of the open campaign (familypve_rewardid, reached at familypve_rewardintegral), once; it gives the
    // box's resources (family_pvereward).
    msg_g2c_coc_combat_score_reward PveScoreReward(msg_c2g_coc_combat_score_reward req)
    {
        Family f = MyFamily();
        msg_g2c_coc_combat_score_reward rsp = new msg_g2c_coc_combat_score_reward { guid = world.guid, server_timestamps = world.NowMs };
        int group = f?.pve.now_group_id ?? 0;
        int at = group > 0 ? Array.IndexOf(world.familyPveTable.Ints(group, "familypve_rewardid"), (int)req.reward_id) : -1;
        if (f == null) rsp.result = msg_g2c_coc_combat_score_reward.status.not_in_coc;
        else if (group <= 0) rsp.result = msg_g2c_coc_combat_score_reward.status.ended;
        else if (at < 0) rsp.result = msg_g2c_coc_combat_score_reward.status.fail;
        else if (f.pve.reward_id.Contains(req.reward_id)) rsp.result = msg_g2c_coc_combat_score_reward.status.err_getted;
        else if (f.pve.now_score < world.familyPveTable.Ints(group, "familypve_rewardintegral")[at]) rsp.result = msg_g2c_coc_combat_score_reward.status.err_condition;
        else
        {
            f.pve.reward_id.Add(req.reward_id);
            int[] types = world.familyPveRewardTable.Ints((int)req.reward_id, "familypve_resourcetype"), nums = world.familyPveRewardTable.Ints((int)req.reward_id, "familypve_resourcenum");
            for (int i = 0; i < types.Length; i++)
            {
                TownGain(types[i], nums[i]);
                rsp.reward_res.Add(new msg_RewardRes { res_type = (uint)types[i], res_num = (uint)nums[i] });
            }
        }
        rsp.reward_id.AddRange(f?.pve.reward_id ?? new List<uint>());
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_coc_my_manor_load ManorLoad()
    {
        Family f = MyFamily();
        msg_g2c_coc_my_manor_load rsp = new msg_g2c_coc_my_manor_load { guid = world.guid, server_timestamps = world.NowMs,
            result = f == null ? msg_g2c_coc_my_manor_load.status.failed : msg_g2c_coc_my_manor_load.status.succeed };
        if (f != null) rsp.gk_list.AddRange(f.manor);
        return rsp;
    }

    // An officer with the defence right puts a member, not defending elsewhere, on a free place of a domain building (its
    // family_building.player_defense places), or takes one off (0); the family's games are told.
    msg_g2c_coc_my_manor_set_mem ManorSetMem(msg_c2g_coc_my_manor_set_mem req)
    {
        Family f = MyFamily();
        msg_coc_manorgk gk = f?.manor.FirstOrDefault(b => b.building_id == req.build_id);
        msg_g2c_coc_my_manor_set_mem rsp = new msg_g2c_coc_my_manor_set_mem { guid = world.guid, server_timestamps = world.NowMs };
        if (f == null) rsp.result = msg_g2c_coc_my_manor_set_mem.status.not_in_coc;
        else if (!MayManage(f, "manage_defense")) rsp.result = msg_g2c_coc_my_manor_set_mem.status.no_permission;
        else if (gk == null || req.pos >= world.familyBuildingTable.Int((int)req.build_id, "player_defense") || req.tar_guid != 0
            && (gk.mem_guid[(int)req.pos] != 0 || f.members.All(m => m.guid != req.tar_guid) || f.manor.Any(b => b.mem_guid.Contains(req.tar_guid))))
            rsp.result = msg_g2c_coc_my_manor_set_mem.status.failed;
        else
        {
            gk.mem_guid[(int)req.pos] = req.tar_guid;
            msg_g2c_coc_manor_mem_sync_push push = new msg_g2c_coc_manor_mem_sync_push { guid = world.guid, server_timestampms = world.NowMs,
                build_id = req.build_id, pos = req.pos, mem_guid = req.tar_guid };
            Push((int)g2c_packet_id.packet_g2c_coc_manor_mem_sync_push, push);
        }
        return rsp;
    }

    // The family's war record: a war is won against no enemy or with more score, drawn with the same.
    msg_g2c_coc_manor_gvgrd_load GvgRecords()
    {
        Family f = MyFamily();
        msg_g2c_coc_manor_gvgrd_load rsp = new msg_g2c_coc_manor_gvgrd_load { server_timestamps = world.NowMs, result = f == null ? 1u : 0u };
        if (f == null) return rsp;
        rsp.gvgrd_list.AddRange(f.gvgrd);
        rsp.win_n = (uint)f.gvgrd.Count(r => r.is_tar_valid == 0 || r.src_coc_score > r.tar_coc_score);
        rsp.tie_n = (uint)f.gvgrd.Count(r => r.is_tar_valid != 0 && r.src_coc_score == r.tar_coc_score);
        rsp.lose_n = (uint)f.gvgrd.Count - rsp.win_n - rsp.tie_n;
        return rsp;
    }

    // The war's stage on the server's clock, by the family_war week (day of week 0 = Sunday, hour; a stage may wrap the week).
    FamilyPVPStage KgvgStage()
    {
        DateTime t = DateTimeOffset.FromUnixTimeMilliseconds((long)world.NowMs).UtcDateTime;
        int now = (int)t.DayOfWeek * 24 + t.Hour;
        for (int s = 1; s <= 4; s++)
        {
            int a = world.familyWarTable.Int(s, "open_day") * 24 + world.familyWarTable.Int(s, "open_time"), b = world.familyWarTable.Int(s, "close_day") * 24 + world.familyWarTable.Int(s, "close_time");
            if (a < b ? now >= a && now < b : now >= a || now < b) return (FamilyPVPStage)s;
        }
        return FamilyPVPStage.NONE;
    }

    // The enemy: the other signed-up family nearest in level.
    Family KgvgEnemy(Family f) => f == null || !f.kgvg_sign_up ? null
        : world.families.Where(x => x != f && x.kgvg_sign_up).OrderBy(x => Math.Abs((int)x.base_info.lv - (int)f.base_info.lv)).FirstOrDefault();

    // A family's war buildings: its domain buildings with their defenders (three places each).
    List<msg_coc_gvg_gk> KgvgPoints(Family f) => f.kgvg_points ??= f.manor.Select(b =>
    {
        var gk = new msg_coc_gvg_gk { building_id = b.building_id };
        gk.user.AddRange(Enumerable.Range(0, 3).Select(i => f.members.FirstOrDefault(m => i < b.mem_guid.Count && m.guid == b.mem_guid[i]) is msg_coc_member m
            ? new msg_coc_gvg_user { user_guid = m.guid, user_name = m.name, user_lv = m.lv, user_ph = m.photo_id, user_cup = m.cup } : new msg_coc_gvg_user()));
        return gk;
    }).ToList();

    // The war's result for a family: 3 won (no enemy or more score), 2 drawn, 1 lost.
    uint KgvgResult(Family f, Family e) => e == null || f.kgvg_score > e.kgvg_score ? 3u : f.kgvg_score == e.kgvg_score ? 2u : 1u;

    msg_g2c_coc_kgvg_load KgvgLoad()
    {
        Family f = MyFamily(), e = KgvgEnemy(f);
        if (f == null) return new msg_g2c_coc_kgvg_load { server_timestampms = world.NowMs, result = 1 };
        var rsp = new msg_g2c_coc_kgvg_load { server_timestampms = world.NowMs, is_sign_up = f.kgvg_sign_up ? 1u : 0u, my_coc_lv = f.base_info.lv,
            is_recv = world.kgvg_recv, fight_ret = KgvgResult(f, e), my_coc_score = f.kgvg_score, my_coc_battle_n = f.kgvg_battle_n, my_coc_win_n = f.kgvg_win_n,
            my_battle_num = (uint)Math.Max(0, world.familyShareconfigTable.Int(100201, "value") - (int)world.kgvg_attacks), my_coc_left_n = (uint)KgvgPoints(f).Count(p => p.is_lost == 0) };
        if (e == null) return rsp;
        rsp.is_tar_coc_valid = 1;
        (rsp.tar_coc_name, rsp.tar_coc_lv, rsp.tar_coc_ph, rsp.tar_coc_score) = (e.base_info.name, e.base_info.lv, e.base_info.photo_id, e.kgvg_score);
        (rsp.tar_coc_battle_n, rsp.tar_coc_win_n, rsp.tar_coc_left_n) = (e.kgvg_battle_n, e.kgvg_win_n, (uint)KgvgPoints(e).Count(p => p.is_lost == 0));
        rsp.my_coc_point_n = (uint)KgvgPoints(e).Count(p => p.is_lost > 0);
        rsp.tar_coc_point_n = (uint)KgvgPoints(f).Count(p => p.is_lost > 0);
        rsp.point_list.AddRange(KgvgPoints(e));
        return rsp;
    }

    // Attacking an enemy building's defender in the fight stage: the place must hold a defender not beaten yet, the
    // building not taken nor under attack, and the player attacks left (shareconfig 100201); the fight is on the defender's base.
    msg_g2c_coc_kgvg_fight_begin KgvgFightBegin(msg_c2g_coc_kgvg_fight_begin req)
    {
        Family f = MyFamily(), e = KgvgEnemy(f);
        msg_coc_gvg_gk gk = e == null ? null : KgvgPoints(e).FirstOrDefault(p => p.building_id == req.build_id);
        msg_coc_gvg_user u = gk != null && req.pos < gk.user.Count ? gk.user[(int)req.pos] : null;
        var rsp = new msg_g2c_coc_kgvg_fight_begin { server_timestampms = (uint)(world.NowMs / 1000), result = 1 };
        if (KgvgStage() == FamilyPVPStage.FIGHT && u != null && u.user_guid != 0 && u.is_lost == 0 && gk.is_lost == 0 && gk.is_fighting == 0
            && world.kgvg_attacks < world.familyShareconfigTable.Int(100201, "value"))
        {
            rsp.result = 0;
            world.kgvg_attacks++;
            gk.is_fighting = 1;
            world.kgvg_fight = new[] { gk.building_id, req.pos };
            rsp.buildingInfo.AddRange(world.map_pvp_bases.TryGetValue((uint)u.user_guid, out var b) ? b : new List<msg_PlayerBuildingInfo>());
            foreach (msg_Heros h in world.heroes.herosArray.Where(h => world.heroes.fightingids.Contains((int)h.id)))
                rsp.fight_heroes.Add(new msg_FightHeroes { hero_id = h.id, soldier_num = h.soldiercount, hero_lv = h.dataid % 100, hero_exp = h.hero_exp });
            rsp.fight_captain = FightCaptain();
        }
        rsp.my_battle_num = (uint)Math.Max(0, world.familyShareconfigTable.Int(100201, "value") - (int)world.kgvg_attacks);
        return rsp;
    }

    // The end of a war fight, as the client's fight decided it: the attack counts; a win beats the defender, and with all
    // its defenders beaten the building is taken: the family gains its pvpjifen score and the player its gains (family
    // pvp_fightrewardid by building type, family_pvereward). The families' games are told (22413).
    msg_g2c_coc_kgvg_fight_end KgvgFightEnd(msg_c2g_coc_kgvg_fight_end req)
    {
        Family f = MyFamily(), e = KgvgEnemy(f);
        uint[] at = world.kgvg_fight;
        msg_coc_gvg_gk gk = at == null || e == null ? null : KgvgPoints(e).FirstOrDefault(p => p.building_id == at[0]);
        var rsp = new msg_g2c_coc_kgvg_fight_end { server_timestampms = (uint)(world.NowMs / 1000), battle_result = (uint)req.battle_result };
        if (gk == null) { rsp.result = 1; return rsp; }
        world.kgvg_fight = null;
        gk.is_fighting = 0;
        f.kgvg_battle_n++;
        if (req.battle_result == msg_c2g_coc_kgvg_fight_end.battle_status.battle_success)
        {
            f.kgvg_win_n++;
            gk.user[(int)at[1]].is_lost = 1;
            if (gk.user.All(u => u.user_guid == 0 || u.is_lost > 0))
            {
                gk.is_lost = 1;
                f.kgvg_score += world.familyBuildingTable.Int((int)gk.building_id, "pvpjifen");
                int[] ids = world.familyTable.Ints((int)f.base_info.lv, "pvp_fightrewardid");
                int type = world.familyBuildingTable.Int((int)gk.building_id, "building_type"), reward = ids.Length == 0 ? 0 : ids[Math.Min(type, ids.Length) - 1];
                int[] types = world.familyPveRewardTable.Ints(reward, "familypve_resourcetype"), nums = world.familyPveRewardTable.Ints(reward, "familypve_resourcenum");
                for (int i = 0; i < types.Length && i < nums.Length; i++)
                    if (types[i] > 0) { TownGain(types[i], nums[i]); rsp.reward_res.Add(new msg_RewardRes { res_type = (uint)types[i], res_num = (uint)nums[i] }); }
            }
        }
        var push = new msg_g2c_coc_kgvg_data_sync_push { server_timestampms = rsp.server_timestampms, my_coc_battle_n = f.kgvg_battle_n, my_coc_win_n = f.kgvg_win_n,
            my_coc_score = f.kgvg_score, my_coc_point_n = (uint)KgvgPoints(e).Count(p => p.is_lost > 0), tar_coc_left_n = (uint)KgvgPoints(e).Count(p => p.is_lost == 0) };
        push.point_list.Add(gk);
        Push((int)g2c_packet_id.packet_g2c_coc_kgvg_data_sync_push, push);
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // The war's rewards in the reward stage, once, for a signed-up family: the family level's pvpvictory/pvptie/pvplose
    // resources and items by the war's result.
    msg_g2c_coc_kgvg_req_reward KgvgReward()
    {
        Family f = MyFamily();
        var rsp = new msg_g2c_coc_kgvg_req_reward { server_timestampms = (uint)(world.NowMs / 1000), result = 1 };
        if (f != null && f.kgvg_sign_up && world.kgvg_recv == 0 && KgvgStage() == FamilyPVPStage.REWARD)
        {
            rsp.result = 0;
            world.kgvg_recv = 1;
            string kind = new[] { "", "pvplose", "pvptie", "pvpvictory" }[KgvgResult(f, KgvgEnemy(f))];
            int lv = (int)f.base_info.lv;
            int[] types = world.familyTable.Ints(lv, kind + "_restype"), nums = world.familyTable.Ints(lv, kind + "_resnum");
            for (int i = 0; i < types.Length && i < nums.Length; i++)
                if (types[i] > 0) { TownGain(types[i], nums[i]); rsp.add_money.Add(new msg_RewardRes { res_type = (uint)types[i], res_num = (uint)nums[i] }); }
            int[] items = world.familyTable.Ints(lv, kind + "_itemsid"), counts = world.familyTable.Ints(lv, kind + "_itemsnum");
            for (int i = 0; i < items.Length && i < counts.Length; i++)
                if (items[i] > 0) { AddToBag(items[i], counts[i]); rsp.add_item.Add(new msg_item { itemid = items[i], count = (uint)counts[i], isnew = true }); }
        }
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // An officer with the war right signs his family up, once, when it has the level (shareconfig 100152) and cups (100206).
    msg_g2c_coc_kgvg_sign_up KgvgSignUp()
    {
        Family f = MyFamily();
        msg_g2c_coc_kgvg_sign_up rsp = new msg_g2c_coc_kgvg_sign_up { guid = world.guid, server_timestampms = world.NowMs };
        if (f == null) rsp.result = msg_g2c_coc_kgvg_sign_up.status.no_coc;
        else if (!MayManage(f, "manage_pvp") || f.kgvg_sign_up || f.base_info.lv < world.familyShareconfigTable.Int(100152, "value")
            || FamilyBase(f).sum_cup < world.familyShareconfigTable.Int(100206, "value")) rsp.result = msg_g2c_coc_kgvg_sign_up.status.failed;
        else f.kgvg_sign_up = true;
        return rsp;
    }
}
