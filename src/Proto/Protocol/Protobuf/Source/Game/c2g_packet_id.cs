#pragma warning disable CS0612, CS0618, CS1591
namespace NetProto
{
    /// <summary>
    /// The contract Name fixes the schema name to c2g_packet_id, so renaming the C# type would not
    /// change that name. On the protobuf binary wire an enum travels as its integer value in a
    /// varint. Other code stores and compares only those numbers, so renumbering a member breaks
    /// any peer built with the old numbers. Renaming a member keeps wire compatibility as long as
    /// its number stays the same.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"c2g_packet_id")]
    public enum c2g_packet_id
    {
        /// <summary>
        /// 10000 is the lowest value in the enum. As a varint it encodes in two bytes: 10000 = 78 ×
        /// 128 + 16, so the bytes are 0x90 (16 with the continuation bit set) then 0x4E (78). Every
        /// value here lies between 10000 and 16383, so each id costs two bytes. A new id at 16384
        /// or above would take three.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_heartbeat", Value = 10000)]
        packet_c2g_heartbeat = 10000,

        /// <summary>
        /// The ids in the 100xx block are not contiguous. For example, 10004 and 10008 have no
        /// member, so code that walks ids by incrementing from one member will hit numbers with no
        /// name.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_login_check", Value = 10001)]
        packet_c2g_login_check = 10001,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_load_info", Value = 10002)]
        packet_c2g_load_info = 10002,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_change_name", Value = 10003)]
        packet_c2g_change_name = 10003,

        /// <summary>
        /// 10005 follows 10003 with nothing at 10004. A cast such as (c2g_packet_id)10004 still
        /// compiles and yields an unnamed value, so a switch over this enum needs a default branch
        /// to handle numbers that match no member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_load_other_info_by_guid", Value = 10005)]
        packet_c2g_load_other_info_by_guid = 10005,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_load_other_info_by_name", Value = 10006)]
        packet_c2g_load_other_info_by_name = 10006,

        /// <summary>
        /// The _by_guid and _by_name pair at 10005 and 10006, and the check_other_by_guid entry at
        /// 10010, are separate ids. A handler keyed on one does not receive the others.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_bind_third_party_uid", Value = 10007)]
        packet_c2g_bind_third_party_uid = 10007,

        /// <summary>
        /// 10009 comes after 10007 with 10008 unassigned. New members in this block can take any
        /// free number below 10100, provided it differs from every existing value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_change_photo", Value = 10009)]
        packet_c2g_change_photo = 10009,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_check_other_by_guid", Value = 10010)]
        packet_c2g_check_other_by_guid = 10010,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_get_deadline_reward", Value = 10011)]
        packet_c2g_get_deadline_reward = 10011,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_deadline_reward_load", Value = 10012)]
        packet_c2g_deadline_reward_load = 10012,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_mon_card_sign_in", Value = 10013)]
        packet_c2g_mon_card_sign_in = 10013,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_load_purchase_info", Value = 10014)]
        packet_c2g_load_purchase_info = 10014,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_new_my_purchase_order", Value = 10015)]
        packet_c2g_new_my_purchase_order = 10015,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_newbie_battle", Value = 10016)]
        packet_c2g_newbie_battle = 10016,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_user_feedback_send", Value = 10017)]
        packet_c2g_user_feedback_send = 10017,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_load_custom_service", Value = 10018)]
        packet_c2g_load_custom_service = 10018,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_load_module_flag", Value = 10019)]
        packet_c2g_load_module_flag = 10019,

        /// <summary>
        /// 10050 and 10098 sit well apart from the 10000–10019 run, yet both stay below 10100. A
        /// range test such as "value &lt; 10100" still puts them in the first block.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_in_app_purchases", Value = 10050)]
        packet_c2g_in_app_purchases = 10050,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_client_reconnect", Value = 10098)]
        packet_c2g_client_reconnect = 10098,

