#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace NetProto
{
  /// <summary>
  /// A request that holds only a guid. The ProtoContract Name is a contract label. Protobuf
  /// messages carry tags and not names on the wire, so renaming the class or the Name does not
  /// change the bytes produced.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_pveact_load_base")]
  public class msg_c2g_pveact_load_base : pb.IExtensible
  {
    /// <summary>
    /// Defaults to 0. Because the member is IsRequired, a zero guid is still emitted, as key byte
    /// 0x08 followed by 0x00, rather than being skipped.
    /// </summary>
    private ulong _guid;
    /// <summary>
    /// TwosComplement on a ulong is a plain varint. For example, guid 300 goes out as 0x08 0xAC
    /// 0x02, values under 128 take one byte after the key, and ulong.MaxValue takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// Stays null until protobuf-net asks for a store, which holds the raw bytes of any fields
    /// whose tags this class does not declare.
    /// </summary>
    private pb::IExtension extensionObject;
    /// <summary>
    /// The explicit interface implementation keeps this off the public surface.
    /// Extensible.GetExtensionObject creates the store through the ref only when createIfMissing is
    /// true, so a message with no unknown fields never allocates one.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The response to the load request. Tags 1 to 6 are spread across the fields below in an order
  /// that differs from their declaration order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_pveact_load_base")]
  public class msg_g2c_pveact_load_base : pb::IExtensible
  {
    /// <summary>
    /// Each response nests its own status enum, so a succeed here is a different type from a
    /// succeed in another class. Compare result only against this class's enum.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      /// <summary>
      /// Value 0 is also default(status), so a new instance reports succeed until result is
      /// assigned.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1
    }
  
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// A 64-bit unsigned varint. Any caller that stores it in a narrower type must cast it and may
    /// lose high bits.
    /// </summary>
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    /// <summary>
    /// The initializer equals the enum default, and IsRequired means even a succeed result is
    /// written: key 0x18 and then 0x00.
    /// </summary>
    private msg_g2c_pveact_load_base.status _result = msg_g2c_pveact_load_base.status.succeed;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_pveact_load_base.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Declared before remain_times but tagged 6, and the wire order follows the tag. The list is
    /// readonly and has no setter, so protobuf-net appends decoded elements to it. Merging into an
    /// instance that already holds entries therefore adds to them rather than replacing them.
    /// </summary>
    private readonly List<uint> _level_ids = new List<uint>();
    /// <summary>
    /// Without IsRequired, an empty list writes nothing. It is not packed, so each element carries
    /// its own key; for example, ids 1, 2, 3 encode as 0x30 0x01 0x30 0x02 0x30 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"level_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> level_ids
    {
      get { return _level_ids; }
    }

    /// <summary>
    /// Tag 4 is required, so a count of zero is still sent and the receiver can tell it was set.
    /// </summary>
    private uint _remain_times;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"remain_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint remain_times
    {
      get { return _remain_times; }
      set { _remain_times = value; }
    }
    /// <summary>
    /// Tag 5 is a required uint with the same encoding rules as remain_times.
    /// </summary>
    private uint _buy_times;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"buy_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint buy_times
    {
      get { return _buy_times; }
      set { _buy_times = value; }
    }
    /// <summary>
    /// Holds unread fields for this response, created on demand by the method below.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A request that carries only the guid; the reply comes back as msg_g2c_pveact_buy_times.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_pveact_buy_times")]
  public class msg_c2g_pveact_buy_times : pb::IExtensible
  {
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The response to buying times. It reuses tags 4 and 5 for remain_times and buy_times as the
  /// load response does, but its tag 6 is money and not level_ids. Decoding one message as the
  /// other would put money values into level_ids.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_pveact_buy_times")]
  public class msg_g2c_pveact_buy_times : pb::IExtensible
  {
    /// <summary>
    /// Three outcomes; whatever integer arrives in field 3 is interpreted through these values.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      /// <summary>
      /// Sent as key 0x18 followed by the single byte 0x02. Changing Value= here would change what
      /// the peer decodes even if the member name stayed.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"money_unenough", Value=2)]
      money_unenough = 2
    }
  
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    /// <summary>
    /// Starts as succeed and is written even when left unchanged.
    /// </summary>
    private msg_g2c_pveact_buy_times.status _result = msg_g2c_pveact_buy_times.status.succeed;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_pveact_buy_times.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// A required uint at tag 4. Its zero value is transmitted.
    /// </summary>
    private uint _remain_times;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"remain_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint remain_times
    {
      get { return _remain_times; }
      set { _remain_times = value; }
    }
    /// <summary>
    /// A required uint at tag 5.
    /// </summary>
    private uint _buy_times;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"buy_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint buy_times
    {
      get { return _buy_times; }
      set { _buy_times = value; }
    }
    /// <summary>
    /// A repeated uint at tag 6 with no per-element meaning in this code. An empty list contributes
    /// no bytes, and elements are added by appending to the fixed list instance.
    /// </summary>
    private readonly List<uint> _money = new List<uint>();
    [global::ProtoBuf.ProtoMember(6, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> money
    {
      get { return _money; }
    }

    /// <summary>
    /// The unknown-field store for this response.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A request that holds only the guid; the matching response adds level_ids and money.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_pveact_refresh")]
  public class msg_c2g_pveact_refresh : pb::IExtensible
  {
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The refresh response. Its lists sit at tags 4 and 5, not at the 6 used for level_ids in the
  /// load response, so the two cannot share a decoder.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_pveact_refresh")]
  public class msg_g2c_pveact_refresh : pb::IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      /// <summary>
      /// Value 2 and its name match the buy-times enum, but they are separate enum types.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"money_unenough", Value=2)]
      money_unenough = 2
    }
  
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    /// <summary>
    /// Defaults to succeed and is always serialized.
    /// </summary>
    private msg_g2c_pveact_refresh.status _result = msg_g2c_pveact_refresh.status.succeed;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_pveact_refresh.status result
    {
      get { return _result; }
      set { _result = value; }
    }

    /// <summary>
    /// Tag 4 here, while msg_g2c_pveact_load_base uses tag 6 for a field of the same name. Tags are
    /// per message.
    /// </summary>
    private readonly List<uint> _level_ids = new List<uint>();
    [global::ProtoBuf.ProtoMember(4, Name = @"level_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> level_ids
    {
      get { return _level_ids; }
    }

    /// <summary>
    /// Tag 5 in this message. Money uses tag 6 in the buy-times response, 7 in the pveact result
    /// response and 8 in the invade result response.
    /// </summary>
    private readonly List<uint> _money = new List<uint>();
    [global::ProtoBuf.ProtoMember(5, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> money
    {
      get { return _money; }
    }

    /// <summary>
    /// Retains fields with unrecognized tags across a read and a later write.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The only request here that carries more than a guid: index and level_id follow at tags 2 and
  /// 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_pveact_fight")]
  public class msg_c2g_pveact_fight : pb::IExtensible
  {
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    /// <summary>
    /// A required uint, so index 0 is sent as key 0x10 and then 0x00 instead of being omitted.
    /// </summary>
    private uint _index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint index
    {
      get { return _index; }
      set { _index = value; }
    }

    /// <summary>
    /// A required uint at tag 3; a value of 200 encodes as 0x18 0xC8 0x01.
    /// </summary>
    private uint _level_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level_id
    {
      get { return _level_id; }
      set { _level_id = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The fight response has no payload beyond the common three fields. Its outcome is carried
  /// entirely by result.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_pveact_fight")]
  public class msg_g2c_pveact_fight : pb::IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      /// <summary>
      /// The enum member names are used as they stand. Only the Value numbers travel on the wire,
      /// so these numbers must stay fixed while the names can change.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"no_times", Value=2)]
      no_times = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"no_exsit", Value=3)]
      no_exsit = 3,
      /// <summary>
      /// The highest value in this enum. An incoming 4 maps here.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"in_cd_tm", Value=4)]
      in_cd_tm = 4
    }
  
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    /// <summary>
    /// Left at succeed unless the sender sets it. It is still written either way.
    /// </summary>
    private msg_g2c_pveact_fight.status _result = msg_g2c_pveact_fight.status.succeed;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_pveact_fight.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A request that carries only the guid.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_pveact_result")]
  public class msg_c2g_pveact_result : pb::IExtensible
  {
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The richest response, with thirteen tags. Six of them are lists and are omitted from the bytes
  /// when empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_pveact_result")]
  public class msg_g2c_pveact_result : pb::IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"no_start", Value=2)]
      no_start = 2
    }
  
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private msg_g2c_pveact_result.status _result = msg_g2c_pveact_result.status.succeed;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_pveact_result.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// A required uint at tag 4, the same number remain_times uses in the load and buy-times
    /// responses.
    /// </summary>
    private uint _remain_times;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"remain_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint remain_times
    {
      get { return _remain_times; }
      set { _remain_times = value; }
    }
    /// <summary>
    /// Index and level_id sit at tags 5 and 6 here. The fight request uses tags 2 and 3 for fields
    /// of the same names.
    /// </summary>
    private uint _index;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint index
    {
      get { return _index; }
      set { _index = value; }
    }
    private uint _level_id;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"level_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level_id
    {
      get { return _level_id; }
      set { _level_id = value; }
    }
    /// <summary>
    /// A uint list at tag 7, unpacked, with one key byte 0x38 before each element.
    /// </summary>
    private readonly List<uint> _money = new List<uint>();
    [global::ProtoBuf.ProtoMember(7, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> money
    {
      get { return _money; }
    }

    /// <summary>
    /// DataFormat.Default leaves the encoding of each element to msg_item's own serialization
    /// contract. Each element is appended to this pre-built list while decoding.
    /// </summary>
    private readonly List<msg_item> _item = new List<msg_item>();
    [global::ProtoBuf.ProtoMember(8, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<msg_item> item
    {
      get { return _item; }
    }

    /// <summary>
    /// A repeated msg_treasure at tag 9. It appends on decode like the other lists.
    /// </summary>
    private readonly List<msg_treasure> _treasure = new List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(9, Name=@"treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<msg_treasure> treasure
    {
      get { return _treasure; }
    }

    /// <summary>
    /// A repeated msg_TrapTotem at tag 10.
    /// </summary>
    private readonly List<msg_TrapTotem> _trap = new List<msg_TrapTotem>();
    [global::ProtoBuf.ProtoMember(10, Name=@"trap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<msg_TrapTotem> trap
    {
      get { return _trap; }
    }

    /// <summary>
    /// A repeated msg_Heros at tag 11.
    /// </summary>
    private readonly List<msg_Heros> _hero = new List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(11, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<msg_Heros> hero
    {
      get { return _hero; }
    }

    /// <summary>
    /// A repeated msg_RewardRes at tag 12. The same element type appears at tag 7 in
    /// msg_g2c_invade_result.
    /// </summary>
    private readonly List<msg_RewardRes> _reward_res = new List<msg_RewardRes>();
    [global::ProtoBuf.ProtoMember(12, Name=@"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<msg_RewardRes> reward_res
    {
      get { return _reward_res; }
    }

    /// <summary>
    /// A repeated msg_FightHeroes at tag 13, the highest tag in this file.
    /// </summary>
    private readonly List<msg_FightHeroes> _fight_heroes = new List<msg_FightHeroes>();
    [global::ProtoBuf.ProtoMember(13, Name=@"fight_heroes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<msg_FightHeroes> fight_heroes
    {
      get { return _fight_heroes; }
    }

    /// <summary>
    /// The unknown-field store. A sender with tags above 13 has those fields kept here rather than
    /// dropped.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A request that holds only the guid.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_invade_load")]
  public class msg_c2g_invade_load : pb::IExtensible
  {
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The response with two outcomes plus defence_id and open_tm at tags 4 and 5.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_invade_load")]
  public class msg_g2c_invade_load : pb::IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1
    }
  
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private msg_g2c_invade_load.status _result = msg_g2c_invade_load.status.succeed;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_invade_load.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// A required uint. A zero is transmitted and is indistinguishable from an explicitly chosen 0.
    /// </summary>
    private uint _defence_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"defence_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint defence_id
    {
      get { return _defence_id; }
      set { _defence_id = value; }
    }
    /// <summary>
    /// A uint whose unit this code does not fix. It is written as a varint even when zero.
    /// </summary>
    private uint _open_tm;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"open_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint open_tm
    {
      get { return _open_tm; }
      set { _open_tm = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A request that carries only the guid.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_invade_result")]
  public class msg_c2g_invade_result : pb::IExtensible
  {
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The response with four outcomes and the same tags 4 and 5 as the load response, followed by
  /// three lists.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_invade_result")]
  public class msg_g2c_invade_result : pb::IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      /// <summary>
      /// Value 2. Like every status here, it is sent as a one-byte varint after key 0x18.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"not_open", Value=2)]
      not_open = 2,
      /// <summary>
      /// Value 3, the highest in this enum.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"cold_down", Value=3)]
      cold_down = 3
    }
  
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private msg_g2c_invade_result.status _result = msg_g2c_invade_result.status.succeed;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_invade_result.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    private uint _defence_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"defence_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint defence_id
    {
      get { return _defence_id; }
      set { _defence_id = value; }
    }
    private uint _open_tm;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"open_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint open_tm
    {
      get { return _open_tm; }
      set { _open_tm = value; }
    }
    /// <summary>
    /// Tag 6 here, while the pveact result response puts its item list at tag 8.
    /// </summary>
    private readonly List<msg_item> _item = new List<msg_item>();
    [global::ProtoBuf.ProtoMember(6, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<msg_item> item
    {
      get { return _item; }
    }

    /// <summary>
    /// A repeated msg_RewardRes at tag 7.
    /// </summary>
    private readonly List<msg_RewardRes> _reward_res = new List<msg_RewardRes>();
    [global::ProtoBuf.ProtoMember(7, Name=@"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<msg_RewardRes> reward_res
    {
      get { return _reward_res; }
    }

    /// <summary>
    /// A repeated uint at tag 8. It is empty and omitted unless filled.
    /// </summary>
    private readonly List<uint> _money = new List<uint>();
    [global::ProtoBuf.ProtoMember(8, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<uint> money
    {
      get { return _money; }
    }

    /// <summary>
    /// The store for fields this contract does not declare.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A request that carries only the guid.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_olreward_load")]
  public class msg_c2g_olreward_load : pb::IExtensible
  {
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The response with reward_id and reward_tm after the common three fields.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_olreward_load")]
  public class msg_g2c_olreward_load : pb::IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1
    }
  
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private msg_g2c_olreward_load.status _result = msg_g2c_olreward_load.status.succeed;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_olreward_load.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// The only signed scalar in the file. With TwosComplement, a negative value is sign-extended
    /// to 64 bits, so reward_id -1 takes key 0x20 plus ten bytes, while 1 takes a single byte.
    /// </summary>
    private int _reward_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reward_id
    {
      get { return _reward_id; }
      set { _reward_id = value; }
    }
    /// <summary>
    /// An unsigned required varint at tag 5, whose meaning this code does not fix.
    /// </summary>
    private uint _reward_tm;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"reward_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint reward_tm
    {
      get { return _reward_tm; }
      set { _reward_tm = value; }
    }
    /// <summary>
    /// The unknown-field store for this response.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// A request that holds only the guid. It uses the same single-field layout as the other
  /// guid-only requests, so its bytes for a given guid are identical to theirs.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_olreward_reward")]
  public class msg_c2g_olreward_reward : pb::IExtensible
  {
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#pragma warning restore 1591, 0612, 3021
#endregion
