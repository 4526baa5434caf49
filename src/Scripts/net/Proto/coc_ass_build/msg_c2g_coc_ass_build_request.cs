/*
 * Holds a guid and a build_id as protobuf-net fields 1 and 2, and both are always written.
 * msg_g2c_coc_ass_build_request holds a status and an optional build_item.
 */
using System;

namespace NetProto
{
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_coc_ass_build_request")]
  public partial class msg_c2g_coc_ass_build_request : global::ProtoBuf.IExtensible
  {
    public msg_c2g_coc_ass_build_request() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private uint _build_id;
    /// <summary>
    /// Field 2 is a plain varint. A build_id of 5 writes 10 05, and a build_id of 0 still writes 10
    /// 00 because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"build_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint build_id
    {
      get { return _build_id; }
      set { _build_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Unknown tags read from the wire are kept here and written back out when the message is
    /// serialized again.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
