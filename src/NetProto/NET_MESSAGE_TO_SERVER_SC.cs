/*
 * Aliases the g2c counterparts of the three ids in NET_MESSAGE_TO_SERVER_CS, matched by name
 * suffix.
 */
namespace NetProto
{
  public enum NET_MESSAGE_TO_SERVER_SC
  {
    NMTSS_BIND_UID = (int)g2c_packet_id.packet_g2c_bind_third_party_uid,
    NMTSS_BUILD_CREATE = (int)g2c_packet_id.packet_g2c_building_create,
    NMTSS_TRAP_TOTEM_SET = (int)g2c_packet_id.packet_g2c_trap_totem_set
  }
}
