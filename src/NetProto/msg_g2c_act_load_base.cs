/*
 * Declares msg_g2c_act_load_base: a required msg_result result and seven repeated collections
 * serialized by protobuf-net under tags 1 to 8. open_coef_act, open_task_act and shop_tm are
 * unpacked uint lists. base_info, base_task, hero_arr and charge_ex are lists of nested messages.
 * Every list is get-only and created empty, so a reader can iterate them without null checks, and
 * deserialization appends into them.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_act_load_base")]
  public partial class msg_g2c_act_load_base : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// result is an enum sent as an integer varint under tag 1, and it is written even at its zero
    /// value because of IsRequired.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public msg_result result { get; set; }
    /// <summary>
    /// Each uint in open_coef_act and open_task_act goes out as its own tagged varint, tag 2 and
    /// tag 3 respectively. Three entries produce three tag-value pairs.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"open_coef_act", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> open_coef_act { get; } = new global::System.Collections.Generic.List<uint>();
    [global::ProtoBuf.ProtoMember(3, Name=@"open_task_act", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> open_task_act { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// base_info and base_task are separate tags, 4 and 5, so their elements never mix on the wire
    /// even when both carry the same number of entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"base_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_act_base_info> base_info { get; } = new global::System.Collections.Generic.List<msg_act_base_info>();
    [global::ProtoBuf.ProtoMember(5, Name=@"base_task", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_act_base_task> base_task { get; } = new global::System.Collections.Generic.List<msg_act_base_task>();
    /// <summary>
    /// shop_tm is a plain uint list at tag 6. Nothing here ties its length to base_info or any
    /// other list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"shop_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<uint> shop_tm { get; } = new global::System.Collections.Generic.List<uint>();
    /// <summary>
    /// hero_arr and charge_ex, tags 7 and 8, write each element as a length-delimited nested
    /// message. An empty list contributes no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"hero_arr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_act_hero_relive> hero_arr { get; } = new global::System.Collections.Generic.List<msg_act_hero_relive>();
    [global::ProtoBuf.ProtoMember(8, Name=@"charge_ex", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<msg_act_charge_ex> charge_ex { get; } = new global::System.Collections.Generic.List<msg_act_charge_ex>();
    /// <summary>
    /// Stores tags above 8 so newer fields from the sender are not lost on reserialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
