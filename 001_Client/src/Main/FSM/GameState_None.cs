/*
 * Empty placeholder state with the NULL id, used as the starting state of both machines.
 */
using UnityEngine;

namespace Cool
{
    public class GameState_None : StateBase
    {
        public GameState_None() : base(GameStateID.NULL) { }
        
        public override void Enter()
        {
            base.Enter();
        }
    }
}
