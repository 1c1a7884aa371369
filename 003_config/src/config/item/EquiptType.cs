/*
 * Enumerates equipment slots 0 to 8, with -1 as none and E_MAX_NUM, 9, equal to the slot count.
 */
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
		// names the client uses
		Equipt_Invalid = E_NONE,
		/// <summary>
		/// Gun, melee and bomb each have three or four aliases of the same value, so a switch
		/// cannot list two aliases of one slot as separate cases.
		/// </summary>
		EQ_Shoes = E_SHOES,
		EQ_Armor = E_CLOTH,
		EquiptType_Gun = E_GUN,
		Equipt_Primary = E_GUN,
		EQ_PrimaryWeapon = E_GUN,
		Weapon = E_GUN,
		EquiptType_Melee = E_COOL_WEAPON,
		Equipt_Melee = E_COOL_WEAPON,
		EQ_SecondaryWeapon = E_COOL_WEAPON,
		Hand = E_COOL_WEAPON,
		EquiptType_Projectile = E_BOMB,
		Equipt_Secondary = E_BOMB,
		EQ_ThirdWeapon = E_BOMB,
		EQ_Head = E_HEAD,
		EQ_Glove = E_GLOVE,
		EQ_Waiste = E_WAISTE,
		EQ_Trouse = E_TROUSE,
	}
}
