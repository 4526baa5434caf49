/*
 * Wraps one repeated list of msg_Captain sub-messages at tag 1. Each element is written
 * length-delimited, and an empty list produces an empty body.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_captain_load")]
  public partial class msg_g2c_captain_load : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Has no setter, so readers get the list created with the object and items are appended on
    /// deserialize.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"captain_array", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_Captain> captain_array { get; } = new global::System.Collections.Generic.List<msg_Captain>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
