/*
 * Game state with no behavior of its own, created with GameStateID.Fight.
 */
namespace Cool
{
    /// <summary>
    /// 战斗中选择地图（出生点）的子状态
    /// </summary>
    public class GameState_FightMapSelection : StateBase
    {
        public GameState_FightMapSelection() : base(GameStateID.Fight) { }
    }
}
