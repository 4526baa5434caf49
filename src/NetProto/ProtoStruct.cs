/*
 * Defines protobuf-net contracts for two request/reply message pairs keyed by a character id. In
 * the first pair, a purchase request carries an index and two amounts, and its reply carries a
 * status. In the second pair, a win/lose report gets back a status, a cooldown value and reward
 * lists. Callers set properties, or Add to the list properties, and hand the object to the
 * protobuf-net serializer, which matches fields by the ProtoMember tag numbers rather than by name
 * or declaration order. Each class keeps an extension object so that fields with unknown tags
 * survive a read and rewrite.
 */
namespace NetProto
{
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_kingdefence_buy_magic")]
    public class msg_c2g_kingdefence_buy_magic : global::ProtoBuf.IExtensible
    {
      private ulong _charguid;
      private uint _buy_idx;
      private uint _skill_point;
      private uint _magic_coin;
      /// <summary>
      /// Stays null until protobuf-net meets an unknown tag while reading, or until
      /// GetExtensionObject is called with createIfMissing set.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;

      public msg_c2g_kingdefence_buy_magic() {}

      /// <summary>
      /// IsRequired makes protobuf-net write this field even when it holds its default, so a
      /// message built without setting charguid still sends tag 1 with value 0.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public ulong charguid
      {
        get { return _charguid; }
        set { _charguid = value; }
      }

      /// <summary>
      /// buy_idx, skill_point and magic_coin are written as unsigned varints: a value under 128
      /// takes one byte after the tag, while 300 takes two.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"buy_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint buy_idx
      {
        get { return _buy_idx; }
        set { _buy_idx = value; }
      }

      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"skill_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint skill_point
      {
        get { return _skill_point; }
        set { _skill_point = value; }
      }

      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"magic_coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint magic_coin
      {
        get { return _magic_coin; }
        set { _magic_coin = value; }
      }

      /// <summary>
      /// protobuf-net calls this explicit IExtensible member to store or replay unknown fields;
      /// passing false returns the current object, possibly null, without allocating one.
      /// </summary>
      IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_kingdefence_buy_magic")]
    public class msg_g2c_kingdefence_buy_magic : global::ProtoBuf.IExtensible
    {
      private ulong _charguid;
      private ulong _server_timestampms;
      /// <summary>
      /// The enum's default is succeed (0), so a reply constructed and sent without setting result
      /// reports success.
      /// </summary>
      private msg_g2c_kingdefence_buy_magic.status _result;
      private global::ProtoBuf.IExtension extensionObject;

      public msg_g2c_kingdefence_buy_magic() {}

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public ulong charguid
      {
        get { return _charguid; }
        set { _charguid = value; }
      }

      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public ulong server_timestampms
      {
        get { return _server_timestampms; }
        set { _server_timestampms = value; }
      }

      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public msg_g2c_kingdefence_buy_magic.status result
      {
        get { return _result; }
        set { _result = value; }
      }

      /// <summary>
      /// Peers decode the numbers given in ProtoEnum, not the C# declaration order, so renumbering
      /// a member changes what the other side reads.
      /// </summary>
      [global::ProtoBuf.ProtoContract(Name=@"status")]
      public enum status
      {

        [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
        succeed = 0,

        [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
        failed = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"no_existed", Value=2)]
        no_existed = 2
      }

      IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_kingdefence_result")]
    public class msg_c2g_kingdefence_result : global::ProtoBuf.IExtensible
    {
      private ulong _charguid;
      private bool _is_win;
      private global::ProtoBuf.IExtension extensionObject;

      public msg_c2g_kingdefence_result() {}

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public ulong charguid
      {
        get { return _charguid; }
        set { _charguid = value; }
      }

      /// <summary>
      /// For a bool, DataFormat.Default writes a varint of 0 or 1, and IsRequired means a loss
      /// (false) is still sent rather than omitted.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_win", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public bool is_win
      {
        get { return _is_win; }
        set { _is_win = value; }
      }

      IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_kingdefence_result")]
    public class msg_g2c_kingdefence_result : global::ProtoBuf.IExtensible
    {
      private ulong _charguid;
      private ulong _server_timestampms;
      private msg_g2c_kingdefence_result.status _result;
      private uint _cd_tm;
      /// <summary>
      /// Repeated fields are readonly lists created with the object, so they are never null;
      /// deserializing appends to them, and an empty list writes nothing.
      /// </summary>
      private readonly List<uint> _money = new List<uint>();
      private readonly List<msg_item> _item = new List<msg_item>();
      private readonly List<msg_treasure> _trea = new List<msg_treasure>();
      private readonly List<msg_RewardRes> _reward_res = new List<msg_RewardRes>();
      private global::ProtoBuf.IExtension extensionObject;

      public msg_g2c_kingdefence_result() {}

      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"charguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public ulong charguid
      {
        get { return _charguid; }
        set { _charguid = value; }
      }

      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public ulong server_timestampms
      {
        get { return _server_timestampms; }
        set { _server_timestampms = value; }
      }

      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public msg_g2c_kingdefence_result.status result
      {
        get { return _result; }
        set { _result = value; }
      }

      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cd_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public uint cd_tm
      {
        get { return _cd_tm; }
        set { _cd_tm = value; }
      }

      /// <summary>
      /// This field is not packed, so each money entry is written as its own tag 5 varint; for
      /// example, [10, 300] becomes two fields with payloads of one and two bytes.
      /// </summary>
      [global::ProtoBuf.ProtoMember(5, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public List<uint> money
      {
        get { return _money; }
      }

      /// <summary>
      /// Each element is a nested message written length-prefixed under tag 6, one field per list
      /// entry, in list order.
      /// </summary>
      [global::ProtoBuf.ProtoMember(6, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public List<msg_item> item
      {
        get { return _item; }
      }

      [global::ProtoBuf.ProtoMember(7, Name=@"trea", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public List<msg_treasure> trea
      {
        get { return _trea; }
      }

      [global::ProtoBuf.ProtoMember(8, Name=@"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public List<msg_RewardRes> reward_res
      {
        get { return _reward_res; }
      }

      /// <summary>
      /// This enum has the same name as the purchase reply's status but is a separate nested type,
      /// and its value 2 means no_challenge rather than no_existed, so results must not be cast
      /// from one type to the other.
      /// </summary>
      [global::ProtoBuf.ProtoContract(Name=@"status")]
      public enum status
      {

        [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
        succeed = 0,

        [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
        failed = 1,

        [global::ProtoBuf.ProtoEnum(Name=@"no_challenge", Value=2)]
        no_challenge = 2
      }

      IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
