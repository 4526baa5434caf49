/*
 * Enum of three wire values, OK 0, REFUSED 1 and STATUS_MAIL_READ 2, used as the result type of
 * msg_g2c_use_gift_code.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"msg_result_type")]
  public enum msg_result_type
  {
    [global::ProtoBuf.ProtoEnum(Name=@"OK", Value=0)]
    OK = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"REFUSED", Value=1)]
    REFUSED = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"STATUS_MAIL_READ", Value=2)]
    STATUS_MAIL_READ = 2
  }
}
