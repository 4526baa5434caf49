/*
 * Pairs a required uint id with a required uint expir_tm, both varints, on fields 1 and 2.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_limited_activity")]
  public partial class msg_limited_activity : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id { get; set; }
    /// <summary>
    /// Required, so an expir_tm of zero is still sent, as 0x10 0x00. The uint type caps it at
    /// 4294967295.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"expir_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint expir_tm { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
