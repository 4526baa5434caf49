#pragma warning disable CS1591, CS0612, CS3021
namespace NetProto
{
    /// <summary>
    /// Carries only the shared three-field header and no payload of its own; the ProtoContract name
    /// is the schema-level identity, so renaming the C# class alone does not change the wire
    /// format.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_kicked_push")]
    public class msg_g2c_coc_kicked_push : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net uses this parameterless constructor to create the instance before it
        /// assigns members, so every field starts at its default: 0 for numbers and succeed for
        /// result.
        /// </summary>
        public msg_g2c_coc_kicked_push() {}
        
        private ulong _guid;
        /// <summary>
        /// Tag 1 is the wire key, not the property name. IsRequired makes the serializer write the
        /// field even when it holds 0. TwosComplement on a ulong is a plain unsigned varint, so 300
        /// takes two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        /// <summary>
        /// Encoded as an unsigned varint at seven bits per byte, so any value below 2^42 fits in
        /// six bytes and the largest ulong takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_kicked_push.status _result;
        /// <summary>
        /// The enum is sent as its integer value. Because the field is required and succeed = 0 is
        /// the only defined member, a default instance still writes a 0 here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_kicked_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Holds incoming fields whose tag numbers this class does not declare, so they can be
        /// written back out on re-serialization. It stays null until the serializer or a caller
        /// requests it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IExtensible reference. It passes the field by ref so the library can create the store
        /// lazily when createIfMissing is true and leave it untouched otherwise.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        /// <summary>
        /// Nested per message, so each message's status is a distinct C# type even though every one
        /// is named status on the wire and defines the same single member.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
    /// <summary>
    /// Follows the shared header with two list fields, additions as nested messages under tag 4 and
    /// deletions as bare ulong ids under tag 5, so one push can both add and remove entries.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_reqer_sync_push")]
    public class msg_g2c_coc_reqer_sync_push : global::ProtoBuf.IExtensible
    {
        public msg_g2c_coc_reqer_sync_push() {}
        
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_reqer_sync_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_reqer_sync_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// The list is created once and has no setter, so the serializer appends decoded items into
        /// this same instance. Deserializing into an existing object adds to what is already there.
        /// An empty list writes nothing for tag 4.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_coc_reqer> _add_reqer = new global::System.Collections.Generic.List<msg_coc_reqer>();
        /// <summary>
        /// DataFormat.Default for a message element writes each item as its own length-delimited
        /// sub-message under tag 4, one tagged entry per element.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name=@"add_reqer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_coc_reqer> add_reqer
        {
            get { return _add_reqer; }
        }
  
