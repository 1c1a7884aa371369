/*
 * Enumerates item kinds 0 to 5; client names alias medical, equipment, embed and consume.
 */
using ProtoBuf;
using ProtoBuf.Meta;


namespace config.item
{
	public enum ItemType
	{
		E_MEDICAL = 0,
		E_EQUIPT = 1,
		E_EMBED = 2,
		E_TACTIC = 3,
		E_CONSUME = 4,
		E_CARRIER = 5,
		// names the client uses
		Type_Medical = E_MEDICAL,
		ItemType_Med = E_MEDICAL,
		MEDICINE = E_MEDICAL,
		Type_Equipt = E_EQUIPT,
		EQUIPMENT = E_EQUIPT,
		Type_Embed = E_EMBED,
		EMBED_MATERIAL = E_EMBED,
		/// <summary>
		/// Dissemble, fragment and sub-material all resolve to E_CONSUME, 4.
		/// </summary>
		Type_Dissemble = E_CONSUME,
		FRAGMENT = E_CONSUME,
		kItemSubMaterial = E_CONSUME,
	}
}
