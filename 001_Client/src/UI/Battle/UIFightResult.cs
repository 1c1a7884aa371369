/*
 * End-of-match results panel. Show fills in the name, kill count, ranking and total player count,
 * and the return button sends the game state machine back to the lobby. OnInit must run before
 * Show, because Show writes into the Text fields that OnInit looks up.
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
    public class UIFightResult : UIBase
    {
        Text nameText;
        Text killText;
        Text rankingText;
        Text playerNumText;

        public UIFightResult()
        {

        }

        /// <summary>
        /// Child names must match the prefab exactly, including the space in "return button".
        /// </summary>
        public override void OnInit()
        {
            nameText = FindChild<Text>("Name");
            killText = FindChild<Text>("Kill");
            rankingText = FindChild<Text>("Ranking");
            playerNumText = FindChild<Text>("Text_PlayerNum");

            Button returnButton = FindChild<Button>("return button");
            returnButton.onClick.AddListener(OnReturnButtonPressed);
        }

        void OnReturnButtonPressed()
        {
            // Leaving is done only by changing FSM state; this handler does not hide the panel
            // itself, and OnHide here only adds a debug log.
            Main.Inst.ClientWorld.GameProcedure.gameFSM.ChangeState<GameState_Lobby>();
        }

        public void Show(string name, int kill, int ranking,int playerNum)
        {
            Show();
            nameText.text = name;
            killText.text = kill.ToString();
            rankingText.text = ranking.ToString();
            playerNumText.text = playerNum.ToString();
        }

        protected override void OnHide()
        {
            base.OnHide();

            Global.Log.Debug("on hide uifightresult");
        }
    }
}
