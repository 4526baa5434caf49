/*
 * Holds a guid, a timestamp, a status and one optional msg_coc_ass_build in build_item, for
 * protobuf-net. The status enum has six values, three more than the load reply's. build_item is
 * the only optional member. Left null, it is left off the wire, and a message without field 4
 * decodes with build_item null, so readers must check it before use.
 */
using System;

namespace NetProto
{
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_ass_build_request")]
  public partial class msg_g2c_coc_ass_build_request : global::ProtoBuf.IExtensible
  {
    public msg_g2c_coc_ass_build_request() {}
    

    /// <summary>
    /// Values 3 to 5 extend the common succeed, failed and no_coc set. Only the numbers are sent:
    /// has_req encodes as 18 04 under field 3.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"no_coc", Value=2)]
      no_coc = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"not_lvup", Value=3)]
      not_lvup = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"has_req", Value=4)]
      has_req = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"not_open_4_coc", Value=5)]
      not_open_4_coc = 5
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
    private msg_g2c_coc_ass_build_request.status _result;
    /// <summary>
    /// A fresh instance reports succeed (0) until result is set, and that value is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_coc_ass_build_request.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// build_item starts as null. DefaultValue(null) marks null as the unset state, so nothing is
    /// written for field 4 until a value is assigned.
    /// </summary>
    private msg_coc_ass_build _build_item = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"build_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public msg_coc_ass_build build_item
    {
      get { return _build_item; }
      set { _build_item = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Unknown tags are kept here and written back out on reserialization.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
