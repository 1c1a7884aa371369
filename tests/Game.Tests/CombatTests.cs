/*
 * Starts a server and two players on a free port, has a punch b until b is eliminated, and checks
 * both result screens, the walk animations and skill sounds on the way, and that both players can
 * enter a second fight from the lobby.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class CombatTests
    {
        [Fact]
        public void PunchesLowerTheOthersHpUntilItDiesAndBothGetTheirResultThenFightAgain()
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
                // One punch leaves b at 90 of 100 HP and shows a the 10 it took off.
                b.Shows("UIHUD", "\"90/100\"");
                a.Shows("UIHUD", "\"-10\"");

                // a fighter that walks while its talent (a heal) and then a punch end still stands in Idle and runs;
                // each skill plays its sound when used
                foreach (string[] skill in new[] { new[] { "UISkillPanel/Talent", "sfx_heal" }, new[] { "AttackTouchBtn", "sfx_punch" } })
                {
                    b.Send("click " + skill[0]);
                    b.Send("send UIJoyStickMove/Joystick OnMoveStart");
                    // Two numbers after the method name are sent as a Vector2, here (0, 1).
                    b.Send("send UIJoyStickMove/Joystick OnMove 0 1");
                    // With the empty path every root is listed, and a root that is not UI prints
                    // its name, then " @ " and its position, so this matches a root object named
                    // after the sound.
                    b.Shows("", skill[1] + " @", 5000);
                    b.Send("wait 1");
                    b.Send("send UIJoyStickMove/Joystick OnMoveEnd");
                    b.Shows("local player", "(playing Idle)", 5000);
                }
                b.Send("send UIJoyStickMove/Joystick OnMoveStart");
                b.Send("send UIJoyStickMove/Joystick OnMove 0 -1");
                b.Shows("local player", "(playing Run)", 5000);
                b.Send("send UIJoyStickMove/Joystick OnMoveEnd");
                target = Play.Pos(b, "local player");
                Play.WalkTo(a, target[0], target[1], 1.2f);

                // At 10 a punch, the 90 HP left needs nine more; twelve punches, each followed by
                // 0.6 s or 18 frames, leave room for the heal b used.
                for (int i = 0; i < 12; ++i)
                {
                    a.Send("click AttackTouchBtn");
                    a.Send("wait 0.6");
                }
                b.Shows("UIPrompt", "You were eliminated");
                b.Shows("UILose", "Ranking");
                a.Shows("UIWin/Kill", "\"1\"");

                // click takes the whole rest of the line as the path, so the space in "return
                // button" is kept.
                a.Send("click UIWin/return button");
                a.WaitFor("=> Cool.GameState_Lobby");
                b.Send("click UILose/return button");
                b.WaitFor("=> Cool.GameState_Lobby");

                // and both play a second fight in the same run
                int markA = a.Mark, markB = b.Mark;
                a.Send("click btnEnterGame");
                b.Send("click btnEnterGame");
                a.WaitFor("=> Cool.GameState_FightRunning", markA);
                b.WaitFor("=> Cool.GameState_FightRunning", markB);
            }
        }
    }
}
