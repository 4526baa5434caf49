/*
 * Carries one chat line and its sender details as a protobuf-net contract with six fields, which
 * are matched on the wire by tags 1 to 6 and not by property names. Each property only wraps a
 * private field, and the serializer reads and writes through these getters and setters. All six
 * are marked required, so protobuf-net writes each one even when it holds zero.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_c2g_chat_world_send")]
    public class msg_c2g_chat_world_send : global::ProtoBuf.IExtensible
    {
        private ulong _guid;
        /// <summary>
        /// TwosComplement on an unsigned tag 1 gives a plain varint: key byte 0x08 and then the
        /// value, so a guid of 300 goes out as 0x08 0xAC 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private string _msg;
        /// <summary>
        /// Strings are written length-delimited as UTF-8, and tag 2 gives key byte 0x12 followed by
        /// the byte length.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }
        private string _name;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _photo;
        /// <summary>
        /// Under TwosComplement a negative int is sign-extended to 64 bits, so a photo of -1 takes
        /// ten bytes after its key.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"photo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int photo
        {
            get { return _photo; }
            set { _photo = value; }
        }
        private int _lv;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lv
        {
            get { return _lv; }
            set { _lv = value; }
        }
        private uint _coc_id;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"coc_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint coc_id
        {
            get { return _coc_id; }
            set { _coc_id = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net calls this explicit interface member to store fields whose tags this class
        /// does not declare, so they survive a round trip; extensionObject stays null until a call
        /// passes createIfMissing as true.
        /// </summary>
        IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
