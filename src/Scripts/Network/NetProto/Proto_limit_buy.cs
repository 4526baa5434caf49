/*
 * Defines protobuf-net contracts for four messages: a request holding a guid and an id, and three
 * replies that each carry a guid, a server timestamp and a result status. The classes share no
 * state and call nothing in each other; ProtoBuf reads their attributes to map each property to a
 * wire field number. Two of the replies also carry repeated lists of money values and reward
 * objects, and the third instead reports an act type and a process count. Each class keeps an
 * extension object so that fields it does not declare survive a read and rewrite, and each nests
 * its own status enum.
 */
namespace NetProto
{
  /// <summary>
  /// Reply with a status and seven optional repeated lists at tags 4 to 10. Tags 1 to 3 are marked
  /// required, so they are written even when they hold 0, and reading fails if the payload lacks
  /// them.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_act_charge_ex")]
  public class msg_g2c_act_charge_ex : global::ProtoBuf.IExtensible
  {
    public msg_g2c_act_charge_ex() {}

    private ulong _guid;
    /// <summary>
    /// TwosComplement on an unsigned type writes a plain varint, so a guid of 300 takes two bytes,
    /// not eight.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    private ulong _server_timestampms;
    /// <summary>
    /// Same varint encoding as the guid; the field carries a number only, and nothing in this class
    /// converts it into a time value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }

    private status _result;
    /// <summary>
    /// The enum is written as its numeric value, so the meaning of a number depends on which
    /// class's nested status is being read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public status result
    {
        get { return _result; }
        set { _result = value; }
    }

    /// <summary>
    /// Has no setter; callers fill and read this list in place, and the serializer adds decoded
    /// values to the same instance. IsPacked is not set, so each value is written with its own tag.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(4, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }

    private readonly global::System.Collections.Generic.List<msg_Heros> _hero = new global::System.Collections.Generic.List<msg_Heros>();
    /// <summary>
    /// DataFormat.Default writes each msg_Heros element as a separate length-delimited sub-message
    /// under tag 5.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> hero
    {
        get { return _hero; }
    }

    private readonly global::System.Collections.Generic.List<msg_item> _item = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(6, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> item
    {
        get { return _item; }
    }

    private readonly global::System.Collections.Generic.List<msg_TrapTotem> _trap = new global::System.Collections.Generic.List<msg_TrapTotem>();
    /// <summary>
    /// Tag 7 here; the same-named list in msg_g2c_act_limit_buy sits at tag 8.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name = @"trap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> trap
    {
        get { return _trap; }
    }

    private readonly global::System.Collections.Generic.List<msg_treasure> _treasure = new global::System.Collections.Generic.List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(8, Name = @"treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> treasure
    {
        get { return _treasure; }
    }

    private readonly global::System.Collections.Generic.List<msg_Captain> _captain = new global::System.Collections.Generic.List<msg_Captain>();
    [global::ProtoBuf.ProtoMember(9, Name = @"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Captain> captain
    {
        get { return _captain; }
    }

    private readonly global::System.Collections.Generic.List<msg_RewardRes> _reward_res = new global::System.Collections.Generic.List<msg_RewardRes>();
    /// <summary>
    /// Last declared tag in this class; any higher tag received is kept in the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> reward_res
    {
        get { return _reward_res; }
    }

  /// <summary>
  /// Starts as null and is filled through ProtoBuf.Extensible only when a caller asks with
  /// createIfMissing set, for example when the reader meets an undeclared field.
  /// </summary>
  private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so the method is reached only through an IExtensible reference and
    /// not through the class's own members.
    /// </summary>
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    
    /// <summary>
    /// Carries the contract name "status", as do the enums nested in the other two replies, yet
    /// each is a distinct C# type with its own values: 2 means act_no_open here but invalid_id in
    /// msg_g2c_act_limit_buy.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"act_no_open", Value=2)]
      act_no_open = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"not_complete", Value=3)]
      not_complete = 3,
            
      /// <summary>
      /// Highest value in this enum; values 3 and 4 have no counterpart in
      /// msg_g2c_act_task_complete's status.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"has_award", Value=4)]
      has_award = 4
    }
}

