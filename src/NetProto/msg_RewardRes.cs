/*
 * Pairs a res_type with a res_num as a two-field protobuf-net message; msg_PvpPoint carries a list
 * of these, and both fields are written even at zero.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_RewardRes")]
  public partial class msg_RewardRes : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"res_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint res_type { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"res_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint res_num { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
