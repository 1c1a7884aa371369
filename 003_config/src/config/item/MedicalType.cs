/*
 * Enumerates medical items 0 to 2, with -1 as none and E_MAX_NUM as their count.
 */
using ProtoBuf;
using ProtoBuf.Meta;


namespace config.item
{
	public enum MedicalType
	{
		E_NONE = -1,
		E_BANDAGE = 0,
		E_AID_KIT = 1,
		E_BEVERAGE = 2,
		E_MAX_NUM = 3,
		// names the client uses
		MED_Bandage = E_BANDAGE,
		MED_AidKit = E_AID_KIT,
		MED_Beverage = E_BEVERAGE,
	}
}
