/*
 * Aliases the coc kgvg, kpve and manor packet ids. It holds c2g requests, their g2c replies, and
 * several g2c sync or push ids with no c2g entry.
 */
namespace NetProto
{
  public enum Proto
  {
    /// <summary>
    /// Only three c2g entries. kgvg_load and my_manor_load have g2c replies below, while
    /// fight_begin has no g2c counterpart in this enum.
    /// </summary>
    C2G_COC_KGVG_FIGHT_BEGIN = (int)c2g_packet_id.packet_c2g_coc_kgvg_fight_begin,
    C2G_COC_KGVG_LOAD = (int)c2g_packet_id.packet_c2g_coc_kgvg_load,
    C2G_COC_MY_MANOR_LOAD = (int)c2g_packet_id.packet_c2g_coc_my_manor_load,
    G2C_COC_COMBAT_SCORE_REWARD = (int)g2c_packet_id.packet_g2c_coc_combat_score_reward,
    G2C_COC_KGVG_DATA_SYNC_PUSH = (int)g2c_packet_id.packet_g2c_coc_kgvg_data_sync_push,
    G2C_COC_KGVG_LOAD = (int)g2c_packet_id.packet_g2c_coc_kgvg_load,
    G2C_COC_KPVE_OPEN_SYNC_PUSH = (int)g2c_packet_id.packet_g2c_coc_kpve_open_sync_push,
    G2C_COC_KPVE_SYNC_PUSH = (int)g2c_packet_id.packet_g2c_coc_kpve_sync_push,
    G2C_COC_MANOR_MEM_SYNC_PUSH = (int)g2c_packet_id.packet_g2c_coc_manor_mem_sync_push,
    G2C_COC_MY_MANOR_LOAD = (int)g2c_packet_id.packet_g2c_coc_my_manor_load,
    G2C_COC_MY_MANOR_SET_MEM = (int)g2c_packet_id.packet_g2c_coc_my_manor_set_mem
  }
}
