/*
 * Defines a protobuf-net message carrying guid, server_timestamps, a three-valued status and a
 * select_idx. It also has six repeated lists: money, reward_id, and four sub-message lists of
 * heroes, items, traps and treasures. The four scalars are required and always encoded. Each list
 * is written only when non-empty, with each element under its own tag, and getters without setters
 * keep every list instance fixed for the object's lifetime.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_force_rand_reward")]
  public partial class msg_g2c_map_force_rand_reward : global::ProtoBuf.IExtensible
  {
    public msg_g2c_map_force_rand_reward() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestamps;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps
    {
      get { return _server_timestamps; }
      set { _server_timestamps = value; }
    }
    /// <summary>
    /// Defaults to succeed, value 0, so result has to be assigned to report failed or not_time.
    /// </summary>
    private msg_g2c_map_force_rand_reward.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_force_rand_reward.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    private uint _select_idx;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"select_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint select_idx
    {
      get { return _select_idx; }
      set { _select_idx = value; }
    }
    private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(5, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }
  
    /// <summary>
    /// reward_id holds 64-bit unsigned entries as plain varints. Nothing in this type links an
    /// entry to a position in the hero, item, trap or treasure lists, so any correspondence comes
    /// from the code that fills them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ulong> _reward_id = new global::System.Collections.Generic.List<ulong>();
    [global::ProtoBuf.ProtoMember(6, Name=@"reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<ulong> reward_id
    {
      get { return _reward_id; }
    }
  
    /// <summary>
    /// Merging wire data into an existing instance appends to these lists rather than replacing
    /// them. Reusing an object without clearing its lists therefore mixes old and new entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_Heros> _hero = new global::System.Collections.Generic.List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(7, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> hero
    {
      get { return _hero; }
    }
  
    private readonly global::System.Collections.Generic.List<msg_item> _item = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(8, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> item
    {
      get { return _item; }
    }
  
    private readonly global::System.Collections.Generic.List<msg_TrapTotem> _trap = new global::System.Collections.Generic.List<msg_TrapTotem>();
    [global::ProtoBuf.ProtoMember(9, Name=@"trap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> trap
    {
      get { return _trap; }
    }
  
    private readonly global::System.Collections.Generic.List<msg_treasure> _treasure = new global::System.Collections.Generic.List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(10, Name=@"treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> treasure
    {
      get { return _treasure; }
    }
  
    /// <summary>
    /// Undeclared wire fields are parked here and written back out on re-encode. The object is
    /// created only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// Only three codes exist, 0 to 2. Their numbers are fixed by ProtoEnum and must stay stable
    /// for peers.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"not_time", Value=2)]
      not_time = 2
    }
  
  }
  
}
