/*
 * protobuf-net message with a player ID and a list of F2C_SyncSkill entries, one per skill to
 * bring back in sync.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Cool.Share.Protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"F2C_SyncReconnectChangeSkill")]
    public class F2C_SyncReconnectChangeSkill : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Read-only and created up front, so deserialisation appends into it and it is never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<F2C_SyncSkill> _changSkillList = new global::System.Collections.Generic.List<F2C_SyncSkill>();
        private uint _playerid;
        /// <summary>
        /// Required, so it is written even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }

        [global::ProtoBuf.ProtoMember(2, Name = @"changSkillList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<F2C_SyncSkill> changSkillList
        {
            get { return _changSkillList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
