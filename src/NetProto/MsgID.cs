/*
 * Aliases the captain load and recover-complete packet ids, pairing each c2g id with the g2c id of
 * the same packet.
 */
namespace NetProto
{
  public enum MsgID
  {
    MsgIDCGCaptainLoad = (int)c2g_packet_id.packet_c2g_captain_load,
    MsgIDCGCaptainRecoverCmp = (int)c2g_packet_id.packet_c2g_captain_recover_complete,
    MsgIDGCCaptainLoadBack = (int)g2c_packet_id.packet_g2c_captain_load,
    MsgIDGCCaptainRecoverCmpBack = (int)g2c_packet_id.packet_g2c_captain_recover_complete
  }
}
