/*
 * Enum declaring a single wire value, MSG_RESULT_SUCCESS at 0.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"msg_result")]
  public enum msg_result
  {
    [global::ProtoBuf.ProtoEnum(Name=@"MSG_RESULT_SUCCESS", Value=0)]
    MSG_RESULT_SUCCESS = 0
  }
}
