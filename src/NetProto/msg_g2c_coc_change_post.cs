/*
 * Carries four required fields: uint result, uint post, a ulong tar_guid and uint tar_post. All
 * are varints written on every serialize, so a value of 0 is present on the wire rather than
 * omitted.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_change_post")]
  public partial class msg_g2c_coc_change_post : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"post", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint post { get; set; }
    /// <summary>
    /// A ulong, so its full 64-bit range round-trips. Large values take up to ten varint bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"tar_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong tar_guid { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"tar_post", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tar_post { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
