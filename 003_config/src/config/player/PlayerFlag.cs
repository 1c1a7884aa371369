/*
 * Enumerates player flags; EPF_NONE, 0, is the default, and EPF_NOT_MOVE is 1.
 */
namespace config.player
{
	public enum PlayerFlag
	{
		EPF_NONE = 0,
		EPF_NOT_MOVE = 1
	}
}
