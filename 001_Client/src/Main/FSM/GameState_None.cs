using UnityEngine;

namespace Cool
{
    public class GameState_None : StateBase
    {
        public GameState_None() : base(GameState.NULL) { }
        
        public override void Enter()
        {
            base.Enter();
        }
    }
}
