/*
 * Protobuf enum whose only member, success, is 0 on the wire.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"retcode_enum")]
  public enum retcode_enum
  {
    [global::ProtoBuf.ProtoEnum(Name=@"RE_SUCCESS", Value=0)]
    RE_SUCCESS = 0
  }
}
