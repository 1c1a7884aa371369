namespace config.scene
{
	using config.common;

	/// <summary>
	/// 地图配置，表描述：地图及场景配置
	/// </summary>
	public class Map : IdConf
	{
		/// <summary>
		/// 地图名称
		/// </summary>
		private string _name;

		/// <summary>
		/// 资源路径
		/// </summary>
		private ResConfig _res;

		/// <summary>
		/// 地图坐标
		/// </summary>
		private Position _pos;

		/// <summary>
		/// 地图宽度
		/// </summary>
		private float _width;

		/// <summary>
		/// 地图长度
		/// </summary>
		private float _length;

		/// <summary>
		/// 地图名称
		/// </summary>
		public string name
		{
			get
			{
				return _name;
			}
		}
		/// <summary>
		/// 资源路径
		/// </summary>
		public ResConfig res
		{
			get
			{
				return _res;
			}
		}
		/// <summary>
		/// 地图坐标
		/// </summary>
		public Position pos
		{
			get
			{
				return _pos;
			}
		}
		/// <summary>
		/// 地图宽度
		/// </summary>
		public float width
		{
			get
			{
				return _width;
			}
		}
		/// <summary>
		/// 地图长度
		/// </summary>
		public float length
		{
			get
			{
				return _length;
			}
		}
		public Map()
		{ }
		~Map()
		{ }
		/// <summary>
		/// Reads the name, then the resource and position as optional objects each behind a
		/// presence flag, then width and length. A missing resource or position leaves that field
		/// null, but width and length are still read.
		/// </summary>
		public override void load(DataLine dl)
		{
			_name = Decoder.decodeString(dl);
			if (Decoder.hasObject(dl))
			{
				_res = new ResConfig();
				_res.load(dl);
			}
			else
			{
				_res = null;
			}
			if (Decoder.hasObject(dl))
			{
				_pos = new Position();
				_pos.load(dl);
			}
			else
			{
				_pos = null;
			}
			_width = Decoder.decodeFloat(dl);
			_length = Decoder.decodeFloat(dl);
		}
	}
}
