using ProtoBuf;
using ProtoBuf.Meta;


namespace config.item
{
	public enum ItemCatagory
	{
		IC_NONE = -1,
		IC_MEDICAL = 0,
		IC_ARMOR = 1,
		IC_THROWING = 2,
		IC_WEAPON = 3,
		IC_ACCESSORY = 4,
		IC_CONSUME = 5,
		IC_MAX_NUM = 6,
		// names the client uses
		ItemCatagory_Weapon = IC_WEAPON,
		ItemCatagory_Gun = IC_WEAPON,
		/// <summary>
		/// Main and Other both equal IC_WEAPON, so they cannot be told apart.
		/// </summary>
		Main = IC_WEAPON,
		Other = IC_WEAPON,
		// client names with no catagory here: new values
		RUNE = 7,
		BONUS = 8,
	}
}
