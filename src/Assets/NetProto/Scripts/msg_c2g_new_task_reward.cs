/*
 * Pairs a guid under tag 1 with a data_id under tag 2, both required unsigned varints, so each one
 * is written even when it is zero.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_new_task_reward")]
    public class msg_c2g_new_task_reward : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private uint _data_id;
        /// <summary>
        /// Tag 2 as a varint gives key byte 0x10. Changing this number breaks agreement with
        /// whatever side decodes the message, but renaming the property does not.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"data_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint data_id
        {
            get { return _data_id; }
            set { _data_id = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
