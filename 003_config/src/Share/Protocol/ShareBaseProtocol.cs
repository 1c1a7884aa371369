/*
 * Message classes for protobuf-net. Each property wraps a private field and carries a ProtoMember
 * tag, wire format and default. Each class implements IExtensible, so fields it does not know are
 * kept in extensionObject and can be written back. Optional members whose value equals their
 * DefaultValue are left out when writing, while IsRequired members are always written.
 * CollisionInfo and F2C_Changebuff nest ProtoSourceInfo, and CollisionInfo also nests CoolVector3,
 * as embedded messages.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ProtoBuf;

namespace Cool.Share.Protocol
{
    /// <summary>
    /// One optional string field, tag 1. An empty string is not written, so a fresh instance
    /// encodes to zero bytes.
    /// </summary>
    [Serializable]
    [ProtoContract(Name="C2F_GMCommond")]
    public class C2F_GMCommond : IExtensible
    {
        /// <summary>
        /// Stays null until GetExtensionObject is called with createIfMissing true; it then holds
        /// fields that map to no ProtoMember.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Initialized to match DefaultValue(""), so an untouched message omits tag 1.
        /// </summary>
        private string _strCommond = string.Empty;
        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="strCommond", DataFormat=DataFormat.Default)]
        public string strCommond
        {
            get
            {
                return this._strCommond;
            }
            set
            {
                this._strCommond = value;
            }
        }
        /// <summary>
        /// Explicit interface implementation, so the extension store is reached only through
        /// IExtensible and not through the class's public members.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Five fields, tags 1 to 5, all marked required, so each is written on every serialization
    /// even when it is zero.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_Changebuff")]
    public class F2C_Changebuff : IExtensible
    {
        private uint _playerid;

        private int _buffID;

        private int _buffConfigID;

        private E_ChangeBuff _eChangeBuffType;

        private ProtoSourceInfo _psInfo;

        private IExtension extensionObject;
        /// <summary>
        /// TwosComplement makes protobuf-net write this uint as a plain varint, so a value under
        /// 128 takes one byte.
        /// </summary>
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
        /// <summary>
        /// A negative int in TwosComplement format is sign-extended to ten varint bytes.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="buffID", DataFormat=DataFormat.TwosComplement)]
        public int buffID
        {
            get
            {
                return this._buffID;
            }
            set
            {
                this._buffID = value;
            }
        }

        /// <summary>
        /// Required like its neighbours, so a zero is still written.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="buffConfigID", DataFormat=DataFormat.TwosComplement)]
        public int buffConfigID
        {
            get
            {
                return this._buffConfigID;
            }
            set
            {
                this._buffConfigID = value;
            }
        }

        /// <summary>
        /// The enum is written as its underlying integer value.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="eChangeBuffType", DataFormat=DataFormat.TwosComplement)]
        public E_ChangeBuff eChangeBuffType
        {
            get
            {
                return this._eChangeBuffType;
            }
            set
            {
                this._eChangeBuffType = value;
            }
        }

        /// <summary>
        /// The Default format for a class type means an embedded, length-delimited message.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="psInfo", DataFormat=DataFormat.Default)]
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
    /// Holds a repeated list of F2C_Changebuff under tag 1; an empty list writes nothing.
    /// </summary>
    [Serializable]
    [ProtoContract(Name="F2C_SyncReconnectChangeBuff")]
    public class F2C_SyncReconnectChangeBuff : IExtensible
    {
        private IExtension extensionObject;

        /// <summary>
        /// Readonly with only a getter, so protobuf-net adds decoded items into this existing list,
        /// and senders fill it with Add rather than assigning a new list.
        /// </summary>
        private readonly System.Collections.Generic.List<F2C_Changebuff> _changeBuffList = new System.Collections.Generic.List<F2C_Changebuff>();
        /// <summary>
        /// Each element is written as its own tag-1 entry holding an embedded F2C_Changebuff.
        /// </summary>
        [ProtoMember(1, Name="changeBuffList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<F2C_Changebuff> changeBuffList
        {
            get
            {
                return this._changeBuffList;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Same single-field layout as C2F_ChangeScene and C2F_EnterScene: an optional int in tag 1,
    /// with 0 treated as absent.
    /// </summary>
    [Serializable]
    [ProtoContract(Name="F2C_ChangeScene")]
    public class F2C_ChangeScene : IExtensible
    {

        private IExtension extensionObject;

        /// <summary>
        /// A value of 0 is omitted on the wire and reads back as 0 from this initializer.
        /// </summary>
        private int _nSceneTblID = 0;
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="nSceneTblID", DataFormat=DataFormat.TwosComplement)]
        public int nSceneTblID
        {
            get
            {
                return this._nSceneTblID;
            }
            set
            {
                this._nSceneTblID = value;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

    }
    /// <summary>
    /// Same contract shape as F2C_ChangeScene under its own name, so the two encode identically but
    /// are distinct types.
    /// </summary>
    [Serializable]
    [ProtoContract(Name="C2F_ChangeScene")]
    public class C2F_ChangeScene : IExtensible
    {

        private IExtension extensionObject;
        private int _nSceneTblID = 0;
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="nSceneTblID", DataFormat=DataFormat.TwosComplement)]
        public int nSceneTblID
        {
            get
            {
                return this._nSceneTblID;
            }
            set
            {
                this._nSceneTblID = value;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

    }
    [Serializable]
    [ProtoContract(Name="C2F_EnterScene")]
    public class C2F_EnterScene : IExtensible
    {
        private IExtension extensionObject;
        private int _nSceneTblID = 0;
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="nSceneTblID", DataFormat=DataFormat.TwosComplement)]
        public int nSceneTblID
        {
            get
            {
                return this._nSceneTblID;
            }
            set
            {
                this._nSceneTblID = value;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

    }
    /// <summary>
    /// Reply carrying a single Errno in tag 1.
    /// </summary>
    [Serializable]
    [ProtoContract(Name="F2C_EnterSceneResult")]
    public class F2C_EnterSceneResult : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// The initializer and DefaultValue agree on FAILED, so FAILED is omitted when writing and
        /// a message without tag 1 reads back as FAILED. Any other code has to be sent explicitly.
        /// </summary>
        private Errno _errno = Errno.FAILED;
        [DefaultValue(Errno.FAILED), ProtoMember(1, IsRequired=false, Name="errno", DataFormat=DataFormat.TwosComplement)]
        public Errno errno
        {
            get
            {
                return this._errno;
            }
            set
            {
                this._errno = value;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Twelve optional fields, tags 1 to 12, with a nested ProtoSourceInfo and four CoolVector3
    /// messages for the geometry.
    /// </summary>
    [Serializable]
    [ProtoContract(Name="CollisionInfo")]
    public class CollisionInfo : IExtensible
    {

        private IExtension extensionObject;

        private uint _uConfigUID = 0u;

        private uint _uObjID = 0u;

        /// <summary>
        /// No initializer, so a new instance starts at the enum's zero value. On write, a value
        /// equal to E_Add is left out.
        /// </summary>
        private E_CollisionInfo _eStatus;

        private ulong _uTargetID = 0;

        private ProtoSourceInfo _psInfo = null;

        /// <summary>
        /// The four vector fields start null, and a null embedded message is not written.
        /// </summary>
        private CoolVector3 _pos = null;

        private CoolVector3 _dir = null;

        private CoolVector3 _hitPos = null;

        private CoolVector3 _hitPosOffsetWithTarget = null;

        private float _dist = 0f;

        private uint _uWorldID = 0u;

        private bool _isHit = false;
        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="uConfigUID", DataFormat=DataFormat.TwosComplement)]
        public uint uConfigUID
        {
            get
            {
                return this._uConfigUID;
            }
            set
            {
                this._uConfigUID = value;
            }
        }
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="uObjID", DataFormat=DataFormat.TwosComplement)]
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
        [DefaultValue(E_CollisionInfo.E_Add), ProtoMember(3, IsRequired=false, Name="eStatus", DataFormat=DataFormat.TwosComplement)]
        public E_CollisionInfo eStatus
        {
            get
            {
                return this._eStatus;
            }
            set
            {
                this._eStatus = value;
            }
        }
        [DefaultValue(0f), ProtoMember(4, IsRequired=false, Name="uTargetID", DataFormat=DataFormat.TwosComplement)]
        public ulong uTargetID
        {
            get
            {
                return this._uTargetID;
            }
            set
            {
                this._uTargetID = value;
            }
        }
        [DefaultValue(null), ProtoMember(5, IsRequired=false, Name="psInfo", DataFormat=DataFormat.Default)]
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
        /// <summary>
        /// The Default format makes the vector an embedded message with its own zero-omitting
        /// fields.
        /// </summary>
        [DefaultValue(null), ProtoMember(6, IsRequired=false, Name="pos", DataFormat=DataFormat.Default)]
        public CoolVector3 pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                this._pos = value;
            }
        }
        [DefaultValue(null), ProtoMember(7, IsRequired=false, Name="dir", DataFormat=DataFormat.Default)]
        public CoolVector3 dir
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
        [DefaultValue(null), ProtoMember(8, IsRequired=false, Name="hitPos", DataFormat=DataFormat.Default)]
        public CoolVector3 hitPos
        {
            get
            {
                return this._hitPos;
            }
            set
            {
                this._hitPos = value;
            }
        }
        [DefaultValue(null), ProtoMember(9, IsRequired=false, Name="hitPosOffsetWithTarget", DataFormat=DataFormat.Default)]
        public CoolVector3 hitPosOffsetWithTarget
        {
            get
            {
                return this._hitPosOffsetWithTarget;
            }
            set
            {
                this._hitPosOffsetWithTarget = value;
            }
        }
        /// <summary>
        /// FixedSize writes the float as a 4-byte value.
        /// </summary>
        [DefaultValue(0f), ProtoMember(10, IsRequired=false, Name="dist", DataFormat=DataFormat.FixedSize)]
        public float dist
        {
            get
            {
                return this._dist;
            }
            set
            {
                this._dist = value;
            }
        }
        [DefaultValue(0L), ProtoMember(11, IsRequired=false, Name="uWorldID", DataFormat=DataFormat.TwosComplement)]
        public uint uWorldID
        {
            get
            {
                return this._uWorldID;
            }
            set
            {
                this._uWorldID = value;
            }
        }
        /// <summary>
        /// false is the default, so only a true hit adds tag 12 to the message.
        /// </summary>
        [DefaultValue(false), ProtoMember(12, IsRequired=false, Name="isHit", DataFormat=DataFormat.Default)]
        public bool isHit
        {
            get
            {
                return this._isHit;
            }
            set
            {
                this._isHit = value;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Three floats in tags 1 to 3, each written as 4 bytes. Zero components are omitted, so (0, 0,
    /// 0) encodes to an empty message and (1, 0, 2) writes only tags 1 and 3.
    /// </summary>
    [Serializable]
    [ProtoContract(Name="CoolVector3")]
    public class CoolVector3 : IExtensible
    {

        private IExtension extensionObject;

        private float _X = 0f;

        private float _Y = 0f;

        private float _Z = 0f;
        [DefaultValue(0f), ProtoMember(1, IsRequired=false, Name="X", DataFormat=DataFormat.FixedSize)]
        public float X
        {
            get
            {
                return this._X;
            }
            set
            {
                this._X = value;
            }
        }
        [DefaultValue(0f), ProtoMember(2, IsRequired=false, Name="Y", DataFormat=DataFormat.FixedSize)]
        public float Y
        {
            get
            {
                return this._Y;
            }
            set
            {
                this._Y = value;
            }
        }
        [DefaultValue(0f), ProtoMember(3, IsRequired=false, Name="Z", DataFormat=DataFormat.FixedSize)]
        public float Z
        {
            get
            {
                return this._Z;
            }
            set
            {
                this._Z = value;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Two-component counterpart of CoolVector3, with the same fixed 4-byte floats and the same
    /// zero omission.
    /// </summary>
    [Serializable]
    [ProtoContract(Name="CoolVector2")]
    public class CoolVector2 : IExtensible
    {

        private IExtension extensionObject;

        private float _X = 0f;

        private float _Y = 0f;
        [DefaultValue(0f), ProtoMember(1, IsRequired=false, Name="X", DataFormat=DataFormat.FixedSize)]
        public float X
        {
            get
            {
                return this._X;
            }
            set
            {
                this._X = value;
            }
        }
        [DefaultValue(0f), ProtoMember(2, IsRequired=false, Name="Y", DataFormat=DataFormat.FixedSize)]
        public float Y
        {
            get
            {
                return this._Y;
            }
            set
            {
                this._Y = value;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Nested record of a world id, a role uid, a source type and a config uid, all optional,
    /// embedded in F2C_Changebuff and CollisionInfo.
    /// </summary>
    [Serializable]
    [ProtoContract(Name="ProtoSourceInfo")]
    public class ProtoSourceInfo : IExtensible
    {
        private IExtension extensionObject;

        private uint _uWorldID = 0;

        /// <summary>
        /// A ulong written as a varint, which takes up to ten bytes for large values.
        /// </summary>
        private ulong _RoleUID = 0;

        /// <summary>
        /// No initializer, so a new instance starts at the enum's zero value. A value equal to
        /// E_ProtoSourceType.Null is left out when writing.
        /// </summary>
        private E_ProtoSourceType _type;

        private int _configUID = 0;
        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="uWorldID", DataFormat=DataFormat.TwosComplement)]
        public uint uWorldID
        {
            get
            {
                return this._uWorldID;
            }
            set
            {
                this._uWorldID = value;
            }
        }
        [DefaultValue(0f), ProtoMember(2, IsRequired=false, Name="RoleUID", DataFormat=DataFormat.TwosComplement)]
        public ulong RoleUID
        {
            get
            {
                return this._RoleUID;
            }
            set
            {
                this._RoleUID = value;
            }
        }
        [DefaultValue(E_ProtoSourceType.Null), ProtoMember(3, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public E_ProtoSourceType type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        [DefaultValue(0), ProtoMember(4, IsRequired=false, Name="configUID", DataFormat=DataFormat.TwosComplement)]
        public int configUID
        {
            get
            {
                return this._configUID;
            }
            set
            {
                this._configUID = value;
            }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
