/*
 * Defines the protobuf-net message contracts for items lying on the map, inventory items, medical
 * items and dropping items: creating, removing and refreshing a map item, picking one up, and
 * refreshing an inventory item's count. Each class only holds data. Every wire field is a private
 * field behind a public property, and its ProtoMember tag number identifies it in the encoding. An
 * IExtensible hook keeps any fields the contract does not declare. None of the classes checks or
 * computes anything: a sender fills the properties, protobuf-net serializes them, and the receiver
 * reads them back after deserialization.
 */
using System;

namespace Cool.Share.Protocol
{
    //* 战斗服--->>客户端地图物品*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_CreateMapItem")]
    public partial class F2C_CreateMapItem : global::ProtoBuf.IExtensible
    {
        private uint _uniqueId;
        /// <summary>
        /// Tag 1 identifies this value on the wire, not the property name or Name. Changing a tag
        /// number, or reusing one for another field, breaks decoding against any peer built with
        /// the old numbers; renaming the property does not. IsRequired makes protobuf-net write the
        /// value even when it is 0, so a uniqueId of 0 is still sent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"uniqueId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint uniqueId
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }
        /// <summary>
        /// A uint with TwosComplement is an ordinary unsigned varint; for example, 300 takes two
        /// bytes (0xAC 0x02).
        /// </summary>
        private uint _objId;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"objId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint objId
        {
            get { return _objId; }
            set { _objId = value; }
        }
        /// <summary>
        /// configId is a signed int written as a plain varint: values from 0 to 127 take one byte,
        /// but a negative value such as -1 is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        private int _configId;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"configId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int configId
        {
            get { return _configId; }
            set { _configId = value; }
        }
        private int _itemCount;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"itemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }
        /// <summary>
        /// pos and dir are optional nested messages: DataFormat.Default writes a CoolVector3 as a
        /// length-prefixed sub-message. A value the sender leaves unset is not written, so the
        /// receiver must cope with the property staying at its default.
        /// </summary>
        private CoolVector3 _pos;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CoolVector3 pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private CoolVector3 _dir;
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"dir", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CoolVector3 dir
        {
            get { return _dir; }
            set { _dir = value; }
        }
        /// <summary>
        /// protobuf-net writes fields in tag order whatever the property order, and it reads them
        /// in any order, so tags 7 and 8 coming after the optional pair is harmless.
        /// </summary>
        private uint _sceneId;
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true, Name = @"sceneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint sceneId
        {
            get { return _sceneId; }
            set { _sceneId = value; }
        }
        private uint _containerId;
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true, Name = @"containerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint containerId
        {
            get { return _containerId; }
            set { _containerId = value; }
        }
        /// <summary>
        /// Holds wire fields with tags this contract does not declare, so they survive a
        /// read-then-write round trip instead of being dropped.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Reachable only through IExtensible. Extensible.GetExtensionObject creates the buffer in
        /// extensionObject only when createIfMissing is true; otherwise it returns what is stored,
        /// which may be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_RemoveMapItem")]
    public partial class F2C_RemoveMapItem : global::ProtoBuf.IExtensible
    {
        private uint _uniqueId;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"uniqueId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint uniqueId
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_RefreshMapItem")]
    public partial class F2C_RefreshMapItem : global::ProtoBuf.IExtensible
    {
        private uint _uniqueId;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"uniqueId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint uniqueId
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }
        /// <summary>
        /// Tag 2 here, while itemCount is tag 4 in F2C_CreateMapItem: tag numbers belong to each
        /// message separately and must be kept per class.
        /// </summary>
        private int _itemCount;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"itemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //* 客户端--->>战斗服拾取地图物品*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_PickUpMapItem")]
    public partial class C2F_PickUpMapItem : global::ProtoBuf.IExtensible
    {
        private uint _mapItemUniqueId;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"mapItemUniqueId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint mapItemUniqueId
        {
            get { return _mapItemUniqueId; }
            set { _mapItemUniqueId = value; }
        }
        /// <summary>
        /// A signed int, so a negative slot would take ten bytes on the wire; nothing in this
        /// contract limits its range.
        /// </summary>
        private int _slot;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        /// <summary>
        /// The enum is written as its integer value, so renumbering the members of PutItemToWhere
        /// changes what the other end decodes.
        /// </summary>
        private PutItemToWhere _destination;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"destination", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public PutItemToWhere destination
        {
            get { return _destination; }
            set { _destination = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_RefreshInventoryItem")]
    public partial class F2C_RefreshInventoryItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Here configId is tag 1 and uniqueId is tag 3, the reverse of F2C_CreateMapItem; only
        /// these numbers matter on the wire, not the order of declaration.
        /// </summary>
        private int _configId;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"configId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int configId
        {
            get { return _configId; }
            set { _configId = value; }
        }
        private int _itemCount;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"itemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }
        private uint _uniqueId;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"uniqueId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint uniqueId
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_UseMedicalItem")]
    public partial class C2F_UseMedicalItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A uint, unlike the int slot of C2F_PickUpMapItem, so a negative value cannot be sent
        /// here and the two need a cast to be compared.
        /// </summary>
        private uint _medicalSlot;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"medicalSlot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint medicalSlot
        {
            get { return _medicalSlot; }
            set { _medicalSlot = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_RefreshMedicalItem")]
    public partial class F2C_RefreshMedicalItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No fields: the message type alone carries the meaning, and the body serializes to zero
        /// bytes apart from any extension data.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_DropItem")]
    public partial class C2F_DropItem : global::ProtoBuf.IExtensible
    {
        private uint _inventoryItemId;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"inventoryItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint inventoryItemId
        {
            get { return _inventoryItemId; }
            set { _inventoryItemId = value; }
        }
        /// <summary>
        /// Required, so a count of 0 is sent explicitly; this contract does not reject zero or
        /// negative counts.
        /// </summary>
        private int _count;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_DropMedicalItem")]
    public partial class C2F_DropMedicalItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Also empty. A field added later under a new tag stays readable by peers that use this
        /// empty contract, because they keep unknown tags in extensionObject.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
