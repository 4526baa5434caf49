/*
 * Five C2G members and five G2C members, each taking its number from c2g_packet_id or
 * g2c_packet_id. Convert.ToInt32 on a G2C member gives the dataId that NetMsgQueue.Dispatch looks
 * up for handlers registered through the Enum overload.
 */
namespace NetProto
{
  public enum MessageCode
  {
    MSG_C2G_CHAT_WORLD_SEND = (int)c2g_packet_id.packet_c2g_chat_send,
    MSG_C2G_CHECK_OTHER_BY_GUID = (int)c2g_packet_id.packet_c2g_check_other_by_guid,
    MSG_C2G_COC_CHAT_SEND = (int)c2g_packet_id.packet_c2g_coc_chat_send,
    MSG_C2G_COC_SEARCH_BY_ID = (int)c2g_packet_id.packet_c2g_coc_search_by_id,
    MSG_C2G_FRIEND_REQ_ADD = (int)c2g_packet_id.packet_c2g_friend_req_add,
    MSG_G2C_CHAT_WORLD_SEND = (int)g2c_packet_id.packet_g2c_chat_send,
    MSG_G2C_CHECK_OTHER_BY_GUID = (int)g2c_packet_id.packet_g2c_check_other_by_guid,
    MSG_G2C_COC_CHAT_SEND = (int)g2c_packet_id.packet_g2c_coc_chat_send,
    MSG_G2C_COC_SEARCH_BY_ID = (int)g2c_packet_id.packet_g2c_coc_search_by_id,
    MSG_G2C_FRIEND_REQ_ADD = (int)g2c_packet_id.packet_g2c_friend_req_add
  }
}
