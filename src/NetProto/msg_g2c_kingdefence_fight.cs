/*
 * Declares the protobuf-net contract for msg_g2c_kingdefence_fight: a required uint result, a
 * required bool can_skip, a required uint defenc_id and a repeated list of msg_magicr records.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_kingdefence_fight")]
  public partial class msg_g2c_kingdefence_fight : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// result here is a plain uint, so it carries any number and is not limited to the values of a
    /// named enum.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// A bool is a one-byte varint, 0 or 1, after key 0x10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"can_skip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool can_skip { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"defenc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint defenc_id { get; set; }
    /// <summary>
    /// The entries are whole msg_magicr records, each written length-delimited under tag 4 with key
    /// 0x22.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"magic_ids", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_magicr> magic_ids { get; } = new global::System.Collections.Generic.List<msg_magicr>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
