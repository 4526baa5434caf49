/*
 * Defines the reply to a platform purchase: a required uint result, the updated money list and a
 * list of msg_coc_platform entries.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_seal_buy_platform")]
  public partial class msg_g2c_coc_seal_buy_platform : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Repeated uint with TwosComplement and no IsPacked, so each value is its own tag-2 field on
    /// the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Uses the same element type as coc_plat in the seal load-base and set-hero-seal replies.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"coc_plat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_platform> coc_plat { get; } = new global::System.Collections.Generic.List<msg_coc_platform>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
