/*
 * Holds a guid and a msg string as required protobuf-net fields 1 and 2. The g2c type with the
 * same suffix holds only a status and a timestamp.
 */
using System;

namespace NetProto
{
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_coc_chat_send")]
  public partial class msg_c2g_coc_chat_send : global::ProtoBuf.IExtensible
  {
    public msg_c2g_coc_chat_send() {}
    
    private ulong _guid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    private string _msg;
    /// <summary>
    /// The string is written as UTF-8 length-delimited data under key 12. "abc" becomes 12 03 61 62
    /// 63, and an empty string becomes 12 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
