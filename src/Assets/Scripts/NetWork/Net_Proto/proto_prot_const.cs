/*
 * Assigns fixed integer identifiers to the packet kinds whose names carry the g2c prefix, and
 * marks the enum and each member with protobuf-net attributes so the type can travel in ProtoBuf
 * messages. Members are grouped by name prefix into numeric bands, usually a hundred wide,
 * starting at 20000: building at 20100, heroes at 20200, map at 20600, and so on, with a final
 * band at 29001. In several bands the names ending in _push sit at offset 50 or above. There is no
 * behaviour, shared state or call order here; the only contract is that each number stays attached
 * to its name.
 */
using ProtoBuf;

namespace NetProto
{
    /// <summary>
    /// The ProtoContract Name gives the enum the same name in the protobuf contract. Enum values
    /// are encoded as integers, so renumbering a member changes what a peer built against the old
    /// numbers reads. Add new kinds at unused numbers instead. The underlying type is the default
    /// int, and the largest value here, 29004, fits easily.
    /// </summary>
    [ProtoContract(Name = @"g2c_packet_id")]
    public enum g2c_packet_id
    {
        /// <summary>
        /// 20000 opens the first band. Each ProtoEnum attribute repeats the member's own name and
        /// number. Keeping Value equal to the assigned constant stops the attribute and the C#
        /// value from disagreeing: heartbeat is 20000 in both places.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_heartbeat", Value = 20000)]
        packet_g2c_heartbeat = 20000,

        [ProtoEnum(Name = @"packet_g2c_login_check", Value = 20001)]
        packet_g2c_login_check = 20001,

        [ProtoEnum(Name = @"packet_g2c_load_info", Value = 20002)]
        packet_g2c_load_info = 20002,

        [ProtoEnum(Name = @"packet_g2c_change_name", Value = 20003)]
        packet_g2c_change_name = 20003,

        /// <summary>
        /// No member uses 20004, so the band jumps from change_name at 20003 to 20005. Casting
        /// 20004 to this enum still compiles and produces an unnamed value. Enum.IsDefined returns
        /// false for it, and ToString yields the digits rather than a name.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_load_other_info", Value = 20005)]
        packet_g2c_load_other_info = 20005,

        /// <summary>
        /// 20006 is also unassigned, so bind_third_party_uid takes 20007 and the consecutive run
        /// resumes from there up to 20019.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_bind_third_party_uid", Value = 20007)]
        packet_g2c_bind_third_party_uid = 20007,

        [ProtoEnum(Name = @"packet_g2c_notice_ret_data", Value = 20008)]
        packet_g2c_notice_ret_data = 20008,

        [ProtoEnum(Name = @"packet_g2c_change_photo", Value = 20009)]
        packet_g2c_change_photo = 20009,

        [ProtoEnum(Name = @"packet_g2c_check_other_by_guid", Value = 20010)]
        packet_g2c_check_other_by_guid = 20010,

        [ProtoEnum(Name = @"packet_g2c_get_deadline_reward", Value = 20011)]
        packet_g2c_get_deadline_reward = 20011,

        [ProtoEnum(Name = @"packet_g2c_deadline_reward_load", Value = 20012)]
        packet_g2c_deadline_reward_load = 20012,

        [ProtoEnum(Name = @"packet_g2c_mon_card_sign_in", Value = 20013)]
        packet_g2c_mon_card_sign_in = 20013,

        [ProtoEnum(Name = @"packet_g2c_load_purchase_info", Value = 20014)]
        packet_g2c_load_purchase_info = 20014,

        [ProtoEnum(Name = @"packet_g2c_new_my_purchase_order", Value = 20015)]
        packet_g2c_new_my_purchase_order = 20015,

        [ProtoEnum(Name = @"packet_g2c_newbie_battle", Value = 20016)]
        packet_g2c_newbie_battle = 20016,

        [ProtoEnum(Name = @"packet_g2c_user_feedback_send", Value = 20017)]
        packet_g2c_user_feedback_send = 20017,

        [ProtoEnum(Name = @"packet_g2c_load_custom_service", Value = 20018)]
        packet_g2c_load_custom_service = 20018,

        [ProtoEnum(Name = @"packet_g2c_load_module_flag", Value = 20019)]
        packet_g2c_load_module_flag = 20019,

        /// <summary>
        /// After load_module_flag at 20019 the band continues at 20050, leaving 20020 through 20049
        /// unnamed. in_app_purchases takes offset 50 even though its name has no _push suffix, and
        /// user_feedback_push follows at 20051.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_in_app_purchases", Value = 20050)]
        packet_g2c_in_app_purchases = 20050,

        [ProtoEnum(Name = @"packet_g2c_user_feedback_push", Value = 20051)]
        packet_g2c_user_feedback_push = 20051,

        /// <summary>
        /// client_reconnect and net_err_push take 20098 and 20099, the top two numbers of the first
        /// band, just before the building band begins at 20100.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_client_reconnect", Value = 20098)]
        packet_g2c_client_reconnect = 20098,

        [ProtoEnum(Name = @"packet_g2c_net_err_push", Value = 20099)]
        packet_g2c_net_err_push = 20099,

        /// <summary>
        /// Building entries fill 20100 to 20109. Each number is the band base plus a small offset,
        /// so levelup at 20103 is 20100 + 3. A new building kind can take a free offset below 20200
        /// and stay inside its band.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_building_load_info", Value = 20100)]
        packet_g2c_building_load_info = 20100,

        [ProtoEnum(Name = @"packet_g2c_building_create", Value = 20101)]
        packet_g2c_building_create = 20101,

