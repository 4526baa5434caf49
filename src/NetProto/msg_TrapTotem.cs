/*
 * Describes one item by data id, quality, id, an is_set value, lvup_tm and a pos_x, pos_y
 * position, as seven required protobuf-net fields.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_TrapTotem")]
  public partial class msg_TrapTotem : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"data_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint data_id { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint quality { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id { get; set; }
    /// <summary>
    /// is_set is a uint, not a bool, so values other than 0 and 1 are carried unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"is_set", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_set { get; set; }
    /// <summary>
    /// lvup_tm is the only ulong here. As a varint it can take up to ten bytes, while the uint
    /// fields take at most five.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"lvup_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong lvup_tm { get; set; }
    /// <summary>
    /// pos_x and pos_y are unsigned, unlike posX and posY in msg_PlayerTrapTotem, so negative
    /// positions cannot be represented.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"pos_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pos_x { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"pos_y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pos_y { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
