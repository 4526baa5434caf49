/*
 * Protobuf message of a float time followed by three required ints, armySide, heroID and
 * soldierIndex, at tags 2 to 4.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_FightCommandPawnDeath")]
  public partial class msg_FightCommandPawnDeath : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float time { get; set; }
    /// <summary>
    /// armySide is a plain int, so decoding enforces no set of allowed sides and accepts any varint
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"armySide", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int armySide { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"heroID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int heroID { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"soldierIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soldierIndex { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
