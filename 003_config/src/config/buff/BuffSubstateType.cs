/*
 * Enumerates buff substates, with 0 meaning none: concealment states take 1 to 7 and control
 * states such as stun and repel take 11 to 14.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using global::config.collision;

namespace config.buff
{
	public enum BuffSubstateType
	{
		E_BUF_SUBST_NONE = 0,
		E_BUF_SUBST_IN_GRASS = 1,
		E_BUF_SUBST_IN_BUSH = 2,
		E_BUF_SUBST_IN_ROOM = 3,
		E_BUF_SUBST_SKILL_HIDE = 4,
		E_BUT_SUBST_IN_FOG = 5,
		E_BUT_SUBST_BE_OCCLUSION = 6,
		E_BUT_SUBST_BE_IN_SMOKE = 7,
		E_BUF_SUBST_CHARGE = 11,
		E_BUF_SUBST_NO_MOVE = 12,
		E_BUF_SUBST_STUN = 13,
		E_BUF_SUBST_REPEL = 14,
		// names the client uses
		kBuffSubstateGrass = E_BUF_SUBST_IN_GRASS,
		/// <summary>
		/// Aliases reuse the substate numbers, so client and config values compare equal.
		/// </summary>
		kBuffSubstateBush = E_BUF_SUBST_IN_BUSH,
		kBuffSubstateHide = E_BUF_SUBST_SKILL_HIDE,
		kBuffSubstateFOG = E_BUT_SUBST_IN_FOG,
		kBuffSubstateOCC = E_BUT_SUBST_BE_OCCLUSION,
		kBuffSubstateSmoke = E_BUT_SUBST_BE_IN_SMOKE,
		kBuffSubstateMeat = E_BUF_SUBST_CHARGE,
		// client names with no substate here: new values
		kBuffSubstateRimate = 15,
		/// <summary>
		/// Client-only values start at 15, just past the highest substate, 14, so they clash with
		/// no member.
		/// </summary>
		kBuffSubstateBushRim = 16,
	}
}
