/*
 * Protobuf enum whose only value, success, is 0 and therefore also its default.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"Msg_Result")]
  public enum Msg_Result
  {
    [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
    success = 0
  }
}
