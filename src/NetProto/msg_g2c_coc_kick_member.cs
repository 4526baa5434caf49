/*
 * Carries the reply to a member kick: the target's 64-bit guid and a result code.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_kick_member")]
  public partial class msg_g2c_coc_kick_member : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tar_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong tar_guid { get; set; }
    /// <summary>
    /// Marked not required, so protobuf-net omits it when it is 0; a reader then sees 0 either way,
    /// so absent and zero cannot be told apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
