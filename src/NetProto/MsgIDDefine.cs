/*
 * Aliases shop packet ids; buy has only a g2c entry here. The g2c buy and load values equal
 * GC_SHOP_BUY_GOODS and GC_SHOP_LOAD_GOODS in SERVER_MSG_CODE.
 */
namespace NetProto
{
  public enum MsgIDDefine
  {
    MSG_C2G_SHOP_LOAD_GOODS = (int)c2g_packet_id.packet_c2g_shop_load_goods,
    MSG_C2G_SHOP_REFRESH_GOODS = (int)c2g_packet_id.packet_c2g_shop_refresh_goods,
    MSG_G2C_SHOP_BUY_GOODS = (int)g2c_packet_id.packet_g2c_shop_buy_goods,
    MSG_G2C_SHOP_LOAD_GOODS = (int)g2c_packet_id.packet_g2c_shop_load_goods,
    MSG_G2C_SHOP_REFRESH_GOODS = (int)g2c_packet_id.packet_g2c_shop_refresh_goods
  }
}
