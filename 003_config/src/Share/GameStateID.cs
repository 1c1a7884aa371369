/*
 * Gives game state IDs as int constants, general states 0 to 5 and fight phases 10 to 13, followed
 * by upper-case aliases holding the same numbers, so either spelling compares equal.
 */
namespace Cool
{
    /// <summary>
    /// Global.GetGameState().CurrentState.ID 是人类理解的读取int
    /// </summary>
    public static class GameStateID
    {
        public const int None = 0;
        public const int Login = 1;
        public const int Lobby = 2;
        public const int Fight = 3;
        public const int Loading = 4;
        public const int FirstRun = 5;

        
        /// <summary>
        /// Fight phases start at 10, leaving 6 to 9 without names.
        /// </summary>
        public const int FightReady = 10;
        public const int FightCountdown = 11;
        public const int FightRunning = 12;
        public const int FightEnd = 13;

        public const int NULL = None;
        public const int LOGIN = Login;
        public const int LOBBY = Lobby;
        public const int FIGHT = Fight;
        public const int LOADING = Loading;
        public const int FIGHT_READY = FightReady;
        public const int FIGHT_COUNTDOWN = FightCountdown;
        public const int FIGHT_RUNNING = FightRunning;
        public const int FIGHT_END = FightEnd;
    }
}
