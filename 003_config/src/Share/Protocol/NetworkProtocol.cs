/*
 * Declares the protobuf-net message contracts used by Cool.Share.Protocol code. They cover object
 * ids with 2D and 3D vectors and speeds, position corrections, facing targets, actor state,
 * numeric property updates, safe-area data, tip and notice text, and hero selection. Each class is
 * a plain holder whose properties read and write a private backing field. The ProtoMember tag on
 * each property, not its name or source order, fixes where the value sits on the wire. Messages
 * nest by reference: C2F_FighterMove embeds a C2F_FighterAjustPosition, and
 * F2C_SyncReconnectUpdateProperty holds a list of F2C_SyncProperty. Every class implements
 * IExtensible, so fields with tags it does not declare are kept on read and written back on
 * re-serialization.
 */
namespace Cool.Share.Protocol
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;

    /// <summary>
    /// Combines a moving flag, a 2D direction, a speed, an optional nested position correction and
    /// a repeated list of 3D points for one object id. Unset optional fields cost nothing on the
    /// wire, so a message with only bIsMoving = true and uObjID = 300 encodes as five bytes: 0x08
    /// 0x01 0x28 0xAC 0x02.
    /// </summary>
    [Serializable, ProtoContract(Name="C2F_FighterMove")]
    public class C2F_FighterMove : IExtensible
    {
        /// <summary>
        /// Backing fields start at their CLR defaults (false, null, 0), which match each property's
        /// DefaultValue, so a fresh instance serializes to an empty body apart from any extension
        /// data.
        /// </summary>
        private bool _bIsMoving;
        private CoolVector2 _dir;
        private float _fMoveSpeed;
        private C2F_FighterAjustPosition _AjustMsg;
        private uint _uObjID;
        /// <summary>
        /// Storage for fields with unknown tags; it stays null until GetExtensionObject is asked to
        /// create it.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and created with the instance, so PosList is never null. Deserialization adds
        /// to this list rather than replacing it, so reading into an already filled instance
        /// appends points.
        /// </summary>
        private readonly List<CoolVector3> _PosList = new List<CoolVector3>();

        /// <summary>
        /// With IsRequired=false and DefaultValue(false), false is left off the wire, and a reader
        /// that sees no field 1 keeps false.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="bIsMoving", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool bIsMoving
        {
            get
            {
                return this._bIsMoving;
            }
            set
            {
                this._bIsMoving = value;
            }
        }

        /// <summary>
        /// Nested message written length-delimited under tag 2. A null dir writes nothing, and
        /// after reading a message without it the property stays null, so readers must check before
        /// use.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="dir", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector2 dir
        {
            get
            {
                return this._dir;
            }
            set
            {
                this._dir = value;
            }
        }

        /// <summary>
        /// FixedSize writes the float as four little-endian bytes after key byte 0x1D (tag 3, wire
        /// type 5) instead of as a varint; 0f is skipped because it equals the default.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="fMoveSpeed", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float fMoveSpeed
        {
            get
            {
                return this._fMoveSpeed;
            }
            set
            {
                this._fMoveSpeed = value;
            }
        }

        /// <summary>
        /// Embeds a whole C2F_FighterAjustPosition, including its own uObjID, under key byte 0x22
        /// (tag 4, length-delimited). An empty nested instance that is set still costs two bytes:
        /// the key and a zero length.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="AjustMsg", DataFormat=DataFormat.Default), DefaultValue(null)]
        public C2F_FighterAjustPosition AjustMsg
        {
            get
            {
                return this._AjustMsg;
            }
            set
            {
                this._AjustMsg = value;
            }
        }

        /// <summary>
        /// For an unsigned field TwosComplement is an ordinary varint: values below 128 take one
        /// byte, and 300 takes two (0xAC 0x02). Zero is treated as unset and omitted.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="uObjID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uObjID
        {
            get
            {
                return this._uObjID;
            }
            set
            {
                this._uObjID = value;
            }
        }

        /// <summary>
        /// No setter, so callers fill the existing list. Each element is written as its own
        /// length-delimited entry under tag 6, in list order, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(6, Name="PosList", DataFormat=DataFormat.Default)]
        public List<CoolVector3> PosList
        {
            get
            {
                return this._PosList;
            }
        }

        /// <summary>
        /// With createIfMissing false, this lets the serializer look for unknown fields without
        /// allocating. With true, it creates the store in extensionObject on first use, and later
        /// calls return that same store.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries an id, speed, current 2D position, a repeated list of 2D points and a direction. Dir
    /// has tag 5 though it is declared after PosList (tag 4). Moving properties around in source
    /// changes nothing on the wire, but changing a tag number breaks decoding by peers that use the
    /// old one.
    /// </summary>
    [Serializable, ProtoContract(Name="C2F_MovePosList")]
    public class C2F_MovePosList : IExtensible
    {
        private uint _uObjID;
        private float _fMoveSpeed;
        private CoolVector2 _CurrPos;
        private CoolVector2 _Dir;
        private IExtension extensionObject;
        /// <summary>
        /// Never null. Elements here are CoolVector2, while C2F_FighterMove.PosList holds
        /// CoolVector3, so the two lists cannot be copied into each other.
        /// </summary>
        private readonly List<CoolVector2> _PosList = new List<CoolVector2>();

        /// <summary>
        /// The id is field 1 here but field 5 in C2F_FighterMove, so each contract has to be
        /// decoded with its own class.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="uObjID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uObjID
        {
            get
            {
                return this._uObjID;
            }
            set
            {
                this._uObjID = value;
            }
        }

        /// <summary>
        /// A speed of 0f is omitted; any other value costs five bytes: key 0x15 (tag 2, wire type
        /// 5) plus four float bytes.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="fMoveSpeed", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float fMoveSpeed
        {
            get
            {
                return this._fMoveSpeed;
            }
            set
            {
                this._fMoveSpeed = value;
            }
        }

        /// <summary>
        /// Readers of a message without field 3 see null here, not a zero vector.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="CurrPos", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector2 CurrPos
        {
            get
            {
                return this._CurrPos;
            }
            set
            {
                this._CurrPos = value;
            }
        }

        /// <summary>
        /// Appended to on read and written one element per entry under tag 4; empty writes nothing.
        /// </summary>
        [ProtoMember(4, Name="PosList", DataFormat=DataFormat.Default)]
        public List<CoolVector2> PosList
        {
            get
            {
                return this._PosList;
            }
        }

        /// <summary>
        /// Same null handling as CurrPos: absent on the wire means null after reading.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="Dir", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector2 Dir
        {
            get
            {
                return this._Dir;
            }
            set
            {
                this._Dir = value;
            }
        }

        /// <summary>
        /// Same lazily created unknown-field store as the other messages.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Pairs an object id with a single 2D position. A body with neither field set is empty and
    /// reads back as uObjID 0 and CurrPos null.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_ForceFighterPosition")]
    public class F2C_ForceFighterPosition : IExtensible
    {
        private uint _uObjID;
        private CoolVector2 _CurrPos;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="uObjID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uObjID
        {
            get
            {
                return this._uObjID;
            }
            set
            {
                this._uObjID = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="CurrPos", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector2 CurrPos
        {
            get
            {
                return this._CurrPos;
            }
            set
            {
                this._CurrPos = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same fields and tags as F2C_ForceFighterPosition (uObjID 1, CurrPos 2), so equal values give
    /// identical bytes. The receiver must learn which message it has from outside the payload,
    /// since protobuf carries no type name.
    /// </summary>
    [Serializable, ProtoContract(Name="C2F_StopMove")]
    public class C2F_StopMove : IExtensible
    {
        private uint _uObjID;
        private CoolVector2 _CurrPos;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="uObjID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uObjID
        {
            get
            {
                return this._uObjID;
            }
            set
            {
                this._uObjID = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="CurrPos", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector2 CurrPos
        {
            get
            {
                return this._CurrPos;
            }
            set
            {
                this._CurrPos = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Position snapshot with a sequence number and a millisecond time value, sent on its own or
    /// nested inside C2F_FighterMove.AjustMsg.
    /// </summary>
    [Serializable, ProtoContract(Name="C2F_FighterAjustPosition")]
    public class C2F_FighterAjustPosition : IExtensible
    {
        private int _nAjustPosSeq;
        private CoolVector3 _Position;
        private long _nUnixTimeMS;
        private uint _uObjID;
        private IExtension extensionObject;

        /// <summary>
        /// TwosComplement on a signed int writes a plain varint, so 0 is omitted as the default and
        /// a negative value such as -1 takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="nAjustPosSeq", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int nAjustPosSeq
        {
            get
            {
                return this._nAjustPosSeq;
            }
            set
            {
                this._nAjustPosSeq = value;
            }
        }

        /// <summary>
        /// A 3D vector here, while the stop and force-position messages use 2D CurrPos values.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="Position", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector3 Position
        {
            get
            {
                return this._Position;
            }
            set
            {
                this._Position = value;
            }
        }

        /// <summary>
        /// A long varint: values up to 2^42 - 1 (about 4.4e12) fit in six bytes, and 0 is omitted
        /// as the default.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="nUnixTimeMS", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public long nUnixTimeMS
        {
            get
            {
                return this._nUnixTimeMS;
            }
            set
            {
                this._nUnixTimeMS = value;
            }
        }

        /// <summary>
        /// The id is the last tag here, while most other messages here put uObjID at field 1.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="uObjID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uObjID
        {
            get
            {
                return this._uObjID;
            }
            set
            {
                this._uObjID = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds an id, a change flag and a 3D facing vector. A bIsChangeFace of false is not written,
    /// so an explicit false and an absent field both read as false.
    /// </summary>
    [Serializable, ProtoContract(Name="FighterChangeFace")]
    public class FighterChangeFace : IExtensible
    {
        private uint _uObjID;
        private bool _bIsChangeFace;
        private CoolVector3 _FaceForward;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="uObjID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uObjID
        {
            get
            {
                return this._uObjID;
            }
            set
            {
                this._uObjID = value;
            }
        }

        /// <summary>
        /// Key 0x10 (tag 2, varint) followed by 0x01 when true; nothing at all when false.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="bIsChangeFace", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool bIsChangeFace
        {
            get
            {
                return this._bIsChangeFace;
            }
            set
            {
                this._bIsChangeFace = value;
            }
        }

        /// <summary>
        /// Null when absent: a sender that sets bIsChangeFace true but leaves this null produces a
        /// message whose vector is null on the reader.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="FaceForward", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector3 FaceForward
        {
            get
            {
                return this._FaceForward;
            }
            set
            {
                this._FaceForward = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries only a target id with no uObjID of its own. A target id of 0 is omitted, and an
    /// empty body reads back as 0.
    /// </summary>
    [Serializable, ProtoContract(Name="C2F_FighterFaceTarget")]
    public class C2F_FighterFaceTarget : IExtensible
    {
        private uint _uFaceTargetID;
        private IExtension extensionObject;

        /// <summary>
        /// Key 0x08 then the varint of the id; an id of 1 encodes as 0x08 0x01.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="uFaceTargetID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uFaceTargetID
        {
            get
            {
                return this._uFaceTargetID;
            }
            set
            {
                this._uFaceTargetID = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Keeps the target at tag 2 and puts the object id at tag 1. Bytes of C2F_FighterFaceTarget
    /// read into this class would therefore land in uObjID, not uFaceTargetID.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_FighterFaceTarget")]
    public class F2C_FighterFaceTarget : IExtensible
    {
        private uint _uObjID;
        private uint _uFaceTargetID;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="uObjID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uObjID
        {
            get
            {
                return this._uObjID;
            }
            set
            {
                this._uObjID = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="uFaceTargetID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uFaceTargetID
        {
            get
            {
                return this._uFaceTargetID;
            }
            set
            {
                this._uFaceTargetID = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Position, forward vector and speed for one object. Each field is an independent optional, so
    /// a sender may fill just one, and the reader sees null or 0f for the rest.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_LogicGameObjMove")]
    public class F2C_LogicGameObjMove : IExtensible
    {
        private uint _uObjID;
        private CoolVector3 _position;
        private CoolVector3 _forward;
        private float _speed;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="uObjID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uObjID
        {
            get
            {
                return this._uObjID;
            }
            set
            {
                this._uObjID = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="position", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector3 position
        {
            get
            {
                return this._position;
            }
            set
            {
                this._position = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="forward", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector3 forward
        {
            get
            {
                return this._forward;
            }
            set
            {
                this._forward = value;
            }
        }

        /// <summary>
        /// Float under key 0x25 (tag 4, wire type 5). A speed of 0f is omitted, and readers get 0f
        /// either way.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="speed", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float speed
        {
            get
            {
                return this._speed;
            }
            set
            {
                this._speed = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Uses the same tags 1 and 2 as F2C_LogicGameObjMove. Its bytes decode as a move message with
    /// null forward and zero speed, and in the other direction forward and speed are kept as
    /// unknown extension data.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_LogicGameObjStopMove")]
    public class F2C_LogicGameObjStopMove : IExtensible
    {
        private uint _uObjID;
        private CoolVector3 _position;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="uObjID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uObjID
        {
            get
            {
                return this._uObjID;
            }
            set
            {
                this._uObjID = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="position", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector3 position
        {
            get
            {
                return this._position;
            }
            set
            {
                this._position = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The single field is required with no DefaultValue, so state is written on every
    /// serialization, even when it holds the zero value.
    /// </summary>
    [Serializable, ProtoContract(Name="C2F_ChangeActorState")]
    public class C2F_ChangeActorState : IExtensible
    {
        private PostureState _state;
        private IExtension extensionObject;

        /// <summary>
        /// Written as key 0x08 followed by the varint of the state value.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="state", DataFormat=DataFormat.TwosComplement)]
        public PostureState state
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Adds a player id at tag 1 and moves state to tag 2. Both are required, so even playerid 0 is
    /// written as 0x08 0x00.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_ChangeActorState")]
    public class F2C_ChangeActorState : IExtensible
    {
        private uint _playerid;
        private PostureState _state;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="playerid", DataFormat=DataFormat.TwosComplement)]
        public uint playerid
        {
            get
            {
                return this._playerid;
            }
            set
            {
                this._playerid = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="state", DataFormat=DataFormat.TwosComplement)]
        public PostureState state
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Tags 1 to 3 match F2C_LogicGameObjMove. Tag 4 here is a nested vector, while the move
    /// message uses a fixed 32-bit float there, so the two layouts disagree in wire type at tag 4.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_LogicGameObjPosAndFace")]
    public class F2C_LogicGameObjPosAndFace : IExtensible
    {
        private uint _uObjID;
        private CoolVector3 _position;
        private CoolVector3 _forward;
        private CoolVector3 _faceForward;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="uObjID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uObjID
        {
            get
            {
                return this._uObjID;
            }
            set
            {
                this._uObjID = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="position", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector3 position
        {
            get
            {
                return this._position;
            }
            set
            {
                this._position = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="forward", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector3 forward
        {
            get
            {
                return this._forward;
            }
            set
            {
                this._forward = value;
            }
        }

        /// <summary>
        /// Length-delimited under key 0x22; null writes nothing and reads back as null.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="faceForward", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector3 faceForward
        {
            get
            {
                return this._faceForward;
            }
            set
            {
                this._faceForward = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Pairs a numeric tip id with text. A tipID of 0 and an empty content are both omitted.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_TipContent")]
    public class F2C_TipContent : IExtensible
    {
        private int _tipID;
        /// <summary>
        /// Starts as string.Empty to match DefaultValue(""), so a reader of a message without field
        /// 2 gets "" rather than null.
        /// </summary>
        private string _content = string.Empty;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="tipID", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int tipID
        {
            get
            {
                return this._tipID;
            }
            set
            {
                this._tipID = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="content", DataFormat=DataFormat.Default), DefaultValue("")]
        public string content
        {
            get
            {
                return this._content;
            }
            set
            {
                // A null assigned here is skipped on write, so the receiving instance keeps its
                // initial "".
                this._content = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One required string. A new instance holds null until msg is set.
    /// </summary>
    [Serializable, ProtoContract(Name="L2C_Notice")]
    public class L2C_Notice : IExtensible
    {
        private string _msg;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="msg", DataFormat=DataFormat.Default)]
        public string msg
        {
            get
            {
                return this._msg;
            }
            set
            {
                this._msg = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reports one property value for a player. playerid, propType and curValue are required and
    /// always written, while psInfo is an optional nested message left null when absent. With
    /// playerid 1, propType 2 and curValue 0f the body is 0x08 0x01 0x10 0x02 0x1D followed by four
    /// zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_UpdateProperty")]
    public class F2C_UpdateProperty : IExtensible
    {
        private uint _playerid;
        private int _propType;
        private float _curValue;
        private ProtoSourceInfo _psInfo;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="playerid", DataFormat=DataFormat.TwosComplement)]
        public uint playerid
        {
            get
            {
                return this._playerid;
            }
            set
            {
                this._playerid = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="propType", DataFormat=DataFormat.TwosComplement)]
        public int propType
        {
            get
            {
                return this._propType;
            }
            set
            {
                this._propType = value;
            }
        }

        /// <summary>
        /// Required float: even 0f is written as key 0x1D and four bytes.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="curValue", DataFormat=DataFormat.FixedSize)]
        public float curValue
        {
            get
            {
                return this._curValue;
            }
            set
            {
                this._curValue = value;
            }
        }

        /// <summary>
        /// Optional nested ProtoSourceInfo under key 0x22; null writes nothing.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="psInfo", DataFormat=DataFormat.Default), DefaultValue(null)]
        public ProtoSourceInfo psInfo
        {
            get
            {
                return this._psInfo;
            }
            set
            {
                this._psInfo = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The same propType and curValue pair as F2C_UpdateProperty, but at tags 1 and 2 and without a
    /// player id. It is the element type of F2C_SyncReconnectUpdateProperty.updatePropertyList.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_SyncProperty")]
    public class F2C_SyncProperty : IExtensible
    {
        private int _propType;
        private float _curValue;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="propType", DataFormat=DataFormat.TwosComplement)]
        public int propType
        {
            get
            {
                return this._propType;
            }
            set
            {
                this._propType = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="curValue", DataFormat=DataFormat.FixedSize)]
        public float curValue
        {
            get
            {
                return this._curValue;
            }
            set
            {
                this._curValue = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Batches many F2C_SyncProperty entries under one required player id. Each entry is a
    /// length-delimited element under tag 2, and an empty list writes only the player id.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_SyncReconnectUpdateProperty")]
    public class F2C_SyncReconnectUpdateProperty : IExtensible
    {
        private uint _playerid;
        private IExtension extensionObject;
        /// <summary>
        /// Readonly list created with the instance. Deserializing into an instance that already
        /// holds entries appends, so a reused instance keeps its old entries plus the new ones.
        /// </summary>
        private readonly List<F2C_SyncProperty> _updatePropertyList = new List<F2C_SyncProperty>();

        [ProtoMember(1, IsRequired=true, Name="playerid", DataFormat=DataFormat.TwosComplement)]
        public uint playerid
        {
            get
            {
                return this._playerid;
            }
            set
            {
                this._playerid = value;
            }
        }

        [ProtoMember(2, Name="updatePropertyList", DataFormat=DataFormat.Default)]
        public List<F2C_SyncProperty> updatePropertyList
        {
            get
            {
                return this._updatePropertyList;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two 2D centers, a radius, a config id, two flags and two integer time values in one message.
    /// Every field is optional with a zero-like default, so 0, false, 0f and null all vanish from
    /// the wire and come back as those same defaults. A leftSecond of 0 cannot be told apart from
    /// one that was never sent.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_SafeAreaData")]
    public class F2C_SafeAreaData : IExtensible
    {
        /// <summary>
        /// All backing fields start equal to their DefaultValue attributes, so a fresh instance
        /// writes an empty body.
        /// </summary>
        private CoolVector2 _whiteCenter;
        private CoolVector2 _blueCenter;
        private float _blueRadius;
        private int _currSafeAreaConfigID;
        private bool _isLastArea;
        private int _startTime;
        private bool _isFinished;
        private int _leftSecond;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="whiteCenter", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector2 whiteCenter
        {
            get
            {
                return this._whiteCenter;
            }
            set
            {
                this._whiteCenter = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="blueCenter", DataFormat=DataFormat.Default), DefaultValue(null)]
        public CoolVector2 blueCenter
        {
            get
            {
                return this._blueCenter;
            }
            set
            {
                this._blueCenter = value;
            }
        }

        /// <summary>
        /// Float under key 0x1D (tag 3, wire type 5); a radius of 0f is omitted.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="blueRadius", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float blueRadius
        {
            get
            {
                return this._blueRadius;
            }
            set
            {
                this._blueRadius = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="currSafeAreaConfigID", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int currSafeAreaConfigID
        {
            get
            {
                return this._currSafeAreaConfigID;
            }
            set
            {
                this._currSafeAreaConfigID = value;
            }
        }

        [ProtoMember(5, IsRequired=false, Name="isLastArea", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool isLastArea
        {
            get
            {
                return this._isLastArea;
            }
            set
            {
                this._isLastArea = value;
            }
        }

        /// <summary>
        /// Int fields use varints: a startTime of 1000 takes two bytes (0xE8 0x07) after key byte
        /// 0x30 (tag 6).
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="startTime", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int startTime
        {
            get
            {
                return this._startTime;
            }
            set
            {
                this._startTime = value;
            }
        }

        [ProtoMember(7, IsRequired=false, Name="isFinished", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool isFinished
        {
            get
            {
                return this._isFinished;
            }
            set
            {
                this._isFinished = value;
            }
        }

        [ProtoMember(8, IsRequired=false, Name="leftSecond", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int leftSecond
        {
            get
            {
                return this._leftSecond;
            }
            set
            {
                this._leftSecond = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Single flag. When outOfSafeArea is false nothing is written, so the body is empty and still
    /// reads back as false.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_PlayerSafeArea")]
    public class F2C_PlayerSafeArea : IExtensible
    {
        private bool _outOfSafeArea;
        private IExtension extensionObject;

        /// <summary>
        /// When true, the body is two bytes: 0x08 0x01.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="outOfSafeArea", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool outOfSafeArea
        {
            get
            {
                return this._outOfSafeArea;
            }
            set
            {
                this._outOfSafeArea = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Both fields are required and written on every serialization. playerName has no initializer,
    /// so a new instance holds null until it is assigned.
    /// </summary>
    [Serializable, ProtoContract(Name="C2F_SelectHero")]
    public class C2F_SelectHero : IExtensible
    {
        private int _playerConfigId;
        private string _playerName;
        private IExtension extensionObject;

        /// <summary>
        /// Being required, a playerConfigId of 0 is still emitted, as 0x08 0x00.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="playerConfigId", DataFormat=DataFormat.TwosComplement)]
        public int playerConfigId
        {
            get
            {
                return this._playerConfigId;
            }
            set
            {
                this._playerConfigId = value;
            }
        }

        /// <summary>
        /// Length-delimited string under key 0x12 (tag 2): a length prefix, then the UTF-8 bytes.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="playerName", DataFormat=DataFormat.Default)]
        public string playerName
        {
            get
            {
                return this._playerName;
            }
            set
            {
                this._playerName = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
