/*
 * Defines a protobuf-net message contract with a required result at tag 1 and two repeated
 * sub-message lists at tags 2 and 3. The serializer reads and writes each property by the tag
 * number in its attribute. Tags this class does not declare are kept in the extension object, so
 * they survive a read followed by a write.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_act_load_task")]
  public partial class msg_g2c_act_load_task : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// IsRequired makes the serializer write result on every serialize, even when it holds its
    /// default value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_result result { get; set; }
    /// <summary>
    /// The list is created with the object and has no setter, so it is never null. An empty list
    /// writes nothing, and reading appends to it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"base_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_act_base_info> base_info { get; } = new global::System.Collections.Generic.List<msg_act_base_info>();
    [global::ProtoBuf.ProtoMember(3, Name=@"base_task", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_act_base_task> base_task { get; } = new global::System.Collections.Generic.List<msg_act_base_task>();
    /// <summary>
    /// Stays null until protobuf-net calls GetExtensionObject with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
