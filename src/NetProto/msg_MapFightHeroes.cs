/*
 * Reports one hero's fight figures as a five-field protobuf-net message: hero id, state, soldier
 * count, dead soldier count and soldier level, all required uints. A nested status enum names two
 * values, 0 and 1.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_MapFightHeroes")]
  public partial class msg_MapFightHeroes : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// hero_die is 0 and hero_alive is 1 on the wire; these numbers, not the names, are what the
    /// peer sees.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"hero_die", Value=0)]
      hero_die = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"hero_alive", Value=1)]
      hero_alive = 1
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hero_id { get; set; }
    /// <summary>
    /// hero_state is declared uint, not status, so it is encoded as a raw varint and no enum
    /// mapping is applied. A value of 1 matches hero_alive only by number.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hero_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint hero_state { get; set; }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"soldier_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint soldier_num { get; set; }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"die_soldier_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint die_soldier_num { get; set; }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"soldier_lev", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint soldier_lev { get; set; }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
