/*
 * Defines a protobuf-net message for a fight's outcome. It holds identity and timing fields, a
 * status result and a separate battle_status, the required counters die_force_id, pvp_log_id and
 * attack_cd_tm, an optional msg_Captain, and repeated lists for money, money_bound, heroes and
 * four kinds of reward. The two nested enums travel separately at tags 4 and 5, so one message
 * carries both a result code and a battle outcome. Required scalars are always encoded. Lists are
 * written element by element only when non-empty, and captain only when non-null.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_fight_result")]
  public partial class msg_g2c_map_fight_result : global::ProtoBuf.IExtensible
  {
    public msg_g2c_map_fight_result() {}
    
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
    private uint _boss_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boss_id
    {
      get { return _boss_id; }
      set { _boss_id = value; }
    }
    /// <summary>
    /// Both enums default to their zero members, success and battle_success. A freshly built
    /// message therefore reports success on both fields until they are set.
    /// </summary>
    private msg_g2c_map_fight_result.status _result;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_fight_result.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    private msg_g2c_map_fight_result.battle_status _battle_result;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"battle_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_fight_result.battle_status battle_result
    {
      get { return _battle_result; }
      set { _battle_result = value; }
    }
    /// <summary>
    /// money and money_bound are independent repeated lists at tags 6 and 7. Nothing here ties
    /// their lengths together, so any pairing between them rests with the code that fills them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(6, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }
  
    /// <summary>
    /// These are signed ints with TwosComplement encoding, so a negative entry is sign-extended and
    /// costs ten bytes on the wire. For example, -1 is written as a 10-byte varint, where ZigZag
    /// would use one byte.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _money_bound = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(7, Name=@"money_bound", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> money_bound
    {
      get { return _money_bound; }
    }
  
    private uint _die_force_id;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"die_force_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint die_force_id
    {
      get { return _die_force_id; }
      set { _die_force_id = value; }
    }
    private uint _pvp_log_id;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"pvp_log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint pvp_log_id
    {
      get { return _pvp_log_id; }
      set { _pvp_log_id = value; }
    }
    /// <summary>
    /// Heroes are full msg_FightHeroes sub-messages, each written as a length-delimited tag-10
    /// entry. The list is created once and only filled, never reassigned.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_FightHeroes> _hero = new global::System.Collections.Generic.List<msg_FightHeroes>();
    [global::ProtoBuf.ProtoMember(10, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightHeroes> hero
    {
      get { return _hero; }
    }
  
    /// <summary>
    /// This field is optional: a null captain omits tag 11 entirely, and decoding a message without
    /// it leaves this null.
    /// </summary>
    private msg_Captain _captain = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_Captain captain
    {
      get { return _captain; }
      set { _captain = value; }
    }
    private uint _attack_cd_tm;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"attack_cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint attack_cd_tm
    {
      get { return _attack_cd_tm; }
      set { _attack_cd_tm = value; }
    }
    /// <summary>
    /// The four reward lists at tags 13 to 16 are each encoded only when they hold entries, so an
    /// empty reward set costs no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_item> _reward_item = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(13, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> reward_item
    {
      get { return _reward_item; }
    }
  
    private readonly global::System.Collections.Generic.List<msg_RewardRes> _reward_res = new global::System.Collections.Generic.List<msg_RewardRes>();
    [global::ProtoBuf.ProtoMember(14, Name=@"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> reward_res
    {
      get { return _reward_res; }
    }
  
    private readonly global::System.Collections.Generic.List<msg_treasure> _reward_treasure = new global::System.Collections.Generic.List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(15, Name=@"reward_treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> reward_treasure
    {
      get { return _reward_treasure; }
    }
  
    private readonly global::System.Collections.Generic.List<msg_TrapTotem> _reward_trap_totem = new global::System.Collections.Generic.List<msg_TrapTotem>();
    [global::ProtoBuf.ProtoMember(16, Name=@"reward_trap_totem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> reward_trap_totem
    {
      get { return _reward_trap_totem; }
    }
  
    /// <summary>
    /// Keeps wire fields not declared above, so a decode-then-encode round trip preserves them. It
    /// is created only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// battle_status has only two members, 0 and 1. The same names appear in
    /// msg_c2g_map_fight_result as a separate nested type, so values have to be cast when copied
    /// between the two.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"battle_status")]
    public enum battle_status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"battle_success", Value=0)]
      battle_success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"battle_fail", Value=1)]
      battle_fail = 1
    }
  
    /// <summary>
    /// err_battle_flag, value 2, is the only code beyond the generic success and fail.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"fail", Value=1)]
      fail = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"err_battle_flag", Value=2)]
      err_battle_flag = 2
    }
  
  }
  
}
