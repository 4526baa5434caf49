/*
 * Gives local names to packet ids: each member's value is the integer of a c2g_packet_id member,
 * so it changes whenever that enum's numbering does.
 */
namespace NetProto
{
  public enum msg_c2g
  {
    c2g_coc_search_by_id = (int)c2g_packet_id.packet_c2g_coc_search_by_id,
    c2g_coc_tech_list = (int)c2g_packet_id.packet_c2g_coc_tech_list,
    c2g_coc_tech_lvup = (int)c2g_packet_id.packet_c2g_coc_tech_lvup,
    c2g_coc_tech_study = (int)c2g_packet_id.packet_c2g_coc_tech_study,
    msg_hero_repatriate = (int)c2g_packet_id.packet_c2g_heroes_repatriate,
    msg_hero_skill_levelup = (int)c2g_packet_id.packet_c2g_heroes_skill_levelup
  }
}
