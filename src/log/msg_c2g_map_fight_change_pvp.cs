/*
 * Declares a protobuf-net message carrying a 64-bit guid as field 1 and a 32-bit boss_id as field
 * 2, both written as plain varints. Because it is partial and IExtensible, it can gain members
 * elsewhere, and it keeps unrecognised fields so they survive a decode and re-encode.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_fight_change_pvp")]
  public partial class msg_c2g_map_fight_change_pvp : global::ProtoBuf.IExtensible
  {
    public msg_c2g_map_fight_change_pvp() {}
    
    private ulong _guid;
    /// <summary>
    /// IsRequired makes the value be written even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private uint _boss_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boss_id
    {
      get { return _boss_id; }
      set { _boss_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