        /// <summary>
        /// The building_ ids run from 10100 to 10109 with 10107 missing. A range test over
        /// 10100–10199 picks out exactly these nine members.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_building_load_info", Value = 10100)]
        packet_c2g_building_load_info = 10100,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_building_create", Value = 10101)]
        packet_c2g_building_create = 10101,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_building_destroy", Value = 10102)]
        packet_c2g_building_destroy = 10102,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_building_levelup", Value = 10103)]
        packet_c2g_building_levelup = 10103,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_building_cancel_levelup", Value = 10104)]
        packet_c2g_building_cancel_levelup = 10104,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_building_speed_levelup", Value = 10105)]
        packet_c2g_building_speed_levelup = 10105,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_building_set_pos", Value = 10106)]
        packet_c2g_building_set_pos = 10106,

        /// <summary>
        /// 10108 directly follows 10106. Keep the gap at 10107 unless a new building_ id is added
        /// there on purpose, since any number already used elsewhere in the enum would create a
        /// duplicate value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_building_levelup_completed", Value = 10108)]
        packet_c2g_building_levelup_completed = 10108,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_building_select_hero", Value = 10109)]
        packet_c2g_building_select_hero = 10109,

        /// <summary>
        /// The heroes_ block starts at 10200 and runs to 10211, with 10203 unassigned.
        /// packet_c2g_request_hero_fighting at 10210 sits inside this block even though its name
        /// lacks the heroes_ prefix, so grouping by name and grouping by number give different
        /// sets.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_heroes_load_info", Value = 10200)]
        packet_c2g_heroes_load_info = 10200,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_heroes_soldier_all", Value = 10201)]
        packet_c2g_heroes_soldier_all = 10201,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_heroes_repatriate", Value = 10202)]
        packet_c2g_heroes_repatriate = 10202,

        /// <summary>
        /// 10204 follows 10202. Nothing uses 10203, and the 103xx hundred has no members anywhere
        /// in the enum.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_heroes_upgrade", Value = 10204)]
        packet_c2g_heroes_upgrade = 10204,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_heroes_recover_speedup", Value = 10205)]
        packet_c2g_heroes_recover_speedup = 10205,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_heroes_skill_levelup", Value = 10206)]
        packet_c2g_heroes_skill_levelup = 10206,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_heroes_training_speedup", Value = 10207)]
        packet_c2g_heroes_training_speedup = 10207,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_heroes_relive", Value = 10208)]
        packet_c2g_heroes_relive = 10208,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_heroes_get_man_award", Value = 10209)]
        packet_c2g_heroes_get_man_award = 10209,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_request_hero_fighting", Value = 10210)]
        packet_c2g_request_hero_fighting = 10210,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_heroes_add_exp", Value = 10211)]
        packet_c2g_heroes_add_exp = 10211,

        /// <summary>
        /// The items_ block is 10400–10403, four contiguous ids.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_items_sale", Value = 10400)]
        packet_c2g_items_sale = 10400,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_items_compose_and_use", Value = 10401)]
        packet_c2g_items_compose_and_use = 10401,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_items_request_info", Value = 10402)]
        packet_c2g_items_request_info = 10402,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_items_request_clear_mark", Value = 10403)]
        packet_c2g_items_request_clear_mark = 10403,

        /// <summary>
        /// The treasures_ block is 10500–10503, also contiguous.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_treasures_levelup", Value = 10500)]
        packet_c2g_treasures_levelup = 10500,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_treasures_equip", Value = 10501)]
        packet_c2g_treasures_equip = 10501,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_treasures_request_info", Value = 10502)]
        packet_c2g_treasures_request_info = 10502,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_treasures_qt_up", Value = 10503)]
        packet_c2g_treasures_qt_up = 10503,

