/*
 * Holds a single required guid as protobuf-net field 1. msg_g2c_coc_combat_pve_load has the status
 * and the values read back.
 */
using System;

namespace NetProto
{
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_coc_combat_pve_load")]
  public partial class msg_c2g_coc_combat_pve_load : global::ProtoBuf.IExtensible
  {
    public msg_c2g_coc_combat_pve_load() {}
    
    private ulong _guid;
    /// <summary>
    /// The guid is always written; a guid of 0 still costs two bytes, 08 00.
    /// </summary>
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
  
}
