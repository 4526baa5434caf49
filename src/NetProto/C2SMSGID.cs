/*
 * Aliases three c2g_packet_id values as enum members, so each member's int equals that packet
 * number.
 */
namespace NetProto
{
  public enum C2SMSGID
  {
    MSG_C2G_COC_ASS_TREA_REQUEST = (int)c2g_packet_id.packet_c2g_coc_ass_trea_request,
    MSG_C2G_TREASURES_LEVELUP = (int)c2g_packet_id.packet_c2g_treasures_levelup,
    MSG_C2G_TREASURES_QT_UP = (int)c2g_packet_id.packet_c2g_treasures_qt_up
  }
}