        [ProtoEnum(Name = @"packet_g2c_building_destroy", Value = 20102)]
        packet_g2c_building_destroy = 20102,

        [ProtoEnum(Name = @"packet_g2c_building_levelup", Value = 20103)]
        packet_g2c_building_levelup = 20103,

        [ProtoEnum(Name = @"packet_g2c_building_cancel_levelup", Value = 20104)]
        packet_g2c_building_cancel_levelup = 20104,

        [ProtoEnum(Name = @"packet_g2c_building_speed_levelup", Value = 20105)]
        packet_g2c_building_speed_levelup = 20105,

        [ProtoEnum(Name = @"packet_g2c_building_set_pos", Value = 20106)]
        packet_g2c_building_set_pos = 20106,

        /// <summary>
        /// No member uses 20107, so levelup_completed at 20108 directly follows set_pos at 20106 in
        /// source order.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_building_levelup_completed", Value = 20108)]
        packet_g2c_building_levelup_completed = 20108,

        [ProtoEnum(Name = @"packet_g2c_building_select_hero", Value = 20109)]
        packet_g2c_building_select_hero = 20109,

        /// <summary>
        /// Hero entries start at 20200. Offsets 0 to 11 hold the ordinary entries, and offsets 50
        /// to 52 hold the ones whose names end in _push.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_heroes_load_info", Value = 20200)]
        packet_g2c_heroes_load_info = 20200,

        [ProtoEnum(Name = @"packet_g2c_heroes_soldier_all", Value = 20201)]
        packet_g2c_heroes_soldier_all = 20201,

        [ProtoEnum(Name = @"packet_g2c_heroes_repatriate", Value = 20202)]
        packet_g2c_heroes_repatriate = 20202,

        /// <summary>
        /// 20203 is unassigned, so upgrade takes 20204 after repatriate at 20202.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_heroes_upgrade", Value = 20204)]
        packet_g2c_heroes_upgrade = 20204,

        [ProtoEnum(Name = @"packet_g2c_heroes_recover_speedup", Value = 20205)]
        packet_g2c_heroes_recover_speedup = 20205,

        [ProtoEnum(Name = @"packet_g2c_heroes_skill_levelup", Value = 20206)]
        packet_g2c_heroes_skill_levelup = 20206,

        [ProtoEnum(Name = @"packet_g2c_heroes_training_speedup", Value = 20207)]
        packet_g2c_heroes_training_speedup = 20207,

        [ProtoEnum(Name = @"packet_g2c_heroes_relive", Value = 20208)]
        packet_g2c_heroes_relive = 20208,

        [ProtoEnum(Name = @"packet_g2c_heroes_get_man_award", Value = 20209)]
        packet_g2c_heroes_get_man_award = 20209,

        /// <summary>
        /// sync_hero_fighting sits in the hero band at 20210 although its name does not start with
        /// heroes. Grouping by number and grouping by name prefix do not always agree.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_sync_hero_fighting", Value = 20210)]
        packet_g2c_sync_hero_fighting = 20210,

        [ProtoEnum(Name = @"packet_g2c_heroes_add_exp", Value = 20211)]
        packet_g2c_heroes_add_exp = 20211,

        /// <summary>
        /// The hero _push entries begin at 20250, fifty above the band base, which keeps them apart
        /// from the lower offsets in the same band.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_heroes_love_attr_open_push", Value = 20250)]
        packet_g2c_heroes_love_attr_open_push = 20250,

        [ProtoEnum(Name = @"packet_g2c_heroes_man_open_push", Value = 20251)]
        packet_g2c_heroes_man_open_push = 20251,

        [ProtoEnum(Name = @"packet_g2c_heroes_sync_push", Value = 20252)]
        packet_g2c_heroes_sync_push = 20252,

        /// <summary>
        /// After 20252 the next value is 20400, so no member falls between 20300 and 20399. Item
        /// entries occupy 20400 to 20402.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_items_sale", Value = 20400)]
        packet_g2c_items_sale = 20400,

        [ProtoEnum(Name = @"packet_g2c_items_compose_and_use", Value = 20401)]
        packet_g2c_items_compose_and_use = 20401,

        [ProtoEnum(Name = @"packet_g2c_items_sync_info", Value = 20402)]
        packet_g2c_items_sync_info = 20402,

        /// <summary>
        /// Treasure entries use 20500 to 20503 with no gaps, from levelup at offset 0 to qt_up at
        /// offset 3.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_treasures_levelup", Value = 20500)]
        packet_g2c_treasures_levelup = 20500,

        [ProtoEnum(Name = @"packet_g2c_treasures_equip", Value = 20501)]
        packet_g2c_treasures_equip = 20501,

        [ProtoEnum(Name = @"packet_g2c_treasures_sync_info", Value = 20502)]
        packet_g2c_treasures_sync_info = 20502,

        [ProtoEnum(Name = @"packet_g2c_treasures_qt_up", Value = 20503)]
        packet_g2c_treasures_qt_up = 20503,

        /// <summary>
        /// The map band is split into sub-ranges by tens: 20600 to 20610 for the first group, 20620
        /// for the res entries, 20630 for the log entries and 20650 for the push entries.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_map_look_over", Value = 20600)]
        packet_g2c_map_look_over = 20600,

        [ProtoEnum(Name = @"packet_g2c_map_open_cloud", Value = 20601)]
        packet_g2c_map_open_cloud = 20601,

        [ProtoEnum(Name = @"packet_g2c_map_detect_pvp", Value = 20602)]
        packet_g2c_map_detect_pvp = 20602,

