/*
 * protobuf-net message describing a state change for a player. It carries the player ID, state ID,
 * state config ID, kind of change and source info, and every field is optional.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Cool.Share.Protocol
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"F2C_ChangeState")]
    public class F2C_ChangeState : global::ProtoBuf.IExtensible
    {
        private uint _playerid;
        /// <summary>
        /// Each numeric field has DefaultValue 0, so a zero is left off the wire and comes back as
        /// 0 when read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(uint))]
        public uint playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }
        private int _stateID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"stateID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int stateID
        {
            get { return _stateID; }
            set { _stateID = value; }
        }
        private int _stateConfigID;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"stateConfigID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int stateConfigID
        {
            get { return _stateConfigID; }
            set { _stateConfigID = value; }
        }
        /// <summary>
        /// Defaults to E_Craete both in the field and in DefaultValue; a value equal to the default
        /// is not written, so a reader of a message without field 4 gets E_Craete back.
        /// </summary>
        private Cool.Share.Protocol.E_ChangeState _eChangeStateType = Cool.Share.Protocol.E_ChangeState.E_Craete;
        /// <summary>
        /// The enum is written as its integer value using a plain varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"eChangeStateType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(Cool.Share.Protocol.E_ChangeState.E_Craete)]
        public Cool.Share.Protocol.E_ChangeState eChangeStateType
        {
            get { return _eChangeStateType; }
            set { _eChangeStateType = value; }
        }
        /// <summary>
        /// Defaults to null, and a null psInfo is not written.
        /// </summary>
        private Cool.Share.Protocol.ProtoSourceInfo _psInfo = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"psInfo", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public Cool.Share.Protocol.ProtoSourceInfo psInfo
        {
            get { return _psInfo; }
            set { _psInfo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
