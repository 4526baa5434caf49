/*
 * An enum whose single member takes its number from
 * g2c_packet_id.packet_g2c_coc_seal_set_hero_seal.
 */
namespace NetProto
{
  public enum Class_msg_g2c_data_Def
  {
    MSG_G2C_COC_SEAL_SET_HERO_SEAL_RET = (int)g2c_packet_id.packet_g2c_coc_seal_set_hero_seal
  }
}
