/*
 * Defines a protobuf-net message that sends a guid, a boss_id and an opt choice, all required. The
 * nested opt enum names the two wire values 0 and 1.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_c2g_map_res_levelup")]
  public partial class msg_c2g_map_res_levelup : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong guid { get; set; }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint boss_id { get; set; }
    /// <summary>
    /// Because it is required, even normal (0) is written as tag 3 rather than left out, and the
    /// enum travels as its integer value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_immediately", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_c2g_map_res_levelup.opt is_immediately { get; set; }
    [global::ProtoBuf.ProtoContract(Name=@"opt")]
    public enum opt
    {
      /// <summary>
      /// Zero is also the property's default, so a fresh message carries normal until the property
      /// is set.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"normal", Value=0)]
      normal = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"immediately", Value=1)]
      immediately = 1
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
