/*
 * protobuf-net message giving one skill's integer ID, its remaining cooldown and its usage count,
 * all required.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Cool.Share.Protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"F2C_SyncSkill")]
    public class F2C_SyncSkill : global::ProtoBuf.IExtensible
    {
        private uint _uSkillIntID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"uSkillIntID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint uSkillIntID
        {
            get { return _uSkillIntID; }
            set { _uSkillIntID = value; }
        }

        private int _RemainCDTime;
        /// <summary>
        /// An int on the wire, while SkillBase.RemainCDTime is a float, so filling it from the
        /// skill needs an explicit conversion.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"RemainCDTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RemainCDTime
        {
            get { return _RemainCDTime; }
            set { _RemainCDTime = value; }
        }

        private int _usageCount;
        /// <summary>
        /// Required, so a count of 0 is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"usageCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int usageCount
        {
            get { return _usageCount; }
            set { _usageCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
