/*
 * Represents a protobuf-net message with a ulong timestamp and a repeated list of msg_Building
 * entries. It also has two required numbers, next_build_id as a signed int and idle_worker as a
 * uint. Unknown tags are retained by the extension object.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_building_load_info")]
  public partial class msg_g2c_building_load_info : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps { get; set; }
    /// <summary>
    /// No DataFormat is given, so the Default format applies, which for a message type writes each
    /// element as a length-delimited entry under tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"building_arr")]
    public global::System.Collections.Generic.List<msg_Building> building_arr { get; } = new global::System.Collections.Generic.List<msg_Building>();
    /// <summary>
    /// A signed int in TwosComplement form, so a value of -1 is written as ten bytes, not one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"next_build_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int next_build_id { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"idle_worker", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint idle_worker { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
