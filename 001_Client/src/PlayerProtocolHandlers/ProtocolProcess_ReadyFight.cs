/*
 * Creates fighters from server messages and places them in the current fight scene. The init
 * message creates a fighter with the flag true and enters it at the sent position and facing. If
 * that fighter is the local player, it fires the self-enter message and refreshes the data tips
 * UI. It then stores the server game state and countdown time. The appear message creates a
 * fighter with the flag false and only places it.
 */
using System;
using Cool.Share.Protocol;
using Cool.ESNetProcess;

namespace Cool.PlayerProtocolHandlers
{
    /// <summary>
    /// server notify to create fighter gameobject
    /// </summary>
    public static class ProtocolProcess_ReadyFight
    {
        /// <summary>
        /// 收到服务器发来的单位初始化信息
        /// </summary>
        [ProtocolHandlerAttribute(Share.Define.ProtoID.F2C_InitFighterData)]
        static void Handler_PlayerInitData(INetSession session, Object _msg)
        {
            F2C_InitFighterData msg = (F2C_InitFighterData)_msg;

            // The game state and countdown at the end are stored even when CreatePlayer returns
            // null.
            Fighter pPlayer = Main.Inst.ClientWorld.FighterMgr.CreatePlayer(msg, true);
            if (pPlayer != null)
            {
                // A created fighter with no fight scene is an error; the exception leaves the
                // handler before the game state below is stored.
                if(Helper.CurrFightScene == null)
                    throw new Exception("recv fighter init data, curr fight scene must exist!");

                Helper.CurrFightScene.Enter(pPlayer, msg.baseData.pos.ToVector3(), msg.baseData.forward.ToVector3());
                
                //notify current fighter created
                if (pPlayer.IsSelf)
                {
                    Main.Inst.ClientWorld.FireMsg(null, "OnMsg_SelfFighterEnterScene");

                    //player first fight to create UIDataTips
                    Main.Inst.BattleUI.GetUI<UIDataTips>().OnDataChanged();

                }
            }

            //update server game state info
            Main.Inst.ClientWorld.GameProcedure.nServerGameState = msg.baseData.nGameState;
            Main.Inst.ClientWorld.GameProcedure.CountdownTargetUnixTime = msg.baseData.nCountdownTargetUnixTime;
          
        }

        /// <summary>
        /// 普通单位出现
        /// </summary>
        [ProtocolHandlerAttribute(Share.Define.ProtoID.F2C_FighterAppear)]
        static void Handler_FighterAppear(INetSession session, Object _msg)
        {
            F2C_FighterAppear msg = (F2C_FighterAppear)_msg;

            // Same flow as the init handler, without the self notification or the game state
            // update.
            Fighter pPlayer = Main.Inst.ClientWorld.FighterMgr.CreatePlayer(msg,false);
            if (pPlayer != null)
            {
                if (Helper.CurrFightScene == null)
                    throw new Exception("recv fighter init data, curr fight scene must exist!");

                Helper.CurrFightScene.Enter(pPlayer, msg.pos.ToVector3(), msg.forward.ToVector3());

             
            }

           
        }
    }
}
