/*
 * Describes a task list snapshot. guid, server_timestamps, result, done_n, remain_tm and
 * now_day_num are required varints. new_task_arr and box_arr are repeated members. Both lists are
 * get-only and created empty with the object, and protobuf-net fills them by adding to the
 * existing list instead of assigning a new one. Deserializing into an instance that already holds
 * entries therefore appends to those entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_new_task_load")]
    public class msg_g2c_new_task_load : global::ProtoBuf.IExtensible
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
        /// Marking the field readonly keeps the list reference fixed. An empty list writes nothing
        /// for tag 3, and each element is written as its own length-delimited tag 3 entry in list
        /// order.
        /// </summary>
        private readonly List<msg_NewTask> _new_task_arr = new List<msg_NewTask>();
        [global::ProtoBuf.ProtoMember(3, Name = @"new_task_arr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_NewTask> new_task_arr { get { return _new_task_arr; } }

        /// <summary>
        /// This is tag 4 although it follows a list. protobuf-net matches fields by tag number, so
        /// inserting new members must not reuse a number.
        /// </summary>
        private status _result;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
        private uint _done_n;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"done_n", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint done_n
        {
            get { return _done_n; }
            set { _done_n = value; }
        }
        /// <summary>
        /// The list is not packed, so each uint carries its own key byte 0x30. A list of [5, 7] is
        /// encoded as 0x30 0x05 0x30 0x07.
        /// </summary>
        private readonly List<uint> _box_arr = new List<uint>();
        [global::ProtoBuf.ProtoMember(6, Name = @"box_arr", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> box_arr { get { return _box_arr; } }

        private uint _remain_tm;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"remain_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint remain_tm
        {
            get { return _remain_tm; }
            set { _remain_tm = value; }
        }
        private uint _now_day_num;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"now_day_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint now_day_num
        {
            get { return _now_day_num; }
            set { _now_day_num = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// This enum has the same success and fail codes as the other nested status enums, but it
        /// is a separate type, so a value from another class's status needs a cast.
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
