/*
 * Protobuf message of four required uint fields, hero_id, soldier_num, hero_lv and hero_exp, at
 * tags 1 to 4.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_FightHeroes")]
  public partial class msg_FightHeroes : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hero_id { get; set; }
    /// <summary>
    /// Unsigned, unlike the int SoldierCount in msg_FightCommondPlaceArmy, so no negative count can
    /// appear here. A zero is still written because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"soldier_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint soldier_num { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hero_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hero_lv { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"hero_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hero_exp { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
