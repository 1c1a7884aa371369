/*
 * A panel with one button that asks the fight server to start a test fight and then hides itself.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using Cool;
using Cool.Share;
using Cool.Share.Protocol;

namespace Cool
{
    public class UIFightReady : UIBase
    {
        public override void OnInit()
        {
            base.OnInit();

            Button btn = this.FindChild<Button>("Button");
            // The request is sent only while the game state machine is in GameState_Fight. In any
            // other state the click does nothing and the panel stays open.
            btn.onClick.AddListener(() => 
            {
                FSM gameFSM = Main.Inst.ClientWorld.GameProcedure.gameFSM;
                if (gameFSM.CurrIsState<GameState_Fight>())
                {
                    //开始等待并倒计时
                    C2F_StartFightForTest request = new C2F_StartFightForTest();
                    Main.Inst.NetWork.SendToFightServer(request);

                    Hide();
                }
            });
        }
    }
}
