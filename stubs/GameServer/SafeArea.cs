// Stands in for the game's fight server (not part of the project): the shrinking safe area and its damage.
using Cool;
using Cool.Share.Protocol;

namespace GameServer
{
    partial class Fight
    {
        void OnRunning()
        {
        }
    }
}
