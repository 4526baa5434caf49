/*
 * Reply built around a nested status enum. It holds a required ulong server_timestamps, the status
 * result, a uint id, a repeated uint money list and a uint user_level, across fields 1 to 5.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_trap_totem_lvup_com")]
  public partial class msg_g2c_trap_totem_lvup_com : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The ProtoEnum Value, not the member order, fixes the number each member has on the wire, so
    /// renumbering a member changes what peers read.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"err_time_not_arrive", Value=1)]
      err_time_not_arrive = 1
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps { get; set; }
    /// <summary>
    /// Sent as a varint of the enum value: err_time_not_arrive goes out on field 2 as the bytes
    /// 0x10 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_trap_totem_lvup_com.status result { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id { get; set; }
    /// <summary>
    /// Each money value is its own field-4 entry, appended on read in wire order into this list,
    /// which starts empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Required, so a zero user_level is still written, as 0x28 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"user_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint user_level { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
