/*
 * Declares the message classes that protobuf-net writes to and reads back from protocol buffer
 * bytes. Each class is a plain set of properties over private fields. The ProtoMember tag number
 * on a property identifies its field on the wire; its name and its place in the class do not.
 * Optional scalar and string members carry a DefaultValue that the serializer leaves out when the
 * value equals it, so the field's starting value must match that default for an omitted field to
 * read back unchanged. Some messages embed others, FighterDBData or LogData_Login, as
 * length-prefixed sub-messages. Every class implements IExtensible, so fields with tags it does
 * not map are kept in an extension object and written back out when the object is serialized
 * again.
 */
namespace Cool.Share.Protocol
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Three optional scalars: an instance with ranking, kill and score all at zero serializes to
    /// an empty payload, and the receiver gets those zeros from its own field initial values.
    /// </summary>
    [Serializable, ProtoContract(Name="F2C_DataProfiler")]
    public class F2C_DataProfiler : IExtensible
    {
        private int _ranking;
        private int _kill;
        private float _score;
        /// <summary>
        /// Stores wire fields whose tags this class does not map; it stays null until the
        /// serializer asks for it with createIfMissing set, so an instance built in code carries no
        /// extension data.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Varint encoding: ranking 3 is written as key byte 0x08 and then 0x03, a negative ranking
        /// is sign-extended to 64 bits and takes ten bytes, and 0 matches the DefaultValue and is
        /// not written at all.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="ranking", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int ranking
        {
            get
            {
                return this._ranking;
            }
            set
            {
                this._ranking = value;
            }
        }

        /// <summary>
        /// kill 5 goes out as 0x10 0x05; the key byte is (2 &lt;&lt; 3) | 0 for field 2 with varint
        /// wire type.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="kill", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int kill
        {
            get
            {
                return this._kill;
            }
            set
            {
                this._kill = value;
            }
        }

        /// <summary>
        /// FixedSize makes the float a fixed32: key byte 0x1D, which is (3 &lt;&lt; 3) | 5, then
        /// four little-endian bytes whatever the value; 0f equals the default and is skipped.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="score", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float score
        {
            get
            {
                return this._score;
            }
            set
            {
                this._score = value;
            }
        }

        /// <summary>
        /// Explicit IExtensible implementation that the serializer calls: with createIfMissing true
        /// it creates the store in extensionObject on first use and returns it, and with false it
        /// returns whatever is there, possibly null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// All four fields are optional, so a request whose other fields sit at their defaults
    /// serializes to little more than the nickname field.
    /// </summary>
    [Serializable, ProtoContract(Name="C2L_MatchRequest")]
    public class C2L_MatchRequest : IExtensible
    {
        /// <summary>
        /// Starts at default(MatchType), the enum's zero value. An incoming message without field 1
        /// leaves it there, so a sent MatchType.standard reads back as standard only when standard
        /// is that zero value.
        /// </summary>
        private MatchType _matchType;
        private uint _mapID;
        private uint _nPlayerTblId;
        private IExtension extensionObject;
        /// <summary>
        /// Initialized to string.Empty to match DefaultValue("") below: an empty nickname is not
        /// written, and the receiver's own initializer restores the same empty string instead of
        /// null.
        /// </summary>
        private string _nickName = string.Empty;

        /// <summary>
        /// An enum with TwosComplement goes on the wire as its underlying integer value in a
        /// varint.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="matchType", DataFormat=DataFormat.TwosComplement), DefaultValue(MatchType.standard)]
        public MatchType matchType
        {
            get
            {
                return this._matchType;
            }
            set
            {
                this._matchType = value;
            }
        }

        /// <summary>
        /// Optional, so a map ID of 0 is not sent, and the receiver cannot tell 0 apart from a
        /// request that never set it.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="mapID", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint mapID
        {
            get
            {
                return this._mapID;
            }
            set
            {
                this._mapID = value;
            }
        }

        /// <summary>
        /// A uint with TwosComplement is a plain varint: 300 is written as key 0x18 followed by
        /// 0xAC 0x02.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="nPlayerTblId", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint nPlayerTblId
        {
            get
            {
                return this._nPlayerTblId;
            }
            set
            {
                this._nPlayerTblId = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="nickName", DataFormat=DataFormat.Default), DefaultValue("")]
        public string nickName
        {
            get
            {
                return this._nickName;
            }
            set
            {
                this._nickName = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Has no mapped fields, so it serializes to zero bytes unless extension data was captured; a
    /// receiver can tell it apart from other messages only by information outside this payload.
    /// </summary>
    [Serializable, ProtoContract(Name="L2C_ReconnectionInquiry")]
    public class L2C_ReconnectionInquiry : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same shape as L2C_ReconnectionInquiry, so the two produce identical bytes; only the contract
    /// type chosen at deserialization distinguishes them.
    /// </summary>
    [Serializable, ProtoContract(Name="C2L_ReconnectionInquiry")]
    public class C2L_ReconnectionInquiry : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Another empty payload; bytes holding only unknown tags still deserialize into it, and those
    /// tags are parked in extensionObject.
    /// </summary>
    [Serializable, ProtoContract(Name="C2L_CancelMatch")]
    public class C2L_CancelMatch : IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="L2C_CancelMatchResponse")]
    public class L2C_CancelMatchResponse : IExtensible
    {
        private bool _success;
        private IExtension extensionObject;

        /// <summary>
        /// Optional with default false, so a failure reply is an empty payload and a success is the
        /// two bytes 0x08 0x01; when the field is absent, the receiver gets false from the field's
        /// initial value.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="success", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool success
        {
            get
            {
                return this._success;
            }
            set
            {
                this._success = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Pairs an identifier and a map with a list of players; raceID and mapID are required, and the
    /// list is a repeated field that may be empty.
    /// </summary>
    [Serializable, ProtoContract(Name="L2F_CreateRace")]
    public class L2F_CreateRace : IExtensible
    {
        private string _raceID;
        private uint _mapID;
        private IExtension extensionObject;
        /// <summary>
        /// Created once and exposed without a setter: callers fill it with Add, and protobuf-net
        /// adds decoded entries to this same list, so merging into an instance that already has
        /// entries appends to them.
        /// </summary>
        private readonly List<FighterDBData> _players = new List<FighterDBData>();

        /// <summary>
        /// Required, so the identifier is written on every serialization, even when it is an empty
        /// string.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="raceID", DataFormat=DataFormat.Default)]
        public string raceID
        {
            get
            {
                return this._raceID;
            }
            set
            {
                this._raceID = value;
            }
        }

        /// <summary>
        /// Repeated field: each FighterDBData is written as its own tag-2 entry with key 0x12 and a
        /// length prefix, in list order, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(2, Name="players", DataFormat=DataFormat.Default)]
        public List<FighterDBData> players
        {
            get
            {
                return this._players;
            }
        }

        /// <summary>
        /// Required, so mapID 0 is still written as 0x18 0x00, unlike the optional mapID of
        /// C2L_MatchRequest.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="mapID", DataFormat=DataFormat.TwosComplement)]
        public uint mapID
        {
            get
            {
                return this._mapID;
            }
            set
            {
                this._mapID = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// All five fields are required and so are written on every serialization, zeros and false
    /// included.
    /// </summary>
    [Serializable, ProtoContract(Name="F2L_CreateRaceResponse")]
    public class F2L_CreateRaceResponse : IExtensible
    {
        private string _raceID;
        private bool _success;
        private uint _uWorldID;
        private uint _uCurConnect;
        private string _uuid;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="raceID", DataFormat=DataFormat.Default)]
        public string raceID
        {
            get
            {
                return this._raceID;
            }
            set
            {
                this._raceID = value;
            }
        }

        /// <summary>
        /// A false success is written as 0x10 0x00 rather than omitted, so the receiver always sees
        /// an explicit value.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="success", DataFormat=DataFormat.Default)]
        public bool success
        {
            get
            {
                return this._success;
            }
            set
            {
                this._success = value;
            }
        }

        /// <summary>
        /// A uint goes out as an unsigned varint of one to five bytes; uint.MaxValue takes all
        /// five.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="uWorldID", DataFormat=DataFormat.TwosComplement)]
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

        [ProtoMember(4, IsRequired=true, Name="uCurConnect", DataFormat=DataFormat.TwosComplement)]
        public uint uCurConnect
        {
            get
            {
                return this._uCurConnect;
            }
            set
            {
                this._uCurConnect = value;
            }
        }

        /// <summary>
        /// Strings are written as key 0x2A, a varint byte count of the UTF-8 encoding, then the
        /// bytes; a 36-character ASCII string takes 38 bytes in all.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="uuid", DataFormat=DataFormat.Default)]
        public string uuid
        {
            get
            {
                return this._uuid;
            }
            set
            {
                this._uuid = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Every field is required, and tag 4 embeds a whole FighterDBData as a nested, length-prefixed
    /// message.
    /// </summary>
    [Serializable, ProtoContract(Name="L2C_MatchSuccess")]
    public class L2C_MatchSuccess : IExtensible
    {
        private MatchType _matchType;
        private string _battleServerIP;
        private uint _battleServerPort;
        /// <summary>
        /// Null until assigned; on the receiving side a FighterDBData instance exists only if tag 4
        /// was present in the payload.
        /// </summary>
        private FighterDBData _player;
        private uint _uWorldID;
        private uint _mapID;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="matchType", DataFormat=DataFormat.TwosComplement)]
        public MatchType matchType
        {
            get
            {
                return this._matchType;
            }
            set
            {
                this._matchType = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="battleServerIP", DataFormat=DataFormat.Default)]
        public string battleServerIP
        {
            get
            {
                return this._battleServerIP;
            }
            set
            {
                this._battleServerIP = value;
            }
        }

        /// <summary>
        /// Port travels as an unsigned varint: 8000 becomes 0xC0 0x3E after key 0x18.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="battleServerPort", DataFormat=DataFormat.TwosComplement)]
        public uint battleServerPort
        {
            get
            {
                return this._battleServerPort;
            }
            set
            {
                this._battleServerPort = value;
            }
        }

        /// <summary>
        /// The nested FighterDBData is written as key 0x22, the byte length of its encoding, and
        /// then that encoding.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="player", DataFormat=DataFormat.Default)]
        public FighterDBData player
        {
            get
            {
                return this._player;
            }
            set
            {
                this._player = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="uWorldID", DataFormat=DataFormat.TwosComplement)]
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
        /// Required here, so a zero map ID is written explicitly.
        /// </summary>
        [ProtoMember(6, IsRequired=true, Name="mapID", DataFormat=DataFormat.TwosComplement)]
        public uint mapID
        {
            get
            {
                return this._mapID;
            }
            set
            {
                this._mapID = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Six required fields followed by two optional counters, tags 7 and 8, that are left out when
    /// zero.
    /// </summary>
    [Serializable, ProtoContract(Name="F2L_RaceResult")]
    public class F2L_RaceResult : IExtensible
    {
        private ulong _playerID;
        private int _ranking;
        private int _score;
        private string _raceId;
        private string _uuid;
        private uint _killedPlayer;
        private uint _totalBoxNum;
        private uint _openedBoxNum;
        private IExtension extensionObject;

        /// <summary>
        /// A ulong with TwosComplement is an unsigned varint of up to ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="playerID", DataFormat=DataFormat.TwosComplement)]
        public ulong playerID
        {
            get
            {
                return this._playerID;
            }
            set
            {
                this._playerID = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="ranking", DataFormat=DataFormat.TwosComplement)]
        public int ranking
        {
            get
            {
                return this._ranking;
            }
            set
            {
                this._ranking = value;
            }
        }

        /// <summary>
        /// An integer here, encoded as a varint, unlike the fixed32 float score of
        /// F2C_DataProfiler, so a value moving between the two needs a conversion.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="score", DataFormat=DataFormat.TwosComplement)]
        public int score
        {
            get
            {
                return this._score;
            }
            set
            {
                this._score = value;
            }
        }

        /// <summary>
        /// Spelled raceId, while other messages use raceID; only the tag number matters on the
        /// wire, but code using the property must use this spelling.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="raceId", DataFormat=DataFormat.Default)]
        public string raceId
        {
            get
            {
                return this._raceId;
            }
            set
            {
                this._raceId = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="uuid", DataFormat=DataFormat.Default)]
        public string uuid
        {
            get
            {
                return this._uuid;
            }
            set
            {
                this._uuid = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="killedPlayer", DataFormat=DataFormat.TwosComplement)]
        public uint killedPlayer
        {
            get
            {
                return this._killedPlayer;
            }
            set
            {
                this._killedPlayer = value;
            }
        }

        /// <summary>
        /// Optional with default 0, so a result with no boxes omits tags 7 and 8, and a reader
        /// whose contract lacks those tags keeps them as extension data.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="totalBoxNum", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint totalBoxNum
        {
            get
            {
                return this._totalBoxNum;
            }
            set
            {
                this._totalBoxNum = value;
            }
        }

        /// <summary>
        /// Nothing here ties openedBoxNum to totalBoxNum; any pair of uint values is accepted and
        /// written as given.
        /// </summary>
        [ProtoMember(8, IsRequired=false, Name="openedBoxNum", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint openedBoxNum
        {
            get
            {
                return this._openedBoxNum;
            }
            set
            {
                this._openedBoxNum = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries an opaque byte array alongside three scalar fields; the bytes are written as-is, and
    /// nothing in this class decodes them.
    /// </summary>
    [Serializable, ProtoContract(Name="L2L_Forward")]
    public class L2L_Forward : IExtensible
    {
        private int _type;
        private string _id;
        private int _netid;
        /// <summary>
        /// The setter stores the caller's array reference without copying, so changing the array
        /// after assignment changes what is serialized later.
        /// </summary>
        private byte[] _data;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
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

        [ProtoMember(2, IsRequired=true, Name="id", DataFormat=DataFormat.Default)]
        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// Tags jump from 2 to 5: netid is field 5 with key 0x28 and data is field 6, and any
        /// fields 3 or 4 that arrive are not mapped and land in extensionObject.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name="netid", DataFormat=DataFormat.TwosComplement)]
        public int netid
        {
            get
            {
                return this._netid;
            }
            set
            {
                this._netid = value;
            }
        }

        /// <summary>
        /// Written as key 0x32, a varint length and then the raw bytes; a 300-byte array gets the
        /// length bytes 0xAC 0x02.
        /// </summary>
        [ProtoMember(6, IsRequired=true, Name="data", DataFormat=DataFormat.Default)]
        public byte[] data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="L2L_Register")]
    public class L2L_Register : IExtensible
    {
        /// <summary>
        /// Initialized to string.Empty to match the DefaultValue, so an omitted address reads back
        /// as empty rather than null.
        /// </summary>
        private string _openIp = string.Empty;
        private int _openPort;
        private string _type;
        private string _signCode;
        private string _uuid;
        private uint _uMaxConnect;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="openIp", DataFormat=DataFormat.Default), DefaultValue("")]
        public string openIp
        {
            get
            {
                return this._openIp;
            }
            set
            {
                this._openIp = value;
            }
        }

        /// <summary>
        /// openPort 0 is not written; ports above 127 take two varint bytes, and ports above 16383
        /// take three.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="openPort", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int openPort
        {
            get
            {
                return this._openPort;
            }
            set
            {
                this._openPort = value;
            }
        }

        /// <summary>
        /// type, signCode and uuid are required and are written on every serialization.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="type", DataFormat=DataFormat.Default)]
        public string type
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

        [ProtoMember(4, IsRequired=true, Name="signCode", DataFormat=DataFormat.Default)]
        public string signCode
        {
            get
            {
                return this._signCode;
            }
            set
            {
                this._signCode = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="uuid", DataFormat=DataFormat.Default)]
        public string uuid
        {
            get
            {
                return this._uuid;
            }
            set
            {
                this._uuid = value;
            }
        }

        /// <summary>
        /// Optional, so a zero limit is omitted and the receiver sees 0 from the field's initial
        /// value.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="uMaxConnect", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public uint uMaxConnect
        {
            get
            {
                return this._uMaxConnect;
            }
            set
            {
                this._uMaxConnect = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Both fields are required; playerID is a signed 64-bit varint, so a negative ID takes ten
    /// bytes.
    /// </summary>
    [Serializable, ProtoContract(Name="L2L_KickPlayer")]
    public class L2L_KickPlayer : IExtensible
    {
        private string _uuid;
        private long _playerID;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="uuid", DataFormat=DataFormat.Default)]
        public string uuid
        {
            get
            {
                return this._uuid;
            }
            set
            {
                this._uuid = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="playerID", DataFormat=DataFormat.TwosComplement)]
        public long playerID
        {
            get
            {
                return this._playerID;
            }
            set
            {
                this._playerID = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="L2C_KickPlayer")]
    public class L2C_KickPlayer : IExtensible
    {
        private Errno _reason;
        private IExtension extensionObject;

        /// <summary>
        /// Required, so the reason is written even when it is the enum's zero value.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="reason", DataFormat=DataFormat.TwosComplement)]
        public Errno reason
        {
            get
            {
                return this._reason;
            }
            set
            {
                this._reason = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same three fields and tags as L2L_PlayerLogout, so the bytes of one deserialize cleanly as
    /// the other; only the type chosen by the receiver separates them.
    /// </summary>
    [Serializable, ProtoContract(Name="L2L_PlayerLogin")]
    public class L2L_PlayerLogin : IExtensible
    {
        private string _serverUUID;
        private string _playerUUID;
        private long _playerID;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="serverUUID", DataFormat=DataFormat.Default)]
        public string serverUUID
        {
            get
            {
                return this._serverUUID;
            }
            set
            {
                this._serverUUID = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="playerUUID", DataFormat=DataFormat.Default)]
        public string playerUUID
        {
            get
            {
                return this._playerUUID;
            }
            set
            {
                this._playerUUID = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="playerID", DataFormat=DataFormat.TwosComplement)]
        public long playerID
        {
            get
            {
                return this._playerID;
            }
            set
            {
                this._playerID = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wire layout matches L2L_PlayerLogin: serverUUID at tag 1, playerUUID at tag 2 and playerID
    /// as a varint at tag 3.
    /// </summary>
    [Serializable, ProtoContract(Name="L2L_PlayerLogout")]
    public class L2L_PlayerLogout : IExtensible
    {
        private string _serverUUID;
        private string _playerUUID;
        private long _playerID;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="serverUUID", DataFormat=DataFormat.Default)]
        public string serverUUID
        {
            get
            {
                return this._serverUUID;
            }
            set
            {
                this._serverUUID = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="playerUUID", DataFormat=DataFormat.Default)]
        public string playerUUID
        {
            get
            {
                return this._playerUUID;
            }
            set
            {
                this._playerUUID = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="playerID", DataFormat=DataFormat.TwosComplement)]
        public long playerID
        {
            get
            {
                return this._playerID;
            }
            set
            {
                this._playerID = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Eight required fields, seven strings and one int; it serializes on its own and also as the
    /// nested field 4 of C2L_Login.
    /// </summary>
    [Serializable, ProtoContract(Name="LogData_Login")]
    public class LogData_Login : IExtensible
    {
        private string _version;
        private string _device_type;
        private string _device_res;
        private int _device_os;
        private string _device_ver;
        private string _device_imei;
        private string _network_type;
        private string _network_isp;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="version", DataFormat=DataFormat.Default)]
        public string version
        {
            get
            {
                return this._version;
            }
            set
            {
                this._version = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="device_type", DataFormat=DataFormat.Default)]
        public string device_type
        {
            get
            {
                return this._device_type;
            }
            set
            {
                this._device_type = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="device_res", DataFormat=DataFormat.Default)]
        public string device_res
        {
            get
            {
                return this._device_res;
            }
            set
            {
                this._device_res = value;
            }
        }

        /// <summary>
        /// The only non-string field here, written as a signed varint under key 0x20.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="device_os", DataFormat=DataFormat.TwosComplement)]
        public int device_os
        {
            get
            {
                return this._device_os;
            }
            set
            {
                this._device_os = value;
            }
        }

        [ProtoMember(5, IsRequired=true, Name="device_ver", DataFormat=DataFormat.Default)]
        public string device_ver
        {
            get
            {
                return this._device_ver;
            }
            set
            {
                this._device_ver = value;
            }
        }

        [ProtoMember(6, IsRequired=true, Name="device_imei", DataFormat=DataFormat.Default)]
        public string device_imei
        {
            get
            {
                return this._device_imei;
            }
            set
            {
                this._device_imei = value;
            }
        }

        [ProtoMember(7, IsRequired=true, Name="network_type", DataFormat=DataFormat.Default)]
        public string network_type
        {
            get
            {
                return this._network_type;
            }
            set
            {
                this._network_type = value;
            }
        }

        [ProtoMember(8, IsRequired=true, Name="network_isp", DataFormat=DataFormat.Default)]
        public string network_isp
        {
            get
            {
                return this._network_isp;
            }
            set
            {
                this._network_isp = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Four required fields and one optional ip; the nested LogData_Login carries its own required
    /// fields inside field 4.
    /// </summary>
    [Serializable, ProtoContract(Name="C2L_Login")]
    public class C2L_Login : IExtensible
    {
        private string _account;
        private string _password;
        /// <summary>
        /// Initialized to string.Empty to match the optional ip's DefaultValue, so a login without
        /// an ip field reads back as empty, not null.
        /// </summary>
        private string _ip = string.Empty;
        private string _name;
        /// <summary>
        /// Null until assigned; this class never creates a LogData_Login on its own.
        /// </summary>
        private LogData_Login _logData_Login;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="account", DataFormat=DataFormat.Default)]
        public string account
        {
            get
            {
                return this._account;
            }
            set
            {
                this._account = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="password", DataFormat=DataFormat.Default)]
        public string password
        {
            get
            {
                return this._password;
            }
            set
            {
                this._password = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Embedded as a length-delimited sub-message under tag 4 with key 0x22; the fields of
        /// LogData_Login are written inside that nested block.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="logData_Login", DataFormat=DataFormat.Default)]
        public LogData_Login logData_Login
        {
            get
            {
                return this._logData_Login;
            }
            set
            {
                this._logData_Login = value;
            }
        }

        /// <summary>
        /// Declared last, but tag 5 fixes its identity; protobuf-net writes members in tag order,
        /// so it follows logData_Login on the wire.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="ip", DataFormat=DataFormat.Default), DefaultValue("")]
        public string ip
        {
            get
            {
                return this._ip;
            }
            set
            {
                this._ip = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="L2C_LoginRep")]
    public class L2C_LoginRep : IExtensible
    {
        private string _account;
        private Errno _code;
        private long _id;
        private string _name;
        private IExtension extensionObject;

        /// <summary>
        /// Declared first but carries tag 4; the serializer orders by tag, so on the wire it comes
        /// after code, id and name, and moving the declaration changes nothing.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="account", DataFormat=DataFormat.Default)]
        public string account
        {
            get
            {
                return this._account;
            }
            set
            {
                this._account = value;
            }
        }

        /// <summary>
        /// The Errno value is written as its integer in a varint under key 0x08, and it is written
        /// even when zero.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="code", DataFormat=DataFormat.TwosComplement)]
        public Errno code
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
            }
        }

        /// <summary>
        /// Signed 64-bit varint under key 0x10; negative values take ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public long id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two required strings, both written on every serialization even when empty.
    /// </summary>
    [Serializable, ProtoContract(Name="C2L_BindAccount")]
    public class C2L_BindAccount : IExtensible
    {
        private string _bindAccount;
        private string _bindPassword;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=true, Name="bindAccount", DataFormat=DataFormat.Default)]
        public string bindAccount
        {
            get
            {
                return this._bindAccount;
            }
            set
            {
                this._bindAccount = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="bindPassword", DataFormat=DataFormat.Default)]
        public string bindPassword
        {
            get
            {
                return this._bindPassword;
            }
            set
            {
                this._bindPassword = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="L2C_BindAccountRep")]
    public class L2C_BindAccountRep : IExtensible
    {
        private int _code;
        private IExtension extensionObject;

        /// <summary>
        /// A plain int rather than an Errno, so it carries whatever integer the sender sets; 0 is
        /// still written as 0x08 0x00 because the field is required.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="code", DataFormat=DataFormat.TwosComplement)]
        public int code
        {
            get
            {
                return this._code;
            }
            set
            {
                this._code = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="C2L_Rename")]
    public class C2L_Rename : IExtensible
    {
        private string _newNickname;
        private IExtension extensionObject;

        /// <summary>
        /// Single required string; an empty nickname is still written as key 0x0A followed by
        /// length 0.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="newNickname", DataFormat=DataFormat.Default)]
        public string newNickname
        {
            get
            {
                return this._newNickname;
            }
            set
            {
                this._newNickname = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
