/*
 * Aliases g2c building ids under S2C names with the words reordered. For example,
 * S2C_LEVELUP_BUILDING reads packet_g2c_building_levelup.
 */
namespace NetProto
{
  public enum S2CPROTOCAL
  {
    S2C_CANCEL_BUILDING_LEVELUP = (int)g2c_packet_id.packet_g2c_building_cancel_levelup,
    S2C_DESTROY_BUILDING = (int)g2c_packet_id.packet_g2c_building_destroy,
    S2C_LEVELUP_BUILDING = (int)g2c_packet_id.packet_g2c_building_levelup,
    S2C_SPEED_UP_BUILDING_LEVELUP = (int)g2c_packet_id.packet_g2c_building_speed_levelup
  }
}
