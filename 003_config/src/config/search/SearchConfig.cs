namespace config.search
{
	using config.common;

	/// <summary>
	/// 搜索配置
	/// </summary>
	public class SearchConfig : IdConf
	{
		/// <summary>
		/// 搜索描述
		/// </summary>
		private string _desc;

		/// <summary>
		/// 搜索区域选择方式
		/// </summary>
		private SearchType _searchType;

		/// <summary>
		/// 区域参数
		/// </summary>
		private config.collision.RegionInfo _regionInfo;

		/// <summary>
		/// 搜索位置和方向决定方式
		/// </summary>
		private ConfirmPosDir _confirmPosDir;

		/// <summary>
		/// 搜索描述
		/// </summary>
		public string desc
		{
			get
			{
				return _desc;
			}
		}
		/// <summary>
		/// 搜索区域选择方式
		/// </summary>
		public SearchType searchType
		{
			get
			{
				return _searchType;
			}
		}
		/// <summary>
		/// 区域参数
		/// </summary>
		public config.collision.RegionInfo regionInfo
		{
			get
			{
				return _regionInfo;
			}
		}
		/// <summary>
		/// 搜索位置和方向决定方式
		/// </summary>
		public ConfirmPosDir confirmPosDir
		{
			get
			{
				return _confirmPosDir;
			}
		}
		public SearchConfig()
		{ }
		~SearchConfig()
		{ }
		/// <summary>
		/// Reads the description and search type, then the region info and the position and
		/// direction rule, each optional behind a presence flag.
		/// </summary>
		public override void load(DataLine dl)
		{
			_desc = Decoder.decodeString(dl);
			// The search type is cast from an int with no range check.
			_searchType = (SearchType)Decoder.decodeInt(dl);
			if (Decoder.hasObject(dl))
			{
				// RegionInfo is written with its full namespace because only config.common is
				// imported in this file.
				_regionInfo = new config.collision.RegionInfo();
				_regionInfo.load(dl);
			}
			else
			{
				_regionInfo = null;
			}
			if (Decoder.hasObject(dl))
			{
				_confirmPosDir = new ConfirmPosDir();
				_confirmPosDir.load(dl);
			}
			else
			{
				_confirmPosDir = null;
			}
		}
	}
}
