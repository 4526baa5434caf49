/*
 * Protobuf enum whose single value, RC_SUCCEED, is 0, the type's default.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"RESULTCODE")]
  public enum RESULTCODE
  {
    [global::ProtoBuf.ProtoEnum(Name=@"RC_SUCCEED", Value=0)]
    RC_SUCCEED = 0
  }
}
