/*
 * Declares msg_force: two required uint varints, force_id at tag 1 and relation at tag 2,
 * serialized by protobuf-net.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_force")]
  public partial class msg_force : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"force_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint force_id { get; set; }
    /// <summary>
    /// relation is a uint, so any unsigned value round-trips without range checks in this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"relation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint relation { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
