/*
 * Starts a player process, with a server for the second test, and checks the login screen's name
 * rules, first from Resources and then from asset bundles alone through to the lobby's hero list.
 */
using Xunit;

namespace Game.Tests
{
    public class LoginScreenTests
    {
        [Fact]
        public void GameStartsToLoginScreenAndChecksTheName()
        {
            using (var player = GameProcess.Player(GameProcess.FreePort()))
            {
                player.WaitFor("=> Cool.GameState_Login");
                player.Shows("UILogin", "EnterGame");

                // the name rules and their tips come from the config tables
                player.Send("type UILogin/Input_Account ad");
                player.Send("click UILogin/EnterGame");
                player.Shows("UIPrompt", "A name needs at least 4 characters");
                // Five letters passes the length rule, so the refusal comes from the word rule.
                player.Send("type UILogin/Input_Account admin");
                player.Send("click UILogin/EnterGame");
                player.Shows("UIPrompt", "may not contain \"admin\"");
            }
        }

        [Fact]
        public void GameStartsFromAssetBundlesToLoginScreenAndLobby()
        {
            // LoadType 1: no Resources folder; panels, tables and art come from the bundles the build made
            int port = GameProcess.FreePort();
            using (var server = GameProcess.Server(port, 1))
            using (var player = GameProcess.Player(port, 1))
            {
                player.WaitFor("=> Cool.GameState_Login");
                player.Shows("UILogin", "EnterGame");
                player.Send("type UILogin/Input_Account ad");
                player.Send("click UILogin/EnterGame");
                player.Shows("UIPrompt", "A name needs at least 4 characters");

                // the heroes' and their talents' icons, as with LoadType 0
                Play.Login(player, "bundle1");
                // One show printout serves all the hero checks below.
                string heroes = player.Shows("Heros", "talent <Sprint>");
                Assert.Contains("icon <Medic>", heroes);
                Assert.Contains("talent <SelfHeal>", heroes);
                Assert.Contains("icon <Runner>", heroes);
                // Checks the full output, from its first line, never contains that message.
                Assert.DoesNotContain("无法找到bundle", player.Output());
            }
        }
    }
}
