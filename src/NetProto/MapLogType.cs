/*
 * NORMAL_LOG and PVP_POINT_LOG both have value 0, so the two compare equal; EVENT_LOG is 2, and no
 * member is 1.
 */
namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"MapLogType")]
  public enum MapLogType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"NORMAL_LOG", Value=0)]
    NORMAL_LOG = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"PVP_POINT_LOG", Value=0)]
    PVP_POINT_LOG = 0,
    [global::ProtoBuf.ProtoEnum(Name=@"EVENT_LOG", Value=2)]
    EVENT_LOG = 2
  }
}
