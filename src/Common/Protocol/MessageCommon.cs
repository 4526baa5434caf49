/*
 * Defines the map log, fight-back and map push messages as protobuf-net contracts, so each class
 * maps to a protobuf message by its Name and each property maps to a numbered field. The msg_c2g_
 * types carry little more than guid, and sometimes log_id or a battle report. The msg_g2c_ types
 * add server_timestamps, a result enum nested in each class, and payload lists or sub-messages. No
 * type holds behaviour or shared state: a caller fills the properties and the serializer reads and
 * writes them by field number, so the numbers, not member order, fix the format. Each class also
 * keeps an extension store so that fields it does not declare can be carried through.
 */
using System;
using System.Collections.Generic;
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_get_log_reward")]
  public partial class msg_g2c_map_get_log_reward : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The empty parameterless constructor lets the serializer create an instance before it fills
    /// fields from the stream. The list fields are already allocated by their initializers at that
    /// point.
    /// </summary>
    public msg_g2c_map_get_log_reward() {}
    
    /// <summary>
    /// Backing store for field 1, which is guid in every message in this namespace.
    /// </summary>
    private ulong _guid;
    /// <summary>
    /// IsRequired makes the value go out even when it is 0 instead of being skipped as a default.
    /// TwosComplement writes the ulong as a plain varint, so a guid with the top bit set still
    /// round-trips but takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestamps;
    /// <summary>
    /// Field 2 in this class. The class applies no unit or clock to it and only copies the number
    /// it is given.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps
    {
      get { return _server_timestamps; }
      set { _server_timestamps = value; }
    }
    /// <summary>
    /// Typed as this class's own nested status, and written as that enum's number. So 2 on the wire
    /// means err_getted here but err_in_cd_tm in msg_g2c_map_log_fight_back, and each message must
    /// be read with its own type.
    /// </summary>
    private msg_g2c_map_get_log_reward.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_get_log_reward.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Readonly and never null. Merging a stream into an existing instance appends to this list
    /// rather than replacing it. With no IsPacked option, each element goes out under its own field
    /// 4 tag, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }
  
    /// <summary>
    /// The ProtoEnum Value must equal the C# value. Only the number travels in the binary format,
    /// so renumbering a member changes what every peer decodes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      /// <summary>
      /// Zero, so a new instance reports success until result is assigned, and because the field is
      /// required that success is sent even if nobody set it.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"fail", Value=1)]
      fail = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"err_getted", Value=2)]
      err_getted = 2
    }
  
    /// <summary>
    /// Starts null and is created only when GetExtensionObject is called with createIfMissing true.
    /// It holds fields read from the stream that this class does not declare, so they can be
    /// written back out unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so it is reachable only through an IExtensible reference. The field
    /// is passed by ref so that Extensible.GetExtensionObject can store a newly created extension
    /// in it.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_check_log")]
  public partial class msg_c2g_map_check_log : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Carries nothing but field 1, guid. Which message type is sent is the only other information
    /// it conveys.
    /// </summary>
    public msg_c2g_map_check_log() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_check_log")]
  public partial class msg_g2c_map_check_log : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Uses the same first three field numbers as msg_g2c_map_get_log_reward but has no money list,
    /// and its status stops at fail = 1.
    /// </summary>
    public msg_g2c_map_check_log() {}
    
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
    /// A new instance holds success, the zero member, until result is set. Since the field is
    /// required, that value is written even if it was never assigned.
    /// </summary>
    private msg_g2c_map_check_log.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_check_log.status result
    {
      get { return _result; }
      set { _result = value; }
    }
  
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"fail", Value=1)]
      fail = 1
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_log_fight_back")]
  public partial class msg_c2g_map_log_fight_back : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds guid and a log_id at field 2. The msg_g2c_map_log_fight_back type has its own log_id
    /// at field 4, so the two messages do not share a field map and cannot be read as each other.
    /// </summary>
    public msg_c2g_map_log_fight_back() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// Unsigned 32-bit and required, so a log_id of 0 is still written explicitly.
    /// </summary>
    private uint _log_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint log_id
    {
      get { return _log_id; }
      set { _log_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_log_fight_back")]
  public partial class msg_g2c_map_log_fight_back : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This class carries the most fields in the namespace: six required scalars and counters, plus
    /// optional sub-messages and lists from field 7 to field 13.
    /// </summary>
    public msg_g2c_map_log_fight_back() {}
    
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
    private msg_g2c_map_log_fight_back.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_log_fight_back.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Field 4 here, after result. Any code that copies a log_id between classes must go by
    /// property name, not by position.
    /// </summary>
    private uint _log_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint log_id
    {
      get { return _log_id; }
      set { _log_id = value; }
    }
    /// <summary>
    /// Both counters are required uint, so 0 is sent rather than omitted. The class keeps no
    /// relation between fight_back_buy_n and fight_back_remain_n, so any consistency is up to the
    /// code that fills them.
    /// </summary>
    private uint _fight_back_buy_n;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"fight_back_buy_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fight_back_buy_n
    {
      get { return _fight_back_buy_n; }
      set { _fight_back_buy_n = value; }
    }
    private uint _fight_back_remain_n;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"fight_back_remain_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fight_back_remain_n
    {
      get { return _fight_back_remain_n; }
      set { _fight_back_remain_n = value; }
    }
    /// <summary>
    /// The same shape as money in msg_g2c_map_get_log_reward, but under field 7. The property names
    /// match while the tags differ.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(7, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }
  
    /// <summary>
    /// An optional sub-message. Null means field 8 is left out of the stream, and a reader that
    /// finds no field 8 gets null here, so callers must check it before use.
    /// </summary>
    private msg_PlayerInfo _playerInfo = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"playerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_PlayerInfo playerInfo
    {
      get { return _playerInfo; }
      set { _playerInfo = value; }
    }
    /// <summary>
    /// Each element is written as a length-delimited nested message under tag 9, in list order. A
    /// reader rebuilds the list in that same order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_PlayerBuildingInfo> _buildingInfo = new global::System.Collections.Generic.List<msg_PlayerBuildingInfo>();
    [global::ProtoBuf.ProtoMember(9, Name=@"buildingInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_PlayerBuildingInfo> buildingInfo
    {
      get { return _buildingInfo; }
    }
  
    /// <summary>
    /// The same layout as buildingInfo, under tag 10. Both lists may arrive empty with no marker,
    /// so an empty list and an absent field look the same to a reader.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_PlayerTrapTotem> _traptotemInfo = new global::System.Collections.Generic.List<msg_PlayerTrapTotem>();
    [global::ProtoBuf.ProtoMember(10, Name=@"traptotemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_PlayerTrapTotem> traptotemInfo
    {
      get { return _traptotemInfo; }
    }
  
    /// <summary>
    /// A plain uint list separate from money at field 7. The two are told apart only by tag, so
    /// they must not be swapped.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _reward = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(11, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> reward
    {
      get { return _reward; }
    }
  
    /// <summary>
    /// Field 12 uses msg_FightHeroes, while msg_c2g_map_log_fight_back_result sends heroes as
    /// msg_MapFightHeroes. The types are not interchangeable.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_FightHeroes> _HeroInfo = new global::System.Collections.Generic.List<msg_FightHeroes>();
    [global::ProtoBuf.ProtoMember(12, Name=@"HeroInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightHeroes> HeroInfo
    {
      get { return _HeroInfo; }
    }
  
    /// <summary>
    /// Optional like playerInfo. It is null when field 13 is absent, and the DefaultValue(null)
    /// attribute matches the field's initializer.
    /// </summary>
    private msg_Captain _CaptainInfo = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"CaptainInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_Captain CaptainInfo
    {
      get { return _CaptainInfo; }
      set { _CaptainInfo = value; }
    }
  
    /// <summary>
    /// Eight codes, from 0 to 7. For example, a result read as 5 is player_online here. Only
    /// success is zero, so a message whose result was never set reports success.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"fail", Value=1)]
      fail = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"err_in_cd_tm", Value=2)]
      err_in_cd_tm = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"have_fight", Value=3)]
      have_fight = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"no_times", Value=4)]
      no_times = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"player_online", Value=5)]
      player_online = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"player_attacking", Value=6)]
      player_attacking = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"log_expired", Value=7)]
      log_expired = 7
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_log_fight_back_result")]
  public partial class msg_c2g_map_log_fight_back_result : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Carries a battle outcome for one log_id: a required battle_result and cd_tm, a hero list,
    /// and optional captain and video sub-messages.
    /// </summary>
    public msg_c2g_map_log_fight_back_result() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private uint _log_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint log_id
    {
      get { return _log_id; }
      set { _log_id = value; }
    }
    /// <summary>
    /// Its own nested battle_status, a different type from
    /// msg_g2c_map_log_fight_back_result.battle_status even though both use 0 and 1. Copying
    /// between them needs a cast through the number.
    /// </summary>
    private msg_c2g_map_log_fight_back_result.battle_status _battle_result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"battle_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_c2g_map_log_fight_back_result.battle_status battle_result
    {
      get { return _battle_result; }
      set { _battle_result = value; }
    }
    /// <summary>
    /// A required uint, written even when 0. The class does not check it against attack_cd_tm or
    /// any other value.
    /// </summary>
    private uint _cd_tm;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cd_tm
    {
      get { return _cd_tm; }
      set { _cd_tm = value; }
    }
    /// <summary>
    /// Uses msg_MapFightHeroes, unlike the msg_FightHeroes list in the g2c messages. Each element
    /// is a nested message under tag 5.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_MapFightHeroes> _hero = new global::System.Collections.Generic.List<msg_MapFightHeroes>();
    [global::ProtoBuf.ProtoMember(5, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_MapFightHeroes> hero
    {
      get { return _hero; }
    }
  
    /// <summary>
    /// Optional and null by default. It is msg_MapFightCaptainInfo here but msg_Captain in the g2c
    /// result, so values cannot be assigned across.
    /// </summary>
    private msg_MapFightCaptainInfo _captain = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_MapFightCaptainInfo captain
    {
      get { return _captain; }
      set { _captain = value; }
    }
    /// <summary>
    /// Optional. When it is null, field 7 is absent from the stream, and a reader sees null again.
    /// </summary>
    private msg_FightVideoInfo _video = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"video", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_FightVideoInfo video
    {
      get { return _video; }
      set { _video = value; }
    }
    [global::ProtoBuf.ProtoContract(Name=@"battle_status")]
    public enum battle_status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"battle_success", Value=0)]
      battle_success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"battle_fail", Value=1)]
      battle_fail = 1
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_log_fight_back_result")]
  public partial class msg_g2c_map_log_fight_back_result : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The field numbers shift here. log_id is 3 and result is 4, while in the other g2c messages
    /// result sits at 3, so a shared reading routine keyed on field numbers would misread this
    /// class.
    /// </summary>
    public msg_g2c_map_log_fight_back_result() {}
    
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
    private uint _log_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint log_id
    {
      get { return _log_id; }
      set { _log_id = value; }
    }
    private msg_g2c_map_log_fight_back_result.status _result;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_log_fight_back_result.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// battle_result at field 5 uses the nested battle_status below, separate from status. A
    /// message can report result success with battle_fail, since the class does not tie the two
    /// fields together.
    /// </summary>
    private msg_g2c_map_log_fight_back_result.battle_status _battle_result;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"battle_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_log_fight_back_result.battle_status battle_result
    {
      get { return _battle_result; }
      set { _battle_result = value; }
    }
    private uint _fight_back_buy_n;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"fight_back_buy_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fight_back_buy_n
    {
      get { return _fight_back_buy_n; }
      set { _fight_back_buy_n = value; }
    }
    private uint _fight_back_remain_n;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"fight_back_remain_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fight_back_remain_n
    {
      get { return _fight_back_remain_n; }
      set { _fight_back_remain_n = value; }
    }
    /// <summary>
    /// The same unsigned money list as the other messages, here under tag 8.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(8, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }
  
    /// <summary>
    /// Signed, unlike money. With TwosComplement a negative entry is sign-extended and costs ten
    /// bytes, for example -1 takes ten bytes while 1 takes one.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _money_bound = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(9, Name=@"money_bound", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> money_bound
    {
      get { return _money_bound; }
    }
  
    /// <summary>
    /// Fields 10 to 13 are separate typed lists. Any of them may be empty, and an empty list writes
    /// nothing, so readers cannot tell empty from absent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_RewardRes> _reward_res = new global::System.Collections.Generic.List<msg_RewardRes>();
    [global::ProtoBuf.ProtoMember(10, Name=@"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> reward_res
    {
      get { return _reward_res; }
    }
  
    private readonly global::System.Collections.Generic.List<msg_treasure> _reward_treasure = new global::System.Collections.Generic.List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(11, Name=@"reward_treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> reward_treasure
    {
      get { return _reward_treasure; }
    }
  
    private readonly global::System.Collections.Generic.List<msg_TrapTotem> _reward_trap_totem = new global::System.Collections.Generic.List<msg_TrapTotem>();
    [global::ProtoBuf.ProtoMember(12, Name=@"reward_trap_totem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> reward_trap_totem
    {
      get { return _reward_trap_totem; }
    }
  
    private readonly global::System.Collections.Generic.List<msg_item> _reward_item = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(13, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> reward_item
    {
      get { return _reward_item; }
    }
  
    /// <summary>
    /// Field 14 carries msg_FightHeroes, the same type as HeroInfo in msg_g2c_map_log_fight_back.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_FightHeroes> _hero = new global::System.Collections.Generic.List<msg_FightHeroes>();
    [global::ProtoBuf.ProtoMember(14, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_FightHeroes> hero
    {
      get { return _hero; }
    }
  
    /// <summary>
    /// Optional at field 15 and null when absent, so callers must check it before reading captain
    /// data.
    /// </summary>
    private msg_Captain _captain = null;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_Captain captain
    {
      get { return _captain; }
      set { _captain = value; }
    }
    /// <summary>
    /// Declared after the optional fields but still required. It is written even when 0, and its
    /// position in the stream comes from field number 16, not from where it is declared.
    /// </summary>
    private uint _attack_cd_tm;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"attack_cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint attack_cd_tm
    {
      get { return _attack_cd_tm; }
      set { _attack_cd_tm = value; }
    }
    [global::ProtoBuf.ProtoContract(Name=@"battle_status")]
    public enum battle_status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"battle_success", Value=0)]
      battle_success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"battle_fail", Value=1)]
      battle_fail = 1
    }
  
    /// <summary>
    /// A third error code, err_battle_flag = 2, sets this apart from the other status enums. Values
    /// 0 and 1 read the same as in the other classes.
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
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_log_buy_fight_back_times")]
  public partial class msg_c2g_map_log_buy_fight_back_times : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Only guid is sent. The class has no count field, so the message carries no amount to buy.
    /// </summary>
    public msg_c2g_map_log_buy_fight_back_times() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_log_buy_fight_back_times")]
  public partial class msg_g2c_map_log_buy_fight_back_times : global::ProtoBuf.IExtensible
  {
    public msg_g2c_map_log_buy_fight_back_times() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// result is field 2 and server_timestamps is field 3, the reverse of the other g2c messages.
    /// Copying by field number would swap them.
    /// </summary>
    private msg_g2c_map_log_buy_fight_back_times.status _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_log_buy_fight_back_times.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    private ulong _server_timestamps;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps
    {
      get { return _server_timestamps; }
      set { _server_timestamps = value; }
    }
    private uint _fight_back_buy_n;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"fight_back_buy_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fight_back_buy_n
    {
      get { return _fight_back_buy_n; }
      set { _fight_back_buy_n = value; }
    }
    private uint _fight_back_remain_n;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"fight_back_remain_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fight_back_remain_n
    {
      get { return _fight_back_remain_n; }
      set { _fight_back_remain_n = value; }
    }
    private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(6, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }
  
    /// <summary>
    /// Its members are named failed and money_unenough. The Name strings matter only where the
    /// contract is read or exported by name; in the binary format only each Value counts.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"money_unenough", Value=2)]
      money_unenough = 2
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_point_push")]
  public partial class msg_g2c_map_point_push : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Every payload field here is optional, so a push may carry any subset of the six
    /// sub-messages. Unset ones are null after reading.
    /// </summary>
    public msg_g2c_map_point_push() {}
    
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
    /// Its enum has success as the only member, so when set through named members this field always
    /// holds 0.
    /// </summary>
    private msg_g2c_map_point_push.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_point_push.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Fields 4 to 8 each hold a different point type. Any of them may be null in a given push.
    /// </summary>
    private msg_PvpPoint _PvpPoint = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"PvpPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_PvpPoint PvpPoint
    {
      get { return _PvpPoint; }
      set { _PvpPoint = value; }
    }
    private msg_MyPoint _MyPoint = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"MyPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_MyPoint MyPoint
    {
      get { return _MyPoint; }
      set { _MyPoint = value; }
    }
    private msg_BossPoint _BossPoint = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"BossPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_BossPoint BossPoint
    {
      get { return _BossPoint; }
      set { _BossPoint = value; }
    }
  
    private msg_ResPoint _ResPoint = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ResPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_ResPoint ResPoint
    {
      get { return _ResPoint; }
      set { _ResPoint = value; }
    }
    private msg_ActPoint _ActPoint = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"ActPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_ActPoint ActPoint
    {
      get { return _ActPoint; }
      set { _ActPoint = value; }
    }
    /// <summary>
    /// The same msg_ActPoint type as ActPoint at field 8. Only tag 9 tells the two apart, so
    /// swapping the numbers would swap their meaning for every peer.
    /// </summary>
    private msg_ActPoint _DelActPoint = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"DelActPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_ActPoint DelActPoint
    {
      get { return _DelActPoint; }
      set { _DelActPoint = value; }
    }
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_map_log_push")]
  public partial class msg_g2c_map_log_push : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Carries one optional msg_LogInfos after the usual guid, server_timestamps and result fields.
    /// </summary>
    public msg_g2c_map_log_push() {}
    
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
    private msg_g2c_map_log_push.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_map_log_push.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Null unless field 4 is present. A message with result failed may still carry a log, because
    /// nothing in the class ties the two together.
    /// </summary>
    private msg_LogInfos _log = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"log", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_LogInfos log
    {
      get { return _log; }
      set { _log = value; }
    }
    /// <summary>
    /// Two codes only, with failed = 1. Like the other classes, a new instance defaults to success.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1
    }
  
    /// <summary>
    /// The same lazy extension store as in every other class here. It is created only on request
    /// and holds undeclared fields across a read and a write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