        /// <summary>
        /// The map_ block covers 10600–10636 and is split into runs by tens: 10600–10610 for the
        /// general map requests, 10620–10624 for the res_ requests and 10630–10636 for the
        /// log-related requests. Numbers between those runs are unused.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_look_over", Value = 10600)]
        packet_c2g_map_look_over = 10600,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_open_cloud", Value = 10601)]
        packet_c2g_map_open_cloud = 10601,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_detect_pvp", Value = 10602)]
        packet_c2g_map_detect_pvp = 10602,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_detect_pve", Value = 10603)]
        packet_c2g_map_detect_pve = 10603,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_attack", Value = 10604)]
        packet_c2g_map_attack = 10604,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_fight_result", Value = 10605)]
        packet_c2g_map_fight_result = 10605,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_fight_change_pvp", Value = 10606)]
        packet_c2g_map_fight_change_pvp = 10606,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_open_big_map", Value = 10607)]
        packet_c2g_map_open_big_map = 10607,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_force_friendly", Value = 10608)]
        packet_c2g_map_force_friendly = 10608,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_force_res_reward", Value = 10609)]
        packet_c2g_map_force_res_reward = 10609,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_force_rand_reward", Value = 10610)]
        packet_c2g_map_force_rand_reward = 10610,

        /// <summary>
        /// The map_res_ sub-run starts at 10620. Its levelup, levelup_completed and speed_levelup
        /// steps mirror the building_ ids 10103, 10108 and 10105, but they are distinct numbers and
        /// need their own handlers.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_res_levelup", Value = 10620)]
        packet_c2g_map_res_levelup = 10620,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_res_levelup_completed", Value = 10621)]
        packet_c2g_map_res_levelup_completed = 10621,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_res_speed_levelup", Value = 10622)]
        packet_c2g_map_res_speed_levelup = 10622,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_res_collect_once", Value = 10623)]
        packet_c2g_map_res_collect_once = 10623,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_res_collect", Value = 10624)]
        packet_c2g_map_res_collect = 10624,

        /// <summary>
        /// The map_log sub-run starts at 10630 and ends at 10636. Adding an eighth id here would
        /// take 10637, which is still within the 106xx hundred.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_log", Value = 10630)]
        packet_c2g_map_log = 10630,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_fight_video", Value = 10631)]
        packet_c2g_map_fight_video = 10631,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_get_log_reward", Value = 10632)]
        packet_c2g_map_get_log_reward = 10632,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_check_log", Value = 10633)]
        packet_c2g_map_check_log = 10633,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_log_fight_back", Value = 10634)]
        packet_c2g_map_log_fight_back = 10634,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_log_fight_back_result", Value = 10635)]
        packet_c2g_map_log_fight_back_result = 10635,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_map_log_buy_fight_back_times", Value = 10636)]
        packet_c2g_map_log_buy_fight_back_times = 10636,

        /// <summary>
        /// The guide_ block holds two ids, 10700 and 10701.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_guide_load", Value = 10700)]
        packet_c2g_guide_load = 10700,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_guide_chapter_completed", Value = 10701)]
        packet_c2g_guide_chapter_completed = 10701,

        /// <summary>
        /// The trap_totem_ block runs contiguously from 10800 to 10807. lvup_com at 10802 keeps its
        /// short spelling in both the C# member and the ProtoEnum Name, so lookups by name must use
        /// that exact text.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_trap_totem_load", Value = 10800)]
        packet_c2g_trap_totem_load = 10800,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_trap_totem_level_up", Value = 10801)]
        packet_c2g_trap_totem_level_up = 10801,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_trap_totem_lvup_com", Value = 10802)]
        packet_c2g_trap_totem_lvup_com = 10802,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_trap_totem_speed_levelup", Value = 10803)]
        packet_c2g_trap_totem_speed_levelup = 10803,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_trap_totem_set", Value = 10804)]
        packet_c2g_trap_totem_set = 10804,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_trap_totem_recover", Value = 10805)]
        packet_c2g_trap_totem_recover = 10805,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_trap_totem_evolve", Value = 10806)]
        packet_c2g_trap_totem_evolve = 10806,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_trap_totem_decompose", Value = 10807)]
        packet_c2g_trap_totem_decompose = 10807,

