/*
 * Holds a guid, a timestamp, a status from the nested enum and a list of msg_coc_ass_build
 * entries, read and written by protobuf-net. The three scalar fields are required and always on
 * the wire. The list is repeated field 4 and may be empty. Nothing in the type ties the list to
 * the status: a failed or no_coc reply can still carry entries, and a succeed reply can carry
 * none.
 */
using System;

namespace NetProto
{
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_ass_build_load")]
  public partial class msg_g2c_coc_ass_build_load : global::ProtoBuf.IExtensible
  {
    public msg_g2c_coc_ass_build_load() {}
    

    /// <summary>
    /// Only the numbers cross the wire, not the names, so renumbering a value changes what the
    /// other side reads. A new instance's result is succeed because that value is 0.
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
    private msg_g2c_coc_ass_build_load.status _result;
    /// <summary>
    /// The field is required, so even succeed is written, as 18 00 (key for field 3, then the
    /// value).
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_coc_ass_build_load.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// This list is created once and never replaced, so it is never null. protobuf-net adds each
    /// decoded element to it. Each entry is its own length-delimited field 4 (key 22); the entries
    /// are not packed.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_coc_ass_build> _assist_arr = new global::System.Collections.Generic.List<msg_coc_ass_build>();
    [global::ProtoBuf.ProtoMember(4, Name=@"assist_arr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_ass_build> assist_arr
    {
      get { return _assist_arr; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
