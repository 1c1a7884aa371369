/*
 * Handles movement and position messages by finding the target object in the current scene and
 * passing the data to its walk component. Each handler is bound to a protocol ID by the
 * ProtocolHandler attribute and casts the untyped message to its concrete type. It returns quietly
 * when no fight scene is active or the object ID is unknown. Stop and path messages go to WalkComp
 * as received, while the forced-position and position-and-face messages write server-side position
 * fields directly. The debug move message is ignored unless EnableDebugMove is on.
 */
using UnityEngine;
using Cool.Share;
using Cool.Share.Define;
using Cool.Share.Protocol;
using System.Diagnostics;

namespace Cool.PlayerProtocolHandlers
{
    public static class WalkNetWork
    {
        [ProtocolHandler(ProtoID.C2F_StopMove)]
        static void Handler_StopMove(INetSession session, object _msg)
        {
            // An explicit cast, so a message of another type throws InvalidCastException rather
            // than yielding null.
            C2F_StopMove msg = (C2F_StopMove)_msg;
            if (Helper.CurrFightScene == null)
            {
                return;
            }
            // The guard above checks CurrFightScene, but the lookup goes through CurrScene; an
            // unknown object ID yields null and the message is dropped.
            var fighter = Helper.CurrScene.LogicGameObjMgr.GetLogicGameObj<LogicGameObj>(msg.uObjID);
            if (fighter == null)
            {
                return;
            }
            var walk = fighter.GetComp<WalkComp>();
            if (walk != null)
            {
                walk.RecvStopMove(msg);
            }
        }

        [ProtocolHandler(ProtoID.F2C_ForceFighterPosition)]
        private static void Handler_ForceFighterPosition(INetSession session, object _msg)
        {
            F2C_ForceFighterPosition msg = (F2C_ForceFighterPosition)_msg;
            Global.Log.Debug("force fighter position");
            if (Helper.CurrFightScene == null)
            {
                return;
            }
            var fighter = Helper.CurrScene.LogicGameObjMgr.GetLogicGameObj<LogicGameObj>(msg.uObjID);
            if (fighter == null)
            {
                return;
            }

            var walk = fighter.GetComp<WalkComp>();
            if (walk != null)
            {
                // The new server position is stored before the immediate sync call, and movement
                // is stopped only after that sync.
                walk.ServerPosition = msg.CurrPos.ToUVector2();
                walk.SyncWithServerPositionImmediately();
                walk.StopMove();
            }
        }

        [ProtocolHandler(ProtoID.C2F_MovePosList)]
        static void Handler_MovePosList(INetSession session, object _msg)
        {
            C2F_MovePosList msg = (C2F_MovePosList)_msg;
            if (Helper.CurrFightScene == null)
            {
                return;
            }
            var fighter = Helper.CurrScene.LogicGameObjMgr.GetLogicGameObj<LogicGameObj>(msg.uObjID);
            if (fighter == null)
            {
                return;
            }
            var walk = fighter.GetComp<WalkComp>();
            if (walk != null)
            {
                walk.RecvMovePosList(msg);
            }
        }

        [ProtocolHandler(ProtoID.F2C_LogicGameObjMove)]
        static void Handler_LogicGameObjMove(INetSession session, object _msg)
        {
            // Checked before the cast and the scene lookup, so with debug movement off the handler
            // does nothing beyond reading the flag.
            if (DebugParams.Inst.EnableDebugMove == false)
            {
                return;
            }
            F2C_LogicGameObjMove msg = (F2C_LogicGameObjMove)_msg;
            if (Helper.CurrFightScene == null)
            {
                return;
            }

            var fighter = Helper.CurrScene.LogicGameObjMgr.GetLogicGameObj<LogicGameObj>(msg.uObjID);
            if (fighter == null)
            {
                return;
            }
            var walk = fighter.GetComp<WalkComp>();
            if (walk != null)
            {
                // Only the position member of ServerCurrPos is overwritten; its other members keep
                // their values.
                walk.ServerCurrPos.position = msg.position.ToUVector3();
            }
        }

        [ProtocolHandler(ProtoID.F2C_LogicGameObjPosAndFace)]
        static void Handler_LogicGameObjPosAndFace(INetSession session, object _msg)
        {
            F2C_LogicGameObjPosAndFace msg = (F2C_LogicGameObjPosAndFace)_msg;
            if (Helper.CurrFightScene == null)
            {
                return;
            }

            var lgo = Helper.CurrScene.LogicGameObjMgr.GetLogicGameObj<LogicGameObj>(msg.uObjID);
            if (lgo != null)
            {
                // The object's own position and directions take the full 3D vectors; fighters
                // additionally get their walk-component server state below.
                lgo.Position = msg.position.ToVector3();
                lgo.Forward = msg.forward.ToVector3();
                lgo.FaceForward = msg.faceForward.ToVector3();
                if (lgo.eObjType == OBJ_TYPE.FIGHTER)
                {
                    var walk = lgo.GetComp<FighterWalkComp>();
                    // Position and forward are reduced to 2D using their X and Z components, while
                    // face-forward stays a 3D vector.
                    walk.ServerPosition = msg.position.ToUVector2XZ();
                    walk.ServerForward = msg.forward.ToUVector2XZ();
                    walk.ServerFaceForward = msg.faceForward.ToUVector3();
                }
            }
        }

    }
}