        /// <summary>
        /// The captain_ block runs contiguously from 10900 to 10906.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_captain_load", Value = 10900)]
        packet_c2g_captain_load = 10900,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_captain_fight_ready", Value = 10901)]
        packet_c2g_captain_fight_ready = 10901,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_captain_recover_complete", Value = 10902)]
        packet_c2g_captain_recover_complete = 10902,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_captain_recover_speed", Value = 10903)]
        packet_c2g_captain_recover_speed = 10903,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_captain_skill_strong", Value = 10904)]
        packet_c2g_captain_skill_strong = 10904,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_captain_buy", Value = 10905)]
        packet_c2g_captain_buy = 10905,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_captain_user_exp_item", Value = 10906)]
        packet_c2g_captain_user_exp_item = 10906,

        /// <summary>
        /// The tavern_ block starts at 11000. The base request sits at the round number and the
        /// four explore variants follow at 11001–11004.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_tavern_base", Value = 11000)]
        packet_c2g_tavern_base = 11000,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_tavern_explore_free", Value = 11001)]
        packet_c2g_tavern_explore_free = 11001,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_tavern_explore_one", Value = 11002)]
        packet_c2g_tavern_explore_one = 11002,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_tavern_explore_ten", Value = 11003)]
        packet_c2g_tavern_explore_ten = 11003,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_tavern_explore_free_ten", Value = 11004)]
        packet_c2g_tavern_explore_free_ten = 11004,

        /// <summary>
        /// The mail_ block runs 11100–11107 with 11106 unassigned, so load_unread_num sits at 11107
        /// rather than 11106.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_mail_load", Value = 11100)]
        packet_c2g_mail_load = 11100,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_mail_mark_read", Value = 11101)]
        packet_c2g_mail_mark_read = 11101,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_mail_mark_all", Value = 11102)]
        packet_c2g_mail_mark_all = 11102,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_mail_delete", Value = 11103)]
        packet_c2g_mail_delete = 11103,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_mail_delete_all", Value = 11104)]
        packet_c2g_mail_delete_all = 11104,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_mail_receive", Value = 11105)]
        packet_c2g_mail_receive = 11105,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_mail_load_unread_num", Value = 11107)]
        packet_c2g_mail_load_unread_num = 11107,

        /// <summary>
        /// The 112xx and 113xx hundreds hold few members: ranking_single alone at 11200, and
        /// charge_status and use_gift_code at 11300 and 11301.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_ranking_single", Value = 11200)]
        packet_c2g_ranking_single = 11200,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_charge_status", Value = 11300)]
        packet_c2g_charge_status = 11300,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_use_gift_code", Value = 11301)]
        packet_c2g_use_gift_code = 11301,

        /// <summary>
        /// The 114xx hundred starts at 11405, not 11400, and mixes several prefixes. The
        /// kingdefence_ ids are split into 11405–11408 and 11418–11419, with activity_base_load and
        /// the pveact_ ids in between. To find all kingdefence_ members, match on each number, not
        /// on a range.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_kingdefence_load", Value = 11405)]
        packet_c2g_kingdefence_load = 11405,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_kingdefence_start", Value = 11406)]
        packet_c2g_kingdefence_start = 11406,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_kingdefence_fight", Value = 11407)]
        packet_c2g_kingdefence_fight = 11407,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_kingdefence_result", Value = 11408)]
        packet_c2g_kingdefence_result = 11408,

        /// <summary>
        /// packet_c2g_activity_base_load (11412) and packet_c2g_activity_load_base (12600) differ
        /// only in word order but are different ids. Sending one where a handler expects the other
        /// will not match.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_activity_base_load", Value = 11412)]
        packet_c2g_activity_base_load = 11412,

        /// <summary>
        /// The pveact_ ids run 11413–11417. Their load request is the last of the five (11417), not
        /// the first, so "lowest id is the load" does not hold in this block.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_pveact_buy_times", Value = 11413)]
        packet_c2g_pveact_buy_times = 11413,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_pveact_refresh", Value = 11414)]
        packet_c2g_pveact_refresh = 11414,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_pveact_fight", Value = 11415)]
        packet_c2g_pveact_fight = 11415,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_pveact_result", Value = 11416)]
        packet_c2g_pveact_result = 11416,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_pveact_load", Value = 11417)]
        packet_c2g_pveact_load = 11417,

