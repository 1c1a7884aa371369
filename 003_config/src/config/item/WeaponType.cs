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
	}
}