        [ProtoEnum(Name = @"packet_g2c_map_detect_pve", Value = 20603)]
        packet_g2c_map_detect_pve = 20603,

        [ProtoEnum(Name = @"packet_g2c_map_attack", Value = 20604)]
        packet_g2c_map_attack = 20604,

        [ProtoEnum(Name = @"packet_g2c_map_fight_result", Value = 20605)]
        packet_g2c_map_fight_result = 20605,

        [ProtoEnum(Name = @"packet_g2c_map_fight_change_pvp", Value = 20606)]
        packet_g2c_map_fight_change_pvp = 20606,

        [ProtoEnum(Name = @"packet_g2c_map_open_big_map", Value = 20607)]
        packet_g2c_map_open_big_map = 20607,

        [ProtoEnum(Name = @"packet_g2c_map_force_friendly", Value = 20608)]
        packet_g2c_map_force_friendly = 20608,

        [ProtoEnum(Name = @"packet_g2c_map_force_res_reward", Value = 20609)]
        packet_g2c_map_force_res_reward = 20609,

        [ProtoEnum(Name = @"packet_g2c_map_force_rand_reward", Value = 20610)]
        packet_g2c_map_force_rand_reward = 20610,

        /// <summary>
        /// The map_res entries start a new ten at 20620 and run to 20624, leaving 20611 to 20619
        /// free.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_map_res_levelup", Value = 20620)]
        packet_g2c_map_res_levelup = 20620,

        [ProtoEnum(Name = @"packet_g2c_map_res_levelup_completed", Value = 20621)]
        packet_g2c_map_res_levelup_completed = 20621,

        [ProtoEnum(Name = @"packet_g2c_map_res_speed_levelup", Value = 20622)]
        packet_g2c_map_res_speed_levelup = 20622,

        [ProtoEnum(Name = @"packet_g2c_map_res_collect_once", Value = 20623)]
        packet_g2c_map_res_collect_once = 20623,

        [ProtoEnum(Name = @"packet_g2c_map_res_collect", Value = 20624)]
        packet_g2c_map_res_collect = 20624,

        /// <summary>
        /// The log sub-range starts at 20630 and ends with buy_fight_back_times at 20636.
        /// fight_video at 20631 and the fight_back entries share this ten with the log names.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_map_log", Value = 20630)]
        packet_g2c_map_log = 20630,

        [ProtoEnum(Name = @"packet_g2c_map_fight_video", Value = 20631)]
        packet_g2c_map_fight_video = 20631,

        [ProtoEnum(Name = @"packet_g2c_map_get_log_reward", Value = 20632)]
        packet_g2c_map_get_log_reward = 20632,

        [ProtoEnum(Name = @"packet_g2c_map_check_log", Value = 20633)]
        packet_g2c_map_check_log = 20633,

        [ProtoEnum(Name = @"packet_g2c_map_log_fight_back", Value = 20634)]
        packet_g2c_map_log_fight_back = 20634,

        [ProtoEnum(Name = @"packet_g2c_map_log_fight_back_result", Value = 20635)]
        packet_g2c_map_log_fight_back_result = 20635,

        [ProtoEnum(Name = @"packet_g2c_map_log_buy_fight_back_times", Value = 20636)]
        packet_g2c_map_log_buy_fight_back_times = 20636,

        /// <summary>
        /// The map push entries use 20650 and 20651, the same offset-50 placement seen in the first
        /// band and the hero band.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_map_point_push", Value = 20650)]
        packet_g2c_map_point_push = 20650,

        [ProtoEnum(Name = @"packet_g2c_map_log_push", Value = 20651)]
        packet_g2c_map_log_push = 20651,

        /// <summary>
        /// Guide entries take only 20700 and 20701.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_guide_load", Value = 20700)]
        packet_g2c_guide_load = 20700,

        [ProtoEnum(Name = @"packet_g2c_guide_chapter_completed", Value = 20701)]
        packet_g2c_guide_chapter_completed = 20701,

        /// <summary>
        /// Trap totem entries run from 20800 to 20807 in consecutive order, with lvup_com at 20802
        /// between level_up and speed_levelup.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_trap_totem_load", Value = 20800)]
        packet_g2c_trap_totem_load = 20800,

        [ProtoEnum(Name = @"packet_g2c_trap_totem_level_up", Value = 20801)]
        packet_g2c_trap_totem_level_up = 20801,

        [ProtoEnum(Name = @"packet_g2c_trap_totem_lvup_com", Value = 20802)]
        packet_g2c_trap_totem_lvup_com = 20802,

        [ProtoEnum(Name = @"packet_g2c_trap_totem_speed_levelup", Value = 20803)]
        packet_g2c_trap_totem_speed_levelup = 20803,

        [ProtoEnum(Name = @"packet_g2c_trap_totem_set", Value = 20804)]
        packet_g2c_trap_totem_set = 20804,

        [ProtoEnum(Name = @"packet_g2c_trap_totem_recover", Value = 20805)]
        packet_g2c_trap_totem_recover = 20805,

        [ProtoEnum(Name = @"packet_g2c_trap_totem_evolve", Value = 20806)]
        packet_g2c_trap_totem_evolve = 20806,

        [ProtoEnum(Name = @"packet_g2c_trap_totem_decompose", Value = 20807)]
        packet_g2c_trap_totem_decompose = 20807,

        /// <summary>
        /// Captain entries run from 20900 to 20906 without gaps.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_captain_load", Value = 20900)]
        packet_g2c_captain_load = 20900,

