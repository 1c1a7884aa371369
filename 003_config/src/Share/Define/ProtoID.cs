/*
 * Numbers every network message ID as a protobuf-net enum, grouped in ranges by purpose. Member
 * names double as message class names: ProtocolSettings.GetAllProtoTypes looks up a type named
 * after each member, and handlers are keyed by the member's int value, so renaming or renumbering
 * a member changes both lookups. Members without an explicit value take the previous value plus
 * one.
 */
namespace Cool.Share.Define
{
    ///<summary>
    /// 协议定义范围：
    /// 【0 - 9999】 // 值越小越具有公用价值
    /// 【0 - 199】// 通用公共协议
    /// 【200 - 399】// 公共弃用协议
    /// 【400 - 599】// 游戏大厅
    /// 【500 - 599】// 游戏匹配
    /// 【600 - 799】// 共享协议
    /// 【800 - 999】// finish code: 80803 2018.10.30
    /// 【1000 - 1099】// finish code: 91963 2019.2.26
    /// 【1100 - 2099】// open code 2022.9.21 #
    /// 【2100 - 2200】// finish code: 95094 2019.3.29 非战斗协议
    /// 【2201 - 2300】/ finish code: 96193 2019.4.12 #
    /// 【2301 - 2400】/ finish code: 96220 2019.4.23 
    /// 【2401 - 2499】// 选择英雄
    /// 【2501 - 2600】// Fighter基本行为 | Fighter基本属性 | 战斗服与客户端交互过程的协议
    /// 【2601 - 2700】// Fighter常规交互协议
    /// 【3000 - ...】// Fighter技能系统
    /// 【8000 - ...】 // Fighter表现效果相关
    ///
    /// 【9000 - ...】// Pve Fight
    /// 【9100 - ...】// AOI
    ///</summary>
    [ProtoBuf.ProtoContract(Name = "ProtoID")]
    public enum ProtoID
    {
        #region 共享协议

        // 战斗相关协议
        [ProtoBuf.ProtoEnum(Name = "F2C_InitFighterData")]                  F2C_InitFighterData = 1,
        /// <summary>
        /// Values 1 to 13 are explicit, so reordering these lines keeps their numbers.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "F2C_FighterAppear")]                    F2C_FighterAppear = 2, //inited
        /// <summary>
        /// Each ProtoEnum Name string repeats its member name; keep both in step when renaming.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "F2C_Disappear")]                        F2C_Disappear = 3,
        /// <summary>
        /// C2F_StartFightForTest (4) is an ordinary entry, so its message class is looked up like
        /// every other member's.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "C2F_StartFightForTest")]                C2F_StartFightForTest = 4, // just for test
        /// <summary>
        /// ProtocolFormatter writes F2C_GameState (5) as a 4-byte int header, e.g. bytes 05 00 00
        /// 00 on a little-endian machine.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "F2C_GameState")]                        F2C_GameState = 5, // 通知客户端进入某个游戏状态
        [ProtoBuf.ProtoEnum(Name = "F2C_FighterDead")]                      F2C_FighterDead = 6, // 单个玩家的死亡信息
        [ProtoBuf.ProtoEnum(Name = "F2C_Winner")]                           F2C_Winner = 7, // 对局最终胜利信息发送
        [ProtoBuf.ProtoEnum(Name = "F2C_GameData")]                         F2C_GameData = 8, // 对局最终数据【击杀 + 成绩】
        [ProtoBuf.ProtoEnum(Name = "F2C_FightStartRun")]                    F2C_FightStartRun = 9,// 开始对战
        [ProtoBuf.ProtoEnum(Name = "C2F_FighterLogin")]                     C2F_FighterLogin = 10, // 玩家进入场景
        /// <summary>
        /// C2F_PING and F2C_PONG are 11 and 12; a handler tagged ProtoID.C2F_PING is stored under
        /// key 11.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "C2F_PING")]                             C2F_PING = 11,
        [ProtoBuf.ProtoEnum(Name = "F2C_PONG")]                             F2C_PONG = 12,
        // 战斗开始及倒计时
        [ProtoBuf.ProtoEnum(Name = "F2C_FightCountdownInfo")]               F2C_FightCountdownInfo = 13, // 客户端展示对战提示倒计时提示
        // 移动相关协议
        [ProtoBuf.ProtoEnum(Name = "C2F_FighterMove")]                      C2F_FighterMove = 50,
        /// <summary>
        /// 51 anchors the implicit run below: F2C_LogicGameObjStopMove is 52 and so on up to
        /// C2F_StopMove at 60; inserting a line inside the run shifts every later ID.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "F2C_LogicGameObjMove")]                 F2C_LogicGameObjMove = 51,
        [ProtoBuf.ProtoEnum(Name = "F2C_LogicGameObjStopMove")]             F2C_LogicGameObjStopMove,
        [ProtoBuf.ProtoEnum(Name = "F2C_LogicGameObjPosAndFace")]           F2C_LogicGameObjPosAndFace,
        /// <summary>
        /// Unlike its neighbours it has no prefix; its message class is still looked up under
        /// exactly the name FighterChangeFace.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "FighterChangeFace")]                    FighterChangeFace, // 修改朝向（历史名字，暂时没改）
        [ProtoBuf.ProtoEnum(Name = "F2C_FighterFaceTarget")]                F2C_FighterFaceTarget,
        [ProtoBuf.ProtoEnum(Name = "C2F_FighterFaceTarget")]                C2F_FighterFaceTarget,
        /// <summary>
        /// This is 57; the spelling Ajust takes part in the class-name lookup and has to match
        /// exactly.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "C2F_FighterAjustPosition")]             C2F_FighterAjustPosition, // 请求校正玩家坐标
        [ProtoBuf.ProtoEnum(Name = "C2F_MovePosList")]                      C2F_MovePosList, // 移动点列表
        [ProtoBuf.ProtoEnum(Name = "F2C_ForceFighterPosition")]             F2C_ForceFighterPosition, // 强制客户端修正坐标和朝向
        /// <summary>
        /// Ends the run at 60; values 61 to 199 are free, so the run can grow without touching 200.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "C2F_StopMove")]                         C2F_StopMove, // 停止移动
        
