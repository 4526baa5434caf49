/*
 * Holds one g2c id, trap_totem_recover, under an S2C-prefixed name.
 */
namespace NetProto
{
  public enum ProtoType
  {
    S2C_TRAP_TOTEM_RECOVER = (int)g2c_packet_id.packet_g2c_trap_totem_recover
  }
}
