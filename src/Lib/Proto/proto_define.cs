/*
 * Defines the protobuf-net message contracts in namespace NetProto. Classes named msg_c2g_* carry
 * a guid at tag 1 plus request inputs. Classes named msg_g2c_* carry a guid, a server timestamp
 * and a result drawn from their own nested status enum at tags 1 to 3, then any payload. Each
 * property reads and writes a private backing field directly, and its ProtoMember tag is the field
 * number used on the wire. Every class implements IExtensible, so fields it does not declare are
 * kept across a read and a later write. No state is shared between classes, and no call order is
 * needed beyond protobuf-net creating instances through the parameterless constructors.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProto
{
    /// <summary>
    /// Message holding a guid, a timestamp, a result, a name and an optype. All five members are
    /// IsRequired, so protobuf-net writes each value-type member even when it holds 0. The Name
    /// given to ProtoContract and ProtoMember appears in generated schemas but is not part of the
    /// binary payload; only tag numbers and values are encoded.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_user_fighted_push")]
    public class msg_g2c_user_fighted_push : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// These backing fields are read and written directly by the properties below, with no
        /// range or null checks, so any value set here is serialized as is.
        /// </summary>
        private ulong _guid;
        private ulong _server_timestamps;
        private status _result;
        private string _name;
        private uint _optype;
        /// <summary>
        /// Starts null and is filled through GetExtensionObject with any incoming fields whose tags
        /// this class does not declare. Because of this, re-serializing a decoded message writes
        /// those unknown fields back out instead of dropping them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        public msg_g2c_user_fighted_push() { }

        /// <summary>
        /// This status enum has a single mapped value, and a new instance's _result is 0, which is
        /// success. A result that is never assigned is therefore still written as 0.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"success", Value = 0)]
            success = 0
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IExtensible reference.
        /// Extensible.GetExtensionObject returns whatever is stored in extensionObject. It creates
        /// and stores a new extension there only when none exists and createIfMissing is true, so
        /// with false it can return null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// TwosComplement writes the ulong as a plain varint, not zigzag. For example, 300 becomes
        /// key byte 0x08 followed by 0xAC 0x02, while any value with the top bit set takes ten
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Only tag 2 identifies this value in binary data. The property name and its Name string
        /// are not encoded, so decoding depends on the tag alone.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }

        /// <summary>
        /// The enum is written as its numeric value in varint form. For example, success goes out
        /// as key 0x18 (tag 3, wire type 0) followed by 0x00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// DataFormat.Default on a string means length-delimited UTF-8. For example, "ab" is
        /// written as key 0x22, length 0x02, then 0x61 0x62.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Any uint is accepted and sent as a varint under key 0x28; the valid values for optype
        /// are not constrained in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"optype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint optype
        {
            get { return _optype; }
            set { _optype = value; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Request holding only a guid. Because that guid is IsRequired, it is written even when it is
    /// 0, so a serialized instance is at least two bytes: 0x08 followed by the varint value.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_coc_load_base")]
    public class msg_c2g_coc_load_base : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        /// <summary>
        /// Holds fields with tags this class does not declare, as in the other classes here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        public msg_c2g_coc_load_base() { }


        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Reply with eight required members at tags 1 to 8, an optional nested base_info at tag 9, and
    /// a repeated news_info at tag 10. The required members are written whatever their values.
    /// base_info and news_info are written only when they hold data.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_coc_load_base")]
    public class msg_g2c_coc_load_base : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private ulong _server_timestampms;
        private status _result;
        private uint _donate_nl;
        private uint _donate_sp;
        private bool _is_sign;
        private bool _is_sign_award;
        private uint _join_coc_tm;
        /// <summary>
        /// Stays null on a new instance, and stays null after reading input that has no tag 9, so
        /// readers must check it before use.
        /// </summary>
        private msg_coc_base _base_info;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The readonly field fixes the list instance for the object's lifetime, and the property
        /// exposes no setter. protobuf-net therefore adds decoded elements to this same list.
        /// Merging further input into an existing instance appends to the items already there
        /// rather than replacing them.
        /// </summary>
        private readonly List<msg_coc_news> _news_info = new List<msg_coc_news>();

        public msg_g2c_coc_load_base() { }

        /// <summary>
        /// This enum belongs to this class only. Here 2 means no_coc, while in msg_g2c_coc_create
        /// the value 2 means have_coc. Compare result only against the status type nested in the
        /// same class.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"no_coc", Value = 2)]
            no_coc = 2
        }

        /// <summary>
        /// Same extension lookup as in the other classes; createIfMissing decides whether an absent
        /// extension is created or null is returned.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"donate_nl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint donate_nl
        {
            get { return _donate_nl; }
            set { _donate_nl = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"donate_sp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint donate_sp
        {
            get { return _donate_sp; }
            set { _donate_sp = value; }
        }

        /// <summary>
        /// A bool with DataFormat.Default is written as a varint of 0 or 1. For example, true
        /// becomes key 0x30 (tag 6) followed by 0x01. Because the member is IsRequired, false is
        /// still written as 0x30 0x00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"is_sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_sign
        {
            get { return _is_sign; }
            set { _is_sign = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"is_sign_award", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_sign_award
        {
            get { return _is_sign_award; }
            set { _is_sign_award = value; }
        }

        /// <summary>
        /// Plain uint varint under key 0x40 (tag 8 shifted left by three). Values up to 127 take
        /// one byte after the key.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"join_coc_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint join_coc_tm
        {
            get { return _join_coc_tm; }
            set { _join_coc_tm = value; }
        }

        /// <summary>
        /// IsRequired = false together with DefaultValue(null) means a null base_info is not
        /// written at all. A non-null value is written as a length-delimited nested message under
        /// key 0x4A, which is 9 shifted left by three, plus wire type 2.
        /// </summary>
        [DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"base_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public msg_coc_base base_info
        {
            get { return _base_info; }
            set { _base_info = value; }
        }

        /// <summary>
        /// Each element is written as its own entry under key 0x52 (tag 10, wire type 2). An empty
        /// list writes nothing, and reading input with no tag 10 leaves the list empty rather than
        /// null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name = @"news_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_coc_news> news_info
        {
            get { return _news_info; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Request with six required members, two of them strings. The setters accept any length or
    /// content; the status values in msg_g2c_coc_create such as name_too_long are not enforced by
    /// this class.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_coc_create")]
    public class msg_c2g_coc_create : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private string _name;
        private uint _photo_id;
        private uint _join_type;
        private string _declaration;
        private uint _join_cup;
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor before reading.
        /// All fields start at 0 or null until values are assigned or decoded.
        /// </summary>
        public msg_c2g_coc_create() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Written as length-delimited UTF-8 under key 0x12 (tag 2, wire type 2). Its byte length,
        /// not its character count, sets the length prefix.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"photo_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint photo_id
        {
            get { return _photo_id; }
            set { _photo_id = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"join_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint join_type
        {
            get { return _join_type; }
            set { _join_type = value; }
        }

        /// <summary>
        /// Encoded like name, but under key 0x2A for tag 5.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"declaration", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string declaration
        {
            get { return _declaration; }
            set { _declaration = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"join_cup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint join_cup
        {
            get { return _join_cup; }
            set { _join_cup = value; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Reply with the usual guid, timestamp and result at tags 1 to 3. base_info at tag 4 is
    /// optional, and the repeated uint money list is at tag 5.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_coc_create")]
    public class msg_g2c_coc_create : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private ulong _server_timestampms;
        private status _result;
        private msg_coc_base _base_info;
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// IsPacked is not set, so on write each element gets its own key 0x28 followed by a
        /// varint. For example, the list [5, 300] encodes as 0x28 0x05 0x28 0xAC 0x02. The list
        /// object itself is never replaced; callers add to or clear it.
        /// </summary>
        private readonly List<uint> _money = new List<uint>();

        public msg_g2c_coc_create() { }

        /// <summary>
        /// Values run 0 to 6 and are written as the varint of the number. For example,
        /// money_unenough goes out as 0x18 0x03. Only the listed values are mapped for this enum.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"have_coc", Value = 2)]
            have_coc = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"money_unenough", Value = 3)]
            money_unenough = 3,

            [global::ProtoBuf.ProtoEnum(Name = @"in_cd_tm", Value = 4)]
            in_cd_tm = 4,

            [global::ProtoBuf.ProtoEnum(Name = @"name_too_long", Value = 5)]
            name_too_long = 5,

            [global::ProtoBuf.ProtoEnum(Name = @"name_have_kwords", Value = 6)]
            name_have_kwords = 6
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Optional and null by default, as in msg_g2c_coc_load_base, but carried under tag 4. A
        /// present value is encoded under key 0x22.
        /// </summary>
        [DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"base_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public msg_coc_base base_info
        {
            get { return _base_info; }
            set { _base_info = value; }
        }

        /// <summary>
        /// Getter only, so callers fill the list through the returned instance.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<uint> money
        {
            get { return _money; }
        }
    }
}

namespace NetProto
{
    /// <summary>
    /// Request with two required ids: guid at tag 1 and coc_id at tag 2. A coc_id of 0 is still
    /// written as 0x10 0x00.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_coc_join")]
    public class msg_c2g_coc_join : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private uint _coc_id;
        private global::ProtoBuf.IExtension extensionObject;
        public msg_c2g_coc_join() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"coc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint coc_id
        {
            get { return _coc_id; }
            set { _coc_id = value; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Reply that repeats a coc_id at tag 4 alongside the standard guid, timestamp and result
    /// members.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_coc_join")]
    public class msg_g2c_coc_join : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private ulong _server_timestampms;
        private status _result;
        private uint _coc_id;
        private global::ProtoBuf.IExtension extensionObject;
        public msg_g2c_coc_join() { }

        /// <summary>
        /// Two values carry succeed in their names, so testing result == succeed alone excludes
        /// succeed_req (1). In this enum failed is 2, whereas every other enum in this file that
        /// has failed gives it 1. full_load is 3 here but 4 in msg_g2c_coc_req_agree.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"succeed_req", Value = 1)]
            succeed_req = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 2)]
            failed = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"full_load", Value = 3)]
            full_load = 3,

            [global::ProtoBuf.ProtoEnum(Name = @"cup_unenough", Value = 4)]
            cup_unenough = 4,

            [global::ProtoBuf.ProtoEnum(Name = @"invalid_id", Value = 5)]
            invalid_id = 5,

            [global::ProtoBuf.ProtoEnum(Name = @"have_coc", Value = 6)]
            have_coc = 6,

            [global::ProtoBuf.ProtoEnum(Name = @"exit_cd", Value = 7)]
            exit_cd = 7
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Required uint at tag 4, encoded under key 0x20.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"coc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint coc_id
        {
            get { return _coc_id; }
            set { _coc_id = value; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Request holding only a guid. Its encoding matches msg_c2g_coc_load_base for the same guid,
    /// so only the surrounding code tells the two apart.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_coc_exit")]
    public class msg_c2g_coc_exit : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private global::ProtoBuf.IExtension extensionObject;
        public msg_c2g_coc_exit() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Reply with no payload beyond guid, timestamp and result.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_coc_exit")]
    public class msg_g2c_coc_exit : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private ulong _server_timestampms;
        private status _result;
        private global::ProtoBuf.IExtension extensionObject;
        public msg_g2c_coc_exit() { }

        /// <summary>
        /// need_trans has value 3. Like every status enum here, the numbers are compared as written
        /// on the wire, so renaming a member is harmless but renumbering changes what peers decode.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"no_coc", Value = 2)]
            no_coc = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"need_trans", Value = 3)]
            need_trans = 3
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Request carrying two ulong ids, guid at tag 1 and tar_guid at tag 2. Both are required, so
    /// each is written even when 0. Swapping the two values swaps which id lands in which slot.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_coc_req_agree")]
    public class msg_c2g_coc_req_agree : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private ulong _tar_guid;
        private global::ProtoBuf.IExtension extensionObject;
        public msg_c2g_coc_req_agree() { }


        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"tar_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong tar_guid
        {
            get { return _tar_guid; }
            set { _tar_guid = value; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Reply that returns tar_guid at tag 4 next to the standard three members.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_coc_req_agree")]
    public class msg_g2c_coc_req_agree : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private ulong _server_timestampms;
        private status _result;
        private ulong _tar_guid;
        private global::ProtoBuf.IExtension extensionObject;

        public msg_g2c_coc_req_agree() { }

        /// <summary>
        /// full_load is 4 here but 3 in msg_g2c_coc_join, so the two enums' numbers cannot be
        /// mixed.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"no_permission", Value = 2)]
            no_permission = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"tar_have", Value = 3)]
            tar_have = 3,

            [global::ProtoBuf.ProtoEnum(Name = @"full_load", Value = 4)]
            full_load = 4
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"tar_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong tar_guid
        {
            get { return _tar_guid; }
            set { _tar_guid = value; }
        }
    }
}


namespace NetProto
{
    /// <summary>
    /// Same tags and types as msg_c2g_coc_req_agree. Identical values therefore produce identical
    /// bytes, and the message type must be chosen by the code that reads it, not inferred from the
    /// payload.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_coc_req_refuse")]
    public class msg_c2g_coc_req_refuse : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private ulong _tar_guid;
        private global::ProtoBuf.IExtension extensionObject;
        public msg_c2g_coc_req_refuse() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"tar_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong tar_guid
        {
            get { return _tar_guid; }
            set { _tar_guid = value; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Reply with the same member layout as msg_g2c_coc_req_agree, but its own smaller status enum.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_coc_req_refuse")]
    public class msg_g2c_coc_req_refuse : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private ulong _server_timestampms;
        private status _result;
        private ulong _tar_guid;
        private global::ProtoBuf.IExtension extensionObject;
        public msg_g2c_coc_req_refuse() { }

        /// <summary>
        /// Three mapped values, 0 to 2. No value above 2 is defined for this enum.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"no_permission", Value = 2)]
            no_permission = 2
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"tar_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong tar_guid
        {
            get { return _tar_guid; }
            set { _tar_guid = value; }
        }
    }
}

namespace NetProto
{
    /// <summary>
    /// Request with six required members. Every filter value, including 0 and an empty name, is
    /// sent, so a zero value reaches the receiver as an explicit 0 rather than as an absent field.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_coc_search")]
    public class msg_c2g_coc_search : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private uint _lv;
        private uint _cup;
        private uint _mem;
        private string _name;
        private uint _filter_falg;
        private global::ProtoBuf.IExtension extensionObject;
        public msg_c2g_coc_search() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"cup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint cup
        {
            get { return _cup; }
            set { _cup = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"mem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint mem
        {
            get { return _mem; }
            set { _mem = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Required uint at tag 6, written as key 0x30 plus its varint, even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"filter_falg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint filter_falg
        {
            get { return _filter_falg; }
            set { _filter_falg = value; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Reply whose payload is the repeated coc_arr at tag 4. A failed or frequent result can be
    /// sent with an empty list, which adds no bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_coc_search")]
    public class msg_g2c_coc_search : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private ulong _server_timestampms;
        private status _result;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Fixed list instance, like _news_info: decoded entries are appended to it, and it is
        /// never null.
        /// </summary>
        private readonly List<msg_coc_simple> _coc_arr = new List<msg_coc_simple>();

        public msg_g2c_coc_search() { }

        /// <summary>
        /// frequent is 2 here. The value names are specific to this enum and are not shared with
        /// the other status types.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {

            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"frequent", Value = 2)]
            frequent = 2
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public status result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Each element is a length-delimited nested message under key 0x22 (tag 4, wire type 2).
        /// Element order in the list is the order written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"coc_arr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<msg_coc_simple> coc_arr
        {
            get { return _coc_arr; }
        }
    }
}
namespace NetProto
{
    /// <summary>
    /// Request holding only a guid at tag 1, with the same layout as msg_c2g_coc_exit and
    /// msg_c2g_coc_load_base.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_coc_rand_list")]
    public class msg_c2g_coc_rand_list : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        private global::ProtoBuf.IExtension extensionObject;
        public msg_c2g_coc_rand_list() { }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Required, so a guid of 0 still encodes as 0x08 0x00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
    }
}