        // 特殊协议（用于特殊功能和个性调试，请尽量避免使用）
        [ProtoBuf.ProtoEnum(Name = "F2C_TipContent")]                       F2C_TipContent = 200, // 文字提示
        /// <summary>
        /// Implicit 201, one after F2C_TipContent.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "F2C_DataProfiler")]                     F2C_DataProfiler, // 埋点

        // 容器组件
        [ProtoBuf.ProtoEnum(Name = "F2C_SpawnItemContainer")]               F2C_SpawnItemContainer = 202,
        /// <summary>
        /// Implicit 203, which the explicit 204 after it does not collide with.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "C2F_OpenItemContainer")]                C2F_OpenItemContainer,
        [ProtoBuf.ProtoEnum(Name = "F2C_SafeAreaData")]                     F2C_SafeAreaData = 204,
        [ProtoBuf.ProtoEnum(Name = "F2C_PlayerSafeArea")]                   F2C_PlayerSafeArea = 205,
        /// <summary>
        /// Jumps to 207; no member uses 206.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "F2C_SpawnItemContainerPackage")]        F2C_SpawnItemContainerPackage = 207,
        /// <summary>
        /// F2C_OpenItemContainer (208) and C2F_OpenItemContainer (203) are separate IDs, each
        /// looked up as its own class.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "F2C_OpenItemContainer")]                F2C_OpenItemContainer = 208,

        #endregion

        #region #公共协议

        /// <summary>
        /// The 300 block runs 300 to 306, all explicit.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "L2C_Notice")]                           L2C_Notice = 300, // 通知
        [ProtoBuf.ProtoEnum(Name = "L2L_Forward")]                          L2L_Forward = 301, // 转发
        [ProtoBuf.ProtoEnum(Name = "L2L_Register")]                         L2L_Register = 302, // 注册
        /// <summary>
        /// L2L_KickPlayer (303) and L2C_KickPlayer (306) are distinct IDs with distinct classes.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "L2L_KickPlayer")]                       L2L_KickPlayer = 303,
        [ProtoBuf.ProtoEnum(Name = "L2L_PlayerLogin")]                      L2L_PlayerLogin = 304,
        [ProtoBuf.ProtoEnum(Name = "L2L_PlayerLogout")]                     L2L_PlayerLogout = 305,
        [ProtoBuf.ProtoEnum(Name = "L2C_KickPlayer")]                       L2C_KickPlayer = 306,

