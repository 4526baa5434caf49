/*
 * Sends a guid and an act_id as two required varints under tags 1 and 2, so both are always
 * present in the encoded bytes.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_new_task_reward_act")]
    public class msg_c2g_new_task_reward_act : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private uint _act_id;
        /// <summary>
        /// A value of 5 encodes as 0x10 0x05. Values up to 127 fit in one byte after the key, and
        /// larger ones take more.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint act_id
        {
            get { return _act_id; }
            set { _act_id = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
