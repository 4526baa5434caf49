/*
 * Gathers c2g and g2c packet ids as int constants, for code that wants a plain int, such as a
 * switch case label, rather than an enum value. Each value is taken from the packet enums. Because
 * these are const, their values are copied into calling code when that code is compiled, so
 * callers built against an older packet enum keep the old numbers until rebuilt. Constant names do
 * not always match the packet member they read, so when tracing a packet, follow the right-hand
 * side, not the name.
 */
namespace NetProto
{
  public static class NetMsgNo
  {
    /// <summary>
    /// Every c2g constant in this block has a g2c constant of the same suffix further down:
    /// build_load, trea_load, chat_load, load_base, member_list, in_app_purchases and
    /// new_my_purchases_order. Together they give the request and reply ids of each exchange.
    /// </summary>
    public const int msg_c2g_coc_ass_build_load = (int)c2g_packet_id.packet_c2g_coc_ass_build_load;
    public const int msg_c2g_coc_ass_trea_load = (int)c2g_packet_id.packet_c2g_coc_ass_trea_load;
    public const int msg_c2g_coc_chat_load = (int)c2g_packet_id.packet_c2g_coc_chat_load;
    public const int msg_c2g_coc_load_base = (int)c2g_packet_id.packet_c2g_coc_load_base;
    public const int msg_c2g_coc_member_list = (int)c2g_packet_id.packet_c2g_coc_member_list;
    public const int msg_c2g_in_app_purchases = (int)c2g_packet_id.packet_c2g_in_app_purchases;
    /// <summary>
    /// The constant says purchases while the packet member says purchase; the g2c constant below
    /// uses the same spellings.
    /// </summary>
    public const int msg_c2g_new_my_purchases_order = (int)c2g_packet_id.packet_c2g_new_my_purchase_order;
    /// <summary>
    /// From here on, every constant is g2c. The push and sync entries have no c2g id in this class.
    /// </summary>
    public const int msg_g2c_act_acc_charge_push = (int)g2c_packet_id.packet_g2c_act_acc_charge_push;
    public const int msg_g2c_act_limit_push = (int)g2c_packet_id.packet_g2c_act_limit_push;
    public const int msg_g2c_act_open_push = (int)g2c_packet_id.packet_g2c_act_open_push;
    public const int msg_g2c_building_levelup_completed = (int)g2c_packet_id.packet_g2c_building_levelup_completed;
    /// <summary>
    /// Named chat_world_request but reads packet_g2c_chat_request, so a search for chat_world in
    /// the packet enum finds nothing.
    /// </summary>
    public const int msg_g2c_chat_world_request = (int)g2c_packet_id.packet_g2c_chat_request;
    public const int msg_g2c_coc_ass_build_load = (int)g2c_packet_id.packet_g2c_coc_ass_build_load;
    public const int msg_g2c_coc_ass_build_push = (int)g2c_packet_id.packet_g2c_coc_ass_build_push;
    public const int msg_g2c_coc_ass_build_sync_push = (int)g2c_packet_id.packet_g2c_coc_ass_build_sync_push;
    public const int msg_g2c_coc_ass_trea_load = (int)g2c_packet_id.packet_g2c_coc_ass_trea_load;
    public const int msg_g2c_coc_ass_trea_push = (int)g2c_packet_id.packet_g2c_coc_ass_trea_push;
    public const int msg_g2c_coc_ass_trea_sync_push = (int)g2c_packet_id.packet_g2c_coc_ass_trea_sync_push;
    public const int msg_g2c_coc_base_info_push = (int)g2c_packet_id.packet_g2c_coc_base_info_push;
    public const int msg_g2c_coc_chat_load = (int)g2c_packet_id.packet_g2c_coc_chat_load;
    public const int msg_g2c_coc_chat_sync_push = (int)g2c_packet_id.packet_g2c_coc_chat_sync_push;
    public const int msg_g2c_coc_kicked_push = (int)g2c_packet_id.packet_g2c_coc_kicked_push;
    public const int msg_g2c_coc_load_base = (int)g2c_packet_id.packet_g2c_coc_load_base;
    public const int msg_g2c_coc_member_list = (int)g2c_packet_id.packet_g2c_coc_member_list;
    public const int msg_g2c_coc_member_sync_push = (int)g2c_packet_id.packet_g2c_coc_member_sync_push;
    public const int msg_g2c_coc_on_data_valid = (int)g2c_packet_id.packet_g2c_coc_on_data_valid;
    public const int msg_g2c_coc_reqer_sync_push = (int)g2c_packet_id.packet_g2c_coc_reqer_sync_push;
    public const int msg_g2c_coc_tech_list = (int)g2c_packet_id.packet_g2c_coc_tech_list;
    public const int msg_g2c_deadline_reward_load = (int)g2c_packet_id.packet_g2c_deadline_reward_load;
    /// <summary>
    /// Maps to packet_g2c_friend_send_chat_push; the constant name drops send.
    /// </summary>
    public const int msg_g2c_friend_chat_push = (int)g2c_packet_id.packet_g2c_friend_send_chat_push;
    public const int msg_g2c_friend_deal_req_push = (int)g2c_packet_id.packet_g2c_friend_deal_req_push;
    public const int msg_g2c_friend_delete_push = (int)g2c_packet_id.packet_g2c_friend_delete_push;
    public const int msg_g2c_friend_req_add_push = (int)g2c_packet_id.packet_g2c_friend_req_add_push;
    public const int msg_g2c_friend_send_power_push = (int)g2c_packet_id.packet_g2c_friend_send_power_push;
    public const int msg_g2c_friend_update_info_push = (int)g2c_packet_id.packet_g2c_friend_update_info_push;
    public const int msg_g2c_heroes_love_attr_open_push = (int)g2c_packet_id.packet_g2c_heroes_love_attr_open_push;
    public const int msg_g2c_heroes_man_open_push = (int)g2c_packet_id.packet_g2c_heroes_man_open_push;
    public const int msg_g2c_heroes_sync_push = (int)g2c_packet_id.packet_g2c_heroes_sync_push;
    /// <summary>
    /// idel is spelled as in the packet member, so searches must use that spelling.
    /// </summary>
    public const int msg_g2c_idel_tm_out_sync_push = (int)g2c_packet_id.packet_g2c_idel_tm_out_sync_push;
    public const int msg_g2c_in_app_purchases = (int)g2c_packet_id.packet_g2c_in_app_purchases;
    public const int msg_g2c_items_sync_info = (int)g2c_packet_id.packet_g2c_items_sync_info;
    public const int msg_g2c_load_custom_service = (int)g2c_packet_id.packet_g2c_load_custom_service;
    public const int msg_g2c_load_module_flag = (int)g2c_packet_id.packet_g2c_load_module_flag;
    /// <summary>
    /// Maps to packet_g2c_mail_load_unread_num; the constant name drops load.
    /// </summary>
    public const int msg_g2c_mail_unread_num = (int)g2c_packet_id.packet_g2c_mail_load_unread_num;
    public const int msg_g2c_map_res_levelup_completed = (int)g2c_packet_id.packet_g2c_map_res_levelup_completed;
    public const int msg_g2c_money_data_sync_push = (int)g2c_packet_id.packet_g2c_money_data_sync_push;
    public const int msg_g2c_net_err_push = (int)g2c_packet_id.packet_g2c_net_err_push;
    public const int msg_g2c_new_my_purchases_order = (int)g2c_packet_id.packet_g2c_new_my_purchase_order;
    public const int msg_g2c_new_task_completed = (int)g2c_packet_id.packet_g2c_new_task_completed;
    public const int msg_g2c_quest_completed = (int)g2c_packet_id.packet_g2c_quest_completed;
    public const int msg_g2c_trap_totem_lvup_com = (int)g2c_packet_id.packet_g2c_trap_totem_lvup_com;
    public const int msg_g2c_user_feedback_push = (int)g2c_packet_id.packet_g2c_user_feedback_push;
    /// <summary>
    /// Maps to packet_g2c_user_fighted_sync_push; the constant name drops sync.
    /// </summary>
    public const int msg_g2c_user_fighted_push = (int)g2c_packet_id.packet_g2c_user_fighted_sync_push;
  }
}
