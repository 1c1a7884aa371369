/*
 * Describes one weapon state's animations: a standing set, a crouching set, and the
 * stand-to-crouch transition. load reads two optional PlayerAnimInfo blocks, each behind a
 * presence flag, then a string id resolved through TableConfigs.
 */
namespace config.player
{
	using config.effect;

	/// <summary>
	/// 角色状态
	/// </summary>
	public class PlayerAnimStateInfo
	{
		/// <summary>
		/// 正常动画状态
		/// </summary>
		private PlayerAnimInfo _standState;

		/// <summary>
		/// 蹲下动画状态
		/// </summary>
		private PlayerAnimInfo _crouchState;

		/// <summary>
		/// 从站立状态转换至蹲下状态的动作
		/// </summary>
		private config.effect.AnimationConfig _stand2crouch;

		/// <summary>
		/// 正常动画状态
		/// </summary>
		public PlayerAnimInfo standState
		{
			get
			{
				return _standState;
			}
		}
		/// <summary>
		/// 蹲下动画状态
		/// </summary>
		public PlayerAnimInfo crouchState
		{
			get
			{
				return _crouchState;
			}
		}
		/// <summary>
		/// 从站立状态转换至蹲下状态的动作
		/// </summary>
		public config.effect.AnimationConfig stand2crouch
		{
			get
			{
				return _stand2crouch;
			}
		}
		public PlayerAnimStateInfo()
		{ }
		~PlayerAnimStateInfo()
		{ }
		public void load(DataLine dl)
		{
			if (Decoder.hasObject(dl))
			{
				_standState = new PlayerAnimInfo();
				_standState.load(dl);
			}
			else
			{
				_standState = null;
			}
			if (Decoder.hasObject(dl))
			{
				_crouchState = new PlayerAnimInfo();
				_crouchState.load(dl);
			}
			else
			{
				_crouchState = null;
			}
			// The transition id has no presence flag. It is read after both blocks even when they
			// are absent, so it is always consumed from the line.
			_stand2crouch = TableConfigs.getConfById<config.effect.AnimationConfig>(Decoder.decodeString(dl));
		}
	}
}
