/*
 * Aliases three c2g packet ids; NET_MESSAGE_TO_SERVER_SC holds the matching g2c ids under the same
 * suffixes.
 */
namespace NetProto
{
  public enum NET_MESSAGE_TO_SERVER_CS
  {
    NMTSC_BIND_UID = (int)c2g_packet_id.packet_c2g_bind_third_party_uid,
    NMTSC_BUILD_CREATE = (int)c2g_packet_id.packet_c2g_building_create,
    NMTSC_TRAP_TOTEM_SET = (int)c2g_packet_id.packet_c2g_trap_totem_set
  }
}
