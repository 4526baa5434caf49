/*
 * Each MSG_C2G_ member takes its number from c2g_packet_id and each MSG_G2C_ member from
 * g2c_packet_id, five in each direction. NetMsgQueue's Enum overloads turn a member into that
 * number with Convert.ToInt32.
 */
namespace NetProto
{
  public enum MSG
  {
    MSG_C2G_COC_EXIT = (int)c2g_packet_id.packet_c2g_coc_exit,
    MSG_C2G_COC_JOIN = (int)c2g_packet_id.packet_c2g_coc_join,
    MSG_C2G_COC_LOAD_BASE = (int)c2g_packet_id.packet_c2g_coc_load_base,
    MSG_C2G_COC_SIGN_AWARD = (int)c2g_packet_id.packet_c2g_coc_sign_award,
    MSG_C2G_COC_SIGN_IN = (int)c2g_packet_id.packet_c2g_coc_sign_in,
    MSG_G2C_COC_EXIT = (int)g2c_packet_id.packet_g2c_coc_exit,
    MSG_G2C_COC_JOIN = (int)g2c_packet_id.packet_g2c_coc_join,
    MSG_G2C_COC_LOAD_BASE = (int)g2c_packet_id.packet_g2c_coc_load_base,
    MSG_G2C_COC_SIGN_AWARD = (int)g2c_packet_id.packet_g2c_coc_sign_award,
    MSG_G2C_COC_SIGN_IN = (int)g2c_packet_id.packet_g2c_coc_sign_in
  }
}
