/*
 * Defines a load reply holding a required uint result and two repeated lists, coc_plat of
 * msg_coc_platform and coc_seal of msg_coc_seal.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_seal_load_base")]
  public partial class msg_g2c_coc_seal_load_base : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    /// <summary>
    /// Both lists are get-only and pre-allocated, so a reply with no platforms or seals decodes to
    /// empty lists, never null, and callers can iterate them without null checks.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"coc_plat", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_platform> coc_plat { get; } = new global::System.Collections.Generic.List<msg_coc_platform>();
    [global::ProtoBuf.ProtoMember(3, Name=@"coc_seal", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_seal> coc_seal { get; } = new global::System.Collections.Generic.List<msg_coc_seal>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
