/*
 * Lobby top-level state. Entry shows the loading screen and queues the lobby panels. Once loading
 * finishes it hides the screen, shows the main and hero-select panels, and starts loading the
 * battle panels for later fights. After that it drives the lobby UI every tick.
 */
namespace Cool
{
    public class GameState_Lobby : NeedLoadingStateBase
    {
        public GameState_Lobby() : base(GameStateID.LOBBY) { }

        public override void Enter()
        {
            base.Enter();



            Main.Inst.CommonUI.GetUI<UILoading>().Show();

            Main.Inst.LobbyUI.LoadAllUI();
        }

        public override void Exit()
        {
            base.Exit();
            Main.Inst.LobbyUI.HideAll();
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);

            // base.Breath runs first here, so the lobby UI gets its first tick one frame after
            // loading finishes.
            if(!m_bIsLoadedFinished && Helper.LoadingSystem.IsLoadFinished)
            {
                Main.Inst.CommonUI.GetUI<UILoading>().Hide();
                OnMsg_LoadedFinished();
            }

        }

        public override void OnBreath_AfterLoadedFinished(int nElapseMS)
        {
            base.OnBreath_AfterLoadedFinished(nElapseMS);

            Main.Inst.LobbyUI.Breath(nElapseMS);
        }

        public override void OnMsg_LoadedFinished()
        {
            base.OnMsg_LoadedFinished();
            Main.Inst.LobbyUI.GetUI<UIMain>().Show();            
            Main.Inst.LobbyUI.GetUI<UISelectHero>().Show();


            // Battle panels are queued here, well before any fight state asks for them through
            // GetUI.
            Main.Inst.BattleUI.LoadAllUI();

        }
    }
}
