/*
 * Handles container messages. Both spawn messages build an ItemContainer from the message, attach
 * it to the client world, run Init and then AfterInit, and enter it into the current scene. The
 * open message records which player opened a container and plays a sound when that player is the
 * local one.
 */
using Cool.Share.Define;
using Cool.Share.Protocol;

namespace Cool.PlayerProtocolHandlers
{
    public static class HandleSpawnItemContainer
    {
        [ProtocolHandler(ProtoID.F2C_SpawnItemContainer)]
        public static void DoSpawn(INetSession session, object obj)
        {
            F2C_SpawnItemContainer msg = obj as F2C_SpawnItemContainer;
            // An id of zero means there is no container to spawn, so the message is ignored; the
            // package variant has no such check.
            if (msg.id == 0)
                return;

            var newContainer = new ItemContainer(msg);
            newContainer.World = Main.Inst.ClientWorld;
            newContainer.Init();
            newContainer.AfterInit();
            Main.Inst.ClientWorld.SceneMgr.CurrScene.Enter(newContainer);
        }

        [ProtocolHandler(ProtoID.F2C_SpawnItemContainerPackage)]
        public static void DoSpawnPackage(INetSession session, object obj)
        {
            F2C_SpawnItemContainerPackage msg = obj as F2C_SpawnItemContainerPackage;
            var newContainer = new ItemContainer(msg);
            newContainer.World = Main.Inst.ClientWorld;
            newContainer.Init();
            newContainer.AfterInit();
            Main.Inst.ClientWorld.SceneMgr.CurrScene.Enter(newContainer);
        }

        [ProtocolHandler(ProtoID.F2C_OpenItemContainer)]
        public static void DoOpenContainer(INetSession session, object obj)
        {
            if (Main.Inst.Player == null || Main.Inst.Player.Fighter == null)
                return;

            F2C_OpenItemContainer msg = obj as F2C_OpenItemContainer;
            var fighter = Main.Inst.Player.Fighter;
            var gameobj = Helper.CurrScene.LogicGameObjMgr.GetLogicGameObj<ItemContainer>(msg.containerid, OBJ_TYPE.RockContainer);
            // MapItemMgr.Create reads Opener to decide whether to open the item list UI for the
            // local player.
            if (gameobj != null)
                gameobj.Opener = msg.playerid;

            if (msg.playerid == Main.Inst.Player.Fighter.ObjID)
            {
                AudioManager.Instance.Play("ADO00021", fighter.ViewComp.gameObject, true);
            }
        }
    }
}
