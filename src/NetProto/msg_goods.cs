/*
 * One goods entry made of six required uint varints, a goods_ group and a money_ group plus
 * goods_id at field 6. Each field is written on every serialize.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_goods")]
  public partial class msg_goods : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Because every field is required, an all-zero instance still writes twelve bytes: a one-byte
    /// tag and a zero byte for each of the six fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goods_t", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint goods_t { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goods_v", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint goods_v { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"goods_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint goods_n { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"money_t", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint money_t { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"money_v", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint money_v { get; set; }
    /// <summary>
    /// Tag byte 0x30. A goods_id of 200 follows as 0xC8 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint goods_id { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
