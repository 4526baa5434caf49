/*
 * Seven g2c_packet_id numbers as enum members. NetMsgQueue.AddHandler(Enum) converts a member with
 * Convert.ToInt32, so a handler registered this way matches packages whose dataId equals that
 * number.
 */
namespace NetProto
{
  public enum MSG_G2C
  {
    MSG_G2C_ACT_GET_AWARD = (int)g2c_packet_id.packet_g2c_activity_get_award,
    MSG_G2C_KINGDEFENCE_BUY_MAGIC = (int)g2c_packet_id.packet_g2c_kingdefence_buy_magic,
    MSG_G2C_KINGDEFENCE_BUY_TIMES = (int)g2c_packet_id.packet_g2c_kingdefence_buy_times,
    MSG_G2C_KINGDEFENCE_LOAD = (int)g2c_packet_id.packet_g2c_kingdefence_load,
    MSG_G2C_KINGDEFENCE_START = (int)g2c_packet_id.packet_g2c_kingdefence_start,
    MSG_G2C_NEW_SIGNIN_AWARD = (int)g2c_packet_id.packet_g2c_new_signin_award,
    MSG_G2C_NEW_SIGNIN_LOAD = (int)g2c_packet_id.packet_g2c_new_signin_load
  }
}
