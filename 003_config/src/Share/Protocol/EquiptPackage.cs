/*
 * Defines the wire messages for putting an item into or taking it out of an equipment slot, and
 * for placing or removing an item in an embed slot of an equipped item. protobuf-net serializes
 * each of them by field number, not by name. The C2F classes name an item by its unique id, or
 * name a slot plus a PutItemToWhere destination when taking something out. The F2C classes carry a
 * player id, the slots and an item config id. Every field here is marked required, so protobuf-net
 * writes it even when it holds zero.
 */
using System;

namespace Cool.Share.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"F2C_EquiptItem")]
    public partial class F2C_EquiptItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// F2C_EquiptItem has three required fields numbered 1 to 3. Because IsRequired is true, an
        /// equiptSlot or itemConfigId of 0 still costs its tag plus one varint byte on the wire
        /// instead of being left out.
        /// </summary>
        private uint _playerid;
        /// <summary>
        /// TwosComplement encodes this uint as a plain varint, so ids below 128 take one byte and
        /// ids near the top of the uint range take five.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }
        private int _equiptSlot;
        /// <summary>
        /// For an int, TwosComplement sign-extends a negative slot number to 64 bits, which takes
        /// ten bytes, while slots from 0 to 127 take one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"equiptSlot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int equiptSlot
        {
            get { return _equiptSlot; }
            set { _equiptSlot = value; }
        }
        private int _itemConfigId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemConfigId
        {
            get { return _itemConfigId; }
            set { _itemConfigId = value; }
        }
        /// <summary>
        /// Holds fields read from the wire whose numbers this class does not declare.
        /// Extensible.GetExtensionObject creates it on first need only when createIfMissing is
        /// true. This lets protobuf-net write those fields back out when the object is serialized
        /// again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_EquiptItem")]
    public partial class C2F_EquiptItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// C2F_EquiptItem declares only field number 2. A field 1 arriving from a peer maps to no
        /// property and is kept in extensionObject instead.
        /// </summary>
        private uint _itemUniqueId;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"itemUniqueId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemUniqueId
        {
            get { return _itemUniqueId; }
            set { _itemUniqueId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_UnEquiptItem")]
    public partial class C2F_UnEquiptItem : global::ProtoBuf.IExtensible
    {
        private int _equiptSlot;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"equiptSlot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int equiptSlot
        {
            get { return _equiptSlot; }
            set { _equiptSlot = value; }
        }
        /// <summary>
        /// destination is an enum that goes over the wire as its numeric value, so sender and
        /// receiver must agree on PutItemToWhere's member values, not just on its names.
        /// </summary>
        private PutItemToWhere _destination;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"destination", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public PutItemToWhere destination
        {
            get { return _destination; }
            set { _destination = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //---Begin Of 宝石
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_EquiptEmbedItem")]
    public partial class F2C_EquiptEmbedItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// F2C_EquiptEmbedItem follows the F2C_EquiptItem layout but inserts embedSlot as field 3,
        /// which moves itemConfigId to field 4. Although most names match, bytes of one cannot be
        /// read as the other.
        /// </summary>
        private uint _playerid;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }
        private int _equiptSlot;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"equiptSlot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int equiptSlot
        {
            get { return _equiptSlot; }
            set { _equiptSlot = value; }
        }
        private int _embedSlot;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"embedSlot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int embedSlot
        {
            get { return _embedSlot; }
            set { _embedSlot = value; }
        }
        private int _itemConfigId;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"itemConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemConfigId
        {
            get { return _itemConfigId; }
            set { _itemConfigId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_EquiptEmbedItem")]
    public partial class C2F_EquiptEmbedItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unlike C2F_EquiptItem, itemUniqueId is field 1 here, and the target equiptSlot is field
        /// 2.
        /// </summary>
        private uint _itemUniqueId;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"itemUniqueId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemUniqueId
        {
            get { return _itemUniqueId; }
            set { _itemUniqueId = value; }
        }
        private int _equiptSlot;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"equiptSlot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int equiptSlot
        {
            get { return _equiptSlot; }
            set { _equiptSlot = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_UnEquiptEmbedItem")]
    public partial class C2F_UnEquiptEmbedItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Addresses the embedded item by two coordinates, equiptSlot and then embedSlot, and adds
        /// the same PutItemToWhere destination as C2F_UnEquiptItem as field 3.
        /// </summary>
        private int _equiptSlot;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"equiptSlot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int equiptSlot
        {
            get { return _equiptSlot; }
            set { _equiptSlot = value; }
        }
        private int _embedSlot;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"embedSlot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int embedSlot
        {
            get { return _embedSlot; }
            set { _embedSlot = value; }
        }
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
}
