/*
 * Gift-code reply with a required msg_result_type result on field 1, followed by four repeated
 * lists of msg_item, msg_Heros, msg_treasure and msg_TrapTotem entries on fields 2 to 5.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_use_gift_code")]
  public partial class msg_g2c_use_gift_code : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Sent as the enum's number on field 1, so REFUSED goes out as 0x08 0x01, and OK is still
    /// written as 0x08 0x00 because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_result_type result { get; set; }
    /// <summary>
    /// Each of the four lists is created empty and filled by appending during deserialization, so a
    /// reply listing nothing yields four empty lists rather than nulls.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> item { get; } = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(3, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> hero { get; } = new global::System.Collections.Generic.List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(4, Name=@"treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> treasure { get; } = new global::System.Collections.Generic.List<msg_treasure>();
    /// <summary>
    /// msg_TrapTotem entries also appear in msg_g2c_trap_totem_load, so a change to that type
    /// affects both messages.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"trap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> trap { get; } = new global::System.Collections.Generic.List<msg_TrapTotem>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
