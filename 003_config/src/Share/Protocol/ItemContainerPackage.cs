/*
 * Declares protobuf-net contracts for item containers: spawning a container by area and index,
 * spawning a package at a world position, and the request and reply for opening a container. Items
 * travel as two separate repeated int fields, itemType and itemCount, and nothing in these classes
 * ties their lengths together. Container ids are uint in the spawn and reply messages but int in
 * the open request.
 */
using System;
using System.Collections.Generic;

namespace Cool.Share.Protocol
{
    //* 容器组件*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_SpawnItemContainer")]
    public partial class F2C_SpawnItemContainer : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A uint with TwosComplement is sent as an unsigned varint, so the full uint range
        /// round-trips.
        /// </summary>
        private uint _id;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// area and index are required, so 0 is sent explicitly for either.
        /// </summary>
        private int _area;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"area", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int area
        {
            get { return _area; }
            set { _area = value; }
        }
        private int _index;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// Read-only list created up front; protobuf-net adds decoded entries to it, so no setter
        /// is needed, and a message without the field leaves it empty, not null.
        /// </summary>
        private readonly List<int> _itemType = new List<int>();
        /// <summary>
        /// Repeated and not packed: each element is written with its own tag, and an empty list
        /// writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> itemType
        {
            get { return _itemType; }
        }
        private readonly List<int> _itemCount = new List<int>();
        /// <summary>
        /// Same handling as itemType, under tag 5; the two lists fill independently.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, Name = @"itemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> itemCount
        {
            get { return _itemCount; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_SpawnItemContainerPackage")]
    public partial class F2C_SpawnItemContainerPackage : global::ProtoBuf.IExtensible
    {
        private uint _id;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// With IsRequired false and DataFormat.Default, CoolVector3 goes as a nested message under
        /// tag 2, and a sender may leave it out.
        /// </summary>
        private CoolVector3 _position;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CoolVector3 position
        {
            get { return _position; }
            set { _position = value; }
        }
        /// <summary>
        /// Tags here are 3 and 4 because position takes 2, unlike F2C_SpawnItemContainer, where the
        /// item lists are tags 4 and 5.
        /// </summary>
        private readonly List<int> _itemType = new List<int>();
        [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> itemType
        {
            get { return _itemType; }
        }
        private readonly List<int> _itemCount = new List<int>();
        [global::ProtoBuf.ProtoMemberAttribute(4, Name = @"itemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> itemCount
        {
            get { return _itemCount; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_OpenItemContainer")]
    public partial class C2F_OpenItemContainer : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// An int, unlike the uint ids in the other messages, so an id above 2147483647 cannot pass
        /// through this field as a nonnegative value.
        /// </summary>
        private int _id;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Optional like the package position, so the request can be sent without it.
        /// </summary>
        private CoolVector3 _position;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public CoolVector3 position
        {
            get { return _position; }
            set { _position = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_OpenItemContainer")]
    public partial class F2C_OpenItemContainer : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The reply carries both the container id and the player id, each a required uint.
        /// </summary>
        private uint _containerid;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"containerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint containerid
        {
            get { return _containerid; }
            set { _containerid = value; }
        }
        private uint _playerid;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }
        /// <summary>
        /// Each class keeps its own extension store for fields it does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
