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
                player.Send("type UILogin/Input_Account admin");
                player.Send("click UILogin/EnterGame");
                player.Shows("UIPrompt", "may not contain \"admin\"");
            }
        }

        [Fact]
        public void GameStartsFromAssetBundlesToLoginScreen()
        {
            // LoadType 1: no Resources folder; panels and tables come from the bundles the build made
            using (var player = GameProcess.Player(GameProcess.FreePort(), 1))
            {
                player.WaitFor("=> Cool.GameState_Login");
                player.Shows("UILogin", "EnterGame");
                player.Send("type UILogin/Input_Account ad");
                player.Send("click UILogin/EnterGame");
                player.Shows("UIPrompt", "A name needs at least 4 characters");
            }
        }
    }
}
