/*
 * Reports the result of a quest completion. guid, server_timestamps and result are required
 * varints under tags 1 to 3. completed is an optional msg_Quest under tag 4. A null completed
 * writes nothing for tag 4, and a decode with no tag 4 leaves the property null.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_quest_completed")]
    public class msg_g2c_quest_completed : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestamps;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        /// <summary>
        /// result is tag 3 with key byte 0x18, so fail is written as 0x18 0x01.
        /// </summary>
        private status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Because of DefaultValue(null) with IsRequired false, null is treated as absent and not
        /// written. A non-null value is written as one length-delimited tag 4 entry with key byte
        /// 0x22.
        /// </summary>
        private msg_Quest _completed = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"completed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_Quest completed
        {
            get { return _completed; }
            set { _completed = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Two-value status: 0 for success and 1 for fail, written as the plain varint of the
        /// number.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"success", Value = 0)]
            success = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1
        }

    }
}
