/*
 * Shows timed text tips in four separate panels. SetTip formats a tip config's text with
 * arguments, while HandleTip takes text that is already finished. Both pick the panel from the
 * config's tip type, show it, and start that panel's timer with the config's duration. Each panel
 * has its own GameTimer, so tips of different types can be visible together, and a new tip of the
 * same type replaces the text and restarts the timer. Breath checks all four timers and hides each
 * panel whose timer has passed. OnInit must run first, because it looks up the panels and their
 * Text components.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Cool
{
    public class UIPrompt : UIBase
    {

        /// <summary>
        /// Each timer pairs with one panel below. bIsActive marks a tip that is still waiting to be
        /// hidden, so an idle timer never hides its panel.
        /// </summary>
        GameTimer mTopTimer = new GameTimer(1f, true);
        GameTimer mNormalTimer = new GameTimer(1f, true);
        GameTimer mSystemTimer = new GameTimer(1f, true);
        GameTimer mPersonalTimer = new GameTimer(1f, true);

        Text mTopInfo;
        Text mNormalInfo;
        Text mSystemInfo;
        Text mPersonalInfo;

        GameObject mTop;
        GameObject mNormal;
        GameObject mSystem;
        GameObject mPersonal;

        public override void OnInit()
        {
            // Panels are found by child name under the UI root. Each panel's Text is the first
            // Text beneath that panel.
            mTop = go.transform.Find("topInfo").gameObject;
            mNormal = go.transform.Find("normalInfo").gameObject;
            mSystem = go.transform.Find("systemInfo").gameObject;
            mPersonal = go.transform.Find("personalInfo").gameObject;

            mTopInfo = mTop.GetComponentInChildren<UnityEngine.UI.Text>();
            mNormalInfo = mNormal.GetComponentInChildren<UnityEngine.UI.Text>();
            mSystemInfo = mSystem.GetComponentInChildren<UnityEngine.UI.Text>();
            mPersonalInfo = mPersonal.GetComponentInChildren<UnityEngine.UI.Text>();
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            _Refresh(mTopTimer, mTop);
            _Refresh(mNormalTimer, mNormal);
            _Refresh(mSystemTimer, mSystem);
            _Refresh(mPersonalTimer, mPersonal);
        }

        void _Refresh(GameTimer timer, GameObject info)
        {
            // Clearing bIsActive makes the hide happen once per shown tip. The panel then stays
            // hidden until SetTip or HandleTip shows it again.
            if (timer.bIsActive && timer.bIsPassed)
            {
                timer.bIsActive = false;
                info.SetActive(false);
            }
        }

        public void SetTip(string tipId, params object[] args)
        {
            config.tip.CommonTip conf = config.TableConfigs.getConfById<config.tip.CommonTip>(tipId);
            // An unknown tip id only logs a message and shows nothing.
            if (conf == null)
            {
                Global.Log.Debug("Can not find tip config uid {0}", tipId);
                return;
            }

            // Util.Format fills the config's tip text with the supplied args.
            string tips = Util.Format(conf.tip, args);
            switch (conf.tipType)
            {
                case config.tip.TipType.TIP_TYPE_DLG_MIDTOP:
                    // normalInfo
                    mNormal.SetActive(true);
                    mNormalInfo.text = tips;
                    mNormalTimer.bIsActive = true;
                    // The duration is lastTime from the config. Calling Reset after Set restarts
                    // the count, so a repeated tip gets its full duration again.
                    mNormalTimer.Set(conf.lastTime, true);
                    mNormalTimer.Reset();
                    break;
                case config.tip.TipType.TIP_TYPE_DLG_BOTTOM:
                    // personalInfo
                    mPersonal.SetActive(true);
                    mPersonalInfo.text = tips;
                    mPersonalTimer.bIsActive = true;
                    mPersonalTimer.Set(conf.lastTime, true);
                    mPersonalTimer.Reset();
                    break;
                case config.tip.TipType.TIP_TYPE_BAR_TOP:
                    // systemInfo
                    mSystem.SetActive(true);
                    mSystemInfo.text = tips;
                    mSystemTimer.bIsActive = true;
                    mSystemTimer.Set(conf.lastTime, true);
                    mSystemTimer.Reset();
                    break;
                case config.tip.TipType.TIP_TYPE_BAR_MIDBOTTOM:
                    // topInfo
                    mTop.SetActive(true);
                    mTopInfo.text = tips;
                    mTopTimer.bIsActive = true;
                    mTopTimer.Set(conf.lastTime, true);
                    mTopTimer.Reset();
                    break;
                // Tip types other than these four show nothing.
                default:
                    break;
            }
        }

        public void HandleTip(int tipId, string content)
        {
            config.tip.CommonTip conf = config.TableConfigs.getConfById<config.tip.CommonTip>(tipId);
            // Unlike SetTip, an unknown id returns without logging.
            if (conf == null) return;

            // Here the config supplies only the panel type and the duration. The text is shown
            // exactly as sent, with no formatting.
            float time = conf.lastTime;
            switch (conf.tipType)
            {
                case config.tip.TipType.TIP_TYPE_DLG_MIDTOP:
                    mNormal.SetActive(true);
                    mNormalInfo.text = content;
                    mNormalTimer.bIsActive = true;
                    mNormalTimer.Set(time, true);
                    mNormalTimer.Reset();
                    break;
                case config.tip.TipType.TIP_TYPE_DLG_BOTTOM:
                    // personalInfo
                    mPersonal.SetActive(true);
                    mPersonalInfo.text = content;
                    mPersonalTimer.bIsActive = true;
                    mPersonalTimer.Set(time, true);
                    mPersonalTimer.Reset();
                    break;
                case config.tip.TipType.TIP_TYPE_BAR_TOP:
                    // systemInfo
                    mSystem.SetActive(true);
                    mSystemInfo.text = content;
                    mSystemTimer.bIsActive = true;
                    mSystemTimer.Set(time, true);
                    mSystemTimer.Reset();
                    break;
                case config.tip.TipType.TIP_TYPE_BAR_MIDBOTTOM:
                    // topInfo
                    mTop.SetActive(true);
                    mTopInfo.text = content;
                    mTopTimer.bIsActive = true;
                    mTopTimer.Set(time, true);
                    mTopTimer.Reset();
                    break;
                default:
                    break;
            }
        }
    }
}