        // 大厅连接协议
        [ProtoBuf.ProtoEnum(Name = "C2L_Login")]                            C2L_Login = 400,
        /// <summary>
        /// 401 to 403 follow C2L_Login at 400.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "L2C_LoginRep")]                         L2C_LoginRep = 401,
        [ProtoBuf.ProtoEnum(Name = "C2L_Rename")]                           C2L_Rename = 402,
        [ProtoBuf.ProtoEnum(Name = "L2C_UserBaseInfo")]                     L2C_UserBaseInfo = 403,

        #endregion

        /// <summary>
        /// The 500 block is numbered explicitly from 500 to 512 with no gaps.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "C2L_MatchRequest")]                     C2L_MatchRequest = 500,
        [ProtoBuf.ProtoEnum(Name = "L2F_CreateRace")]                       L2F_CreateRace = 501,
        [ProtoBuf.ProtoEnum(Name = "F2L_CreateRaceResponse")]               F2L_CreateRaceResponse = 502,
        [ProtoBuf.ProtoEnum(Name = "L2C_MatchSuccess")]                     L2C_MatchSuccess = 503,
        [ProtoBuf.ProtoEnum(Name = "F2L_RaceResult")]                       F2L_RaceResult = 504,
        [ProtoBuf.ProtoEnum(Name = "C2L_CancelMatch")]                      C2L_CancelMatch = 505, // 取消匹配
        [ProtoBuf.ProtoEnum(Name = "L2C_CancelMatchResponse")]              L2C_CancelMatchResponse = 506, // 取消匹配
        [ProtoBuf.ProtoEnum(Name = "L2F_SearchPlayerStatus")]               L2F_SearchPlayerStatus = 507,
        [ProtoBuf.ProtoEnum(Name = "F2L_ResponsePlayerStatus")]             F2L_ResponsePlayerStatus = 508,
        [ProtoBuf.ProtoEnum(Name = "L2C_ReconnectionInquiry")]              L2C_ReconnectionInquiry = 509,
        [ProtoBuf.ProtoEnum(Name = "C2L_ReconnectionInquiry")]              C2L_ReconnectionInquiry = 510,
        [ProtoBuf.ProtoEnum(Name = "L2C_ErrorMsg")]                         L2C_ErrorMsg = 511,
        [ProtoBuf.ProtoEnum(Name = "F2L_CheckConnect")]                     F2L_CheckConnect = 512,

        #region 【 2100 - 2200】非战斗协议

        #endregion

        #region 【2201 - 2300】 Fighter基本属性定义

        /// <summary>
        /// Value 2401 is the only member between the 500 block and 2501.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "C2F_SelectHero")]                       C2F_SelectHero = 2401, // 战斗中选择英雄

        #endregion

        #region 【2201 - 2400】Fighter基本行为定义

        #endregion

        #region // 【2501 - 2600】Fighter常规交互协议

