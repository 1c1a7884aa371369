/*
 * Holds the local fighter's ranking, kill count and score, written by the data-profiler handler
 * and read for the defeat screen.
 */
using Cool;
using Cool.Share;
using Cool.Share.Protocol;

namespace Cool
{
    public class ClientDataProfiler : LogicGameObjComp
    {
        public int ranking;
        public int kill;
        public float score;

        public ClientDataProfiler() : base() { }

        public override Share.COMPONENT_TYPE CompType()
        {
            return Share.COMPONENT_TYPE.DATA_PROFILER;
        }
    }
}
