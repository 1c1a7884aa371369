/*
 * Base for states that wait on a load before running per-frame work. The flag is cleared on each
 * Enter and set by OnMsg_LoadedFinished or a scene-ready message. While the flag is set, Breath
 * calls OnBreath_AfterLoadedFinished.
 */
namespace Cool
{
    public class NeedLoadingStateBase : StateBase
    {
        protected bool m_bIsLoadedFinished = false;

        public NeedLoadingStateBase(int nStateID) : base(nStateID)
        {
        }

        public override void Enter()
        {
            base.Enter();
            m_bIsLoadedFinished = false;
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            if (m_bIsLoadedFinished)
            {
                OnBreath_AfterLoadedFinished(nElapseMS);
            }
        }
       
        public virtual void OnBreath_AfterLoadedFinished(int nElapseMS){ }

        /// <summary>
        /// Overrides must call base so the flag gets set.
        /// </summary>
        public virtual void OnMsg_LoadedFinished()
        {
            m_bIsLoadedFinished = true;

        }
        /// <summary>
        /// A scene-ready message counts as load completion and runs the subclass's finished
        /// handling.
        /// </summary>
        public void OnMsg_SceneReadyRun(CSceneBase scene)
        {
            OnMsg_LoadedFinished();
        }
    }
}
