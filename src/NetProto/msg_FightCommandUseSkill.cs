/*
 * Protobuf message of a float time, an int treasureID and a float x, y, z position, all required.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_FightCommandUseSkill")]
  public partial class msg_FightCommandUseSkill : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The encoded body is four floats at five bytes each plus treasureID's key and varint. With
    /// treasureID 5 that is 20 + 2 = 22 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float time { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"treasureID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureID { get; set; }
    /// <summary>
    /// Positions here are four-byte floats, unlike msg_FightCommondPlaceArmy, whose pos_x, pos_y
    /// and pos_z are ints encoded as varints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"pos_x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float pos_x { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pos_y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float pos_y { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"pos_z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float pos_z { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
