/*
 * Shows a whole-second countdown to a Unix time passed in by the caller and plays a tick sound
 * each time the displayed number changes.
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
    public class UIFightCountdown : UIBase
    {
        Text m_TextCountdown;
        System.DateTime m_TargetTime;

        public override void OnInit()
        {
            base.OnInit();

            m_TextCountdown = FindChild<Text>("Text_Countdown");
        }

        /// <summary>
        /// The target is stored before showing, so the first Breath already counts toward it.
        /// </summary>
        public void Show(int nCountdownTargetUnixTime)
        {
            m_TargetTime = ClientTimeMgr.CreateDateTime(nCountdownTargetUnixTime);

            Show();
        }
        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            // The cast truncates toward zero, so 2.7 seconds left shows "2". Past the target the
            // value is held at "0", and the sound stops because the text no longer changes.
            int nCountdownSec =(int)( m_TargetTime - ClientTimeMgr.Now).TotalSeconds;
            if (nCountdownSec < 0)
                nCountdownSec = 0;

            var strCountdown = nCountdownSec.ToString();

            if (m_TextCountdown.text != strCountdown)
            {
                AudioManager.Instance.Play("ADO00107", this.gameObject, false);
            }

            m_TextCountdown.text = strCountdown;
             
        }
       
    }
}
