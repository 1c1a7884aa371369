/*
 * Defines protobuf-net enums for attack type, death reason, buff, state and collision changes,
 * message source, error codes, match type, player status and posture. Each attributed member has a
 * ProtoEnum Value equal to its C# value; the members without attributes are C# aliases that reuse
 * an existing value and add no new number.
 */
using ProtoBuf;

namespace Cool.Share.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = "AttackType")]
    public enum AttackType
    {
        /// <summary>
        /// protobuf-net writes enum fields as their numbers, so each Value has to stay equal to its
        /// C# constant and both ends of a connection have to agree on it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "Fist", Value = 0)]
        Fist = 0,

        [global::ProtoBuf.ProtoEnum(Name = "PrimaryWeapon", Value = 1)]
        PrimaryWeapon = 1,

        [global::ProtoBuf.ProtoEnum(Name = "SideWeapon", Value = 2)]
        SideWeapon = 2,

        [global::ProtoBuf.ProtoEnum(Name = "Generade", Value = 3)]
        Generade = 3,

        // names the client uses
        AtkType_Melee = Fist,
        /// <summary>
        /// Aliases compile to the same number, so a switch can't list an alias beside its original,
        /// and ToString on a shared value may return any of its names.
        /// </summary>
        AttackType_NONE = Fist,
        AtkType_Gun = PrimaryWeapon,
        AttackType_PRIMARY = PrimaryWeapon,
        AtkType_Melee1 = SideWeapon,
        AttackType_MELEE = SideWeapon,
        /// <summary>
        /// AtkType_Projectile, AttackType_SSECONDARY, GRENADE and Indicator all equal Generade,
        /// value 3.
        /// </summary>
        AtkType_Projectile = Generade,
        AttackType_SSECONDARY = Generade,
        GRENADE = Generade,
        Indicator = Generade,
    }

    [global::ProtoBuf.ProtoContract(Name = "DeadReason")]
    public enum DeadReason
    {
        [global::ProtoBuf.ProtoEnum(Name = "KillWithPoison", Value = 0)]
        KillWithPoison = 0,

        [global::ProtoBuf.ProtoEnum(Name = "KillByOtherFighter", Value = 1)]
        KillByOtherFighter = 1,

        [global::ProtoBuf.ProtoEnum(Name = "KillBySelf", Value = 2)]
        KillBySelf = 2,

        // names the client uses
        outBlue = KillWithPoison,
        /// <summary>
        /// kill equals KillByOtherFighter, 1; outBlue equals KillWithPoison, 0.
        /// </summary>
        kill = KillByOtherFighter,

        /// <summary>
        /// The explicit 3 matters: left implicit, bite would take kill + 1 = 2 and collide with
        /// KillBySelf.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "bite", Value = 3)]
        bite = 3,
    }

    [global::ProtoBuf.ProtoContract(Name = "E_ChangeBuff")]
    public enum E_ChangeBuff
    {
        [global::ProtoBuf.ProtoEnum(Name = "E_Create", Value = 0)]
        E_Create = 0,

        [global::ProtoBuf.ProtoEnum(Name = "E_Remove", Value = 1)]
        E_Remove = 1,

        // names the client uses
        CB_CREATE = E_Create,
        CB_DESTROY = E_Remove,
    }

    [global::ProtoBuf.ProtoContract(Name = "E_ChangeState")]
    public enum E_ChangeState
    {
        [global::ProtoBuf.ProtoEnum(Name = "E_Craete", Value = 0)]
        E_Craete = 0,

        [global::ProtoBuf.ProtoEnum(Name = "E_Remove", Value = 1)]
        E_Remove = 1,

        [global::ProtoBuf.ProtoEnum(Name = "E_Disable", Value = 2)]
        E_Disable = 2,

        [global::ProtoBuf.ProtoEnum(Name = "E_Enable", Value = 3)]
        E_Enable = 3,

        // names the client uses
        E_CHANGE_STATE_ADD = E_Craete,
        E_CHANGE_STATE_DEL = E_Remove,
        E_CHANGE_STATE_DISABLE = E_Disable,
        E_CHANGE_STATE_ENABLE = E_Enable,
    }

    [global::ProtoBuf.ProtoContract(Name = "E_CollisionInfo")]
    public enum E_CollisionInfo
    {
        [global::ProtoBuf.ProtoEnum(Name = "E_Add", Value = 0)]
        E_Add = 0,

        [global::ProtoBuf.ProtoEnum(Name = "E_Remove", Value = 1)]
        E_Remove = 1,

        [global::ProtoBuf.ProtoEnum(Name = "E_Hit", Value = 2)]
        E_Hit = 2,

        // names the client uses
        CREATE = E_Add,
        /// <summary>
        /// CREATE and COMMON both equal E_Add, 0, so the value can't tell them apart.
        /// </summary>
        COMMON = E_Add,
        REMOVE = E_Remove,
        HIT = E_Hit,
    }

    [global::ProtoBuf.ProtoContract(Name = "E_ProtoSourceType")]
    public enum E_ProtoSourceType
    {
        [global::ProtoBuf.ProtoEnum(Name = "Null", Value = 0)]
        Null = 0,

        [global::ProtoBuf.ProtoEnum(Name = "Entity", Value = 1)]
        Entity = 1,

        [global::ProtoBuf.ProtoEnum(Name = "Item", Value = 2)]
        Item = 2,

        [global::ProtoBuf.ProtoEnum(Name = "Skill", Value = 3)]
        Skill = 3,

        [global::ProtoBuf.ProtoEnum(Name = "Buff", Value = 4)]
        Buff = 4,

        [global::ProtoBuf.ProtoEnum(Name = "Collision", Value = 5)]
        Collision = 5,

        // names the client uses
        None = Null,
        role = Entity,
        ITEMEQUIPT = Item,
        SKILL = Skill,
        /// <summary>
        /// PST_FBUFF and buff both equal Buff, 4; COLL and MonsterSkillBall both equal Collision,
        /// 5.
        /// </summary>
        PST_FBUFF = Buff,
        buff = Buff,
        COLL = Collision,
        MonsterSkillBall = Collision,
    }

    [global::ProtoBuf.ProtoContract(Name = "Errno")]
    public enum Errno
    {
        [global::ProtoBuf.ProtoEnum(Name = "OK", Value = 0)]
        OK = 0,

        [global::ProtoBuf.ProtoEnum(Name = "FAILED", Value = 1)]
        FAILED = 1,

        [global::ProtoBuf.ProtoEnum(Name = "E_ENTER_SCENE_FAILED", Value = 2)]
        E_ENTER_SCENE_FAILED = 2,

        /// <summary>
        /// Codes from 101 up start the L_ series, leaving 3 to 100 without names.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "L_UNKNOWN", Value = 101)]
        L_UNKNOWN = 101,

        [global::ProtoBuf.ProtoEnum(Name = "L_ALREADY_LOGIN", Value = 102)]
        L_ALREADY_LOGIN = 102,

        [global::ProtoBuf.ProtoEnum(Name = "L_BUSY", Value = 103)]
        L_BUSY = 103,

        [global::ProtoBuf.ProtoEnum(Name = "L_ACCOUNT_EXIST", Value = 104)]
        L_ACCOUNT_EXIST = 104,

        [global::ProtoBuf.ProtoEnum(Name = "L_ILLEGAL_USER", Value = 105)]
        L_ILLEGAL_USER = 105,

        [global::ProtoBuf.ProtoEnum(Name = "L_DUP_NICKNAME", Value = 106)]
        L_DUP_NICKNAME = 106,

        [global::ProtoBuf.ProtoEnum(Name = "L_DUP_MATCH", Value = 107)]
        L_DUP_MATCH = 107,

        [global::ProtoBuf.ProtoEnum(Name = "L_ACCOUNT_PW_ERROR", Value = 108)]
        L_ACCOUNT_PW_ERROR = 108,

        [global::ProtoBuf.ProtoEnum(Name = "L_GAMESERVER_BUSY", Value = 109)]
        L_GAMESERVER_BUSY = 109,

        // names the client uses
        Success = OK,
        L_OTHER_LOGIN = L_ALREADY_LOGIN,
        /// <summary>
        /// L_OTHER_LOGIN is 102 and L_MAX_PLAYER is 103, the same as L_ALREADY_LOGIN and L_BUSY.
        /// </summary>
        L_MAX_PLAYER = L_BUSY,

        /// <summary>
        /// Explicit 110 continues the numbering after the aliases; left implicit it would be
        /// L_MAX_PLAYER + 1 = 104, clashing with L_ACCOUNT_EXIST.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "CURR_ROOM_CLOSE", Value = 110)]
        CURR_ROOM_CLOSE = 110,

        [global::ProtoBuf.ProtoEnum(Name = "HERO_TYPE_INVLIAD", Value = 111)]
        HERO_TYPE_INVLIAD = 111,

        [global::ProtoBuf.ProtoEnum(Name = "MATCH_ROOM_INVLIAD", Value = 112)]
        MATCH_ROOM_INVLIAD = 112,
    }

    [global::ProtoBuf.ProtoContract(Name = "MatchType")]
    public enum MatchType
    {
        /// <summary>
        /// standard is 0, so default(MatchType) is standard.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "standard", Value = 0)]
        standard = 0,

        [global::ProtoBuf.ProtoEnum(Name = "singlePlay", Value = 1)]
        singlePlay = 1,

        [global::ProtoBuf.ProtoEnum(Name = "doublePlay", Value = 2)]
        doublePlay = 2,
    }

    [global::ProtoBuf.ProtoContract(Name = "PlayerStatus")]
    public enum PlayerStatus
    {
        /// <summary>
        /// FIGHTING is 0, so default(PlayerStatus) is FIGHTING, not NOTEXIST.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "FIGHTING", Value = 0)]
        FIGHTING = 0,

        [global::ProtoBuf.ProtoEnum(Name = "NOTEXIST", Value = 1)]
        NOTEXIST = 1,
    }

    [global::ProtoBuf.ProtoContract(Name = "PostureState")]
    public enum PostureState
    {
        /// <summary>
        /// Crouch is 0, so default(PostureState) is Crouch rather than Stand.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "Crouch", Value = 0)]
        Crouch = 0,

        [global::ProtoBuf.ProtoEnum(Name = "Stand", Value = 1)]
        Stand = 1,

        // names the client uses
        STAND = Stand,
        POSTURE_STAND = Stand,
        STATE_ERECT = Stand,
        CROUND = Crouch,
        POSTURE_CRNCH = Crouch,
        STATE_CROUCH = Crouch,

        /// <summary>
        /// The explicit 2 matters: left implicit it would be STATE_CROUCH + 1 = 1, the same as
        /// Stand.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = "PS_IN_ONWALL", Value = 2)]
        PS_IN_ONWALL = 2,
    }
}
