/*
 * Holds three small protobuf-net messages: a request to switch the attack type, a reply that
 * carries the attack type together with a player id, and a reload request naming a skill id. Every
 * field is required, so protobuf-net always writes it, even when it holds zero or the enum's zero
 * value.
 */
using System;

namespace Cool.Share.Protocol
{
    //* 战斗服--->>按键请求切换攻击类型*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"C2F_SwicthAttackType")]
    public partial class C2F_SwicthAttackType : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The request declares atkType as field 2 and has no field 1. F2C_SwicthAttackType puts
        /// playerid at 1 and atkType at 2, so atkType has the same field number in both directions.
        /// </summary>
        private AttackType _atkType;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"atkType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public AttackType atkType
        {
            get { return _atkType; }
            set { _atkType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //* 战斗服--->>客户端反馈切换攻击类型*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_SwicthAttackType")]
    public partial class F2C_SwicthAttackType : global::ProtoBuf.IExtensible
    {
        private uint _playerid;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }
        /// <summary>
        /// AttackType goes over the wire as its numeric enum value, so both ends must share the
        /// same values for its members.
        /// </summary>
        private AttackType _atkType;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"atkType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public AttackType atkType
        {
            get { return _atkType; }
            set { _atkType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_Reload")]
    public partial class C2F_Reload : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// TwosComplement keeps non-negative skill ids short, but a negative skillId is
        /// sign-extended and costs ten bytes.
        /// </summary>
        private int _skillId;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int skillId
        {
            get { return _skillId; }
            set { _skillId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
