/*
 * Shows one modal mask with a status message for network and login situations, keeping an enable
 * flag per E_TextInfo so several situations can be pending at once. Show(E_TextInfo) flags an
 * entry and displays its text. Hide(E_TextInfo) clears the flag and either hides the mask or
 * switches to another still-flagged entry. The Logining and UnLogin entries also arm timers, which
 * Breath polls to show a tip and close the entry on time-out; the UnLogin case also returns the
 * game to the login state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Cool
{
    public class UIMask : UIBase
    {
        public class TextInfo
        {
            public string text;
            public bool enable;
        }

        private Image m_Image;
        private Text m_Text;
        
        /// <summary>
        /// The values index TextInfos, so the member order must match the array order.
        /// </summary>
        public enum E_TextInfo
        {
            NetworkInvalid,//0
            DisconnectFight,//1
            DisconnectLobby,
            UnLogin,
            Logining,
            E_TextInfo_Num,
        }

        public TextInfo[] TextInfos =
        {
            new TextInfo {text = "网络异常，请检查网络", enable = false},
            new TextInfo {text = "与服务器(F)断开连接，正在重连...", enable = false},
            new TextInfo {text = "与服务器(L)断开连接，正在重连...", enable = false},
            new TextInfo {text = "与服务器(L)断开连接，正在重登...", enable = false},
            new TextInfo {text = "正在登陆，请稍候...", enable = false},
        };

        /// <summary>
        /// Time-out timers for the Logining and UnLogin entries, armed and disarmed through
        /// SetTimer.
        /// </summary>
        GameTimer m_LoginingTimer = new GameTimer(3.0f, false);
        GameTimer m_UnLoginTimer = new GameTimer(3.0f, false);

        public override void OnInit()
        {
            base.OnInit();

            m_Image = this.FindChild<Image>("Image");
            m_Text = this.FindChild<Text>("Text");
        }

        protected override void OnHide()
        {
            base.OnHide();

            // Closing the mask disarms both timers.
            m_LoginingTimer.bIsActive = false;
            m_UnLoginTimer.bIsActive = false;
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            // Each timer acts only while armed, and the Hide call disarms it through SetTimer, so
            // it fires at most once per arming.
            if (m_LoginingTimer.bIsActive && m_LoginingTimer.bIsPassed)
            {
                Helper.UIPrompt.SetTip("TSX00070");
                Hide(E_TextInfo.Logining);
            }
            if (m_UnLoginTimer.bIsActive && m_UnLoginTimer.bIsPassed)
            {
                Global.Log.Warning("SendPlayerLogin failed, login time out , name:{0}, account:{1}",
                                    Main.Inst.Player.Name, Main.Inst.Player.Account);
                Helper.UIPrompt.SetTip("TSX00043");
                Hide(E_TextInfo.UnLogin);
                Main.Inst.ClientWorld.GameProcedure.gameFSM.ChangeState<GameState_Login>();
            }
        }

        public bool Show(E_TextInfo e_TextInfo)
        {
            // Flags the entry first, then displays it if some flagged entry sits at or after it in
            // enum order.
            TextInfos[(int)e_TextInfo].enable = true;
            bool canShow = false;
            for (int i = 0; i < TextInfos.Length; i++)
            {
                if (TextInfos[i].enable && e_TextInfo <= (E_TextInfo)i)
                {
                    canShow = true;
                    break;
                }
            }
            if (canShow)
            {
                m_Text.text = TextInfos[(int)e_TextInfo].text;
                Show();
            }
            SetTimer(e_TextInfo, true);
            return canShow;
        }

        public bool Hide(E_TextInfo e_TextInfo)
        {
            bool isRealHide = false;
            // Scans the flagged entries in enum order. Example: with only Logining flagged,
            // Hide(Logining) hides the mask and returns true. With NetworkInvalid and Logining
            // both flagged, the scan meets NetworkInvalid first; because Logining is still
            // flagged, it switches to the NetworkInvalid text through Show and returns false.
            for (int i = 0; i < TextInfos.Length; i++)
            {
                if (TextInfos[i].enable)
                {
                    if (e_TextInfo == (E_TextInfo)i)
                    {
                        isRealHide = true;
                        Hide();
                    }
                    else if (e_TextInfo < (E_TextInfo)i || TextInfos[(int)e_TextInfo].enable)
                    {
                        m_Text.text = TextInfos[i].text;
                        Show((E_TextInfo)i);
                        break;
                    }
                }
            }
            // The flag is cleared only after the scan, because the scan's switch test reads it.
            TextInfos[(int)e_TextInfo].enable = false;
            SetTimer(e_TextInfo, false);
            return isRealHide;
        }

        void SetTimer(E_TextInfo e_TextInfo, bool bActive)
        {
            // Only Logining and UnLogin have timers; each call resets the timer before setting its
            // active flag.
            switch (e_TextInfo)
            {
                case E_TextInfo.Logining:
                    m_LoginingTimer.Reset();
                    m_LoginingTimer.bIsActive = bActive;
                    break;
                case E_TextInfo.UnLogin:
                    m_UnLoginTimer.Reset();
                    m_UnLoginTimer.bIsActive = bActive;
                    break;
                default:
                    break;
            }
        }
    }
}
