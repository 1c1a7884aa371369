// Stands in for the game's fight server (not part of the project): map items, containers, inventory and equipment.
using Cool;
using Cool.Share.Protocol;

namespace GameServer
{
    partial class Fight
    {
        void OnCountdown()
        {
        }

        /// <summary>
        /// What a fighter that logs in (again) needs besides its init data.
        /// </summary>
        void SendState(Fighter f, bool reconnect)
        {
        }
    }
}
