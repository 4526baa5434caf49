/*
 * Int constants for three g2c ids, each equal to a member of PROTOCODE or MsgIDDefine under
 * another name.
 */
namespace NetProto
{
  public static class SERVER_MSG_CODE
  {
    public const int GC_OLREWARD_REWARD = (int)g2c_packet_id.packet_g2c_olreward_reward;
    public const int GC_SHOP_BUY_GOODS = (int)g2c_packet_id.packet_g2c_shop_buy_goods;
    public const int GC_SHOP_LOAD_GOODS = (int)g2c_packet_id.packet_g2c_shop_load_goods;
  }
}