        /// <summary>
        /// kingdefence_buy_times and kingdefence_buy_magic at 11418 and 11419 belong by name to the
        /// kingdefence_ group that starts at 11405, even though the pveact_ ids lie between them
        /// numerically.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_kingdefence_buy_times", Value = 11418)]
        packet_c2g_kingdefence_buy_times = 11418,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_kingdefence_buy_magic", Value = 11419)]
        packet_c2g_kingdefence_buy_magic = 11419,

        /// <summary>
        /// invade_ takes 11420 and 11421. The next member jumps to 11427, leaving 11422–11426
        /// unused.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_invade_load", Value = 11420)]
        packet_c2g_invade_load = 11420,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_invade_result", Value = 11421)]
        packet_c2g_invade_result = 11421,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_olreward_load", Value = 11427)]
        packet_c2g_olreward_load = 11427,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_olreward_reward", Value = 11428)]
        packet_c2g_olreward_reward = 11428,

        /// <summary>
        /// The new_signin_ ids (11429, 11430) are separate from the sign_ ids at 11600 and 11601
        /// and from coc_sign_in at 12312. Each has its own number.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_new_signin_load", Value = 11429)]
        packet_c2g_new_signin_load = 11429,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_new_signin_award", Value = 11430)]
        packet_c2g_new_signin_award = 11430,

        /// <summary>
        /// The 115xx block holds attack and defence requests at 11500–11503. The defence load
        /// request (11502) sits between the attack ids and clear_com_attack_cd_tm (11503).
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_attack_load_status", Value = 11500)]
        packet_c2g_attack_load_status = 11500,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_attack_calc_result", Value = 11501)]
        packet_c2g_attack_calc_result = 11501,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_defence_load_status", Value = 11502)]
        packet_c2g_defence_load_status = 11502,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_clear_com_attack_cd_tm", Value = 11503)]
        packet_c2g_clear_com_attack_cd_tm = 11503,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_sign_load", Value = 11600)]
        packet_c2g_sign_load = 11600,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_sign_result", Value = 11601)]
        packet_c2g_sign_result = 11601,

        /// <summary>
        /// The shop_ block runs contiguously from 11700 to 11702.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_shop_load_goods", Value = 11700)]
        packet_c2g_shop_load_goods = 11700,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_shop_buy_goods", Value = 11701)]
        packet_c2g_shop_buy_goods = 11701,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_shop_refresh_goods", Value = 11702)]
        packet_c2g_shop_refresh_goods = 11702,

        /// <summary>
        /// The quest_ ids (11800–11802) and the new_task_ ids (11810–11812) use the same three
        /// suffixes offset by 10. Code that maps one set to the other can rely on that offset only
        /// for these six members.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_quest_load", Value = 11800)]
        packet_c2g_quest_load = 11800,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_quest_reward", Value = 11801)]
        packet_c2g_quest_reward = 11801,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_quest_reward_act", Value = 11802)]
        packet_c2g_quest_reward_act = 11802,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_new_task_load", Value = 11810)]
        packet_c2g_new_task_load = 11810,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_new_task_reward", Value = 11811)]
        packet_c2g_new_task_reward = 11811,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_new_task_reward_act", Value = 11812)]
        packet_c2g_new_task_reward_act = 11812,

        /// <summary>
        /// execute_gm_cmd is the only member in the 119xx hundred.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_execute_gm_cmd", Value = 11900)]
        packet_c2g_execute_gm_cmd = 11900,

        /// <summary>
        /// The chat_ ids take 12000 and 12001. The friend_ and coc_ blocks have chat requests of
        /// their own at 12105, 12106, 12316 and 12317.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_chat_send", Value = 12000)]
        packet_c2g_chat_send = 12000,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_chat_request", Value = 12001)]
        packet_c2g_chat_request = 12001,

