/*
 * A protobuf-contract enum with one member, SUCCESS, carried on the wire as 0.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"EC")]
  public enum EC
  {
    [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=0)]
    SUCCESS = 0
  }
}
