using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class CombatTests
    {
        public static float[] Pos(GameProcess p, string path)
        {
            Match m = Regex.Match(p.Shows(path, "@"), @"@ \(([-0-9.]+), [-0-9.]+, ([-0-9.]+)\)");
            return new[] { float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) };
        }

        /// <summary>Walks the local fighter with the joystick until it stands within near of (x, z).</summary>
        public static void WalkTo(GameProcess p, float x, float z, float near)
        {
            for (int i = 0; i < 4; ++i)
            {
                float[] from = Pos(p, "local player");
                float dx = x - from[0], dz = z - from[1], d = (float)Math.Sqrt(dx * dx + dz * dz);
                if (d < near)
                    return;
                float seconds = Math.Max(0.05f, (d - near / 2) / 4f);
                p.Send("send UIJoyStickMove/Joystick OnMoveStart");
                p.Send(string.Format(CultureInfo.InvariantCulture, "send UIJoyStickMove/Joystick OnMove {0} {1}", dx / d, dz / d));
                p.Send(string.Format(CultureInfo.InvariantCulture, "wait {0}", seconds));
                p.Send("send UIJoyStickMove/Joystick OnMoveEnd");
                System.Threading.Thread.Sleep((int)(seconds * 1000) + 700);
            }
        }

        [Fact]
        public void PunchesLowerTheOthersHpUntilItDiesAndBothGetTheirResult()
        {
            int port = GameProcess.FreePort();
            using (var server = GameProcess.Server(port, 2))
            using (var a = GameProcess.Player(port))
            using (var b = GameProcess.Player(port))
            {
                MoveTests.StartFight(a, b);
                float[] target = Pos(b, "local player");
                WalkTo(a, target[0], target[1], 1.2f);

                a.Send("click AttackTouchBtn");
                b.Shows("UIHUD", "\"90/100\"");
                a.Shows("UIHUD", "\"-10\"");

                for (int i = 0; i < 12; ++i)
                {
                    a.Send("click AttackTouchBtn");
                    a.Send("wait 0.6");
                }
                b.Shows("UILose", "Ranking");
                a.Shows("UIWin/Kill", "\"1\"");

                a.Send("click UIWin/return button");
                a.WaitFor("=> Cool.GameState_Lobby");
                b.Send("click UILose/return button");
                b.WaitFor("=> Cool.GameState_Lobby");
            }
        }
    }
}
