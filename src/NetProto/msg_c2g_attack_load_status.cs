/*
 * Defines the protobuf-net contract for msg_c2g_attack_load_status, whose only field is charguid,
 * written as a varint under tag 1.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_attack_load_status")]
  public partial class msg_c2g_attack_load_status : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid { get; set; }
    /// <summary>
    /// Keeps fields read from the wire that this contract does not declare, so they survive a read
    /// and re-write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
