/*
 * Declares the protobuf-net contract for msg_g2c_heroes_man_open_push: a required status on tag 1
 * and a repeated list of msg_hero_manual entries on tag 2.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_heroes_man_open_push")]
  public partial class msg_g2c_heroes_man_open_push : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"status")]
    public enum status
    {
      [global::ProtoBuf.ProtoEnum(Name=@"success", Value=0)]
      success = 0
    }
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_g2c_heroes_man_open_push.status result { get; set; }
    /// <summary>
    /// The list is created up front and has no setter, so readers append into it. An empty list
    /// writes nothing for tag 2, and each entry is written as its own length-delimited record.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"hero_man", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_hero_manual> hero_man { get; } = new global::System.Collections.Generic.List<msg_hero_manual>();
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
