/*
 * Carries one hero's record as a protobuf-net message with eight unsigned fields, numbered 1 to 8.
 * The serializer matches fields on the wire by these numbers, not by property names. Renumbering a
 * field therefore breaks exchange with the peer, while renaming a property does not.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_Heros")]
  public partial class msg_Heros : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// IsRequired makes protobuf-net write this field even when it is zero. TwosComplement on a
    /// uint is a plain varint, so a value of 300 takes two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint dataid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint state { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"soldiercount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint soldiercount { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"seq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint seq { get; set; }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"skilllv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint skilllv { get; set; }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"suc_rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint suc_rate { get; set; }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"hero_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hero_exp { get; set; }
    /// <summary>
    /// Holds fields whose numbers this class does not declare, so they survive a decode and
    /// re-encode. It stays null until the serializer calls with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
