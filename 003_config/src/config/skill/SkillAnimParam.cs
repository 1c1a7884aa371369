/*
 * Holds a skill's two cast animations, one for standing and one for crouching. load reads two
 * string ids in that order and resolves each through TableConfigs.getConfById. Neither has a
 * presence flag, so both strings are always consumed.
 */
namespace config.skill
{
	/// <summary>
	/// 技能施放的动作参数
	/// </summary>
	public class SkillAnimParam
	{
		/// <summary>
		/// 技能施放的动作名字_Stand
		/// </summary>
		private config.effect.AnimationConfig _castAnimStand;

		/// <summary>
		/// 技能施放的动作名字_Crouch
		/// </summary>
		private config.effect.AnimationConfig _castAnimCrouch;

		/// <summary>
		/// 技能施放的动作名字_Stand
		/// </summary>
		public config.effect.AnimationConfig castAnimStand
		{
			get
			{
				return _castAnimStand;
			}
		}
		/// <summary>
		/// 技能施放的动作名字_Crouch
		/// </summary>
		public config.effect.AnimationConfig castAnimCrouch
		{
			get
			{
				return _castAnimCrouch;
			}
		}
		public SkillAnimParam()
		{ }
		~SkillAnimParam()
		{ }
		public void load(DataLine dl)
		{
			_castAnimStand = TableConfigs.getConfById<config.effect.AnimationConfig>(Decoder.decodeString(dl));
			_castAnimCrouch = TableConfigs.getConfById<config.effect.AnimationConfig>(Decoder.decodeString(dl));
		}
	}
}
