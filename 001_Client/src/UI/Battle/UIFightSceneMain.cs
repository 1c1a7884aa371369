/*
 * Battle HUD container that shows and hides five battle sub-panels together with itself: movement
 * joystick, skill panel, frame HUD, minimap and data tips. Each child is fetched from
 * Main.Inst.BattleUI by type on every call.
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
    public class UIFightSceneMain : UIBase
    {
        public UIFightSceneMain()
        {

        }

        protected override void OnShow()
        {
            base.OnShow();
            Main.Inst.BattleUI.GetUI<UIJoyStickMove>().Show();
            Main.Inst.BattleUI.GetUI<UISkillPanel>().Show();
            Main.Inst.BattleUI.GetUI<UIFrameUI>().Show();
            Main.Inst.BattleUI.GetUI<UIMinimap>().Show();
            Main.Inst.BattleUI.GetUI<UIDataTips>().Show();
        }

        /// <summary>
        /// Hides the same five panels that OnShow opened, so the set stays in step with this
        /// panel's visibility.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            Main.Inst.BattleUI.GetUI<UIJoyStickMove>().Hide();
            Main.Inst.BattleUI.GetUI<UISkillPanel>().Hide();
            Main.Inst.BattleUI.GetUI<UIFrameUI>().Hide();
            Main.Inst.BattleUI.GetUI<UIMinimap>().Hide();
            Main.Inst.BattleUI.GetUI<UIDataTips>().Hide();
        }
    }
}