        [ProtoEnum(Name = @"packet_g2c_captain_fight_ready", Value = 20901)]
        packet_g2c_captain_fight_ready = 20901,

        [ProtoEnum(Name = @"packet_g2c_captain_recover_complete", Value = 20902)]
        packet_g2c_captain_recover_complete = 20902,

        [ProtoEnum(Name = @"packet_g2c_captain_recover_speed", Value = 20903)]
        packet_g2c_captain_recover_speed = 20903,

        [ProtoEnum(Name = @"packet_g2c_captain_skill_strong", Value = 20904)]
        packet_g2c_captain_skill_strong = 20904,

        [ProtoEnum(Name = @"packet_g2c_captain_buy", Value = 20905)]
        packet_g2c_captain_buy = 20905,

        [ProtoEnum(Name = @"packet_g2c_captain_user_exp_item", Value = 20906)]
        packet_g2c_captain_user_exp_item = 20906,

        /// <summary>
        /// Tavern entries begin at 21000. explore_free_ten takes 21004 after explore_ten at 21003,
        /// so the numbers follow source order rather than any pairing of names.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_tavern_base", Value = 21000)]
        packet_g2c_tavern_base = 21000,

        [ProtoEnum(Name = @"packet_g2c_tavern_explore_free", Value = 21001)]
        packet_g2c_tavern_explore_free = 21001,

        [ProtoEnum(Name = @"packet_g2c_tavern_explore_one", Value = 21002)]
        packet_g2c_tavern_explore_one = 21002,

        [ProtoEnum(Name = @"packet_g2c_tavern_explore_ten", Value = 21003)]
        packet_g2c_tavern_explore_ten = 21003,

        [ProtoEnum(Name = @"packet_g2c_tavern_explore_free_ten", Value = 21004)]
        packet_g2c_tavern_explore_free_ten = 21004,

        /// <summary>
        /// Mail entries use 21100 to 21105 consecutively.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_mail_load", Value = 21100)]
        packet_g2c_mail_load = 21100,

        [ProtoEnum(Name = @"packet_g2c_mail_mark_read", Value = 21101)]
        packet_g2c_mail_mark_read = 21101,

        [ProtoEnum(Name = @"packet_g2c_mail_mark_all", Value = 21102)]
        packet_g2c_mail_mark_all = 21102,

        [ProtoEnum(Name = @"packet_g2c_mail_delete", Value = 21103)]
        packet_g2c_mail_delete = 21103,

        [ProtoEnum(Name = @"packet_g2c_mail_delete_all", Value = 21104)]
        packet_g2c_mail_delete_all = 21104,

        [ProtoEnum(Name = @"packet_g2c_mail_receive", Value = 21105)]
        packet_g2c_mail_receive = 21105,

        /// <summary>
        /// 21106 is unassigned, so load_unread_num sits at 21107.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_mail_load_unread_num", Value = 21107)]
        packet_g2c_mail_load_unread_num = 21107,

        /// <summary>
        /// ranking_single is the only member of the 21200 band.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_ranking_single", Value = 21200)]
        packet_g2c_ranking_single = 21200,

        /// <summary>
        /// The 21300 band holds two entries, charge_status and use_gift_code.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_charge_status", Value = 21300)]
        packet_g2c_charge_status = 21300,

        [ProtoEnum(Name = @"packet_g2c_use_gift_code", Value = 21301)]
        packet_g2c_use_gift_code = 21301,

        /// <summary>
        /// The 21400 band begins at offset 5 with kingdefence_load, because 21400 to 21404 have no
        /// member. It mixes several name prefixes: kingdefence, activity_base, pveact, invade,
        /// olreward and new_signin.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_kingdefence_load", Value = 21405)]
        packet_g2c_kingdefence_load = 21405,

        [ProtoEnum(Name = @"packet_g2c_kingdefence_start", Value = 21406)]
        packet_g2c_kingdefence_start = 21406,

        [ProtoEnum(Name = @"packet_g2c_kingdefence_fight", Value = 21407)]
        packet_g2c_kingdefence_fight = 21407,

        [ProtoEnum(Name = @"packet_g2c_kingdefence_result", Value = 21408)]
        packet_g2c_kingdefence_result = 21408,

        /// <summary>
        /// activity_base_load at 21412 is a separate value from activity_load_base at 22600. The
        /// two names differ only in word order, so a lookup by name must use the exact spelling.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_activity_base_load", Value = 21412)]
        packet_g2c_activity_base_load = 21412,

        [ProtoEnum(Name = @"packet_g2c_pveact_buy_times", Value = 21413)]
        packet_g2c_pveact_buy_times = 21413,

        [ProtoEnum(Name = @"packet_g2c_pveact_refresh", Value = 21414)]
        packet_g2c_pveact_refresh = 21414,

        [ProtoEnum(Name = @"packet_g2c_pveact_fight", Value = 21415)]
        packet_g2c_pveact_fight = 21415,

        [ProtoEnum(Name = @"packet_g2c_pveact_result", Value = 21416)]
        packet_g2c_pveact_result = 21416,

        /// <summary>
        /// pveact_load takes 21417, after the other pveact entries at 21413 to 21416, so the load
        /// entry is last in its run.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_pveact_load", Value = 21417)]
        packet_g2c_pveact_load = 21417,

        /// <summary>
        /// The kingdefence entries resume at 21418 and 21419 after the pveact run. The kingdefence
        /// members therefore form two runs, 21405 to 21408 and 21418 to 21419.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_kingdefence_buy_times", Value = 21418)]
        packet_g2c_kingdefence_buy_times = 21418,

