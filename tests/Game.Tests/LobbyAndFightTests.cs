/*
 * Runs a server and one player process: logging in shows only the open heroes and refuses a second
 * login under a name still connected, and matching passes through the countdown into a running
 * fight with the local fighter's HUD.
 */
using Xunit;

namespace Game.Tests
{
    public class LobbyAndFightTests
    {
        [Fact]
        public void LoginReachesTheLobbyWithTheOpenHeroes()
        {
            int port = GameProcess.FreePort();
            using (var server = GameProcess.Server(port, 1))
            using (var player = GameProcess.Player(port))
            {
                Play.Login(player, "alice1");
                player.Shows("Heros", "Runner");
                // Output() starts at the first line, so Ghost must never have been printed.
                Assert.DoesNotContain("Ghost", player.Output());

                // the same name while the first is still connected is refused
                using (var second = GameProcess.Player(port))
                {
                    second.Shows("UILogin", "EnterGame");
                    second.Send("type UILogin/Input_Account alice1");
                    second.Send("click UILogin/EnterGame");
                    second.Shows("UIPrompt", "logged in elsewhere");
                    // the refusal ends the logging in: its mask goes, so no timeout follows
                    Assert.DoesNotContain("UIMask", second.Shows("UI2DRoot_Common", "UIPrompt"));
                }
            }
        }

        [Fact]
        public void MatchEntersARunningFightWithTheLocalFighter()
        {
            int port = GameProcess.FreePort();
            using (var server = GameProcess.Server(port, 1))
            using (var player = GameProcess.Player(port))
            {
                Play.Login(player, "fighter1");
                player.Send("click btnEnterGame");
                // Each WaitFor searches from the first line, so these show both states were
                // reached.
                player.WaitFor("=> Cool.GameState_FightCountdown");
                player.WaitFor("=> Cool.GameState_FightRunning");
                player.Shows("local player", "Muzzle");
                player.Shows("UIHUD", "\"100/100\"");
            }
        }
    }
}
