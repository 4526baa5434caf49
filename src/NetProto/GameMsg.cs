/*
 * An enum whose single member takes its number from c2g_packet_id.packet_c2g_map_res_collect.
 */
namespace NetProto
{
  public enum GameMsg
  {
    MSG_MAP_RES_COLLECT = (int)c2g_packet_id.packet_c2g_map_res_collect
  }
}
