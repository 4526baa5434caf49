/*
 * Names the fight-video and kingdefence packet ids so code can reach them through MsgDefine
 * instead of the packet enums.
 */
namespace NetProto
{
  public static class MsgDefine
  {
    public const int MSG_G2C_MAP_FIGHT_VIDEO = (int)g2c_packet_id.packet_g2c_map_fight_video;
    /// <summary>
    /// Nested, so this is MsgDefine.MsgID, a type separate from the top-level NetProto.MsgID;
    /// unqualified uses inside NetProto resolve to the top-level one.
    /// </summary>
    public enum MsgID
    {
      MSG_C2G_KINGDEFENCE_FIGHT_REQ = (int)c2g_packet_id.packet_c2g_kingdefence_fight,
      MSG_G2C_KINGDEFENCE_FIGHT_RESP = (int)g2c_packet_id.packet_g2c_kingdefence_fight,
      MSG_C2G_KINGDEFENCE_BUY_MAGIC_REQ = (int)c2g_packet_id.packet_c2g_kingdefence_buy_magic,
      MSG_G2C_KINGDEFENCE_BUY_MAGIC_RESP = (int)g2c_packet_id.packet_g2c_kingdefence_buy_magic
    }
  }
}
