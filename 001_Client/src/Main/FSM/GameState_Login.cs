/*
 * Login top-level state. Entry queues the common and login panels behind the loading screen. Once
 * loading finishes it shows the prompt and login panels, then ticks the login UI each frame until
 * exit hides it.
 */
namespace Cool
{
    public class GameState_Login : NeedLoadingStateBase
    {
        public GameState_Login() : base(GameStateID.LOGIN) { }

        public override void Enter()
        {
            base.Enter();

            Main.Inst.CommonUI.GetUI<UILoading>().Show();
            Main.Inst.CommonUI.LoadAllUI();

            Main.Inst.LoginUI.LoadAllUI();

        }

        public override void Exit()
        {
            base.Exit();
            Main.Inst.LoginUI.HideAll();
        }

        public override void Breath(int nElapseMS)
        {
            // Checked before base.Breath, so the login UI is ticked in the same frame that loading
            // finishes.
            if (!m_bIsLoadedFinished && Helper.LoadingSystem.IsLoadFinished)
            {
                Main.Inst.CommonUI.GetUI<UILoading>().Hide();
                OnMsg_LoadedFinished();
            }

            base.Breath(nElapseMS);
        }

        public override void OnBreath_AfterLoadedFinished(int nElapseMS)
        {
            base.OnBreath_AfterLoadedFinished(nElapseMS);
            
            Main.Inst.LoginUI.Breath(nElapseMS);
        }

        public override void OnMsg_LoadedFinished()
        {
            base.OnMsg_LoadedFinished();
            Main.Inst.CommonUI.GetUI<UIPrompt>().Show();
            Main.Inst.LoginUI.GetUI<UILogin>().Show();
        }
    }
}
