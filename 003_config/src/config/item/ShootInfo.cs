namespace config.item
{
	/// <summary>
	/// 弹道信息
	/// </summary>
	public class ShootInfo
	{
		/// <summary>
		/// 弹道随机最大俯仰角
		/// </summary>
		private int _shootMaxAngle;

		/// <summary>
		/// 弹道随机最小俯仰角
		/// </summary>
		private int _shootMinAngle;

		/// <summary>
		/// 弹道最大长度
		/// </summary>
		private float _shootMaxLength;

		/// <summary>
		/// 弹道最小长度
		/// </summary>
		private float _shootMinLength;

		/// <summary>
		/// 弹道随机最大俯仰角
		/// </summary>
		public int shootMaxAngle
		{
			get
			{
				return _shootMaxAngle;
			}
		}
		/// <summary>
		/// 弹道随机最小俯仰角
		/// </summary>
		public int shootMinAngle
		{
			get
			{
				return _shootMinAngle;
			}
		}
		/// <summary>
		/// 弹道最大长度
		/// </summary>
		public float shootMaxLength
		{
			get
			{
				return _shootMaxLength;
			}
		}
		/// <summary>
		/// 弹道最小长度
		/// </summary>
		public float shootMinLength
		{
			get
			{
				return _shootMinLength;
			}
		}
		public ShootInfo()
		{ }
		~ShootInfo()
		{ }
		/// <summary>
		/// Reads four values in fixed order: max angle, min angle, max length, min length. Max
		/// comes before min, so swapping these reads would misread every later value.
		/// </summary>
		public void load(DataLine dl)
		{
			_shootMaxAngle = Decoder.decodeInt(dl);
			_shootMinAngle = Decoder.decodeInt(dl);
			_shootMaxLength = Decoder.decodeFloat(dl);
			_shootMinLength = Decoder.decodeFloat(dl);
		}
	}
}
