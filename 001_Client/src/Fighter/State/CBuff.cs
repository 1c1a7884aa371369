/*
 * Client-side buff that drives visuals and a countdown bar for a fighter. Init spawns a persistent
 * effect and, when the owner is the local player's fighter, shows a guide bar. Breath updates that
 * bar, fires Execute once the configured delay is reached, and fires it again every affectStep
 * milliseconds. DeInit destroys the persistent effect, plays a one-shot end effect and hides the
 * bar. Config, durTime and intervalTime belong to BuffBase and are read after the base call in
 * each method.
 */
using config;
using config.buff;
using config.effect;
using Cool.Share.Protocol;
using UnityEngine;

namespace Cool
{
    public class CBuff : BuffBase
    {
        public Fighter Owner { get; private set; }
      
        public CSourceInfo SrcInfo;
        public Effect buffEffect;

        public override void Init(LogicGameObj owner, int buffID, int id)
        {
            base.Init(owner, buffID, id);

            Owner = owner as Fighter;
            if(Owner == null)
            {
                Global.Log.Error("CBuff owner is null, pls check !");
            }

            // The created effect is kept in buffEffect so DeInit can tear it down; the execute and
            // destroy effects are fire-and-forget.
            ParticleConfig particleConfig = Config.createParticle;
            if (particleConfig != null)
            {
                GameObject locator = Owner.ViewComp.GetLocator(particleConfig.attachNode);
                buffEffect = Main.Inst.ClientWorld.EffectComp.CreateEffect(particleConfig.effectName, particleConfig.bUpdateRotation, locator, Owner, true);
            }

            // The bar is shown only when the config asks for it and Owner.IsSelf is true, and it
            // starts at the full affectTime.
            if (Config.needBuffBar && Owner.IsSelf == true)
            {
                UIFrameUI uiFrame = Main.Inst.BattleUI.GetUI<UIFrameUI>();
                if (uiFrame != null && uiFrame.IsVisible() == true)
                {
                    uiFrame.ShowGuidingBar();
                    uiFrame.SetGuidingBar(Config.affectTime, Config.name, Config.affectTime);
                }
            }
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            if (Config.needBuffBar && Owner.IsSelf == true)
            {
                UIFrameUI uiFrame = Main.Inst.BattleUI.GetUI<UIFrameUI>();
                if (uiFrame != null && uiFrame.IsVisible() == true)
                {
                    // Clamps durTime itself, not only the displayed value, so the bar never shows
                    // more than affectTime.
                    if (durTime >= Config.affectTime)
                    {
                        durTime = Config.affectTime;
                    }

                    uiFrame.SetGuidingBar((int)durTime, Config.name, Config.affectTime);
                }
            }

            // Nothing executes before delayTime. A pass with a negative intervalTime executes at
            // once and stores the overshoot past the delay. Later passes accumulate elapsed time
            // and execute once per affectStep, keeping the remainder. Example: delayTime 1000,
            // affectStep 500 and 300 ms ticks: durTime 1200 executes and leaves 200; the next tick
            // reaches 500, executes and leaves 0. At most one Execute runs per Breath, and an
            // affectStep of 0 or less gives only the first execution.
            if (durTime >= Config.delayTime)
            {
                if (intervalTime < 0)
                {
                    Execute();
                    intervalTime = durTime - Config.delayTime;
                }
                else
                {
                    intervalTime += nElapseMS;

                    if (Config.affectStep > 0 && intervalTime >= Config.affectStep)
                    {
                        Execute();
                        intervalTime -= Config.affectStep;
                    }
                }
            }

            if (durTime >= Config.affectTime)
            {
                return;
            }
        }

        public override void DeInit()
        {
            base.DeInit();

            // The null check plus reset keeps a second DeInit from tearing the effect down twice.
            if (buffEffect != null)
            {
                buffEffect.DeInit();
                buffEffect = null;
            }

            ParticleConfig particleConfig = Config.destroyParticle;
            if (particleConfig != null)
            {
                GameObject locator = Owner.ViewComp.GetLocator(particleConfig.attachNode);
                Main.Inst.ClientWorld.EffectComp.CreateEffect(particleConfig.effectName, particleConfig.bUpdateRotation, locator, Owner, true);
            }

            if (Config.needBuffBar && Owner.IsSelf == true)
            {
                UIFrameUI uiFrame = Main.Inst.BattleUI.GetUI<UIFrameUI>();
                if (uiFrame != null && uiFrame.IsVisible() == true)
                {
                    uiFrame.HideGuidingBar();
                }
            }
        }




        /// <summary>
        /// Called from Breath each time a step is due; each call spawns a new effect instance at
        /// the owner's locator.
        /// </summary>
        protected override void Execute()
        {
            ParticleConfig particleConfig = Config.executeParticle;
            if (particleConfig != null)
            {
                GameObject locator = Owner.ViewComp.GetLocator(particleConfig.attachNode);
                Main.Inst.ClientWorld.EffectComp.CreateEffect(particleConfig.effectName, particleConfig.bUpdateRotation, locator, Owner, true);
            }
        }
    }
}
