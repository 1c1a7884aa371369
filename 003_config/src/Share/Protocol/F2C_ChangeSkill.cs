/*
 * protobuf-net message relaying a player's skill status change. Player ID, skill integer ID,
 * status and usage count are required, and distance is optional.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Cool.Share.Protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"F2C_ChangeSkill")]
    public class F2C_ChangeSkill : global::ProtoBuf.IExtensible
    {
        private uint _playerid;
        /// <summary>
        /// IsRequired true means these fields are always written, even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }

        private uint _uSkillIntID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"uSkillIntID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint uSkillIntID
        {
            get { return _uSkillIntID; }
            set { _uSkillIntID = value; }
        }

        private uint _uSkillStatus;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"uSkillStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint uSkillStatus
        {
            get { return _uSkillStatus; }
            set { _uSkillStatus = value; }
        }

        private int _usageCount;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"usageCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int usageCount
        {
            get { return _usageCount; }
            set { _usageCount = value; }
        }

        /// <summary>
        /// Optional with default 0: a zero distance is left off the wire and reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"distance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        private int _distance;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
