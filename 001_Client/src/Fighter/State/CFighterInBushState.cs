/*
 * Fades a fighter while it stands in a bush, using values from BushConfig. Walk start and stop
 * events, attack messages and two timers checked in Breath all lead to CheckEnv or DoEffect. Those
 * write a fade value into the "_Fade" shader float of each child renderer's material. Start caches
 * the components and subscribes the walk events that End later removes, so it must run before
 * OnEnable.
 */
namespace Cool
{
    public class CFighterInBushState : CObjState
    {
        CFighterMaterialComp    m_MaterialComp;
        WalkComp                m_WalkComp;
        LogicGameObjViewComp    m_ViewComp;
        GameTimer     m_DoAttackShowTimer = new GameTimer();
        GameTimer     m_StopMoveTimer = new GameTimer();
        /// <summary>
        /// Set when the not-moving timer expires. Any move start or move stop clears it again.
        /// </summary>
        bool                    m_StandForOneSec = false;

        public CFighterInBushState()
        {
        }

        public override void Start()
        {
            m_MaterialComp  = Owner.GetComp<CFighterMaterialComp>();
            m_WalkComp      = Owner.GetComp<WalkComp>();
            m_ViewComp      = Owner.GetComp<LogicGameObjViewComp>();
            m_WalkComp.OnMoveStartEvent += OnMsg_MoveStart;
            m_WalkComp.OnMoveStopEvent  += OnMsg_MoveEnd;

            m_DoAttackShowTimer.Set(GlobalGameData.Inst.BushConfig.attackTime, false);
            m_StopMoveTimer.Set(GlobalGameData.Inst.BushConfig.notMoveTime, false);
        }

        public override void Breath(int nElapseMS)
        {
            // When either timer expires, CheckEnv runs once. Each expired timer is deactivated, so
            // it fires only once per Reset.
            bool bCheck = false;
            if (m_DoAttackShowTimer.bIsActive && m_DoAttackShowTimer.bIsPassed)
            {
                m_DoAttackShowTimer.bIsActive = false;
                bCheck = true;
            }

            if (m_StopMoveTimer.bIsActive && m_StopMoveTimer.bIsPassed)
            {
                m_StopMoveTimer.bIsActive = false;
                m_StandForOneSec = true;
                bCheck = true;
            }

            if (bCheck) CheckEnv();
        }

        public override void End()
        {
            m_WalkComp.OnMoveStartEvent -= OnMsg_MoveStart;
            m_WalkComp.OnMoveStopEvent -= OnMsg_MoveEnd;

            // Materials are reverted here only while the state is still enabled, because OnDisable
            // has already reverted them otherwise.
            if (IsEnabled)
            {
                m_MaterialComp.RevertMaterials();
            }
        }

        public override void OnEnable()
        {
            m_MaterialComp.SetNewMaterialByID(0);
            CheckEnv();
        }

        public override void OnDisable()
        {
            m_MaterialComp.RevertMaterials();
        }

        #region message

        public void OnMsg_MoveStart()
        {
            m_StandForOneSec = false;
            m_StopMoveTimer.bIsActive = false;
            // While an attack reveal is running, starting to move leaves the fade at 1 instead of
            // dropping back to blurry.
            if (m_DoAttackShowTimer.bIsActive) return;
            if (IsEnabled)
            {
                DoEffect(GlobalGameData.Inst.BushConfig.blurry);
            }
        }

        public void OnMsg_MoveEnd()
        {
            m_StandForOneSec = false;
            // Restarts the not-moving countdown. If no move start arrives before it passes, Breath
            // marks the fighter as standing still.
            m_StopMoveTimer.bIsActive = true;
            m_StopMoveTimer.Reset();
        }

        public void OnMsg_DoAttack()
        {
            m_DoAttackShowTimer.bIsActive = true;
            m_DoAttackShowTimer.Reset();

            if(IsEnabled)
            {
                DoEffect(1f);
            }
        }

        #endregion

        void CheckEnv()
        {
            // Standing still is tested first, so once the stop timer has fired it outranks an
            // attack reveal that is still running.
            if(m_StandForOneSec)
            {
                DoEffect(GlobalGameData.Inst.BushConfig.moreBlurry);
            }
            else if (m_DoAttackShowTimer.bIsActive && ! m_DoAttackShowTimer.bIsPassed)
            {
                DoEffect(1f);
            }
            else
            {
                DoEffect(GlobalGameData.Inst.BushConfig.blurry);
            }
        }

        void DoEffect(float transparent)
        {
            // Renderers are looked up on every call, so renderers added under the view object
            // later also get the fade.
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
