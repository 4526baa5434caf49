/*
 * Returns the outcome of a claim identified by act_id. guid, server_timestamps, act_id and result
 * are required varints under tags 1 to 4. Three repeated lists follow: reward_item under tag 5,
 * reward_res under tag 6 and money under tag 7. The lists are get-only, start empty and are filled
 * by append when decoding.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_quest_reward_act")]
    public class msg_g2c_quest_reward_act : global::ProtoBuf.IExtensible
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
        /// act_id is a required varint under tag 3, so its key byte is 0x18 and a value of 0 is
        /// still written.
        /// </summary>
        private uint _act_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"act_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint act_id
        {
            get { return _act_id; }
            set { _act_id = value; }
        }
        private status _result;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// The list order differs from the other reward messages: items come first here at tag 5,
        /// with key byte 0x2A before each msg_item.
        /// </summary>
        private readonly List<msg_item> _reward_item = new List<msg_item>();
        [global::ProtoBuf.ProtoMember(5, Name = @"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_item> reward_item { get { return _reward_item; } }

        private readonly List<msg_RewardRes> _reward_res = new List<msg_RewardRes>();
        [global::ProtoBuf.ProtoMember(6, Name = @"reward_res", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_RewardRes> reward_res { get { return _reward_res; } }

        /// <summary>
        /// money is last here at tag 7 and is not packed, so each uint is preceded by key byte
        /// 0x38.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();
        [global::ProtoBuf.ProtoMember(7, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> money { get { return _money; } }

        private ProtoBuf.IExtension extensionObject;
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// Codes 0 to 3 are written as the varint of their Value, so err_getted under key 0x20 goes
        /// out as 0x20 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"success", Value = 0)]
            success = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"err_getted", Value = 2)]
            err_getted = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"err_condition", Value = 3)]
            err_condition = 3
        }

    }
}
