/*
 * Update proxy that holds a WalkComp reference; its Breath does nothing.
 */
namespace Cool
{
    public class MoveFixedUpdate : UpdateProxyBase
    {        
        public WalkComp walkComp;

        public override void Breath(int nElapseMS)
        {
            
        }
    }
}
