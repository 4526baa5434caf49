/*
 * Login reply with a required uint result, ulong guid, uint rand_id, gate_ip string and uint
 * gate_port, on fields 1 to 5.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_l2c_login")]
  public partial class msg_l2c_login : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint result { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rand_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint rand_id { get; set; }
    /// <summary>
    /// Sent as a length-prefixed UTF-8 string on field 4, so an empty string writes the tag 0x22
    /// and the length 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"gate_ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gate_ip { get; set; }
    /// <summary>
    /// A varint on field 5, so a gate_port of 8080 encodes as 0x28 0x90 0x3F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"gate_port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint gate_port { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
