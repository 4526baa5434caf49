/*
 * A protobuf-contract enum with one member, AWARD_OK, whose wire value is 0.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"AWARD_RESULT")]
  public enum AWARD_RESULT
  {
    [global::ProtoBuf.ProtoEnum(Name=@"AWARD_OK", Value=0)]
    AWARD_OK = 0
  }
}