  /// <summary>
  /// Request carrying only two required scalars, with no status and no lists.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_act_limit_buy")]
  public class msg_c2g_act_limit_buy : global::ProtoBuf.IExtensible
  {
    public msg_c2g_act_limit_buy() {}

    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }

    private uint _id;
    /// <summary>
    /// Required, so an id of 0 is still put on the wire rather than dropped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }

  private global::ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    

  }

  /// <summary>
  /// Same property names as msg_g2c_act_charge_ex, but id is inserted at tag 4, so every list moves
  /// one tag up (money 5 through reward_res 11). Bytes written by one class therefore do not decode
  /// correctly as the other.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_act_limit_buy")]
  public class msg_g2c_act_limit_buy : global::ProtoBuf.IExtensible
  {
    public msg_g2c_act_limit_buy() {}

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

    private status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public status result
    {
        get { return _result; }
        set { _result = value; }
    }

    private uint _id;
    /// <summary>
    /// Required like the first three tags; the request also has an id, but at tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }

    private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// Tag 5 here versus 4 in msg_g2c_act_charge_ex; code that reads raw tags must use the number
    /// that belongs to its own class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }

    private readonly global::System.Collections.Generic.List<msg_Heros> _hero = new global::System.Collections.Generic.List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(6, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Heros> hero
    {
        get { return _hero; }
    }

    private readonly global::System.Collections.Generic.List<msg_item> _item = new global::System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(7, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_item> item
    {
        get { return _item; }
    }

    private readonly global::System.Collections.Generic.List<msg_TrapTotem> _trap = new global::System.Collections.Generic.List<msg_TrapTotem>();
    [global::ProtoBuf.ProtoMember(8, Name = @"trap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_TrapTotem> trap
    {
        get { return _trap; }
    }

    private readonly global::System.Collections.Generic.List<msg_treasure> _treasure = new global::System.Collections.Generic.List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(9, Name = @"treasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_treasure> treasure
    {
        get { return _treasure; }
    }

    private readonly global::System.Collections.Generic.List<msg_Captain> _captain = new global::System.Collections.Generic.List<msg_Captain>();
    [global::ProtoBuf.ProtoMember(10, Name = @"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Captain> captain
    {
        get { return _captain; }
    }

    private readonly global::System.Collections.Generic.List<msg_RewardRes> _reward_res = new global::System.Collections.Generic.List<msg_RewardRes>();
    /// <summary>
    /// Tag 11, the highest of the three replies.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, Name=@"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_RewardRes> reward_res
    {
        get { return _reward_res; }
    }

  private global::ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      /// <summary>
      /// A status of 0 is the enum's default, so a freshly built reply reports succeed until result
      /// is set.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"invalid_id", Value=2)]
      invalid_id = 2,
            
      /// <summary>
      /// Last value of this status; 3 maps to not_complete in msg_g2c_act_charge_ex, so the number
      /// alone does not identify the case.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"money_unenough", Value=3)]
      money_unenough = 3
    }
  
  }
  /// <summary>
  /// Reply with five required scalars and no reward lists; act_type and process are both plain uint
  /// values at tags 4 and 5.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_act_task_complete")]  
  public class msg_g2c_act_task_complete : global::ProtoBuf.IExtensible
  {
    public msg_g2c_act_task_complete() {}
    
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

    private status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public status result
    {
        get { return _result; }
        set { _result = value; }
    }

    private uint _act_type;
    /// <summary>
    /// Explicitly required: reading a payload without tag 4 fails, even though its value may be 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"act_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint act_type
    {
        get { return _act_type; }
        set { _act_type = value; }
    }

    private uint _process;
    /// <summary>
    /// Required and unsigned, so counts from 0 up to uint.MaxValue are written as varints of one to
    /// five bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"process", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint process
    {
        get { return _process; }
        set { _process = value; }
    }

      private global::ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Only two values are declared here, so a result number above 1 has no name in this enum.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1
    }
  
  }
}