        /// <summary>
        /// The friend_ block runs contiguously from 12100 to 12108.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_friend_load", Value = 12100)]
        packet_c2g_friend_load = 12100,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_friend_req_add", Value = 12101)]
        packet_c2g_friend_req_add = 12101,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_friend_deal_req", Value = 12102)]
        packet_c2g_friend_deal_req = 12102,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_friend_delete", Value = 12103)]
        packet_c2g_friend_delete = 12103,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_friend_send_power", Value = 12104)]
        packet_c2g_friend_send_power = 12104,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_friend_load_chat", Value = 12105)]
        packet_c2g_friend_load_chat = 12105,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_friend_send_chat", Value = 12106)]
        packet_c2g_friend_send_chat = 12106,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_friend_maybe", Value = 12107)]
        packet_c2g_friend_maybe = 12107,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_friend_fight_play", Value = 12108)]
        packet_c2g_friend_fight_play = 12108,

        /// <summary>
        /// The throne_ block runs contiguously from 12200 to 12205.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_throne_load_base", Value = 12200)]
        packet_c2g_throne_load_base = 12200,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_throne_get_award", Value = 12201)]
        packet_c2g_throne_get_award = 12201,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_throne_buy_power", Value = 12202)]
        packet_c2g_throne_buy_power = 12202,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_throne_fight", Value = 12203)]
        packet_c2g_throne_fight = 12203,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_throne_result", Value = 12204)]
        packet_c2g_throne_result = 12204,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_throne_clear_battle_cd", Value = 12205)]
        packet_c2g_throne_clear_battle_cd = 12205,

        /// <summary>
        /// The coc_ block spans 12300–12392, the widest block in the enum. Its base requests run
        /// 12300–12318, and sub-blocks start on tens: kgvg at 12330, tech at 12350, ass at 12360,
        /// seal at 12370, combat at 12380 and my_manor at 12390. 12319–12329 and 12340–12349 are
        /// unused.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_load_base", Value = 12300)]
        packet_c2g_coc_load_base = 12300,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_create", Value = 12301)]
        packet_c2g_coc_create = 12301,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_join", Value = 12302)]
        packet_c2g_coc_join = 12302,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_exit", Value = 12303)]
        packet_c2g_coc_exit = 12303,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_req_agree", Value = 12304)]
        packet_c2g_coc_req_agree = 12304,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_req_refuse", Value = 12305)]
        packet_c2g_coc_req_refuse = 12305,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_search", Value = 12306)]
        packet_c2g_coc_search = 12306,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_search_by_id", Value = 12307)]
        packet_c2g_coc_search_by_id = 12307,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_member_list", Value = 12308)]
        packet_c2g_coc_member_list = 12308,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_kick_member", Value = 12309)]
        packet_c2g_coc_kick_member = 12309,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_change_base", Value = 12310)]
        packet_c2g_coc_change_base = 12310,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_change_post", Value = 12311)]
        packet_c2g_coc_change_post = 12311,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_sign_in", Value = 12312)]
        packet_c2g_coc_sign_in = 12312,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_sign_award", Value = 12313)]
        packet_c2g_coc_sign_award = 12313,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_donate", Value = 12314)]
        packet_c2g_coc_donate = 12314,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_rand_list", Value = 12315)]
        packet_c2g_coc_rand_list = 12315,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_chat_load", Value = 12316)]
        packet_c2g_coc_chat_load = 12316,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_chat_send", Value = 12317)]
        packet_c2g_coc_chat_send = 12317,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_rank_list", Value = 12318)]
        packet_c2g_coc_rank_list = 12318,

        /// <summary>
        /// The kgvg sub-block runs 12330–12334 and still carries the coc_ prefix, so a name-prefix
        /// check for coc_ includes it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_kgvg_sign_up", Value = 12330)]
        packet_c2g_coc_kgvg_sign_up = 12330,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_kgvg_load", Value = 12331)]
        packet_c2g_coc_kgvg_load = 12331,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_kgvg_fight_begin", Value = 12332)]
        packet_c2g_coc_kgvg_fight_begin = 12332,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_kgvg_fight_end", Value = 12333)]
        packet_c2g_coc_kgvg_fight_end = 12333,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_kgvg_reward", Value = 12334)]
        packet_c2g_coc_kgvg_reward = 12334,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_tech_list", Value = 12350)]
        packet_c2g_coc_tech_list = 12350,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_tech_lvup", Value = 12351)]
        packet_c2g_coc_tech_lvup = 12351,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_tech_study", Value = 12352)]
        packet_c2g_coc_tech_study = 12352,

