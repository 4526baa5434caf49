/*
 * A protobuf-contract enum whose three members, OK, Success and ERROR_SUCCESS, all share wire
 * value 0, so they compare equal.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"ErrorCode")]
  public enum ErrorCode
  {
    [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
    OK = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"Success", Value=0)]
    Success = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"ERROR_SUCCESS", Value=0)]
    ERROR_SUCCESS = 0
  }
}
