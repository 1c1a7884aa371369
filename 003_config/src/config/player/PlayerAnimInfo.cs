namespace config.player
{
	using config.effect;

	/// <summary>
	/// 一个动画里面的所有动作配置
	/// </summary>
	public class PlayerAnimInfo
	{
		/// <summary>
		/// 站立动画
		/// </summary>
		private config.effect.AnimationConfig _idle;

		/// <summary>
		/// 行走动画
		/// </summary>
		private config.effect.AnimationConfig _walk;

		/// <summary>
		/// 翻滚动画
		/// </summary>
		private config.effect.AnimationConfig _roll;

		/// <summary>
		/// 拾取动画
		/// </summary>
		private config.effect.AnimationConfig _pickup;

		/// <summary>
		/// 死亡动画
		/// </summary>
		private config.effect.AnimationConfig _die;

		/// <summary>
		/// 装填动画
		/// </summary>
		private config.effect.AnimationConfig _reload;

		/// <summary>
		/// 奔跑动画
		/// </summary>
		private config.effect.AnimationConfig _run;

		/// <summary>
		/// 站立动画
		/// </summary>
		public config.effect.AnimationConfig idle
		{
			get
			{
				return _idle;
			}
		}
		/// <summary>
		/// 行走动画
		/// </summary>
		public config.effect.AnimationConfig walk
		{
			get
			{
				return _walk;
			}
		}
		/// <summary>
		/// 翻滚动画
		/// </summary>
		public config.effect.AnimationConfig roll
		{
			get
			{
				return _roll;
			}
		}
		/// <summary>
		/// 拾取动画
		/// </summary>
		public config.effect.AnimationConfig pickup
		{
			get
			{
				return _pickup;
			}
		}
		/// <summary>
		/// 死亡动画
		/// </summary>
		public config.effect.AnimationConfig die
		{
			get
			{
				return _die;
			}
		}
		/// <summary>
		/// 装填动画
		/// </summary>
		public config.effect.AnimationConfig reload
		{
			get
			{
				return _reload;
			}
		}
		/// <summary>
		/// 奔跑动画
		/// </summary>
		public config.effect.AnimationConfig run
		{
			get
			{
				return _run;
			}
		}
		public PlayerAnimInfo()
		{ }
		~PlayerAnimInfo()
		{ }
		/// <summary>
		/// Reads seven animation ids in this fixed order: idle, walk, roll, pickup, die, reload,
		/// run. Each id is resolved through TableConfigs at once, so the fields hold
		/// AnimationConfig objects, not ids. Any added or reordered field must follow the order of
		/// the data.
		/// </summary>
		public void load(DataLine dl)
		{
			// These references carry no presence flag; a string is always read for each one.
			_idle = TableConfigs.getConfById<config.effect.AnimationConfig>(Decoder.decodeString(dl));
			_walk = TableConfigs.getConfById<config.effect.AnimationConfig>(Decoder.decodeString(dl));
			_roll = TableConfigs.getConfById<config.effect.AnimationConfig>(Decoder.decodeString(dl));
			_pickup = TableConfigs.getConfById<config.effect.AnimationConfig>(Decoder.decodeString(dl));
			_die = TableConfigs.getConfById<config.effect.AnimationConfig>(Decoder.decodeString(dl));
			_reload = TableConfigs.getConfById<config.effect.AnimationConfig>(Decoder.decodeString(dl));
			_run = TableConfigs.getConfById<config.effect.AnimationConfig>(Decoder.decodeString(dl));
		}
	}
}
