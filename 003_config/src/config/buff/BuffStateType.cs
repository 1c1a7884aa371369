using ProtoBuf;
using ProtoBuf.Meta;
using global::config.collision;

namespace config.buff
{
	/// <summary>
	/// These are not bit flags: E_BUF_NO_COLLISION, 7, equals 1|2|4.
	/// </summary>
	public enum BuffStateType
	{
		E_BUF_ST_NONE = 1,
		E_BUF_ST_NO_ATTACK = 2,
		E_BUF_ST_INVINCIBLE = 4,
		E_BUF_NO_COLLISION = 7,
		E_BUF_ST_PHYIC_IMMUNITY = 8,
		E_BUF_ST_IMMUNE_BULLET = 9,
		E_BUF_ST_REBORN = 10,
		E_BUF_ST_HIDE = 11,
		E_BUFF_ST_VISIBLE = 13,
		E_BUFF_ST_NO_MOVE = 14,
		E_BUFF_ST_SCAN_ENEMY = 15,
		E_BUFF_ST_FIGHT = 16,
		/// <summary>
		/// Not a member count: kBuffStateEnvironment, 21, lies past it.
		/// </summary>
		E_BUFF_ST_NUM = 20,
		// names the client uses
		kBuffStateShowAttr = E_BUF_ST_NONE,
		// client name with no state type here: new value
		kBuffStateEnvironment = 21,
	}
}
