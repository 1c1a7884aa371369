using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class CombatTests
    {
        static float[] Pos(GameProcess p, string path)
        {
            Match m = Regex.Match(p.Shows(path, "@"), @"@ \(([-0-9.]+), [-0-9.]+, ([-0-9.]+)\)");
            return new[] { float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) };
        }

        /// <summary>Walks a's fighter with the joystick until it stands next to b's.</summary>
        public static void Approach(GameProcess a, GameProcess b)
        {
            for (int i = 0; i < 4; ++i)
            {
                float[] from = Pos(a, "local player"), to = Pos(b, "local player");
                float dx = to[0] - from[0], dz = to[1] - from[1], d = (float)Math.Sqrt(dx * dx + dz * dz);
                if (d < 1.2f)
                    return;
                a.Send("send UIJoyStickMove/Joystick OnMoveStart");
                a.Send(string.Format(CultureInfo.InvariantCulture, "send UIJoyStickMove/Joystick OnMove {0} {1}", dx / d, dz / d));
                a.Send(string.Format(CultureInfo.InvariantCulture, "wait {0}", (d - 0.8f) / 4f));
                a.Send("send UIJoyStickMove/Joystick OnMoveEnd");
                a.Expect("wait 0.5", "");
                System.Threading.Thread.Sleep((int)((d - 0.8f) / 4f * 1000) + 700);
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
                Approach(a, b);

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
