/*
 * Pairs a c2g_packet_id request number and a g2c_packet_id sync number as enum members.
 */
namespace NetProto
{
  public enum GameNetCMD
  {
    csTreasuresCallInfo = (int)c2g_packet_id.packet_c2g_treasures_request_info,
    scTreasuresCallInfo = (int)g2c_packet_id.packet_g2c_treasures_sync_info
  }
}
