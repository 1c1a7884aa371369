/*
 * Loading panel that, on every Breath tick, mirrors Helper.LoadingSystem.Progress into a slider
 * and a percentage label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Cool
{
    public class UILoading : UIBase
    {
        private Slider m_Progress;
        private Text m_TextProgress;

        public override void OnInit()
        {
            base.OnInit();

            m_Progress = this.FindChild<Slider>("Progress");
            m_TextProgress = this.FindChild<Text>("Text_Progress");
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);
            
            m_Progress.value = Helper.LoadingSystem.Progress;
            // Formats the slider's value; for example, 0.456 becomes 45.6 and is shown as 46%.
            m_TextProgress.text = string.Format("{0:00}%", m_Progress.value * 100f);
        }
    }
}
