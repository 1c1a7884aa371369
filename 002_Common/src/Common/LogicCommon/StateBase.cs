namespace Cool
{
    // define state in a FSM
    public class StateBase
    {
        public int nStateID;
        public FSM FSM;     // FSM and parent of SubFSM may be same.
        public FSM SubFSM;     // FSM and parent of SubFSM may be same.

        public StateBase(int nStateID)
        {
            this.nStateID = nStateID;
        }
        public virtual void Init() { }
        public virtual void Enter() { }
        public virtual void Exit() { }
        /// <summary>
        /// Overrides must call base.Breath to keep the sub-FSM ticking, since FSM.Breath reaches a
        /// sub-FSM only through here.
        /// </summary>
        public virtual void Breath(int nElapseMS)
        {
            if (SubFSM != null)
            {
                SubFSM.Breath(nElapseMS);
            }
        }
    }   
}
