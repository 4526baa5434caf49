/*
 * Declares a protobuf-net message of a required guid at tag 1 and a required reward_id at tag 2,
 * each written as a varint even when zero.
 */
using System;
using ProtoBuf;

namespace NetProto
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_c2g_coc_combat_score_reward")]
  public class msg_c2g_coc_combat_score_reward : global::ProtoBuf.IExtensible
  {
    public msg_c2g_coc_combat_score_reward() {}
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// reward_id is unsigned, so values up to 127 fit one byte after key 10, while 200 encodes as
    /// 10 C8 01.
    /// </summary>
    private uint _reward_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint reward_id
    {
      get { return _reward_id; }
      set { _reward_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
