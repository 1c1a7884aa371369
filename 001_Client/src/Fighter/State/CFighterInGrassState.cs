/*
 * Controls how a fighter in grass is seen: it swaps in material set 1, sets a fade through the
 * "_Fade" shader float and decides visibility. CheckEnv picks the result from three inputs: an
 * attack timer, whether the fighter is the player's own, and a comparison of its environment with
 * the local fighter's. Attack messages, environment-change messages and timer expiry in Breath all
 * call CheckEnv.
 */
namespace Cool
{
    public class CFighterInGrassState : CObjState
    {
        CFighterMaterialComp    m_MaterialComp;
        LogicGameObjViewComp    m_ViewComp;
        GameTimer               m_DoAttackShowTimer = new GameTimer();
        CFighterVisionComponent m_VisionComp;
        Fighter                 player;

        public CFighterInGrassState()
        {
        }

        public override void Start()
        {
            player = Owner;
            m_MaterialComp = Owner.GetComp<CFighterMaterialComp>();
            m_ViewComp = Owner.GetComp<LogicGameObjViewComp>();
            m_VisionComp = Owner.GetComp<CFighterVisionComponent>();

            m_DoAttackShowTimer.Set(GlobalGameData.Inst.GrassConfig.attackTime, false);
        }

        public override void Breath(int nElapseMS)
        {
            // When the attack reveal ends, CheckEnv falls back to the own-fighter or
            // shared-environment rule.
            if (m_DoAttackShowTimer.bIsActive && m_DoAttackShowTimer.bIsPassed)
            {
                m_DoAttackShowTimer.bIsActive = false;
                CheckEnv();
            }
        }

        public override void End()
        {
            Owner.Unsub(this);

            // Restores materials and visibility only while still enabled, because OnDisable has
            // already done so otherwise.
            if (IsEnabled)
            {
                m_MaterialComp.RevertMaterials();
                m_ViewComp.SetViewVisible(true);
            }
        }

        public override void OnEnable()
        {
            m_MaterialComp.SetNewMaterialByID(1);

            CheckEnv();
        }

        public override void OnDisable()
        {
            m_MaterialComp.RevertMaterials();
            m_ViewComp.SetViewVisible(true);
        }

        #region message

        public void OnMsg_DoAttack()
        {
            m_DoAttackShowTimer.bIsActive = true;
            m_DoAttackShowTimer.Reset();

            if (IsEnabled)
            {
                CheckEnv();
            }
        }

        public void OnMsg_SelfEnvChanged()
        {
            // Environment changes are ignored while disabled, since OnEnable runs CheckEnv anyway.
            if (!IsEnabled) return;
            CheckEnv();
        }

        public void OnMsg_LocalPlayerEnvChanged()
        {
            if (!IsEnabled) return;
            CheckEnv();
        }

        #endregion

        /// <summary>
        /// Three cases, in order. A running attack reveal shows the fighter at fade 1. The local
        /// player's own fighter stays visible at fade 0.5. Any other fighter is drawn at fade 1,
        /// but shown only when both its environment instance ID and its environment type equal the
        /// local fighter's.
        /// </summary>
        void CheckEnv()
        {
            //设置activity的透明度(这里只是模拟处理，没做到和效果一样)
            if (m_DoAttackShowTimer.bIsActive && !m_DoAttackShowTimer.bIsPassed)
            {
                m_ViewComp.SetViewVisible(true);
                DoEffect(1f);
            }
            else if (player.IsSelf) 
            {
                m_ViewComp.SetViewVisible(true);
                DoEffect(0.5f);
            }
            else
            {
                // Example: an enemy in grass instance 7 is shown to a local fighter also in
                // instance 7 with the same type, and hidden from one in instance 8.
                bool bShow = m_VisionComp.nEnvInstanceID == Helper.LocalFighter.GetComp<CFighterVisionComponent>().nEnvInstanceID 
                && m_VisionComp.eInEnvType == Helper.LocalFighter.GetComp<CFighterVisionComponent>().eInEnvType;
                m_ViewComp.SetViewVisible(bShow);
                DoEffect(1f);
            }

        }

        void DoEffect(float transparent)
        {
            var renderers = m_ViewComp.gameObject.GetComponentsInChildren<UnityEngine.Renderer>();
            foreach (var renderer in renderers)
            {
                var material = renderer.material;
                if (material != null)
                {
                    material.SetFloat("_Fade", transparent);
                }
            }
        }
    }
}
