/*
 * Protobuf enum with one member, the OK result, carried as 0 on the wire.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"proto_enums_common_result_id")]
  public enum proto_enums_common_result_id
  {
    [global::ProtoBuf.ProtoEnum(Name=@"PROTO_COMMON_RESULT_OK", Value=0)]
    PROTO_COMMON_RESULT_OK = 0
  }
}
