/*
 * Pairs the olreward_reward c2g and g2c ids; SERVER_MSG_CODE repeats the g2c value.
 */
namespace NetProto
{
  public enum PROTOCODE
  {
    SPID_MSG_C2G_OLREWARD_REWARD = (int)c2g_packet_id.packet_c2g_olreward_reward,
    SPID_MSG_G2C_OLREWARD_REWARD = (int)g2c_packet_id.packet_g2c_olreward_reward
  }
}
