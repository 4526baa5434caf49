/*
 * Declares a protobuf-net message with a required ulong charguid at tag 1 and a required uint
 * diff_lv at tag 2.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_kingdefence_start")]
  public partial class msg_c2g_kingdefence_start : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid { get; set; }
    /// <summary>
    /// A plain unsigned varint; a diff_lv of 3 with charguid 7 serialises as 0x08 0x07 0x10 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"diff_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint diff_lv { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
