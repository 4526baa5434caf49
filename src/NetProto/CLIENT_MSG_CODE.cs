/*
 * Int constants equal to two c2g_packet_id values, usable where plain int ids are expected.
 */
namespace NetProto
{
  public static class CLIENT_MSG_CODE
  {
    public const int CG_OLREWARD_REWARD = (int)c2g_packet_id.packet_c2g_olreward_reward;
    public const int CG_SHOP_LOAD_GOODS = (int)c2g_packet_id.packet_c2g_shop_load_goods;
  }
}
