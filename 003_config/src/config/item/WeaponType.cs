/*
 * Enumerates weapon kinds with -1 meaning none; client aliases also name the three gun kinds by
 * range: short, middle, long.
 */
using ProtoBuf;
using ProtoBuf.Meta;


namespace config.item
{
	public enum WeaponType
	{
		E_NONE = -1,
		E_SHOTGUN = 0,
		E_ASSAULTRIFLE = 1,
		E_MACHINERIFLE = 2,
		E_COOLWEAPON_CLOSE = 3,
		E_COOLWEAPON_LONG = 4,
		E_NUM = 15,
		// names the client uses
		None = E_NONE,
		shotgun = E_SHOTGUN,
		ShortRange = E_SHOTGUN,
		AssaultRifle = E_ASSAULTRIFLE,
		MiddleRange = E_ASSAULTRIFLE,
		MachineRifle = E_MACHINERIFLE,
		LongRange = E_MACHINERIFLE,
		Melee_Long = E_COOLWEAPON_LONG,
	}
}
