/*
 * Declares msg_coc_pvegk: one required int and three required uint fields, serialized by
 * protobuf-net under tags 1 to 4.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_pvegk")]
  public partial class msg_coc_pvegk : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// guanka_id is the only signed field here. TwosComplement writes a negative int as a
    /// sign-extended 64-bit varint, so -1 costs ten bytes, while ZigZag would make it one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guanka_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int guanka_id { get; set; }
    /// <summary>
    /// is_pass and is_op are uint rather than bool, so any value round-trips, not only 0 and 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_pass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_pass { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_op", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint is_op { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"win_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint win_n { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
