/*
 * A component that owns a game state machine. It calls gameFSM.Sub with itself on Init and Unsub
 * on Shutdown, and ticks the machine with the elapsed milliseconds on every Breath.
 */
namespace Cool
{
    public class GameProcedure : CompBase
    {
        public FSM gameFSM = new FSM();

        public override void Init()
        {
            base.Init();
            gameFSM.Sub(this);
        }

        public override void Shutdown()
        {
            base.Shutdown();
            gameFSM.Unsub(this);
        }

        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);
            gameFSM.Breath(nElapseMS);
        }
    }
}