        [ProtoEnum(Name = @"packet_g2c_kingdefence_buy_magic", Value = 21419)]
        packet_g2c_kingdefence_buy_magic = 21419,

        /// <summary>
        /// Invade entries take 21420 and 21421, and 21422 to 21426 have no member.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_invade_load", Value = 21420)]
        packet_g2c_invade_load = 21420,

        [ProtoEnum(Name = @"packet_g2c_invade_result", Value = 21421)]
        packet_g2c_invade_result = 21421,

        /// <summary>
        /// The olreward entries take 21427 and 21428, and new_signin follows at 21429 and 21430,
        /// the highest values in the 21400 band.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_olreward_load", Value = 21427)]
        packet_g2c_olreward_load = 21427,

        [ProtoEnum(Name = @"packet_g2c_olreward_reward", Value = 21428)]
        packet_g2c_olreward_reward = 21428,

        [ProtoEnum(Name = @"packet_g2c_new_signin_load", Value = 21429)]
        packet_g2c_new_signin_load = 21429,

        [ProtoEnum(Name = @"packet_g2c_new_signin_award", Value = 21430)]
        packet_g2c_new_signin_award = 21430,

        /// <summary>
        /// Attack and defence entries share the 21500 band: attack at 21500 and 21501,
        /// defence_load_status at 21502, and clear_com_attack_cd_tm at 21503.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_attack_load_status", Value = 21500)]
        packet_g2c_attack_load_status = 21500,

        [ProtoEnum(Name = @"packet_g2c_attack_calc_result", Value = 21501)]
        packet_g2c_attack_calc_result = 21501,

        [ProtoEnum(Name = @"packet_g2c_defence_load_status", Value = 21502)]
        packet_g2c_defence_load_status = 21502,

        [ProtoEnum(Name = @"packet_g2c_clear_com_attack_cd_tm", Value = 21503)]
        packet_g2c_clear_com_attack_cd_tm = 21503,

        /// <summary>
        /// sign_load and sign_result at 21600 and 21601 are distinct values from new_signin at
        /// 21429 and coc_sign_in at 22312, even though the names overlap.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_sign_load", Value = 21600)]
        packet_g2c_sign_load = 21600,

        [ProtoEnum(Name = @"packet_g2c_sign_result", Value = 21601)]
        packet_g2c_sign_result = 21601,

        /// <summary>
        /// Shop entries use 21700 to 21702.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_shop_load_goods", Value = 21700)]
        packet_g2c_shop_load_goods = 21700,

        [ProtoEnum(Name = @"packet_g2c_shop_buy_goods", Value = 21701)]
        packet_g2c_shop_buy_goods = 21701,

        [ProtoEnum(Name = @"packet_g2c_shop_refresh_goods", Value = 21702)]
        packet_g2c_shop_refresh_goods = 21702,

        /// <summary>
        /// Quest entries use 21800 to 21802. The new_task entries mirror them ten higher at 21810
        /// to 21812, and both completed entries sit fifty above the base at 21850 and 21851.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_quest_load", Value = 21800)]
        packet_g2c_quest_load = 21800,

        [ProtoEnum(Name = @"packet_g2c_quest_reward", Value = 21801)]
        packet_g2c_quest_reward = 21801,

        [ProtoEnum(Name = @"packet_g2c_quest_reward_act", Value = 21802)]
        packet_g2c_quest_reward_act = 21802,

        [ProtoEnum(Name = @"packet_g2c_new_task_load", Value = 21810)]
        packet_g2c_new_task_load = 21810,

        [ProtoEnum(Name = @"packet_g2c_new_task_reward", Value = 21811)]
        packet_g2c_new_task_reward = 21811,

        [ProtoEnum(Name = @"packet_g2c_new_task_reward_act", Value = 21812)]
        packet_g2c_new_task_reward_act = 21812,

        /// <summary>
        /// quest_completed at 21850 and new_task_completed at 21851 share the offset-50 range of
        /// the 21800 band, apart from the reward entries below it.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_quest_completed", Value = 21850)]
        packet_g2c_quest_completed = 21850,

        [ProtoEnum(Name = @"packet_g2c_new_task_completed", Value = 21851)]
        packet_g2c_new_task_completed = 21851,

        /// <summary>
        /// execute_gm_cmd is the sole member of the 21900 band.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_execute_gm_cmd", Value = 21900)]
        packet_g2c_execute_gm_cmd = 21900,

        /// <summary>
        /// Chat entries take 22000 and 22001. They are separate from friend_send_chat at 22106 and
        /// coc_chat_send at 22317.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_chat_send", Value = 22000)]
        packet_g2c_chat_send = 22000,

        [ProtoEnum(Name = @"packet_g2c_chat_request", Value = 22001)]
        packet_g2c_chat_request = 22001,

        /// <summary>
        /// Friend entries use 22100 to 22108 for the ordinary entries and 22151 upward for the
        /// _push ones.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_friend_load", Value = 22100)]
        packet_g2c_friend_load = 22100,

        [ProtoEnum(Name = @"packet_g2c_friend_req_add", Value = 22101)]
        packet_g2c_friend_req_add = 22101,

        [ProtoEnum(Name = @"packet_g2c_friend_deal_req", Value = 22102)]
        packet_g2c_friend_deal_req = 22102,

        [ProtoEnum(Name = @"packet_g2c_friend_delete", Value = 22103)]
        packet_g2c_friend_delete = 22103,

        [ProtoEnum(Name = @"packet_g2c_friend_send_power", Value = 22104)]
        packet_g2c_friend_send_power = 22104,

