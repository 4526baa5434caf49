/*
 * Pairs the c2g and g2c coc_ass_trea_request ids; S2CMSGID repeats the g2c value.
 */
namespace NetProto
{
  public enum Opcode
  {
    MSG_C2G_COC_ASS_TREA_REQUEST = (int)c2g_packet_id.packet_c2g_coc_ass_trea_request,
    MSG_G2C_COC_ASS_TREA_REQUEST = (int)g2c_packet_id.packet_g2c_coc_ass_trea_request
  }
}
