/*
 * Defines the protobuf-net message for a single tavern explore reply: a required 64-bit value and
 * a required 32-bit value, three repeated fields of heroes, items and unsigned values, then one
 * more required value at tag 6.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_tavern_explore_one")]
  public partial class msg_g2c_tavern_explore_one : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A ulong varint that takes up to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Length-delimited msg_Heros records, one tag per element, appended to this list when read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"heroes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> heroes { get; } = new global::System.Collections.Generic.List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(4, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> items { get; } = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(5, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Declared after the lists but written in tag order, so it follows tag 5 on the wire; because
    /// it is required, it is sent even when zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"free_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint free_tm { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
