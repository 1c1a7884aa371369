/*
 * Shows a whole-second countdown to the target time given by SetSafeAreaStartShrinkTime. Breath
 * recomputes it against the client clock on every tick and hides the panel when it reaches zero.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
namespace Cool
{
    public class UISafeArea : UIBase
    {
        DateTime m_TargetTime;
        Text m_TextLeftSecond;

        public UISafeArea() : base()
        {
        }

        public override void OnInit()
        {
            base.OnInit();
            m_TextLeftSecond = FindChild<Text>("Text_LeftSecond");
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);


            // The value is truncated toward zero and negatives are clamped to 0. So 2.7 s left
            // shows 2, and 0.9 s left already shows 0 and hides the panel.
            int diff = (int)(m_TargetTime - ClientTimeMgr.Now).TotalSeconds;
            if (diff < 0)
                diff = 0;
            m_TextLeftSecond.text = diff.ToString();

            if (diff == 0)
            {
                Global.Log.Debug("UISafeArea left second 0");
                Hide();
            }           
        }

        public void SetSafeAreaStartShrinkTime(DateTime dt)
        {
            m_TargetTime = dt;
            Show();
        }
    }
}
