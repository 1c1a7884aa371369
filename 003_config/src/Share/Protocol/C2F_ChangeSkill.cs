/*
 * protobuf-net message reporting one skill status change. The skill integer ID and status are
 * required fields, and distance is optional. Two repeated lists carry collision info.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Cool.Share.Protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"C2F_ChangeSkill")]
    public class C2F_ChangeSkill : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both lists are read-only and created up front; deserialisation appends into them, and an
        /// empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CollisionInfo> _collisionInfos = new global::System.Collections.Generic.List<CollisionInfo>();
        private readonly global::System.Collections.Generic.List<CollisionInfo> _cacheCollisionInfos = new global::System.Collections.Generic.List<CollisionInfo>();
        private uint _uSkillIntID;
        /// <summary>
        /// Field numbers are each member's identity on the wire; renumbering breaks compatibility
        /// with peers using the old numbers.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"uSkillIntID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint uSkillIntID
        {
            get { return _uSkillIntID; }
            set { _uSkillIntID = value; }
        }

        private uint _uSkillStatus;
        /// <summary>
        /// TwosComplement writes a plain, non-zigzag varint, so small non-negative values stay
        /// short.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"uSkillStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint uSkillStatus
        {
            get { return _uSkillStatus; }
            set { _uSkillStatus = value; }
        }

        /// <summary>
        /// With IsRequired false and DefaultValue 0, a distance of 0 is not written and reads back
        /// as 0. A negative distance takes ten bytes as a plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"distance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        [global::ProtoBuf.ProtoMember(4, Name = @"collisionInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CollisionInfo> collisionInfos
        {
            get { return _collisionInfos; }
        }

        [global::ProtoBuf.ProtoMember(5, Name = @"cacheCollisionInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CollisionInfo> cacheCollisionInfos
        {
            get { return _cacheCollisionInfos; }
        }

        private int _distance;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
