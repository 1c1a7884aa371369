/*
 * Declares the protobuf-net messages for a fighter: a login request, a fighter's initial data, its
 * appearance in and disappearance from a scene, a death report, the winner, and a record of table
 * id, role uid, verify code and name. Apart from FighterDBData, every field is optional with a
 * DefaultValue, and protobuf-net leaves out any field equal to that value. The receiver then keeps
 * whatever its freshly constructed instance already holds. Each field initializer therefore has to
 * match its DefaultValue, which is why some fields start at -1, Stand, KillByOtherFighter or an
 * empty string. F2C_InitFighterData nests InitFighterDataBase as a sub-message, and positions nest
 * CoolVector3 the same way.
 */
using System;
using System.ComponentModel;

namespace Cool.Share.Protocol
{
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"C2F_FighterLogin")]
    public partial class C2F_FighterLogin : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// With IsRequired false and DefaultValue 0, a uWorldID of 0 is not written at all. A
        /// C2F_FighterLogin holding only defaults serializes to zero bytes and reads back with
        /// every number at 0 and an empty account.
        /// </summary>
        private uint _uWorldID;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"uWorldID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint uWorldID
        {
            get { return _uWorldID; }
            set { _uWorldID = value; }
        }
        /// <summary>
        /// A ulong under TwosComplement is a plain varint: a uid below 128 takes one byte, while
        /// one that needs all 64 bits takes ten.
        /// </summary>
        private ulong _uPlayerUID;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"uPlayerUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((ulong)0)]
        public ulong uPlayerUID
        {
            get { return _uPlayerUID; }
            set { _uPlayerUID = value; }
        }
        /// <summary>
        /// 0 equals the DefaultValue and is omitted, so a receiver cannot tell a verify code of 0
        /// from a login that sent none.
        /// </summary>
        private uint _uVerifyCode;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"uVerifyCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint uVerifyCode
        {
            get { return _uVerifyCode; }
            set { _uVerifyCode = value; }
        }
        private int _playerConfigId;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"playerConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int playerConfigId
        {
            get { return _playerConfigId; }
            set { _playerConfigId = value; }
        }
        /// <summary>
        /// Starts at string.Empty to match DefaultValue(""). An empty account is left off the wire,
        /// and the receiver's new instance still holds "" rather than null. A null account is not
        /// written either, so it also reads back as "". Non-empty strings go as length-prefixed
        /// UTF-8.
        /// </summary>
        private string _szAccount = string.Empty;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"szAccount", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string szAccount
        {
            get { return _szAccount; }
            set { _szAccount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //* 战斗服--->>客户端新的Fighter初始化数据*/
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"InitFighterDataBase")]
    public partial class InitFighterDataBase : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Fields are numbered 1 to 14 with no gaps, and all are optional, so only values that
        /// differ from their DefaultValue cost space. For example, a fighter in scene 0 with
        /// bIsDead false and postureState Stand writes none of uSceneID, bIsDead or postureState.
        /// </summary>
        private uint _uPlayerObjID;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"uPlayerObjID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint uPlayerObjID
        {
            get { return _uPlayerObjID; }
            set { _uPlayerObjID = value; }
        }
        private ulong _uPlayerUID;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"uPlayerUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((ulong)0)]
        public ulong uPlayerUID
        {
            get { return _uPlayerUID; }
            set { _uPlayerUID = value; }
        }
        private uint _uSceneID;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"uSceneID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint uSceneID
        {
            get { return _uSceneID; }
            set { _uSceneID = value; }
        }
        /// <summary>
        /// CoolVector3 is nested as a length-prefixed sub-message. A null pos is simply not written
        /// and reads back as null, so readers must check pos, forward and faceForward before use.
        /// </summary>
        private CoolVector3 _pos;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public CoolVector3 pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private CoolVector3 _forward;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"forward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public CoolVector3 forward
        {
            get { return _forward; }
            set { _forward = value; }
        }
        private CoolVector3 _faceForward;
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"faceForward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public CoolVector3 faceForward
        {
            get { return _faceForward; }
            set { _faceForward = value; }
        }
        private int _nFighterTblDataID;
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"nFighterTblDataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int nFighterTblDataID
        {
            get { return _nFighterTblDataID; }
            set { _nFighterTblDataID = value; }
        }
        /// <summary>
        /// FixedSize makes fMoveSpeed a 4-byte IEEE float on the wire. A speed of exactly 0 equals
        /// the DefaultValue and is left out.
        /// </summary>
        private float _fMoveSpeed;
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"fMoveSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue((float)0)]
        public float fMoveSpeed
        {
            get { return _fMoveSpeed; }
            set { _fMoveSpeed = value; }
        }
        private int _nPlayerTblDataID;
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"nPlayerTblDataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int nPlayerTblDataID
        {
            get { return _nPlayerTblDataID; }
            set { _nPlayerTblDataID = value; }
        }
        /// <summary>
        /// nGameState is a plain int rather than an enum, so the serializer passes any 32-bit value
        /// unchanged; 0 is omitted.
        /// </summary>
        private int _nGameState;
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"nGameState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int nGameState
        {
            get { return _nGameState; }
            set { _nGameState = value; }
        }
        /// <summary>
        /// Bools encode as a varint of 0 or 1. False is the default, so only a true bIsDead or
        /// bIsOutOfBlue appears on the wire.
        /// </summary>
        private bool _bIsDead;
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"bIsDead", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(false)]
        public bool bIsDead
        {
            get { return _bIsDead; }
            set { _bIsDead = value; }
        }
        private bool _bIsOutOfBlue;
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"bIsOutOfBlue", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(false)]
        public bool bIsOutOfBlue
        {
            get { return _bIsOutOfBlue; }
            set { _bIsOutOfBlue = value; }
        }
        /// <summary>
        /// 0 equals the DefaultValue and is not sent, so a receiver gets 0 both when the sender set
        /// 0 and when it never set the field.
        /// </summary>
        private int _nCountdownTargetUnixTime;
        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"nCountdownTargetUnixTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int nCountdownTargetUnixTime
        {
            get { return _nCountdownTargetUnixTime; }
            set { _nCountdownTargetUnixTime = value; }
        }
        /// <summary>
        /// Initialized to Stand to match DefaultValue(PostureState.Stand). Stand is omitted on the
        /// wire, and a fresh receiving instance already holds Stand, so the value round-trips. If
        /// the initializer were any other member, a sent Stand would read back as that member.
        /// </summary>
        private PostureState _postureState = PostureState.Stand;
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = @"postureState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(PostureState.Stand)]
        public PostureState postureState
        {
            get { return _postureState; }
            set { _postureState = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_InitFighterData")]
    public partial class F2C_InitFighterData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// baseData is the only field. When it is null, F2C_InitFighterData serializes to no bytes
        /// and the receiver's baseData stays null.
        /// </summary>
        private InitFighterDataBase _baseData;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"baseData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public InitFighterDataBase baseData
        {
            get { return _baseData; }
            set { _baseData = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_FighterAppear")]
    public partial class F2C_FighterAppear : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// F2C_FighterAppear repeats fields of InitFighterDataBase but renumbers them:
        /// nPlayerTblDataID is 7 here and 9 there, bIsDead 9 against 11, and postureState 10
        /// against 14. Field 7 there is nFighterTblDataID, so bytes of one cannot be decoded as the
        /// other.
        /// </summary>
        private uint _uPlayerObjID;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"uPlayerObjID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint uPlayerObjID
        {
            get { return _uPlayerObjID; }
            set { _uPlayerObjID = value; }
        }
        private ulong _uPlayerUID;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"uPlayerUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((ulong)0)]
        public ulong uPlayerUID
        {
            get { return _uPlayerUID; }
            set { _uPlayerUID = value; }
        }
        private uint _uSceneID;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"uSceneID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint uSceneID
        {
            get { return _uSceneID; }
            set { _uSceneID = value; }
        }
        /// <summary>
        /// pos, forward and faceForward follow the same null rule as in InitFighterDataBase: null
        /// is not written and reads back as null.
        /// </summary>
        private CoolVector3 _pos;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public CoolVector3 pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private CoolVector3 _forward;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"forward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public CoolVector3 forward
        {
            get { return _forward; }
            set { _forward = value; }
        }
        private CoolVector3 _faceForward;
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"faceForward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public CoolVector3 faceForward
        {
            get { return _faceForward; }
            set { _faceForward = value; }
        }
        private int _nPlayerTblDataID;
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"nPlayerTblDataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int nPlayerTblDataID
        {
            get { return _nPlayerTblDataID; }
            set { _nPlayerTblDataID = value; }
        }
        private float _fMoveSpeed;
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"fMoveSpeed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue((float)0)]
        public float fMoveSpeed
        {
            get { return _fMoveSpeed; }
            set { _fMoveSpeed = value; }
        }
        private bool _bIsDead;
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"bIsDead", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(false)]
        public bool bIsDead
        {
            get { return _bIsDead; }
            set { _bIsDead = value; }
        }
        /// <summary>
        /// As in InitFighterDataBase, the Stand initializer must stay equal to the DefaultValue for
        /// an omitted posture to read back correctly.
        /// </summary>
        private PostureState _postureState = PostureState.Stand;
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"postureState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(PostureState.Stand)]
        public PostureState postureState
        {
            get { return _postureState; }
            set { _postureState = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_Disappear")]
    public partial class F2C_Disappear : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries an object id and a scene id. When both are 0, the message is empty on the wire.
        /// </summary>
        private uint _uObjID;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"uObjID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint uObjID
        {
            get { return _uObjID; }
            set { _uObjID = value; }
        }
        private uint _uSceneID;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"uSceneID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint uSceneID
        {
            get { return _uSceneID; }
            set { _uSceneID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_FighterDead")]
    public partial class F2C_FighterDead : global::ProtoBuf.IExtensible
    {
        private uint _uObjID;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"uObjID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint uObjID
        {
            get { return _uObjID; }
            set { _uObjID = value; }
        }
        /// <summary>
        /// Initialized to KillByOtherFighter to match the DefaultValue. A death of that kind
        /// therefore sends no eReason field, and the receiver still reads KillByOtherFighter.
        /// </summary>
        private DeadReason _eReason = DeadReason.KillByOtherFighter;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"eReason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(DeadReason.KillByOtherFighter)]
        public DeadReason eReason
        {
            get { return _eReason; }
            set { _eReason = value; }
        }
        /// <summary>
        /// A count of 0 is omitted like the other defaults, while a negative count would take ten
        /// bytes under TwosComplement.
        /// </summary>
        private int _nLeftFighterCount;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"nLeftFighterCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int nLeftFighterCount
        {
            get { return _nLeftFighterCount; }
            set { _nLeftFighterCount = value; }
        }
        /// <summary>
        /// szKillerName and szBeKlledName both start as string.Empty to match DefaultValue(""), so
        /// an empty or null name is left out and reads back as "".
        /// </summary>
        private string _szKillerName = string.Empty;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"szKillerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string szKillerName
        {
            get { return _szKillerName; }
            set { _szKillerName = value; }
        }
        private string _szBeKlledName = string.Empty;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"szBeKlledName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string szBeKlledName
        {
            get { return _szBeKlledName; }
            set { _szBeKlledName = value; }
        }
        /// <summary>
        /// The three config ids start at -1 to match DefaultValue(-1), so -1 is never sent and a
        /// receiver reads -1 for any of them the sender left unset. Under TwosComplement, a written
        /// -1 would cost a tag plus ten bytes, while a positive id such as 300 costs a tag plus
        /// two.
        /// </summary>
        private int _nSkillConfigID = -1;
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"nSkillConfigID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(-1)]
        public int nSkillConfigID
        {
            get { return _nSkillConfigID; }
            set { _nSkillConfigID = value; }
        }
        private int _nBuffConfigID = -1;
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"nBuffConfigID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(-1)]
        public int nBuffConfigID
        {
            get { return _nBuffConfigID; }
            set { _nBuffConfigID = value; }
        }
        private int _nCollisionConfigID = -1;
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"nCollisionConfigID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(-1)]
        public int nCollisionConfigID
        {
            get { return _nCollisionConfigID; }
            set { _nCollisionConfigID = value; }
        }
        private ulong _uFighterUID;
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"uFighterUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((ulong)0)]
        public ulong uFighterUID
        {
            get { return _uFighterUID; }
            set { _uFighterUID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"F2C_Winner")]
    public partial class F2C_Winner : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// F2C_Winner carries one ulong. A winner uid of 0 equals the default, so that message is
        /// empty on the wire and reads back as 0.
        /// </summary>
        private ulong _uWinnerUID;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"uWinnerUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((ulong)0)]
        public ulong uWinnerUID
        {
            get { return _uWinnerUID; }
            set { _uWinnerUID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"FighterDBData")]
    public partial class FighterDBData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// FighterDBData is the one contract in this file whose fields are all required, so each is
        /// written even when it is 0. Its numbers run from 1 to 4.
        /// </summary>
        private int _nPlayerTblId;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"nPlayerTblId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nPlayerTblId
        {
            get { return _nPlayerTblId; }
            set { _nPlayerTblId = value; }
        }
        private ulong _uRoleUID;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"uRoleUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong uRoleUID
        {
            get { return _uRoleUID; }
            set { _uRoleUID = value; }
        }
        /// <summary>
        /// verifyCode is required field 3 here and always written, while C2F_FighterLogin carries
        /// uVerifyCode as optional field 3 that is dropped at 0.
        /// </summary>
        private uint _verifyCode;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"verifyCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint verifyCode
        {
            get { return _verifyCode; }
            set { _verifyCode = value; }
        }
        /// <summary>
        /// _name has no initializer, so a new FighterDBData holds null in name until it is
        /// assigned.
        /// </summary>
        private string _name;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
