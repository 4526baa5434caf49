/*
 * Protobuf message of two required uint fields, data_id at tag 1 and skill_lv at tag 2.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_CampHero")]
  public partial class msg_CampHero : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"data_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint data_id { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skill_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint skill_lv { get; set; }
    /// <summary>
    /// Keeps unknown wire fields so a re-encode does not drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
