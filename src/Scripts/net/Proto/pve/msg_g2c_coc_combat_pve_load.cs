/*
 * Holds a status plus a signed group id, a score, a reward id list, an end-time value, two battle
 * counts, a flag and a list of msg_coc_pvegk entries, as protobuf-net fields 1 to 11. Every scalar
 * is required, so zeros are written rather than skipped. The two lists are repeated and may be
 * empty. msg_g2c_coc_combat_pve_open has several of the same fields under different tag numbers,
 * so the two types cannot decode each other's bytes.
 */
using System;

namespace NetProto
{
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_combat_pve_load")]
  public partial class msg_g2c_coc_combat_pve_load : global::ProtoBuf.IExtensible
  {
    public msg_g2c_coc_combat_pve_load() {}
    

    /// <summary>
    /// A new instance's result is succeed (0). Values are sent as numbers, so failed writes 18 01.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"no_coc", Value=2)]
      no_coc = 2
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
    private msg_g2c_coc_combat_pve_load.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_coc_combat_pve_load.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _now_group_id;
    /// <summary>
    /// now_group_id is signed, so a negative id such as -1 is sign-extended and takes ten varint
    /// bytes. Ids from 0 to 127 take one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"now_group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int now_group_id
    {
      get { return _now_group_id; }
      set { _now_group_id = value; }
    }
    private uint _now_score;
    /// <summary>
    /// now_score is required, so a score of 0 still writes 28 00 (the key for field 5, then 0).
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"now_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint now_score
    {
      get { return _now_score; }
      set { _now_score = value; }
    }
    /// <summary>
    /// The list is never null. Its ids are written unpacked, one key per element: 7 and 9 give 30
    /// 07 30 09. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<uint> _reward_id = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(6, Name=@"reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> reward_id
    {
      get { return _reward_id; }
    }

    private uint _group_end_tm;
    /// <summary>
    /// group_end_tm is field 7 here but field 5 in msg_g2c_coc_combat_pve_open, so copying between
    /// the two types must go by property, not by tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"group_end_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint group_end_tm
    {
      get { return _group_end_tm; }
      set { _group_end_tm = value; }
    }
    private uint _coc_battle_num;
    /// <summary>
    /// coc_battle_num is field 8 here and field 6 in the open reply.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"coc_battle_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint coc_battle_num
    {
      get { return _coc_battle_num; }
      set { _coc_battle_num = value; }
    }
    private uint _my_battle_num;
    /// <summary>
    /// my_battle_num is field 9 here and field 7 in the open reply.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"my_battle_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint my_battle_num
    {
      get { return _my_battle_num; }
      set { _my_battle_num = value; }
    }
    private uint _battle_flag;
    /// <summary>
    /// The key for field 10 is the single byte 50; tags up to 15 fit in one key byte. A battle_flag
    /// of 0 writes 50 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"battle_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint battle_flag
    {
      get { return _battle_flag; }
      set { _battle_flag = value; }
    }
    /// <summary>
    /// Each msg_coc_pvegk is a length-delimited field 11 (key 5A). The list object is fixed and is
    /// filled by appending.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_coc_pvegk> _gk_list = new global::System.Collections.Generic.List<msg_coc_pvegk>();
    [global::ProtoBuf.ProtoMember(11, Name=@"gk_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_pvegk> gk_list
    {
      get { return _gk_list; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Fields with tags not declared above are kept here and written back out on reserialization.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
