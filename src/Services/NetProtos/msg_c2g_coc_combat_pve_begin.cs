/*
 * Declares a protobuf-net message with two required varint fields, guid at tag 1 and guanka_id at
 * tag 2, both written even when zero; guid 300 with guanka_id 0 encodes as 08 AC 02 10 00.
 */
using System;
using ProtoBuf;

namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_c2g_coc_combat_pve_begin")]
  public class msg_c2g_coc_combat_pve_begin : global::ProtoBuf.IExtensible
  {
    public msg_c2g_coc_combat_pve_begin() {}
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private int _guanka_id;
    /// <summary>
    /// TwosComplement sign-extends a negative int, so -1 costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="guanka_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int guanka_id
    {
      get { return _guanka_id; }
      set { _guanka_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
