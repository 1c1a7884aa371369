/*
 * Runs a server for two players and two clients, matches them into one fight and pushes one
 * client's joystick along +x. It then checks the position lines each client shows: both must agree
 * on where the fighter ended up, and both must then show it crouching.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class MoveTests
    {
        static float X(string line)
        {
            // Takes the first coordinate from a line such as "@ (12.5, 0, 3)", giving 12.5; the
            // invariant culture keeps "." as the decimal point in any locale.
            return float.Parse(Regex.Match(line, @"@ \(([-0-9.]+),").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void JoystickMovesTheFighterAndTheOtherSeesItMoveAndCrouch()
        {
            int port = GameProcess.FreePort();
            using (var server = GameProcess.Server(port, 2))
            using (var a = GameProcess.Player(port))
            using (var b = GameProcess.Player(port))
            {
                Play.StartFight(a, b);
                float start = X(a.Shows("local player", "@"));
                Assert.Equal(start, X(b.Shows("other player", "@")), 1);

                a.Send("send UIJoyStickMove/Joystick OnMoveStart");
                a.Send("send UIJoyStickMove/Joystick OnMove 1 0");
                a.Send("wait 1.5");
                a.Send("send UIJoyStickMove/Joystick OnMoveEnd");
                a.Send("wait 1");
                float moved = X(a.Shows("local player", "@"));
                // The fighter must have gone more than 3 units along +x in the 1.5 s the stick is
                // held.
                Assert.True(moved > start + 3, "moved from " + start + " to " + moved);
                b.Send("wait 1");
                Assert.Equal(moved, X(b.Shows("other player", "@")), 1);

                a.Send("click Posture");
                a.Shows("local player", "CrouchIdle");
                b.Shows("other player", "CrouchIdle");
            }
        }
    }
}
