using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Game.Tests
{
    /// <summary>
    /// What a player does on the way to what a test looks at: log in, match, walk.
    /// </summary>
    static class Play
    {
        public static void Login(GameProcess player, string name)
        {
            player.Shows("UILogin", "EnterGame");
            player.Send("type UILogin/Input_Account " + name);
            player.Expect("click UILogin/EnterGame", "=> Cool.GameState_Lobby");
        }

        /// <summary>The players logged in and matched into one running fight.</summary>
        public static void StartFight(params GameProcess[] players)
        {
            // At most three players; a fourth would index past this array.
            string[] names = { "first1", "second1", "third1" };
            for (int i = 0; i < players.Length; ++i)
            {
                Login(players[i], names[i]);
                // The hero list is waited for before each player enters the match.
                players[i].Shows("Heros", "Medic");
                players[i].Send("click btnEnterGame");
            }
            // Everyone enters first and only then waits, so the server can fill the fight with all
            // players.
            foreach (var p in players)
                p.WaitFor("=> Cool.GameState_FightRunning");
        }

        public static float[] Pos(GameProcess p, string path)
        {
            // Returns x and z; y is skipped.
            Match m = Regex.Match(p.Shows(path, "@"), @"@ \(([-0-9.]+), [-0-9.]+, ([-0-9.]+)\)");
            return new[] { float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) };
        }

        /// <summary>Walks the local fighter with the joystick until it stands within near of (x, z).</summary>
        public static void WalkTo(GameProcess p, float x, float z, float near)
        {
            // At most four tries; it may return without getting near, and callers then check what
            // they need themselves.
            for (int i = 0; i < 4; ++i)
            {
                float[] from = Pos(p, "local player");
                float dx = x - from[0], dz = z - from[1], d = (float)Math.Sqrt(dx * dx + dz * dz);
                if (d < near)
                    return;
                // Assumes about 4 units a second and aims half of near short. Example: d = 10,
                // near = 1 gives (10 − 0.5) / 4 = 2.375 s; never below 0.05 s.
                float seconds = Math.Max(0.05f, (d - near / 2) / 4f);
                p.Send("send UIJoyStickMove/Joystick OnMoveStart");
                // Unit direction, formatted with the invariant culture so the game reads "." as
                // the decimal point.
                p.Send(string.Format(CultureInfo.InvariantCulture, "send UIJoyStickMove/Joystick OnMove {0} {1}", dx / d, dz / d));
                p.Send(string.Format(CultureInfo.InvariantCulture, "wait {0}", seconds));
                p.Send("send UIJoyStickMove/Joystick OnMoveEnd");
                // The "wait" runs in the game, so this sleep covers it plus 700 ms before the
                // position is read again.
                System.Threading.Thread.Sleep((int)(seconds * 1000) + 700);
            }
        }
    }
}