        [ProtoEnum(Name = @"packet_g2c_friend_load_chat", Value = 22105)]
        packet_g2c_friend_load_chat = 22105,

        [ProtoEnum(Name = @"packet_g2c_friend_send_chat", Value = 22106)]
        packet_g2c_friend_send_chat = 22106,

        [ProtoEnum(Name = @"packet_g2c_friend_maybe", Value = 22107)]
        packet_g2c_friend_maybe = 22107,

        [ProtoEnum(Name = @"packet_g2c_friend_fight_play", Value = 22108)]
        packet_g2c_friend_fight_play = 22108,

        /// <summary>
        /// For req_add, deal_req, delete, send_power and send_chat, the push number is the plain
        /// entry plus 50. For example, send_power is 22104 and send_power_push is 22154. 22155 has
        /// no member, and update_info_push at 22157 sits fifty above friend_maybe at 22107.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_friend_req_add_push", Value = 22151)]
        packet_g2c_friend_req_add_push = 22151,

        [ProtoEnum(Name = @"packet_g2c_friend_deal_req_push", Value = 22152)]
        packet_g2c_friend_deal_req_push = 22152,

        [ProtoEnum(Name = @"packet_g2c_friend_delete_push", Value = 22153)]
        packet_g2c_friend_delete_push = 22153,

        [ProtoEnum(Name = @"packet_g2c_friend_send_power_push", Value = 22154)]
        packet_g2c_friend_send_power_push = 22154,

        [ProtoEnum(Name = @"packet_g2c_friend_send_chat_push", Value = 22156)]
        packet_g2c_friend_send_chat_push = 22156,

        [ProtoEnum(Name = @"packet_g2c_friend_update_info_push", Value = 22157)]
        packet_g2c_friend_update_info_push = 22157,

        /// <summary>
        /// Throne entries run from 22200 to 22205 without gaps.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_throne_load_base", Value = 22200)]
        packet_g2c_throne_load_base = 22200,

        [ProtoEnum(Name = @"packet_g2c_throne_get_award", Value = 22201)]
        packet_g2c_throne_get_award = 22201,

        [ProtoEnum(Name = @"packet_g2c_throne_buy_power", Value = 22202)]
        packet_g2c_throne_buy_power = 22202,

        [ProtoEnum(Name = @"packet_g2c_throne_fight", Value = 22203)]
        packet_g2c_throne_fight = 22203,

        [ProtoEnum(Name = @"packet_g2c_throne_result", Value = 22204)]
        packet_g2c_throne_result = 22204,

        [ProtoEnum(Name = @"packet_g2c_throne_clear_battle_cd", Value = 22205)]
        packet_g2c_throne_clear_battle_cd = 22205,

        /// <summary>
        /// The coc entries span 22300 to 22499. Within the 22300s they are divided by tens: 22300
        /// to 22318 for the base entries, then 22330 kgvg, 22350 tech, 22360 ass, 22370 seal, 22380
        /// combat and 22390 my_manor.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_coc_load_base", Value = 22300)]
        packet_g2c_coc_load_base = 22300,

        [ProtoEnum(Name = @"packet_g2c_coc_create", Value = 22301)]
        packet_g2c_coc_create = 22301,

        [ProtoEnum(Name = @"packet_g2c_coc_join", Value = 22302)]
        packet_g2c_coc_join = 22302,

        [ProtoEnum(Name = @"packet_g2c_coc_exit", Value = 22303)]
        packet_g2c_coc_exit = 22303,

        [ProtoEnum(Name = @"packet_g2c_coc_req_agree", Value = 22304)]
        packet_g2c_coc_req_agree = 22304,

        [ProtoEnum(Name = @"packet_g2c_coc_req_refuse", Value = 22305)]
        packet_g2c_coc_req_refuse = 22305,

        [ProtoEnum(Name = @"packet_g2c_coc_search", Value = 22306)]
        packet_g2c_coc_search = 22306,

        [ProtoEnum(Name = @"packet_g2c_coc_search_by_id", Value = 22307)]
        packet_g2c_coc_search_by_id = 22307,

        [ProtoEnum(Name = @"packet_g2c_coc_member_list", Value = 22308)]
        packet_g2c_coc_member_list = 22308,

        [ProtoEnum(Name = @"packet_g2c_coc_kick_member", Value = 22309)]
        packet_g2c_coc_kick_member = 22309,

        [ProtoEnum(Name = @"packet_g2c_coc_change_base", Value = 22310)]
        packet_g2c_coc_change_base = 22310,

        [ProtoEnum(Name = @"packet_g2c_coc_change_post", Value = 22311)]
        packet_g2c_coc_change_post = 22311,

        [ProtoEnum(Name = @"packet_g2c_coc_sign_in", Value = 22312)]
        packet_g2c_coc_sign_in = 22312,

        [ProtoEnum(Name = @"packet_g2c_coc_sign_award", Value = 22313)]
        packet_g2c_coc_sign_award = 22313,

        [ProtoEnum(Name = @"packet_g2c_coc_donate", Value = 22314)]
        packet_g2c_coc_donate = 22314,

        [ProtoEnum(Name = @"packet_g2c_coc_rand_list", Value = 22315)]
        packet_g2c_coc_rand_list = 22315,

        [ProtoEnum(Name = @"packet_g2c_coc_chat_load", Value = 22316)]
        packet_g2c_coc_chat_load = 22316,

        [ProtoEnum(Name = @"packet_g2c_coc_chat_send", Value = 22317)]
        packet_g2c_coc_chat_send = 22317,

