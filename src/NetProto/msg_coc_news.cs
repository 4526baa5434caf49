/*
 * Declares msg_coc_news: news_id and record_tm as required uint varints plus news_param as a
 * required string, serialized by protobuf-net under tags 1 to 3.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_coc_news")]
  public partial class msg_coc_news : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"news_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint news_id { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"record_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint record_tm { get; set; }
    /// <summary>
    /// news_param is carried as length-prefixed UTF-8 without interpretation by this class. A new
    /// instance holds null here until it is set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"news_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string news_param { get; set; }
    /// <summary>
    /// Retains tags other than 1 to 3 across deserialize and serialize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
