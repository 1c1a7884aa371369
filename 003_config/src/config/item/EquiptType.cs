using ProtoBuf;
using ProtoBuf.Meta;


namespace config.item
{
	public enum EquiptType
	{
		E_NONE = -1,
		E_SHOES = 0,
		E_CLOTH = 1,
		E_GUN = 2,
		E_COOL_WEAPON = 3,
		E_BOMB = 4,
		E_HEAD = 5,
		E_GLOVE = 6,
		E_WAISTE = 7,
		E_TROUSE = 8,
		E_MAX_NUM = 9,
	}
}
