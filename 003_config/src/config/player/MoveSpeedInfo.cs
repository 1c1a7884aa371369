namespace config.player
{
	public class MoveSpeedInfo
	{
		/// <summary>
		/// 站立时移动速度
		/// </summary>
		private float _stand;

		/// <summary>
		/// 蹲下时移动速度
		/// </summary>
		private float _crouch;

		/// <summary>
		/// 站立时移动速度
		/// </summary>
		public float stand
		{
			get
			{
				return _stand;
			}
		}
		/// <summary>
		/// 蹲下时移动速度
		/// </summary>
		public float crouch
		{
			get
			{
				return _crouch;
			}
		}
		public MoveSpeedInfo()
		{ }
		~MoveSpeedInfo()
		{ }
		/// <summary>
		/// Stand speed is read before crouch speed; both come from the same data line in that
		/// order.
		/// </summary>
		public void load(DataLine dl)
		{
			_stand = Decoder.decodeFloat(dl);
			_crouch = Decoder.decodeFloat(dl);
		}
	}
}
