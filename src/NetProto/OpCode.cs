/*
 * Activity load ids as int constants. Base and task each have a c2g request id and a g2c reply id,
 * while task-complete exists only as g2c.
 */
namespace NetProto
{
  public static class OpCode
  {
    public const int MSG_C2G_ACT_LOAD_BASE = (int)c2g_packet_id.packet_c2g_activity_load_base;
    public const int MSG_C2G_ACT_LOAD_TASK = (int)c2g_packet_id.packet_c2g_activity_load_task;
    public const int MSG_G2C_ACT_LOAD_BASE = (int)g2c_packet_id.packet_g2c_activity_load_base;
    public const int MSG_G2C_ACT_LOAD_TASK = (int)g2c_packet_id.packet_g2c_activity_load_task;
    public const int MSG_G2C_ACT_TASK_COMPLETE = (int)g2c_packet_id.packet_g2c_activity_task_complete;
  }
}
