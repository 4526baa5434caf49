/*
 * Same shape as RESULT, differing only in case; C# treats them as distinct types.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"Result")]
  public enum Result
  {
    [global::ProtoBuf.ProtoEnum(Name=@"RESULT_OK", Value=0)]
    RESULT_OK = 0
  }
}