        /// <summary>
        /// Callers change the contents through the getter (Add, Clear) because the reference itself
        /// cannot be replaced.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ulong> _del_reqer = new global::System.Collections.Generic.List<ulong>();
        /// <summary>
        /// No IsPacked flag is set, so each id is written as a separate tag plus varint. Three ids
        /// give three tagged entries rather than one packed block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name=@"del_reqer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<ulong> del_reqer
        {
            get { return _del_reqer; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
    /// <summary>
    /// Has the same layout as the reqer sync push: header, then additions as nested messages at tag
    /// 4 and removals as ulong ids at tag 5, with only the element types differing.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_member_sync_push")]
    public class msg_g2c_coc_member_sync_push : global::ProtoBuf.IExtensible
    {
        public msg_g2c_coc_member_sync_push() {}
        
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_member_sync_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_member_sync_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// The collection is fixed at construction and filled in place by the serializer, so a
        /// reused instance accumulates members across deserializations unless it is cleared first.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_coc_member> _add_member = new global::System.Collections.Generic.List<msg_coc_member>();
        [global::ProtoBuf.ProtoMember(4, Name=@"add_member", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_coc_member> add_member
        {
            get { return _add_member; }
        }
  
        /// <summary>
        /// Removal ids are unpacked repeated varints under tag 5, and an empty list contributes no
        /// bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ulong> _del_member = new global::System.Collections.Generic.List<ulong>();
        [global::ProtoBuf.ProtoMember(5, Name=@"del_member", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<ulong> del_member
        {
            get { return _del_member; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
    /// <summary>
    /// The payload order is reversed compared with the reqer and member pushes. Removals come first
    /// at tag 4 as uint indexes, and the nested data list is at tag 5.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_ass_trea_sync_push")]
    public class msg_g2c_coc_ass_trea_sync_push : global::ProtoBuf.IExtensible
    {
        public msg_g2c_coc_ass_trea_sync_push() {}
        
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_ass_trea_sync_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_ass_trea_sync_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Uses uint rather than the ulong of the other removal lists, so each index is a 32-bit
        /// varint of at most five bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _del_ass_idx = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(4, Name=@"del_ass_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> del_ass_idx
        {
            get { return _del_ass_idx; }
        }
  
        /// <summary>
        /// Each element is a nested message written length-delimited under tag 5, and elements are
        /// appended into this read-only list on read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_coc_ass_trea> _assist_data = new global::System.Collections.Generic.List<msg_coc_ass_trea>();
        [global::ProtoBuf.ProtoMember(5, Name=@"assist_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_coc_ass_trea> assist_data
        {
            get { return _assist_data; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
    /// <summary>
    /// Has the same field numbers and kinds as the ass_trea sync push. Only the element type of
    /// assist_data differs, so the two cannot be told apart by layout alone, only by which class
    /// the receiver decodes into.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_ass_build_sync_push")]
    public class msg_g2c_coc_ass_build_sync_push : global::ProtoBuf.IExtensible
    {
        public msg_g2c_coc_ass_build_sync_push() {}
        
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_ass_build_sync_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_ass_build_sync_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        private readonly global::System.Collections.Generic.List<uint> _del_ass_idx = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(4, Name=@"del_ass_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> del_ass_idx
        {
            get { return _del_ass_idx; }
        }
  
        /// <summary>
        /// The list is filled in place on read. Tag 5 entries are decoded as msg_coc_ass_build, so
        /// bytes produced from the ass_trea variant would be read with a different inner schema.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_coc_ass_build> _assist_data = new global::System.Collections.Generic.List<msg_coc_ass_build>();
        [global::ProtoBuf.ProtoMember(5, Name=@"assist_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_coc_ass_build> assist_data
        {
            get { return _assist_data; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
    /// <summary>
    /// Carries no lists. After the shared header come four more required scalars at tags 4 to 7,
    /// all written even when zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_ass_build_push")]
    public class msg_g2c_coc_ass_build_push : global::ProtoBuf.IExtensible
    {
        public msg_g2c_coc_ass_build_push() {}
        
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_ass_build_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_ass_build_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// A signed int under TwosComplement is a plain varint, so a negative value is
        /// sign-extended to 64 bits. For example, -1 takes ten bytes, while a ZigZag encoding would
        /// take one.
        /// </summary>
        private int _buildingId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"buildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int buildingId
        {
            get { return _buildingId; }
            set { _buildingId = value; }
        }
        /// <summary>
        /// Unsigned 32-bit varint. Nothing in this class constrains its range or unit.
        /// </summary>
        private uint _speed_tm;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"speed_tm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint speed_tm
        {
            get { return _speed_tm; }
            set { _speed_tm = value; }
        }
        /// <summary>
        /// Declared as uint rather than bool, so any 32-bit value is accepted on the wire. Nothing
        /// here limits it to 0 or 1.
        /// </summary>
        private uint _is_need_show;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"is_need_show", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint is_need_show
        {
            get { return _is_need_show; }
            set { _is_need_show = value; }
        }
        /// <summary>
        /// A second required ulong alongside the header guid at tag 1, so both ids travel
        /// independently in the same message.
        /// </summary>
        private ulong _op_user_guid;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"op_user_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong op_user_guid
        {
            get { return _op_user_guid; }
            set { _op_user_guid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
    /// <summary>
    /// The shared header is followed by one repeated nested-message list at tag 4, and there are no
    /// removal fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_news_sync_push")]
    public class msg_g2c_coc_news_sync_push : global::ProtoBuf.IExtensible
    {
        public msg_g2c_coc_news_sync_push() {}
        
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_news_sync_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_news_sync_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Items decode as msg_coc_news sub-messages appended to this fixed list, and an empty list
        /// adds nothing after the header.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_coc_news> _news_info = new global::System.Collections.Generic.List<msg_coc_news>();
        [global::ProtoBuf.ProtoMember(4, Name=@"news_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_coc_news> news_info
        {
            get { return _news_info; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
    /// <summary>
    /// Same shape as the news push, with a single repeated nested-message list at tag 4 after the
    /// header.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_chat_sync_push")]
    public class msg_g2c_coc_chat_sync_push : global::ProtoBuf.IExtensible
    {
        public msg_g2c_coc_chat_sync_push() {}
        
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_chat_sync_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_chat_sync_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Because the list is never replaced, code that keeps a reference to it sees items added
        /// by later deserialization into this instance.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_coc_chat_msg> _chat_msg_info = new global::System.Collections.Generic.List<msg_coc_chat_msg>();
        [global::ProtoBuf.ProtoMember(4, Name=@"chat_msg_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_coc_chat_msg> chat_msg_info
        {
            get { return _chat_msg_info; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
    /// <summary>
    /// Scalar-only push. Alongside the shared header it holds a required uint at tag 4 and a
    /// required ulong at tag 5.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_ass_trea_push")]
    public class msg_g2c_coc_ass_trea_push : global::ProtoBuf.IExtensible
    {
        public msg_g2c_coc_ass_trea_push() {}
        
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_ass_trea_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_ass_trea_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// A 32-bit unsigned varint under tag 4. A 0 is still written because the field is
        /// required.
        /// </summary>
        private uint _itemid;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemid
        {
            get { return _itemid; }
            set { _itemid = value; }
        }
        private ulong _op_user_guid;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"op_user_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong op_user_guid
        {
            get { return _op_user_guid; }
            set { _op_user_guid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
    /// <summary>
    /// gk_list is declared before now_score but has the higher tag. The wire key comes from the tag
    /// number, so reordering these declarations does not change the format.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_kpve_sync_push")]
    public class msg_g2c_coc_kpve_sync_push : global::ProtoBuf.IExtensible
    {
        public msg_g2c_coc_kpve_sync_push() {}
        
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_kpve_sync_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_kpve_sync_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Tag 5 is a repeated nested-message field filled in place. Unlike the scalar fields it is
        /// optional, so an empty list is simply absent from the bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_coc_pvegk> _gk_list = new global::System.Collections.Generic.List<msg_coc_pvegk>();
        [global::ProtoBuf.ProtoMember(5, Name=@"gk_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_coc_pvegk> gk_list
        {
            get { return _gk_list; }
        }
  
        /// <summary>
        /// Tag 4, required, so it is written even when the list at tag 5 is empty and the value is
        /// 0.
        /// </summary>
        private uint _now_score;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"now_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint now_score
        {
            get { return _now_score; }
            set { _now_score = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
    /// <summary>
    /// Carries only the shared header, the same as the kicked push, so which class a receiver
    /// decodes into is the only thing that separates the two.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_kpve_open_sync_push")]
    public class msg_g2c_coc_kpve_open_sync_push : global::ProtoBuf.IExtensible
    {
        public msg_g2c_coc_kpve_open_sync_push() {}
        
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_kpve_open_sync_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_kpve_open_sync_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
    /// <summary>
    /// After the header come three required scalars at tags 4 to 6. Every instance sends all three,
    /// even at 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_g2c_coc_manor_mem_sync_push")]
    public class msg_g2c_coc_manor_mem_sync_push : global::ProtoBuf.IExtensible
    {
        public msg_g2c_coc_manor_mem_sync_push() {}
        
        private ulong _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private ulong _server_timestampms;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"server_timestampms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong server_timestampms
        {
            get { return _server_timestampms; }
            set { _server_timestampms = value; }
        }
        private msg_g2c_coc_manor_mem_sync_push.status _result;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public msg_g2c_coc_manor_mem_sync_push.status result
        {
            get { return _result; }
            set { _result = value; }
        }
        private uint _build_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"build_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint build_id
        {
            get { return _build_id; }
            set { _build_id = value; }
        }
        /// <summary>
        /// A plain uint varint. Nothing in this class bounds it against any layout size.
        /// </summary>
        private uint _pos;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// This ulong is distinct from guid at tag 1. Both are required and carried side by side.
        /// </summary>
        private ulong _mem_guid;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"mem_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong mem_guid
        {
            get { return _mem_guid; }
            set { _mem_guid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
            
        [global::ProtoBuf.ProtoContract(Name=@"status")]
        public enum status
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"succeed", Value=0)]
            succeed = 0
        }
        
    }
    
}

#pragma warning restore CS1591, CS0612, CS3021
