/*
 * Protobuf message of four required uint fields at tags 1 to 4. Its tag 1 matches msg_ActPoint's
 * boss_id in name and type.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_BossPoint")]
  public partial class msg_BossPoint : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boss_id { get; set; }
    /// <summary>
    /// Encoded as a varint, so small values cost fewer bytes: up to 127 takes one byte, and 128
    /// takes two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"intrude_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint intrude_tm { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"force", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint force { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"map_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint map_id { get; set; }
    /// <summary>
    /// Keeps unknown fields from a newer peer so they are not lost when this object is sent on.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