        /// <summary>
        /// The ass sub-block puts trea and build requests in one run: trea at 12360–12362, then
        /// build at 12363–12365, with the same load, request and respond order in each.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_ass_trea_load", Value = 12360)]
        packet_c2g_coc_ass_trea_load = 12360,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_ass_trea_request", Value = 12361)]
        packet_c2g_coc_ass_trea_request = 12361,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_ass_trea_respond", Value = 12362)]
        packet_c2g_coc_ass_trea_respond = 12362,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_ass_build_load", Value = 12363)]
        packet_c2g_coc_ass_build_load = 12363,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_ass_build_request", Value = 12364)]
        packet_c2g_coc_ass_build_request = 12364,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_ass_build_respond", Value = 12365)]
        packet_c2g_coc_ass_build_respond = 12365,

        /// <summary>
        /// The seal sub-block runs contiguously from 12370 to 12377. The xl, jl and plat_open_prop
        /// suffixes appear exactly as written in both the member names and the ProtoEnum Name
        /// strings.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_seal_load_base", Value = 12370)]
        packet_c2g_coc_seal_load_base = 12370,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_seal_random", Value = 12371)]
        packet_c2g_coc_seal_random = 12371,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_seal_decompose", Value = 12372)]
        packet_c2g_coc_seal_decompose = 12372,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_seal_buy_platform", Value = 12373)]
        packet_c2g_coc_seal_buy_platform = 12373,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_seal_set_hero_seal", Value = 12374)]
        packet_c2g_coc_seal_set_hero_seal = 12374,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_seal_platform_xl", Value = 12375)]
        packet_c2g_coc_seal_platform_xl = 12375,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_seal_platform_jl", Value = 12376)]
        packet_c2g_coc_seal_platform_jl = 12376,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_seal_plat_open_prop", Value = 12377)]
        packet_c2g_coc_seal_plat_open_prop = 12377,

        /// <summary>
        /// The combat sub-block runs 12380–12384. Its pve ids occupy the first four slots and
        /// score_reward takes 12384.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_combat_pve_load", Value = 12380)]
        packet_c2g_coc_combat_pve_load = 12380,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_combat_pve_open", Value = 12381)]
        packet_c2g_coc_combat_pve_open = 12381,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_combat_pve_begin", Value = 12382)]
        packet_c2g_coc_combat_pve_begin = 12382,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_combat_pve_end", Value = 12383)]
        packet_c2g_coc_combat_pve_end = 12383,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_combat_score_reward", Value = 12384)]
        packet_c2g_coc_combat_score_reward = 12384,

        /// <summary>
        /// The my_manor sub-block holds 12390–12392, the highest coc_ numbers.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_my_manor_load", Value = 12390)]
        packet_c2g_coc_my_manor_load = 12390,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_my_manor_set_mem", Value = 12391)]
        packet_c2g_coc_my_manor_set_mem = 12391,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_coc_my_manor_gvgrd_load", Value = 12392)]
        packet_c2g_coc_my_manor_gvgrd_load = 12392,

        /// <summary>
        /// The activity_ block starts at 12600. The 124xx and 125xx hundreds have no members, so
        /// the enum jumps straight from 12392 to 12600.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_activity_load_base", Value = 12600)]
        packet_c2g_activity_load_base = 12600,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_activity_load_task", Value = 12601)]
        packet_c2g_activity_load_task = 12601,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_activity_get_award", Value = 12602)]
        packet_c2g_activity_get_award = 12602,

        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_activity_limit_buy", Value = 12603)]
        packet_c2g_activity_limit_buy = 12603,

        /// <summary>
        /// 12604 is the largest value in the enum. It is still below 16384, so it encodes in two
        /// varint bytes like every other id here. The trailing comma lets a new member be appended
        /// without editing this line.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"packet_c2g_activity_charge_ex", Value = 12604)]
        packet_c2g_activity_charge_ex = 12604,
    }
}

#pragma warning restore CS0612, CS0618, CS1591