        /// <summary>
        /// Explicit 2501 to 2520 with no gaps, then a jump to 2601.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "F2C_CreateMapItem")]                    F2C_CreateMapItem = 2501,
        [ProtoBuf.ProtoEnum(Name = "F2C_RemoveMapItem")]                    F2C_RemoveMapItem = 2502,
        [ProtoBuf.ProtoEnum(Name = "F2C_RefreshMapItem")]                   F2C_RefreshMapItem = 2503,
        [ProtoBuf.ProtoEnum(Name = "C2F_PickUpMapItem")]                    C2F_PickUpMapItem = 2504,
        [ProtoBuf.ProtoEnum(Name = "F2C_RefreshInventoryItem")]             F2C_RefreshInventoryItem = 2505,
        [ProtoBuf.ProtoEnum(Name = "F2C_EquiptItem")]                       F2C_EquiptItem = 2506,
        /// <summary>
        /// F2C_EquiptItem 2506 and C2F_EquiptItem 2507 share a base name but differ by prefix, so
        /// each maps to its own class.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "C2F_EquiptItem")]                       C2F_EquiptItem = 2507,
        [ProtoBuf.ProtoEnum(Name = "C2F_UnEquiptItem")]                     C2F_UnEquiptItem = 2508,
        [ProtoBuf.ProtoEnum(Name = "F2C_EquiptEmbedItem")]                  F2C_EquiptEmbedItem = 2509,
        [ProtoBuf.ProtoEnum(Name = "C2F_EquiptEmbedItem")]                  C2F_EquiptEmbedItem = 2510,
        [ProtoBuf.ProtoEnum(Name = "C2F_UnEquiptEmbedItem")]                C2F_UnEquiptEmbedItem = 2511,
        [ProtoBuf.ProtoEnum(Name = "C2F_UseMedicalItem")]                   C2F_UseMedicalItem = 2512,
        [ProtoBuf.ProtoEnum(Name = "F2C_RefreshMedicalItem")]               F2C_RefreshMedicalItem = 2513,
        [ProtoBuf.ProtoEnum(Name = "C2F_DropItem")]                         C2F_DropItem = 2514,
        /// <summary>
        /// The Swicth spelling takes part in the class-name lookup for 2515 and 2516.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "C2F_SwicthAttackType")]                 C2F_SwicthAttackType = 2515,
        [ProtoBuf.ProtoEnum(Name = "F2C_SwicthAttackType")]                 F2C_SwicthAttackType = 2516,
        [ProtoBuf.ProtoEnum(Name = "C2F_Reload")]                           C2F_Reload = 2517,
        [ProtoBuf.ProtoEnum(Name = "C2F_ChangeActorState")]                 C2F_ChangeActorState = 2518,
        [ProtoBuf.ProtoEnum(Name = "F2C_ChangeActorState")]                 F2C_ChangeActorState = 2519,
        [ProtoBuf.ProtoEnum(Name = "C2F_DropMedicalItem")]                  C2F_DropMedicalItem = 2520,
        /// <summary>
        /// F2C_UpdateProperty at 2601 and its reconnect variant at 2602 close this region.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "F2C_UpdateProperty")]                   F2C_UpdateProperty = 2601,
        [ProtoBuf.ProtoEnum(Name = "F2C_SyncReconnectUpdateProperty")]      F2C_SyncReconnectUpdateProperty = 2602,
        #endregion

        #region // 【2701 - 2800】Fighter技能协议定义

        /// <summary>
        /// 3000 to 3008 are explicit and contiguous; F2C_ChangeScene sits apart at 3100.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "C2F_ChangeSkill")]                      C2F_ChangeSkill = 3000,
        [ProtoBuf.ProtoEnum(Name = "F2C_ChangeSkill")]                      F2C_ChangeSkill = 3001,
        /// <summary>
        /// CollisionInfo, like FighterChangeFace, carries no prefix, so its class is looked up as
        /// plain CollisionInfo.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "CollisionInfo")]                        CollisionInfo = 3002,
        /// <summary>
        /// C2F_GMCommond is 3003 and, like every member, is looked up as a class of identical
        /// spelling.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "C2F_GMCommond")]                        C2F_GMCommond = 3003,
        [ProtoBuf.ProtoEnum(Name = "F2C_Changebuff")]                       F2C_Changebuff = 3004,
        [ProtoBuf.ProtoEnum(Name = "F2C_ChangeState")]                      F2C_ChangeState = 3005,
        [ProtoBuf.ProtoEnum(Name = "C2F_BurstSkill")]                       C2F_BurstSkill = 3006,
        /// <summary>
        /// The reconnect variants 3007 and 3008 are separate IDs from F2C_Changebuff 3004 and
        /// F2C_ChangeSkill 3001.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "F2C_SyncReconnectChangeBuff")]          F2C_SyncReconnectChangeBuff = 3007,
        [ProtoBuf.ProtoEnum(Name = "F2C_SyncReconnectChangeSkill")]         F2C_SyncReconnectChangeSkill = 3008,
        /// <summary>
        /// 3100 is the highest ID; GetAllProtoTypes looks for a message class named F2C_ChangeScene
        /// just as for the others.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = "F2C_ChangeScene")]                      F2C_ChangeScene = 3100,

        #endregion
    }
}
