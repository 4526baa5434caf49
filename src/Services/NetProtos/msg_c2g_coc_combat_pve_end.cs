/*
 * Declares a protobuf-net message holding a required guid at tag 1 and a required battle_result
 * enum at tag 2, both encoded as varints. The nested battle_status enum fixes the wire numbers, so
 * battle_success goes out as 10 00 and battle_fail as 10 01.
 */
using System;
using ProtoBuf;

namespace NetProto
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_c2g_coc_combat_pve_end")]
  public class msg_c2g_coc_combat_pve_end : global::ProtoBuf.IExtensible
  {
    public msg_c2g_coc_combat_pve_end() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private msg_c2g_coc_combat_pve_end.battle_status _battle_result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="battle_result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_c2g_coc_combat_pve_end.battle_status battle_result
    {
      get { return _battle_result; }
      set { _battle_result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
    /// <summary>
    /// Wire values are taken from the ProtoEnum Value attributes; renumbering a member changes what
    /// the peer reads, so existing values must stay fixed.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"battle_status")]
    public enum battle_status
    {
      
      [global::ProtoBuf.ProtoEnum(Name=@"battle_success", Value=0)]
      battle_success = 0,
      
      [global::ProtoBuf.ProtoEnum(Name=@"battle_fail", Value=1)]
      battle_fail = 1
    }
    
  }
}
