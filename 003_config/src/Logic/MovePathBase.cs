/*
 * Abstract movement path: Start begins it, Breath advances it by elapsed milliseconds, and the
 * getters report position and forward.
 */
using config.function;
using Cool.CoolMath;
namespace Cool 
{
    public abstract class MovePathBase
    {
        public abstract Vector3 GetCurrPos();
        public abstract Vector3 GetCurrForward();
        public abstract void Breath(int nElapseMS);
        public abstract void Start();
    }


}
