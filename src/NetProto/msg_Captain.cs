/*
 * Protobuf message of five required fields: a uint dataid, a ulong recover_tm at tag 2, and three
 * further uint fields.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_Captain")]
  public partial class msg_Captain : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dataid { get; set; }
    /// <summary>
    /// A ulong written as a varint, taking one to ten bytes depending on size.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"recover_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong recover_tm { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"skill_step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint skill_step { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint exp { get; set; }
    /// <summary>
    /// state is a raw uint, not an enum, so decoding accepts any number and no set of allowed
    /// values is enforced here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint state { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
