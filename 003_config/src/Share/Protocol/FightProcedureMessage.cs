/*
 * Declares protobuf-net message contracts for ping and pong, state and game data notices, fight
 * start, countdown, lobby errors and a few status messages. Each class maps its properties to
 * field numbers with ProtoMember and implements IExtensible. The classes are partial, so other
 * files may add members, and they are also marked Serializable for .NET serialization. Several
 * messages carry no fields, so their type alone is the signal.
 */
using System;

namespace Cool.Share.Protocol
{
    //* 客户端--->>战斗服心跳*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_PING")]
    public partial class C2F_PING : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// TwosComplement writes a plain varint: small positive values take few bytes, while any
        /// negative value takes ten.
        /// </summary>
        private long _ClientTimeUTC;
        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it holds 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"ClientTimeUTC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long ClientTimeUTC
        {
            get { return _ClientTimeUTC; }
            set { _ClientTimeUTC = value; }
        }
        /// <summary>
        /// Storage for fields that arrive without a matching property here, so they survive a
        /// decode and a later encode.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface member; Extensible.GetExtensionObject creates the store only when
        /// createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //* 战斗服--->>客户端心跳回应*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_PONG")]
    public partial class F2C_PONG : global::ProtoBuf.IExtensible
    {
        private long _lastReqClientTimeUTC;
        /// <summary>
        /// Field numbers are per message, so tag 1 here does not clash with tag 1 in C2F_PING.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"lastReqClientTimeUTC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long lastReqClientTimeUTC
        {
            get { return _lastReqClientTimeUTC; }
            set { _lastReqClientTimeUTC = value; }
        }
        private long _ServerTimeUTC;
        /// <summary>
        /// Tag 2; changing a tag number breaks decoding against peers still built with the old one.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"ServerTimeUTC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long ServerTimeUTC
        {
            get { return _ServerTimeUTC; }
            set { _ServerTimeUTC = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Each message instance keeps its own extension store, and nothing is shared between
        /// instances.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //* just for test*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_StartFightForTest")]
    public partial class C2F_StartFightForTest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// With no declared fields, this message encodes to an empty body, so every instance looks
        /// the same on the wire.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //* 通知客户端进入某个游戏状态*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_GameState")]
    public partial class F2C_GameState : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Any int decodes here, and which game states the numbers mean is not defined in this
        /// class; a negative value takes ten bytes, because int is sign-extended before varint
        /// encoding.
        /// </summary>
        private int _nGameState;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"nGameState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nGameState
        {
            get { return _nGameState; }
            set { _nGameState = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //* 对局数据*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_GameData")]
    public partial class F2C_GameData : global::ProtoBuf.IExtensible
    {
        private int _nFightNum;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"nFightNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nFightNum
        {
            // As a varint, a value under 128 fits in one byte.
            get { return _nFightNum; }
            set { _nFightNum = value; }
        }
        /// <summary>
        /// Both counters are required, so a 0 in either is still sent.
        /// </summary>
        private int _nDeadNum;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"nDeadNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nDeadNum
        {
            get { return _nDeadNum; }
            set { _nDeadNum = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //* 开始对战*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_FightStartRun")]
    public partial class F2C_FightStartRun : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Empty like C2F_StartFightForTest, so receiving it is the whole message.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //* 客户端展示对战提示倒计时提示*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_FightCountdownInfo")]
    public partial class F2C_FightCountdownInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A signed 32-bit Unix time, so it holds values only up to 2147483647 seconds, and as a
        /// varint any nonnegative value takes at most five bytes.
        /// </summary>
        private int _nCountdownTargetUnixTime;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"nCountdownTargetUnixTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCountdownTargetUnixTime
        {
            get { return _nCountdownTargetUnixTime; }
            set { _nCountdownTargetUnixTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //* 大厅--->>客户端错误码*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"L2C_ErrorMsg")]
    public partial class L2C_ErrorMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net writes the Errno member's underlying number, so both sides must share the
        /// same Errno numbering.
        /// </summary>
        private Errno _errMsg;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"errMsg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Errno errMsg
        {
            get { return _errMsg; }
            set { _errMsg = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"L2C_UserBaseInfo")]
    public partial class L2C_UserBaseInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Declares no fields, so any fields a sender includes land in extensionObject.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"L2F_SearchPlayerStatus")]
    public partial class L2F_SearchPlayerStatus : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same shape: no fields, only the extension store.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2L_ResponsePlayerStatus")]
    public partial class F2L_ResponsePlayerStatus : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Also has no fields, so an instance carries data only through extensions.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2L_CheckConnect")]
    public partial class F2L_CheckConnect : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
