/*
 * Protobuf enum with only SC_SUCCESS, equal to 0 and so the default.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"SCRESULT")]
  public enum SCRESULT
  {
    [global::ProtoBuf.ProtoEnum(Name=@"SC_SUCCESS", Value=0)]
    SC_SUCCESS = 0
  }
}
