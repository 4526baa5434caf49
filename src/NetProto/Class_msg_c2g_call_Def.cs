/*
 * An enum whose single member takes its number from
 * c2g_packet_id.packet_c2g_coc_seal_set_hero_seal.
 */
namespace NetProto
{
  public enum Class_msg_c2g_call_Def
  {
    MSG_C2G_COC_SEAL_SET_HERO_SEAL_CALL = (int)c2g_packet_id.packet_c2g_coc_seal_set_hero_seal
  }
}
