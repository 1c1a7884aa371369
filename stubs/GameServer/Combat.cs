// Stands in for the game's fight server (not part of the project): skills, damage, buffs, death and the winner.
using System.Linq;
using Cool;
using Cool.Share.Protocol;

namespace GameServer
{
    partial class Fight
    {
        /// <summary>
        /// The fight is over when one fighter is left (or none, in a fight of one).
        /// </summary>
        void CheckEnd()
        {
        }
    }
}