        /// <summary>
        /// rank_list at 22318 ends the base coc run, and 22319 to 22329 have no member.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_coc_rank_list", Value = 22318)]
        packet_g2c_coc_rank_list = 22318,

        /// <summary>
        /// The kgvg entries occupy 22330 to 22334 consecutively.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_coc_kgvg_sign_up", Value = 22330)]
        packet_g2c_coc_kgvg_sign_up = 22330,

        [ProtoEnum(Name = @"packet_g2c_coc_kgvg_load", Value = 22331)]
        packet_g2c_coc_kgvg_load = 22331,

        [ProtoEnum(Name = @"packet_g2c_coc_kgvg_fight_begin", Value = 22332)]
        packet_g2c_coc_kgvg_fight_begin = 22332,

        [ProtoEnum(Name = @"packet_g2c_coc_kgvg_fight_end", Value = 22333)]
        packet_g2c_coc_kgvg_fight_end = 22333,

        [ProtoEnum(Name = @"packet_g2c_coc_kgvg_reward", Value = 22334)]
        packet_g2c_coc_kgvg_reward = 22334,

        /// <summary>
        /// The tech entries start at 22350, leaving 22335 to 22349 free, and use three numbers up
        /// to 22352.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_coc_tech_list", Value = 22350)]
        packet_g2c_coc_tech_list = 22350,

        [ProtoEnum(Name = @"packet_g2c_coc_tech_lvup", Value = 22351)]
        packet_g2c_coc_tech_lvup = 22351,

        [ProtoEnum(Name = @"packet_g2c_coc_tech_study", Value = 22352)]
        packet_g2c_coc_tech_study = 22352,

        /// <summary>
        /// The ass_trea entries take 22360 to 22362, and the ass_build entries continue in the same
        /// ten at 22363 to 22365.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_coc_ass_trea_load", Value = 22360)]
        packet_g2c_coc_ass_trea_load = 22360,

        [ProtoEnum(Name = @"packet_g2c_coc_ass_trea_request", Value = 22361)]
        packet_g2c_coc_ass_trea_request = 22361,

        [ProtoEnum(Name = @"packet_g2c_coc_ass_trea_respond", Value = 22362)]
        packet_g2c_coc_ass_trea_respond = 22362,

        [ProtoEnum(Name = @"packet_g2c_coc_ass_build_load", Value = 22363)]
        packet_g2c_coc_ass_build_load = 22363,

        [ProtoEnum(Name = @"packet_g2c_coc_ass_build_request", Value = 22364)]
        packet_g2c_coc_ass_build_request = 22364,

        [ProtoEnum(Name = @"packet_g2c_coc_ass_build_respond", Value = 22365)]
        packet_g2c_coc_ass_build_respond = 22365,

        /// <summary>
        /// The seal entries fill 22370 to 22377, eight of the ten numbers in their sub-range.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_coc_seal_load_base", Value = 22370)]
        packet_g2c_coc_seal_load_base = 22370,

        [ProtoEnum(Name = @"packet_g2c_coc_seal_random", Value = 22371)]
        packet_g2c_coc_seal_random = 22371,

        [ProtoEnum(Name = @"packet_g2c_coc_seal_decompose", Value = 22372)]
        packet_g2c_coc_seal_decompose = 22372,

        [ProtoEnum(Name = @"packet_g2c_coc_seal_buy_platform", Value = 22373)]
        packet_g2c_coc_seal_buy_platform = 22373,

        [ProtoEnum(Name = @"packet_g2c_coc_seal_set_hero_seal", Value = 22374)]
        packet_g2c_coc_seal_set_hero_seal = 22374,

        [ProtoEnum(Name = @"packet_g2c_coc_seal_platform_xl", Value = 22375)]
        packet_g2c_coc_seal_platform_xl = 22375,

        [ProtoEnum(Name = @"packet_g2c_coc_seal_platform_jl", Value = 22376)]
        packet_g2c_coc_seal_platform_jl = 22376,

        [ProtoEnum(Name = @"packet_g2c_coc_seal_plat_open_prop", Value = 22377)]
        packet_g2c_coc_seal_plat_open_prop = 22377,

        /// <summary>
        /// The combat entries use 22380 to 22384. combat_score_reward at 22384 shares the ten even
        /// though its name lacks the pve part.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_coc_combat_pve_load", Value = 22380)]
        packet_g2c_coc_combat_pve_load = 22380,

        [ProtoEnum(Name = @"packet_g2c_coc_combat_pve_open", Value = 22381)]
        packet_g2c_coc_combat_pve_open = 22381,

        [ProtoEnum(Name = @"packet_g2c_coc_combat_pve_begin", Value = 22382)]
        packet_g2c_coc_combat_pve_begin = 22382,

        [ProtoEnum(Name = @"packet_g2c_coc_combat_pve_end", Value = 22383)]
        packet_g2c_coc_combat_pve_end = 22383,

        [ProtoEnum(Name = @"packet_g2c_coc_combat_score_reward", Value = 22384)]
        packet_g2c_coc_combat_score_reward = 22384,

        /// <summary>
        /// The my_manor entries take 22390 to 22392, the last coc sub-range below 22400.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_coc_my_manor_load", Value = 22390)]
        packet_g2c_coc_my_manor_load = 22390,

        [ProtoEnum(Name = @"packet_g2c_coc_my_manor_set_mem", Value = 22391)]
        packet_g2c_coc_my_manor_set_mem = 22391,

