/*
 * Holds a guid and a signed group_id as required protobuf-net fields 1 and 2.
 * msg_g2c_coc_combat_pve_open holds the status and the updated values.
 */
using System;

namespace NetProto
{
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_coc_combat_pve_open")]
  public partial class msg_c2g_coc_combat_pve_open : global::ProtoBuf.IExtensible
  {
    public msg_c2g_coc_combat_pve_open() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private int _group_id;
    /// <summary>
    /// The group_id is signed and uses two's-complement varints, not zigzag. A group_id of 5 takes
    /// one byte, but -1 is sign-extended and takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int group_id
    {
      get { return _group_id; }
      set { _group_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
