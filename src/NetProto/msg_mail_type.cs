/*
 * Enum with two wire values, 0 and 1, for mail kinds.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"msg_mail_type")]
  public enum msg_mail_type
  {
    [global::ProtoBuf.ProtoEnum(Name=@"NORMAL", Value=0)]
    NORMAL = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"ACHIEVEMENT", Value=1)]
    ACHIEVEMENT = 1
  }
}