        [ProtoEnum(Name = @"packet_g2c_coc_my_manor_gvgrd_load", Value = 22392)]
        packet_g2c_coc_my_manor_gvgrd_load = 22392,

        /// <summary>
        /// The coc push entries run consecutively from 22400 to 22413 in their own hundred rather
        /// than at an offset of 50.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_coc_base_info_push", Value = 22400)]
        packet_g2c_coc_base_info_push = 22400,

        [ProtoEnum(Name = @"packet_g2c_coc_kicked_push", Value = 22401)]
        packet_g2c_coc_kicked_push = 22401,

        [ProtoEnum(Name = @"packet_g2c_coc_reqer_sync_push", Value = 22402)]
        packet_g2c_coc_reqer_sync_push = 22402,

        [ProtoEnum(Name = @"packet_g2c_coc_member_sync_push", Value = 22403)]
        packet_g2c_coc_member_sync_push = 22403,

        /// <summary>
        /// ass_trea_sync_push at 22404 and ass_trea_push at 22409 are separate values. So are
        /// ass_build_sync_push at 22405 and ass_build_push at 22406.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_coc_ass_trea_sync_push", Value = 22404)]
        packet_g2c_coc_ass_trea_sync_push = 22404,

        [ProtoEnum(Name = @"packet_g2c_coc_ass_build_sync_push", Value = 22405)]
        packet_g2c_coc_ass_build_sync_push = 22405,

        [ProtoEnum(Name = @"packet_g2c_coc_ass_build_push", Value = 22406)]
        packet_g2c_coc_ass_build_push = 22406,

        [ProtoEnum(Name = @"packet_g2c_coc_news_sync_push", Value = 22407)]
        packet_g2c_coc_news_sync_push = 22407,

        [ProtoEnum(Name = @"packet_g2c_coc_chat_sync_push", Value = 22408)]
        packet_g2c_coc_chat_sync_push = 22408,

        [ProtoEnum(Name = @"packet_g2c_coc_ass_trea_push", Value = 22409)]
        packet_g2c_coc_ass_trea_push = 22409,

        [ProtoEnum(Name = @"packet_g2c_coc_kpve_sync_push", Value = 22410)]
        packet_g2c_coc_kpve_sync_push = 22410,

        [ProtoEnum(Name = @"packet_g2c_coc_kpve_open_sync_push", Value = 22411)]
        packet_g2c_coc_kpve_open_sync_push = 22411,

        [ProtoEnum(Name = @"packet_g2c_coc_manor_mem_sync_push", Value = 22412)]
        packet_g2c_coc_manor_mem_sync_push = 22412,

        [ProtoEnum(Name = @"packet_g2c_coc_kgvg_data_sync_push", Value = 22413)]
        packet_g2c_coc_kgvg_data_sync_push = 22413,

        /// <summary>
        /// coc_on_data_valid takes 22499, the top of the coc push hundred, which leaves 22414 to
        /// 22498 unassigned.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_coc_on_data_valid", Value = 22499)]
        packet_g2c_coc_on_data_valid = 22499,

        /// <summary>
        /// No member lies between 22500 and 22599. Activity entries start at 22600 and run to
        /// 22604.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_activity_load_base", Value = 22600)]
        packet_g2c_activity_load_base = 22600,

        [ProtoEnum(Name = @"packet_g2c_activity_load_task", Value = 22601)]
        packet_g2c_activity_load_task = 22601,

        [ProtoEnum(Name = @"packet_g2c_activity_get_award", Value = 22602)]
        packet_g2c_activity_get_award = 22602,

        [ProtoEnum(Name = @"packet_g2c_activity_limit_buy", Value = 22603)]
        packet_g2c_activity_limit_buy = 22603,

        [ProtoEnum(Name = @"packet_g2c_activity_charge_ex", Value = 22604)]
        packet_g2c_activity_charge_ex = 22604,

        /// <summary>
        /// The activity push entries use 22650 to 22654. The act_ names share this band with the
        /// activity_ names, so the shorter prefix marks no separate range.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_activity_new_push", Value = 22650)]
        packet_g2c_activity_new_push = 22650,

        [ProtoEnum(Name = @"packet_g2c_activity_task_complete", Value = 22651)]
        packet_g2c_activity_task_complete = 22651,

        [ProtoEnum(Name = @"packet_g2c_act_limit_push", Value = 22652)]
        packet_g2c_act_limit_push = 22652,

        [ProtoEnum(Name = @"packet_g2c_act_open_push", Value = 22653)]
        packet_g2c_act_open_push = 22653,

        [ProtoEnum(Name = @"packet_g2c_act_acc_charge_push", Value = 22654)]
        packet_g2c_act_acc_charge_push = 22654,

        /// <summary>
        /// The final band jumps to 29001, and 29000 itself has no member. Its four entries are sync
        /// pushes whose names carry no feature prefix.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_mission_data_sync_push", Value = 29001)]
        packet_g2c_mission_data_sync_push = 29001,

        [ProtoEnum(Name = @"packet_g2c_money_data_sync_push", Value = 29002)]
        packet_g2c_money_data_sync_push = 29002,

        [ProtoEnum(Name = @"packet_g2c_idel_tm_out_sync_push", Value = 29003)]
        packet_g2c_idel_tm_out_sync_push = 29003,

        /// <summary>
        /// user_fighted_sync_push at 29004 is the largest value in the enum, and any new member
        /// above it remains well within int range.
        /// </summary>
        [ProtoEnum(Name = @"packet_g2c_user_fighted_sync_push", Value = 29004)]
        packet_g2c_user_fighted_sync_push = 29004,
    }
}
