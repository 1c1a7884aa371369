using Xunit;

namespace Game.Tests
{
    public class FightWorldTests
    {
        static void Solo(GameProcess server, GameProcess player, string name)
        {
            Play.Login(player, name);
            player.Send("click btnEnterGame");
            player.WaitFor("=> Cool.GameState_FightRunning");
        }

        [Fact]
        public void OutsideTheSafeAreaTheSmokeShowsAndHpDropsUntilDeath()
        {
            int port = GameProcess.FreePort();
            using (var server = GameProcess.Server(port, 1))
            using (var player = GameProcess.Player(port))
            {
                Solo(server, player, "safe1");
                player.Shows("UIPrompt", "The safe area shrinks in 20 seconds");
                // The quoted number starts with 1, as the 20 second countdown does from 19 down to
                // 10.
                player.Shows("UISafeArea/Text_LeftSecond", "\"1");
                // a corner of the map lies outside the first circle
                Play.WalkTo(player, 2, 2, 1.5f);
                player.Shows("Canvas_SmokeScreenEffect", "Smoke(Clone)");
                // Hp drops a little at a time, so death is given up to 60 s.
                player.Shows("UILose", "Ranking", 60000);
            }
        }

        [Fact]
        public void AFighterBeyondTheFogRangeIsHiddenAndShowsWhenNear()
        {
            int port = GameProcess.FreePort();
            using (var server = GameProcess.Server(port, 2))
            using (var a = GameProcess.Player(port))
            using (var b = GameProcess.Player(port))
            {
                Play.StartFight(a, b);
                // a, the first to match, stands where x and z are above 50; b comes in the camera's view, ahead of
                // it: 18 m is past the fog's 15 m, 10 m is within it
                float[] me = Play.Pos(a, "local player");
                // b stands 18 ahead of a along z, 3 past the fog's 15.
                Play.WalkTo(b, me[0], me[1] + 18, 1f);
                a.Shows("other player", "(hidden)");
                Play.WalkTo(b, me[0], me[1] + 10, 1f);
                a.Shows("other player", "@ (", 5000);
                // The line that shows b playing must not also mark it hidden.
                Assert.DoesNotContain("(hidden)", a.Shows("other player", "(playing"));
            }
        }

        [Fact]
        public void LosingTheServersReturnsToTheLobbyWhichLogsInAgainWhenTheServerIsBack()
        {
            int port = GameProcess.FreePort();
            // The server is disposed mid-test and replaced, so it is not in a using.
            var server = GameProcess.Server(port, 1);
            using (var player = GameProcess.Player(port))
            {
                Solo(server, player, "beat1");
                // The mark makes the wait below skip the lobby line from before the fight.
                int mark = player.Mark;
                server.Dispose();
                // the prompt shows for 3 s from the disconnect, and the lobby comes 2 s after it
                player.Shows("UIPrompt", "Lost the connection to the fight server", 40000);
                // 40 s covers noticing the disconnect plus the prompt's 3 s and the further 2 s.
                player.WaitFor("=> Cool.GameState_Lobby", mark, 40000);
                player.Shows("UIMask", "(L)");

                // the lobby comes back: the player logs in again by itself and can fight again
                mark = player.Mark;
                // The new server takes the same port, so the player finds it by itself.
                using (server = GameProcess.Server(port, 1))
                {
                    // The mark was taken before the server started, so this matches the relogin's
                    // lobby line.
                    player.WaitFor("=> Cool.GameState_Lobby", mark);
                    player.Send("click btnEnterGame");
                    player.WaitFor("=> Cool.GameState_FightRunning", mark);
                }
            }
        }
    }
}
