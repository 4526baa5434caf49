/*
 * Protobuf message with a float time followed by eight required signed ints at tags 2 to 9, all
 * varint-encoded without ZigZag. Its coordinates are ints, while the move and skill messages carry
 * float coordinates, so positions lose any fraction when stored here.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_FightCommondPlaceArmy")]
  public partial class msg_FightCommondPlaceArmy : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float time { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"PlaceArmyAreaID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PlaceArmyAreaID { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"HeroID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int HeroID { get; set; }
    /// <summary>
    /// SoldierCount is signed, so decoding accepts a negative count, which costs ten bytes on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"SoldierCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SoldierCount { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"SoldierID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SoldierID { get; set; }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Skill_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Skill_lv { get; set; }
    /// <summary>
    /// For an integer position such as 12, the field is key 0x38 (tag 7, varint) and one byte 0x0C,
    /// two bytes in all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"pos_x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos_x { get; set; }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"pos_y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos_y { get; set; }
    /// <summary>
    /// Tag 9 gives key byte 0x48; tags up to 15 still fit in a one-byte key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"pos_z", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos_z { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
