using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class CombatTests
    {
        [Fact]
        public void PunchesLowerTheOthersHpUntilItDiesAndBothGetTheirResult()
        {
            int port = GameProcess.FreePort();
            using (var server = GameProcess.Server(port, 2))
            using (var a = GameProcess.Player(port))
            using (var b = GameProcess.Player(port))
            {
                Play.StartFight(a, b);
                float[] target = Play.Pos(b, "local player");
                Play.WalkTo(a, target[0], target[1], 1.2f);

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
