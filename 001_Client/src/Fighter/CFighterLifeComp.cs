/*
 * Client-side life component that turns a death into local effects: it marks the master fighter
 * dead and plays its die animation. For the local player it also schedules the defeat screen,
 * shows a prompt tip, notifies the smoke-screen effect and sends the game-end message to the game
 * state machine. The two load methods copy the dead flag from server init or appear data and run
 * the same death path, with a null source, when that flag is set. AfterLoad replays only the die
 * animation for a fighter already flagged dead.
 */
using Cool.Share;
using Cool.Share.Protocol;

namespace Cool
{
    public class CFighterLifeComp : CLifeComp
    {
        public CFighterLifeComp() : base() { }

        public override Share.COMPONENT_TYPE CompType()
        {
            return Share.COMPONENT_TYPE.LIFE;
        }

        public override void OnDead(ProtoSourceInfo sourceInfo)
        {
            base.OnDead(sourceInfo);

            Fighter master = GetMaster<Fighter>();
            master.dead = true;
            master.AnimComp.PlayDieAnim();

            if (master.IsSelf)
            {
                Global.Log.Debug("self dead, game state {0}, sub state {1}", this.GetWorld<ClientWorld>().GameProcedure.gameFSM.CurrState, this.GetWorld<ClientWorld>().GameProcedure.gameFSM.CurrState.SubFSM.CurrState);

                var dataProfiler = Helper.LocalFighter.GetComp<ClientDataProfiler>();
                // The defeat screen waits the configured number of seconds and runs once. The
                // lambda reads kill and ranking from the profiler when it fires, so any server
                // update that arrives during the delay is what gets shown.
                IntervalEvent intervalEvent = new IntervalEvent(GlobalGameData.Inst.DelayShowFightResultSecond,EventBase.LoopType.PLAY_ONCE);
                intervalEvent.ExecuteEvent = () =>{
                    Main.Inst.BattleUI.GetUI<UILose>().Show(Main.Inst.Player.Name,dataProfiler.kill,dataProfiler.ranking,Main.Inst.ClientWorld.GameProcedure.GameData.nFightNum);
                };

                // The event is queued with the current client time as its start, so the delay
                // counts from the moment of death.
                this.GetWorld<ClientWorld>().FightEventProcessor.Add(intervalEvent, ClientTimeMgr.Now);

                Helper.UIPrompt.SetTip("TSX00006");
                
                this.GetWorld<ClientWorld>().SmokeScreenEffect.OnDead();

                this.GetWorld<ClientWorld>().GameProcedure.gameFSM.FireMsg(this, "OnMsg_GameEnd");
            }
        }

        public void OnLoad(F2C_InitFighterData dbData)
        {
            Fighter master = GetMaster<Fighter>();
            master.dead = dbData.baseData.bIsDead;

            if (dbData.baseData.bIsDead == true)
            {
                OnDead(null);
            }
        }

        public void OnLoadForAppear(F2C_FighterAppear dbData)
        {
            Fighter master = GetMaster<Fighter>();
            master.dead = dbData.bIsDead;

            if (dbData.bIsDead == true)
            {
                OnDead(null);
            }
        }

        public void AfterLoad()
        {
            Fighter master = GetMaster<Fighter>();
            if (master.dead)
            {
                master.AnimComp.PlayDieAnim();
            }
        }
    }
}
