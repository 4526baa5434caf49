/*
 * Defines protobuf-net contracts for the olreward, sign, shop goods and quest messages. Each class
 * is a plain data holder whose members carry ProtoMember tag numbers. The serializer reads and
 * writes fields by those tags, so tags fix the wire layout, not names or declaration order.
 * Classes whose names contain c2g carry an id (charguid or guid) and sometimes a selector such as
 * shop_id or data_id. Every g2c class adds a server timestamp and a result of its own nested
 * status enum, and most add repeated lists of objects. Every class keeps an extension object so
 * that fields this build does not know survive a read followed by a write.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace NetProto
{
  [global::ProtoBuf.ProtoContract(Name=@"msg_g2c_olreward_reward")]
  [global::System.Serializable]
  public partial class msg_g2c_olreward_reward : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The parameterless constructor lets protobuf-net create an instance before it fills fields
    /// from the stream. Because the class is partial, members can be added in another file without
    /// changing the wire contract here.
    /// </summary>
    public msg_g2c_olreward_reward() {}

    /// <summary>
    /// Tag 1 is written as a plain varint. IsRequired makes the serializer emit it even when it is
    /// 0, so a reply always starts with key byte 0x08.
    /// </summary>
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// A ulong varint takes from 1 to 10 bytes depending on magnitude. A larger timestamp value
    /// therefore costs more bytes but never changes the field's layout.
    /// </summary>
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    /// <summary>
    /// The result is serialized as the enum's underlying integer. Because the field is required,
    /// succeed (0) is still written, as bytes 0x18 0x00 (key (3&lt;&lt;3)|0 = 0x18, then value 0).
    /// </summary>
    private msg_g2c_olreward_reward.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_olreward_reward.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Unlike the unsigned fields, this is a signed int encoded as TwosComplement, so a negative
    /// value is sign-extended on the wire. For example, -1 takes 10 bytes, while 300 takes the two
    /// bytes 0xAC 0x02.
    /// </summary>
    private int _reward_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reward_id
    {
      get { return _reward_id; }
      set { _reward_id = value; }
    }
    /// <summary>
    /// The required uint is always emitted at tag 5. A uint varint is at most 5 bytes.
    /// </summary>
    private uint _reward_tm;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"reward_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint reward_tm
    {
      get { return _reward_tm; }
      set { _reward_tm = value; }
    }
    /// <summary>
    /// The list has no setter and no IsPacked, so each element is written with its own key. For
    /// example, values 10, 20 and 30 become 0x30 0x0A 0x30 0x14 0x30 0x1E. An empty list writes
    /// nothing at all.
    /// </summary>
    private readonly System.Collections.Generic.List<uint> _money = new System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(6, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }

    /// <summary>
    /// Each msg_RewardRes entry is written as a length-delimited sub-message under key
    /// (7&lt;&lt;3)|2 = 0x3A. Decoding into an instance that already holds entries appends to the
    /// list rather than replacing it.
    /// </summary>
    private readonly System.Collections.Generic.List<msg_RewardRes> _add_res = new System.Collections.Generic.List<msg_RewardRes>();
    [global::ProtoBuf.ProtoMember(7, Name=@"add_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_RewardRes> add_res
    {
      get { return _add_res; }
    }

    /// <summary>
    /// Tag 8 repeats msg_item entries in stream order. The receiver sees them in the same order the
    /// sender added them.
    /// </summary>
    private readonly System.Collections.Generic.List<msg_item> _item = new System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(8, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_item> item
    {
      get { return _item; }
    }

    /// <summary>
    /// The extension store is lazily created and holds unknown tags read from the stream. Those
    /// tags are written back when the object is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through IExtensible.
    /// With createIfMissing set to false it can return null while no unknown data has been read.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Each status enum is nested in its own message, so the same number means different things per
    /// class. For example, 3 is tm_unenough here, too_many_hero in msg_g2c_sign_result and
    /// invalid_goodsid in msg_g2c_shop_buy_goods.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {

      /// <summary>
      /// Value 0 is the default of a fresh instance. A reply whose result is never set therefore
      /// reports succeed.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"no_award", Value=2)]
      no_award = 2,
      /// <summary>
      /// ProtoEnum Value fixes the wire number independently of member order. Renumbering a member
      /// changes what older peers decode.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"tm_unenough", Value=3)]
      tm_unenough = 3
    }

  }

  [global::ProtoBuf.ProtoContract(Name=@"msg_c2g_sign_load")]
  [global::System.Serializable]
  public partial class msg_c2g_sign_load : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This request carries only tag 1, so its encoding is the key byte 0x08 followed by the
    /// charguid varint.
    /// </summary>
    public msg_c2g_sign_load() {}

    /// <summary>
    /// The field is required, so charguid 0 is still sent, as the two bytes 0x08 0x00.
    /// </summary>
    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }
    /// <summary>
    /// As in every class here, this store is per instance and is not shared between messages.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"msg_g2c_sign_load")]
  [global::System.Serializable]
  public partial class msg_g2c_sign_load : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This reply combines the id, timestamp and result with two uint counters, and it has no
    /// repeated fields. Its encoding therefore has a fixed set of five keys.
    /// </summary>
    public msg_g2c_sign_load() {}

    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private msg_g2c_sign_load.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_sign_load.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// sign_day is a required uint at tag 4. Like the other required fields, it is written even
    /// when its value is 0.
    /// </summary>
    private uint _sign_day;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"sign_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint sign_day
    {
      get { return _sign_day; }
      set { _sign_day = value; }
    }
    /// <summary>
    /// today_flag is stored as a full uint varint rather than a bool. Any value from 0 to
    /// 4294967295 round-trips unchanged.
    /// </summary>
    private uint _today_flag;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"today_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint today_flag
    {
      get { return _today_flag; }
      set { _today_flag = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// This enum has only two members, 0 and 1, unlike the larger status sets in the sign_result
    /// and shop replies.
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

  [global::ProtoBuf.ProtoContract(Name=@"msg_c2g_sign_result")]
  [global::System.Serializable]
  public partial class msg_c2g_sign_result : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Its layout is identical to msg_c2g_sign_load, a single required charguid at tag 1. Only the
    /// contract name tells the two apart in code.
    /// </summary>
    public msg_c2g_sign_result() {}

    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"msg_g2c_sign_result")]
  [global::System.Serializable]
  public partial class msg_g2c_sign_result : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This reply reports the result plus several repeated lists. Tags 5 to 8 may each appear zero
    /// or more times, in any count.
    /// </summary>
    public msg_g2c_sign_result() {}

    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private msg_g2c_sign_result.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_sign_result.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// The same required uint tag 4 as in msg_g2c_sign_load. It is always present on the wire.
    /// </summary>
    private uint _sign_day;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"sign_day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint sign_day
    {
      get { return _sign_day; }
      set { _sign_day = value; }
    }
    /// <summary>
    /// Here money is tag 5, not 6 as in msg_g2c_olreward_reward, so each element's key is 0x28. The
    /// value 7 encodes as 0x28 0x07.
    /// </summary>
    private readonly System.Collections.Generic.List<uint> _money = new System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(5, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }

    /// <summary>
    /// Each msg_Heros entry is a nested length-delimited message under key 0x32 ((6&lt;&lt;3)|2).
    /// </summary>
    private readonly System.Collections.Generic.List<msg_Heros> _add_hero = new System.Collections.Generic.List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(6, Name=@"add_hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_Heros> add_hero
    {
      get { return _add_hero; }
    }

    private readonly System.Collections.Generic.List<msg_item> _add_item = new System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(7, Name=@"add_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_item> add_item
    {
      get { return _add_item; }
    }

    /// <summary>
    /// add_money holds msg_RewardRes messages, while money at tag 5 holds bare uints. The two lists
    /// use different wire types and are filled independently.
    /// </summary>
    private readonly System.Collections.Generic.List<msg_RewardRes> _add_money = new System.Collections.Generic.List<msg_RewardRes>();
    [global::ProtoBuf.ProtoMember(8, Name=@"add_money", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_RewardRes> add_money
    {
      get { return _add_money; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// The member names has_sighed and too_many_hero are also the contract names in ProtoEnum.
    /// Editing the Name strings changes schema output but not the numbers sent.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {

      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"has_sighed", Value=2)]
      has_sighed = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"too_many_hero", Value=3)]
      too_many_hero = 3
    }

  }

  [global::ProtoBuf.ProtoContract(Name=@"msg_c2g_shop_load_goods")]
  [global::System.Serializable]
  public partial class msg_c2g_shop_load_goods : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Both fields are required. A request for shop_id 0 is still encoded as 0x08 &lt;charguid&gt;
    /// 0x10 0x00.
    /// </summary>
    public msg_c2g_shop_load_goods() {}

    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private uint _shop_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint shop_id
    {
      get { return _shop_id; }
      set { _shop_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"msg_g2c_shop_load_goods")]
  [global::System.Serializable]
  public partial class msg_g2c_shop_load_goods : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Goods come back as a repeated list after the result. When the list is empty, only tags 1 to
    /// 3 appear.
    /// </summary>
    public msg_g2c_shop_load_goods() {}

    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private msg_g2c_shop_load_goods.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_shop_load_goods.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Getter-only list: callers add to goods rather than assign it. After decoding, the list's
    /// count equals the number of tag-4 entries read.
    /// </summary>
    private readonly System.Collections.Generic.List<msg_goods> _goods = new System.Collections.Generic.List<msg_goods>();
    [global::ProtoBuf.ProtoMember(4, Name=@"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_goods> goods
    {
      get { return _goods; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// not_open_4_coc is 3 here, but 7 in msg_g2c_shop_buy_goods and 4 in
    /// msg_g2c_shop_refresh_goods. Any shared handling must map each class's value separately.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {

      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"invalid_shop_id", Value=2)]
      invalid_shop_id = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"not_open_4_coc", Value=3)]
      not_open_4_coc = 3
    }

  }

  [global::ProtoBuf.ProtoContract(Name=@"msg_c2g_shop_buy_goods")]
  [global::System.Serializable]
  public partial class msg_c2g_shop_buy_goods : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// All four fields are required. A goods_num of 0 is still transmitted, as 0x20 0x00.
    /// </summary>
    public msg_c2g_shop_buy_goods() {}

    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private uint _shop_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint shop_id
    {
      get { return _shop_id; }
      set { _shop_id = value; }
    }
    private uint _goods_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint goods_id
    {
      get { return _goods_id; }
      set { _goods_id = value; }
    }
    /// <summary>
    /// goods_num is unsigned, so a negative count cannot be represented. Values up to 4294967295
    /// take at most 5 bytes.
    /// </summary>
    private uint _goods_num;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint goods_num
    {
      get { return _goods_num; }
      set { _goods_num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"msg_g2c_shop_buy_goods")]
  [global::System.Serializable]
  public partial class msg_g2c_shop_buy_goods : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This is the widest reply in the file, with four scalars, one optional message and seven
    /// repeated lists at tags 6 to 12.
    /// </summary>
    public msg_g2c_shop_buy_goods() {}

    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private msg_g2c_shop_buy_goods.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_shop_buy_goods.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// shop_id appears here at tag 4 as a required field. In the request it sits at tag 2, so the
    /// same name has different tags in the two classes.
    /// </summary>
    private uint _shop_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint shop_id
    {
      get { return _shop_id; }
      set { _shop_id = value; }
    }
    /// <summary>
    /// This field defaults to null. Readers must null-check goods, since a stream without tag 5
    /// leaves it unset.
    /// </summary>
    private msg_goods _goods = null;
    /// <summary>
    /// IsRequired false together with DefaultValue(null) makes the serializer skip tag 5 entirely
    /// while goods is null. When set, goods is written as one length-delimited sub-message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_goods goods
    {
      get { return _goods; }
      set { _goods = value; }
    }
    /// <summary>
    /// These are repeated unpacked uints at tag 6, with each element keyed 0x30, as in
    /// msg_g2c_olreward_reward.
    /// </summary>
    private readonly System.Collections.Generic.List<uint> _money = new System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(6, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }

    /// <summary>
    /// Tags 7 to 12 are independent repeated message lists. Each element is written under its own
    /// length-delimited key, so lists of different kinds may interleave on the wire yet still
    /// decode into their own collections.
    /// </summary>
    private readonly System.Collections.Generic.List<msg_Heros> _hero = new System.Collections.Generic.List<msg_Heros>();
    [global::ProtoBuf.ProtoMember(7, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_Heros> hero
    {
      get { return _hero; }
    }

    private readonly System.Collections.Generic.List<msg_item> _item = new System.Collections.Generic.List<msg_item>();
    [global::ProtoBuf.ProtoMember(8, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_item> item
    {
      get { return _item; }
    }

    private readonly System.Collections.Generic.List<msg_treasure> _trea = new System.Collections.Generic.List<msg_treasure>();
    [global::ProtoBuf.ProtoMember(9, Name=@"trea", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_treasure> trea
    {
      get { return _trea; }
    }

    private readonly System.Collections.Generic.List<msg_TrapTotem> _trap = new System.Collections.Generic.List<msg_TrapTotem>();
    [global::ProtoBuf.ProtoMember(10, Name=@"trap", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_TrapTotem> trap
    {
      get { return _trap; }
    }

    private readonly System.Collections.Generic.List<msg_Captain> _captain = new System.Collections.Generic.List<msg_Captain>();
    [global::ProtoBuf.ProtoMember(11, Name=@"captain", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_Captain> captain
    {
      get { return _captain; }
    }

    /// <summary>
    /// Tag 12 with wire type 2 gives key byte (12&lt;&lt;3)|2 = 0x62. Tags above 15 would need a
    /// two-byte key.
    /// </summary>
    private readonly System.Collections.Generic.List<msg_coc_seal> _coc_seal = new System.Collections.Generic.List<msg_coc_seal>();
    [global::ProtoBuf.ProtoMember(12, Name=@"coc_seal", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_coc_seal> coc_seal
    {
      get { return _coc_seal; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// Members run from 0 to 7, the largest status set in the file.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {

      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"invalid_shop_id", Value=2)]
      invalid_shop_id = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"invalid_goodsid", Value=3)]
      invalid_goodsid = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"goods_unenough", Value=4)]
      goods_unenough = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"money_unenough", Value=5)]
      money_unenough = 5,
      [global::ProtoBuf.ProtoEnum(Name=@"cannot_buy", Value=6)]
      cannot_buy = 6,
      [global::ProtoBuf.ProtoEnum(Name=@"not_open_4_coc", Value=7)]
      not_open_4_coc = 7
    }

  }

  [global::ProtoBuf.ProtoContract(Name=@"msg_c2g_shop_refresh_goods")]
  [global::System.Serializable]
  public partial class msg_c2g_shop_refresh_goods : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Same two-field shape as msg_c2g_shop_load_goods, with required charguid at tag 1 and shop_id
    /// at tag 2.
    /// </summary>
    public msg_c2g_shop_refresh_goods() {}

    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private uint _shop_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint shop_id
    {
      get { return _shop_id; }
      set { _shop_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"msg_g2c_shop_refresh_goods")]
  [global::System.Serializable]
  public partial class msg_g2c_shop_refresh_goods : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This reply returns a fresh goods list together with money values. Both are repeated fields
    /// that are empty unless the sender adds entries.
    /// </summary>
    public msg_g2c_shop_refresh_goods() {}

    private ulong _charguid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong charguid
    {
      get { return _charguid; }
      set { _charguid = value; }
    }
    private ulong _server_timestampms;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestampms
    {
      get { return _server_timestampms; }
      set { _server_timestampms = value; }
    }
    private msg_g2c_shop_refresh_goods.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_shop_refresh_goods.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    private readonly System.Collections.Generic.List<msg_goods> _goods = new System.Collections.Generic.List<msg_goods>();
    [global::ProtoBuf.ProtoMember(4, Name=@"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_goods> goods
    {
      get { return _goods; }
    }

    /// <summary>
    /// money is tag 5 here, so each element key is 0x28, which matches msg_g2c_sign_result but not
    /// the tag-6 money lists.
    /// </summary>
    private readonly System.Collections.Generic.List<uint> _money = new System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(5, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// money_unenough is 3 here but 5 in msg_g2c_shop_buy_goods. Values must be read through this
    /// class's own enum.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {

      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"invalid_shop_id", Value=2)]
      invalid_shop_id = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"money_unenough", Value=3)]
      money_unenough = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"not_open_4_coc", Value=4)]
      not_open_4_coc = 4
    }

  }

  [global::ProtoBuf.ProtoContract(Name=@"msg_c2g_quest_load")]
  [global::System.Serializable]
  public partial class msg_c2g_quest_load : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Unlike the sign and shop requests, this class names its id guid rather than charguid, still
    /// at required tag 1.
    /// </summary>
    public msg_c2g_quest_load() {}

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

  [global::ProtoBuf.ProtoContract(Name=@"msg_g2c_quest_load")]
  [global::System.Serializable]
  public partial class msg_g2c_quest_load : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// In this reply the repeated quest_arr (tag 3) is declared before result (tag 4). Tags, not
    /// declaration order, decide placement.
    /// </summary>
    public msg_g2c_quest_load() {}

    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// The name is server_timestamps, unlike server_timestampms in the other replies, but it is
    /// still a required ulong varint at tag 2.
    /// </summary>
    private ulong _server_timestamps;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps
    {
      get { return _server_timestamps; }
      set { _server_timestamps = value; }
    }
    /// <summary>
    /// Each msg_Quest entry is length-delimited under key 0x1A ((3&lt;&lt;3)|2).
    /// </summary>
    private readonly System.Collections.Generic.List<msg_Quest> _quest_arr = new System.Collections.Generic.List<msg_Quest>();
    [global::ProtoBuf.ProtoMember(3, Name=@"quest_arr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<msg_Quest> quest_arr
    {
      get { return _quest_arr; }
    }

    /// <summary>
    /// result is a required tag 4 with key 0x20. success (0) is emitted as 0x20 0x00.
    /// </summary>
    private msg_g2c_quest_load.status _result;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_quest_load.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// act_box_arr is an unpacked repeated uint list, so each value carries key 0x28.
    /// </summary>
    private readonly System.Collections.Generic.List<uint> _act_box_arr = new System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(5, Name=@"act_box_arr", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<uint> act_box_arr
    {
      get { return _act_box_arr; }
    }

    private readonly System.Collections.Generic.List<uint> _money = new System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(6, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public System.Collections.Generic.List<uint> money
    {
      get { return _money; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    /// <summary>
    /// These members are named success and fail, not succeed and failed. Code that switches on
    /// names must use the spelling for this class.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {

      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"fail", Value=1)]
      fail = 1
    }

  }

  [global::ProtoBuf.ProtoContract(Name=@"msg_c2g_quest_reward")]
  [global::System.Serializable]
  public partial class msg_c2g_quest_reward : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Two required fields, guid at tag 1 and data_id at tag 2, so the smallest encoding is 0x08
    /// 0x00 0x10 0x00.
    /// </summary>
    public msg_c2g_quest_reward() {}

    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private uint _data_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"data_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint data_id
    {
      get { return _data_id; }
      set { _data_id = value; }
    }
    /// <summary>
    /// This extension store belongs only to msg_c2g_quest_reward instances and preserves unknown
    /// tags for re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

#endregion
