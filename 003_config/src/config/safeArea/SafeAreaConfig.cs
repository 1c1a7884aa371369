namespace config.safeArea
{
	using config.buff;

	/// <summary>
	/// 安全区配置
	/// </summary>
	public class SafeAreaConfig : IdConf
	{
		/// <summary>
		/// 蓝圈开始收缩时间
		/// </summary>
		private int _blueStartShrinkTime;

		/// <summary>
		/// 蓝圈收缩时间
		/// </summary>
		private int _blueShrinkTime;

		/// <summary>
		/// 白圈规则起始半径
		/// </summary>
		private float _whiteInitRadius;

		/// <summary>
		/// 白圈Buff
		/// </summary>
		private BuffConfig _targetBuff;

		/// <summary>
		/// 蓝圈开始收缩时间
		/// </summary>
		public int blueStartShrinkTime
		{
			get
			{
				return _blueStartShrinkTime;
			}
		}
		/// <summary>
		/// 蓝圈收缩时间
		/// </summary>
		public int blueShrinkTime
		{
			get
			{
				return _blueShrinkTime;
			}
		}
		/// <summary>
		/// 白圈规则起始半径
		/// </summary>
		public float whiteInitRadius
		{
			get
			{
				return _whiteInitRadius;
			}
		}
		/// <summary>
		/// 白圈Buff
		/// </summary>
		public BuffConfig targetBuff
		{
			get
			{
				return _targetBuff;
			}
		}
		public SafeAreaConfig()
		{ }
		~SafeAreaConfig()
		{ }
		/// <summary>
		/// Reads both blue circle times as ints, the white starting radius as a float, then the
		/// buff id.
		/// </summary>
		public override void load(DataLine dl)
		{
			_blueStartShrinkTime = Decoder.decodeInt(dl);
			_blueShrinkTime = Decoder.decodeInt(dl);
			_whiteInitRadius = Decoder.decodeFloat(dl);
			// The buff is a reference by id resolved through TableConfigs, not an inline object,
			// so no presence flag is read.
			_targetBuff = TableConfigs.getConfById<config.buff.BuffConfig>(Decoder.decodeString(dl));
		}
	}
}
