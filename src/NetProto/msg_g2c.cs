/*
 * Declares msg_g2c, an enum whose six members each take the integer value of a g2c_packet_id
 * member, so a cast between the two enums keeps the number unchanged.
 */
namespace NetProto
{
  public enum msg_g2c
  {
    msg_hero_repatriate = (int)g2c_packet_id.packet_g2c_heroes_repatriate,
    msg_hero_skill_levelup = (int)g2c_packet_id.packet_g2c_heroes_skill_levelup,
    g2c_coc_search_by_id = (int)g2c_packet_id.packet_g2c_coc_search_by_id,
    g2c_coc_tech_list = (int)g2c_packet_id.packet_g2c_coc_tech_list,
    g2c_coc_tech_lvup = (int)g2c_packet_id.packet_g2c_coc_tech_lvup,
    g2c_coc_tech_study = (int)g2c_packet_id.packet_g2c_coc_tech_study
  }
}
