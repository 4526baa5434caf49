/*
 * Declares a protobuf-net message with required guid, server_timestamps and result at tags 1 to 3,
 * followed by a repeated gk_list of msg_coc_manorgk entries at tag 4. The list is created with the
 * object, so it is empty rather than null when the field is absent, and each entry is a
 * length-delimited record.
 */
using System;
using ProtoBuf;

namespace NetProto
{

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_g2c_coc_my_manor_load")]
  public class msg_g2c_coc_my_manor_load : global::ProtoBuf.IExtensible
  {
    public msg_g2c_coc_my_manor_load() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private ulong _server_timestamps;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong server_timestamps
    {
      get { return _server_timestamps; }
      set { _server_timestamps = value; }
    }
    private msg_g2c_coc_my_manor_load.status _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_coc_my_manor_load.status result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// One entry at tag 4 begins with key byte 22 followed by its length; an empty list adds no
    /// bytes to the message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<msg_coc_manorgk> _gk_list = new global::System.Collections.Generic.List<msg_coc_manorgk>();
    [global::ProtoBuf.ProtoMember(4, Name="gk_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_coc_manorgk> gk_list
    {
      get { return _gk_list; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
    /// <summary>
    /// Only three outcomes exist here, succeed, failed and not_in_coc, with values 0 to 2.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      
      [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
      succeed = 0,
      
      [global::ProtoBuf.ProtoEnum(Name=@"failed", Value=1)]
      failed = 1,
      
      [global::ProtoBuf.ProtoEnum(Name=@"not_in_coc", Value=2)]
      not_in_coc = 2
    }
    
  }
}
