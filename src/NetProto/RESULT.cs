/*
 * Protobuf enum with one value, RESULT_OK, which is 0 and so its default.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"RESULT")]
  public enum RESULT
  {
    [global::ProtoBuf.ProtoEnum(Name=@"RESULT_OK", Value=0)]
    RESULT_OK = 0
  }
}
