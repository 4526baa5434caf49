/*
 * Holds one required guid under tag 1, so the encoded message is key byte 0x08 followed by the
 * varint of guid, and a guid of 0 is still written. GetExtensionObject keeps any tags it does not
 * recognise so they can be written back out.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_new_task_load")]
    public class msg_c2g_new_task_load : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
