/*
 * Seven members, each equal to a c2g_packet_id value cast to int. Where an int is needed, a cast
 * or Convert.ToInt32 gives that packet number unchanged.
 */
namespace NetProto
{
  public enum MSG_C2G
  {
    MSG_C2G_ACT_GET_AWARD = (int)c2g_packet_id.packet_c2g_activity_get_award,
    MSG_C2G_KINGDEFENCE_BUY_MAGIC = (int)c2g_packet_id.packet_c2g_kingdefence_buy_magic,
    MSG_C2G_KINGDEFENCE_BUY_TIMES = (int)c2g_packet_id.packet_c2g_kingdefence_buy_times,
    MSG_C2G_KINGDEFENCE_LOAD = (int)c2g_packet_id.packet_c2g_kingdefence_load,
    MSG_C2G_KINGDEFENCE_START = (int)c2g_packet_id.packet_c2g_kingdefence_start,
    MSG_C2G_NEW_SIGNIN_AWARD = (int)c2g_packet_id.packet_c2g_new_signin_award,
    MSG_C2G_NEW_SIGNIN_LOAD = (int)c2g_packet_id.packet_c2g_new_signin_load
  }
}
