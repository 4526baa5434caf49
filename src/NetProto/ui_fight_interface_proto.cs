/*
 * Defines the message shapes that protobuf-net reads and writes for map exploration, detection,
 * attacks and activity pushes; each class only holds tagged data and has no logic of its own. The
 * c2g types carry a guid and at most one id, while every g2c type repeats the guid, adds a server
 * timestamp and a nested status enum, and may also echo the id and attach lists of map points,
 * rewards or player details. Required scalars are always written. List properties are read-only,
 * start empty and are filled in place when a message is read. Fields whose tags a class does not
 * declare are kept in its extension slot so that they survive a later write.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace NetProto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_act_limit_push")]
    public partial class msg_g2c_act_limit_push : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Backing value for tag 1, which every class in this namespace declares; it starts at 0
        /// until assigned or read.
        /// </summary>
        private ulong _guid;
        /// <summary>
        /// Because IsRequired is true, tag 1 is written even when the value is 0. TwosComplement on
        /// a ulong means a plain varint: 100 takes one byte, 300 takes two, and values of 2^63 or
        /// more take ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// Holds tag 2 of the push; the number is carried as is, with no unit conversion or clock
        /// check anywhere in this class.
        /// </summary>
        private ulong _server_timestampms;
        /// <summary>
        /// Required, so a timestamp of 0 is still put on the wire rather than left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        /// <summary>
        /// A new instance reports succeed, because 0 is both the default of the field and the value
        /// of succeed.
        /// </summary>
        private msg_g2c_act_limit_push.status _result;
        /// <summary>
        /// The enum goes on the wire as a varint of its numeric value, so succeed is one zero byte
        /// after the tag; being required, it is written even in that default case.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_act_limit_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Readonly, so the list reference never changes: reading fills this same list, and reading
        /// into an instance that already holds entries (a merge) appends to them instead of
        /// replacing them. An empty list writes nothing for tag 4, so a receiver cannot tell an
        /// empty list from an absent one.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_limited_activity> _act_info = new global::System.Collections.Generic.List<msg_limited_activity>();
        /// <summary>
        /// DataFormat.Default on a message-typed element writes each entry as its own
        /// length-delimited nested msg_limited_activity under tag 4, one tag per element.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"act_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_limited_activity> act_info
        {
            get { return _act_info; }
        }

        /// <summary>
        /// Stays null until protobuf-net meets a tag this class does not declare and asks for
        /// storage; it then holds those fields so that they are written out again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so the method is reachable only through IExtensible.
        /// It returns the stored object and, only when createIfMissing is true and none exists yet,
        /// creates one and stores it through the ref argument.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Nested, so each message has its own status type: result values from different messages
        /// cannot be assigned to each other in C# even when their numbers match.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {
            /// <summary>
            /// The only value an unset result can hold, so receivers comparing against succeed also
            /// accept a push whose result was never assigned.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1
        }

    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_act_open_push")]
    public partial class msg_g2c_act_open_push : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same first three tags and types as msg_g2c_act_limit_push, but with nothing after
        /// result, so the two push types can only be told apart by context outside the bytes.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// Tag 2, required, carried as a plain varint like the guid.
        /// </summary>
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        /// <summary>
        /// Defaults to succeed (0); failed is the only other value this enum declares.
        /// </summary>
        private msg_g2c_act_open_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_act_open_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Holds any undeclared tags met while reading this push, for re-emission on write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Declares the same names and numbers as the act_limit_push status, yet it is a separate
        /// type.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {
            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"failed", Value = 1)]
            failed = 1
        }

    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_act_acc_charge_push")]
    public partial class msg_g2c_act_acc_charge_push : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Opens the only push in this namespace whose payload is a single required nested message
        /// rather than a list.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// Tag 2 timestamp, written even when 0 because it is required.
        /// </summary>
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        /// <summary>
        /// Because 0 is succeed, a result decoded from the wire, or never set, reads as succeed.
        /// </summary>
        private msg_g2c_act_acc_charge_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_act_acc_charge_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Starts null: the constructor does not create a msg_act_charge_ex, so code building this
        /// push must assign one before filling in its members.
        /// </summary>
        private msg_act_charge_ex _info;
        /// <summary>
        /// Written as a length-delimited nested message under tag 4; with DataFormat.Default the
        /// nested type's own contract decides its inner layout.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public msg_act_charge_ex info
        {
            get { return _info; }
            set { _info = value; }
        }

        /// <summary>
        /// Extension storage for undeclared tags, created lazily through the interface method
        /// below.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Only one member exists, so the result carries no failure code; callers cannot learn
        /// about errors from this enum.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {
            [global::ProtoBuf.ProtoEnum(Name = @"succeed", Value = 0)]
            succeed = 0
        }

    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_map_look_over")]
    public partial class msg_c2g_map_look_over : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The whole message is this one tag, so a guid of 0 still produces a tag byte plus a
        /// single zero byte.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Unknown tags read into this request are kept here and written again if the object is
        /// re-serialized.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_map_look_over")]
    public partial class msg_g2c_map_look_over : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Reply to the look-over request above, repeating the guid at the same tag 1.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// Tag 2 of this reply; like the other timestamps it is copied as is.
        /// </summary>
        private ulong _server_timestamps;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        /// <summary>
        /// Defaults to success (0); fail is the only other declared value.
        /// </summary>
        private msg_g2c_map_look_over.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_map_look_over.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// A repeated uint without IsPacked, so each element is written with its own tag: [3, 200]
        /// gives tag, 0x03, tag, 0xC8 0x01, because 200 exceeds 127 and needs a second varint byte.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _cloudArr = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(4, Name = @"cloudArr", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> cloudArr
        {
            get { return _cloudArr; }
        }

        /// <summary>
        /// Each msg_force is a nested length-delimited entry under tag 5; reading appends to this
        /// existing list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_force> _forceArr = new global::System.Collections.Generic.List<msg_force>();
        [global::ProtoBuf.ProtoMember(5, Name = @"forceArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_force> forceArr
        {
            get { return _forceArr; }
        }

        /// <summary>
        /// Tags 6 to 10 in this class use the same element types and numbers as the point lists of
        /// msg_g2c_map_open_cloud, so one element type serves both replies.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_PvpPoint> _PvpPointArr = new global::System.Collections.Generic.List<msg_PvpPoint>();
        [global::ProtoBuf.ProtoMember(6, Name = @"PvpPointArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_PvpPoint> PvpPointArr
        {
            get { return _PvpPointArr; }
        }

        /// <summary>
        /// Tag 7 entries are appended in wire order, so the order on the sender side is kept.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_ResPoint> _ResPointArr = new global::System.Collections.Generic.List<msg_ResPoint>();
        [global::ProtoBuf.ProtoMember(7, Name = @"ResPointArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_ResPoint> ResPointArr
        {
            get { return _ResPointArr; }
        }

        /// <summary>
        /// Tag 8 list; empty on a new instance and empty again after reading a reply that has no
        /// tag 8.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_MyPoint> _MyPointArr = new global::System.Collections.Generic.List<msg_MyPoint>();
        [global::ProtoBuf.ProtoMember(8, Name = @"MyPointArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_MyPoint> MyPointArr
        {
            get { return _MyPointArr; }
        }

        /// <summary>
        /// Tag 9 list; it is never null, so callers can enumerate it without a null check.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_ActPoint> _ActPointArr = new global::System.Collections.Generic.List<msg_ActPoint>();
        [global::ProtoBuf.ProtoMember(9, Name = @"ActPointArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_ActPoint> ActPointArr
        {
            get { return _ActPointArr; }
        }

        /// <summary>
        /// Tag 10 list; as a readonly list it has no setter, so callers change its contents rather
        /// than replace it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_BossPoint> _BossPointArr = new global::System.Collections.Generic.List<msg_BossPoint>();
        [global::ProtoBuf.ProtoMember(10, Name = @"BossPointArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_BossPoint> BossPointArr
        {
            get { return _BossPointArr; }
        }

        /// <summary>
        /// Extension slot for tags this reply does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// This enum names its values success and fail, unlike the succeed and failed of the
        /// activity pushes, so comparisons must use the enum nested in the message at hand.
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

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_map_open_cloud")]
    public partial class msg_c2g_map_open_cloud : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries the guid at tag 1 and the cloud id at tag 2.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// A signed int under TwosComplement is a plain varint, not zigzag: 5 takes one byte, but
        /// -1 is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        private int _cloud_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"cloud_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cloud_id
        {
            get { return _cloud_id; }
            set { _cloud_id = value; }
        }

        /// <summary>
        /// Stores tags this request does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_map_open_cloud")]
    public partial class msg_g2c_map_open_cloud : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Reply to the open-cloud request, repeating the guid at tag 1.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// Tag 2, required, so 0 is written too.
        /// </summary>
        private ulong _server_timestamps;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        /// <summary>
        /// Defaults to success (0); the enum below adds two error codes past fail.
        /// </summary>
        private msg_g2c_map_open_cloud.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_map_open_cloud.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// The same cloud_id name as in the request, but at tag 4 instead of tag 2, so the two
        /// classes are not wire-compatible with each other.
        /// </summary>
        private int _cloud_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"cloud_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cloud_id
        {
            get { return _cloud_id; }
            set { _cloud_id = value; }
        }
        /// <summary>
        /// Unpacked repeated uint: each element has its own tag 5 and a varint, and an empty list
        /// writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(5, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> money
        {
            get { return _money; }
        }

        /// <summary>
        /// Same type and tag 6 as the look-over reply's list, so map points read from either reply
        /// have the same shape.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_PvpPoint> _PvpPointArr = new global::System.Collections.Generic.List<msg_PvpPoint>();
        [global::ProtoBuf.ProtoMember(6, Name = @"PvpPointArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_PvpPoint> PvpPointArr
        {
            get { return _PvpPointArr; }
        }

        /// <summary>
        /// Tag 7, appended element by element while reading.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_ResPoint> _ResPointArr = new global::System.Collections.Generic.List<msg_ResPoint>();
        [global::ProtoBuf.ProtoMember(7, Name = @"ResPointArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_ResPoint> ResPointArr
        {
            get { return _ResPointArr; }
        }

        /// <summary>
        /// Tag 8 entries, each a nested message.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_MyPoint> _MyPointArr = new global::System.Collections.Generic.List<msg_MyPoint>();
        [global::ProtoBuf.ProtoMember(8, Name = @"MyPointArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_MyPoint> MyPointArr
        {
            get { return _MyPointArr; }
        }

        /// <summary>
        /// Tag 9 entries; a merge read adds to what is already present.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_ActPoint> _ActPointArr = new global::System.Collections.Generic.List<msg_ActPoint>();
        [global::ProtoBuf.ProtoMember(9, Name = @"ActPointArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_ActPoint> ActPointArr
        {
            get { return _ActPointArr; }
        }

        /// <summary>
        /// Tag 10 entries, the last declared tag of this reply.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_BossPoint> _BossPointArr = new global::System.Collections.Generic.List<msg_BossPoint>();
        [global::ProtoBuf.ProtoMember(10, Name = @"BossPointArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_BossPoint> BossPointArr
        {
            get { return _BossPointArr; }
        }

        /// <summary>
        /// Holds undeclared tags so they are written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Values 2 and 3 are specific errors beyond fail; an unset result still reads as success.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {
            [global::ProtoBuf.ProtoEnum(Name = @"success", Value = 0)]
            success = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"err_need_radar_lev", Value = 2)]
            err_need_radar_lev = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"err_cost_res", Value = 3)]
            err_cost_res = 3
        }

    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_map_detect_pvp")]
    public partial class msg_c2g_map_detect_pvp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Request carrying guid at tag 1 and boss_id at tag 2.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// An unsigned id; required, so a boss_id of 0 is still written.
        /// </summary>
        private uint _boss_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }

        /// <summary>
        /// Extension storage for undeclared tags of this request.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_map_detect_pvp")]
    public partial class msg_g2c_map_detect_pvp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Reply to the pvp-detect request, repeating the guid at tag 1.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// Tag 2 timestamp, required and written as a varint.
        /// </summary>
        private ulong _server_timestamps;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        /// <summary>
        /// Defaults to success (0); the enum below lists two error codes beyond fail.
        /// </summary>
        private msg_g2c_map_detect_pvp.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_map_detect_pvp.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Echoes the boss id at tag 4, while the request carries it at tag 2.
        /// </summary>
        private uint _boss_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }
        /// <summary>
        /// Tag 5 here; msg_g2c_map_attack carries a list of the same name at tag 9, so the two
        /// cannot share a tag-based decoder for it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _reward = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(5, Name = @"reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> reward
        {
            get { return _reward; }
        }

        /// <summary>
        /// Optional nested message: when null, tag 6 is left out entirely, and reading a reply
        /// without tag 6 leaves it null, so callers must check it before use.
        /// </summary>
        private msg_PlayerInfo _playerInfo;
        /// <summary>
        /// IsRequired false together with DefaultValue(null) means only a non-null value is
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"playerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_PlayerInfo playerInfo
        {
            get { return _playerInfo; }
            set { _playerInfo = value; }
        }
        /// <summary>
        /// Tag 7 entries, each a nested msg_PlayerBuildingInfo, appended while reading.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_PlayerBuildingInfo> _buildingInfo = new global::System.Collections.Generic.List<msg_PlayerBuildingInfo>();
        [global::ProtoBuf.ProtoMember(7, Name = @"buildingInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_PlayerBuildingInfo> buildingInfo
        {
            get { return _buildingInfo; }
        }

        /// <summary>
        /// Tag 8 entries; like the other lists, empty on a new instance and never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_PlayerTrapTotem> _traptotemInfo = new global::System.Collections.Generic.List<msg_PlayerTrapTotem>();
        [global::ProtoBuf.ProtoMember(8, Name = @"traptotemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_PlayerTrapTotem> traptotemInfo
        {
            get { return _traptotemInfo; }
        }

        /// <summary>
        /// Holds undeclared tags of this reply for re-emission.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Four codes; err_not_find (2) and err_not_valid (3) give specific reasons beyond fail.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {
            [global::ProtoBuf.ProtoEnum(Name = @"success", Value = 0)]
            success = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"err_not_find", Value = 2)]
            err_not_find = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"err_not_valid", Value = 3)]
            err_not_valid = 3
        }

    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_map_detect_pve")]
    public partial class msg_c2g_map_detect_pve : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same tags and types as msg_c2g_map_detect_pvp, so equal values give equal bytes; which
        /// class to read them into has to come from outside the message.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// Required uint at tag 2, written even when 0.
        /// </summary>
        private uint _boss_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }

        /// <summary>
        /// Extension storage for undeclared tags.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_map_detect_pve")]
    public partial class msg_g2c_map_detect_pve : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Reply to the pve-detect request; unlike the pvp reply it carries no lists or player
        /// details.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// Tag 2 timestamp, required.
        /// </summary>
        private ulong _server_timestamps;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        /// <summary>
        /// Defaults to success (0).
        /// </summary>
        private msg_g2c_map_detect_pve.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_map_detect_pve.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Boss id echoed at tag 4.
        /// </summary>
        private uint _boss_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }

        /// <summary>
        /// Holds undeclared tags of this reply.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Only success and fail are declared, with no specific error codes.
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

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_map_attack")]
    public partial class msg_c2g_map_attack : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Third request with the guid-at-1, boss_id-at-2 layout, so its bytes match the two detect
        /// requests for equal values.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// Required uint at tag 2.
        /// </summary>
        private uint _boss_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }

        /// <summary>
        /// Extension storage for this request.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_g2c_map_attack")]
    public partial class msg_g2c_map_attack : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Reply to the attack request, repeating the guid at tag 1.
        /// </summary>
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// Tag 2, required varint timestamp.
        /// </summary>
        private ulong _server_timestamps;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"server_timestamps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestamps
        {
            get { return _server_timestamps; }
            set { _server_timestamps = value; }
        }
        /// <summary>
        /// Defaults to success (0); the enum below declares codes up to 8.
        /// </summary>
        private msg_g2c_map_attack.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_map_attack.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Boss id echoed at tag 4.
        /// </summary>
        private uint _boss_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"boss_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }
        /// <summary>
        /// Unpacked repeated uint at tag 5, one tag per element.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _money = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(5, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> money
        {
            get { return _money; }
        }

        /// <summary>
        /// Optional tag 6 like in the pvp-detect reply: null means absent, so check it before
        /// reading its members.
        /// </summary>
        private msg_PlayerInfo _playerInfo;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"playerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_PlayerInfo playerInfo
        {
            get { return _playerInfo; }
            set { _playerInfo = value; }
        }
        /// <summary>
        /// Tag 7 list of nested building entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_PlayerBuildingInfo> _buildingInfo = new global::System.Collections.Generic.List<msg_PlayerBuildingInfo>();
        [global::ProtoBuf.ProtoMember(7, Name = @"buildingInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_PlayerBuildingInfo> buildingInfo
        {
            get { return _buildingInfo; }
        }

        /// <summary>
        /// Tag 8 list of nested entries, filled in place.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_PlayerTrapTotem> _traptotemInfo = new global::System.Collections.Generic.List<msg_PlayerTrapTotem>();
        [global::ProtoBuf.ProtoMember(8, Name = @"traptotemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_PlayerTrapTotem> traptotemInfo
        {
            get { return _traptotemInfo; }
        }

        /// <summary>
        /// Rewards sit at tag 9 in this reply, after the player lists, unlike tag 5 in
        /// msg_g2c_map_detect_pvp.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _reward = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(9, Name = @"reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> reward
        {
            get { return _reward; }
        }

        /// <summary>
        /// Tag 10 entries, each a nested msg_FightHeroes; empty if the reply has none.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_FightHeroes> _HeroInfo = new global::System.Collections.Generic.List<msg_FightHeroes>();
        [global::ProtoBuf.ProtoMember(10, Name = @"HeroInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_FightHeroes> HeroInfo
        {
            get { return _HeroInfo; }
        }

        /// <summary>
        /// Optional nested message at tag 11, null when absent, with the same null rules as
        /// playerInfo.
        /// </summary>
        private msg_Captain _CaptainInfo;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"CaptainInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public msg_Captain CaptainInfo
        {
            get { return _CaptainInfo; }
            set { _CaptainInfo = value; }
        }

        /// <summary>
        /// Holds undeclared tags of this reply for re-emission.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// The widest status set here: codes 2 to 8 name specific reasons, and 0 (success) is also
        /// what an unset result holds.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"status")]
        public enum status
        {
            [global::ProtoBuf.ProtoEnum(Name = @"success", Value = 0)]
            success = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"fail", Value = 1)]
            fail = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"player_online", Value = 2)]
            player_online = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"player_attacking", Value = 3)]
            player_attacking = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"err_cost_res", Value = 4)]
            err_cost_res = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"err_not_find", Value = 5)]
            err_not_find = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"err_not_visual", Value = 6)]
            err_not_visual = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"err_enemy_not_exist", Value = 7)]
            err_enemy_not_exist = 7,
            [global::ProtoBuf.ProtoEnum(Name = @"err_in_cd_tm", Value = 8)]
            err_in_cd_tm = 8
        }

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
