/*
 * Aliases three g2c ids. MSG_G2C_COC_ASS_TREA_REQUEST here equals the same-named member of Opcode.
 */
namespace NetProto
{
  public enum S2CMSGID
  {
    MSG_G2C_COC_ASS_TREA_REQUEST = (int)g2c_packet_id.packet_g2c_coc_ass_trea_request,
    MSG_G2C_TREASURES_LEVELUP = (int)g2c_packet_id.packet_g2c_treasures_levelup,
    MSG_G2C_TREASURES_QT_UP = (int)g2c_packet_id.packet_g2c_treasures_qt_up
  }
}
