namespace config.itemSpawn
{
	using config.item;

	/// <summary>
	/// 地图物品刷新配对
	/// </summary>
	public class ItemSpawnPairConfig : IdConf
	{
		/// <summary>
		/// 引用
		/// </summary>
		private ItemSpawnConfig _mapConfig;

		/// <summary>
		/// 物品
		/// </summary>
		private ItemConfig _item;

		/// <summary>
		/// 是否刷新
		/// </summary>
		private float _times;

		private int _count;

		/// <summary>
		/// 配套物品
		/// </summary>
		private ItemConfig _corSpawnItem;

		/// <summary>
		/// 配套物品每一堆的个数
		/// </summary>
		private int _corItemCountEachPiece;

		/// <summary>
		/// 引用
		/// </summary>
		public ItemSpawnConfig mapConfig
		{
			get
			{
				return _mapConfig;
			}
		}
		/// <summary>
		/// 物品
		/// </summary>
		public ItemConfig item
		{
			get
			{
				return _item;
			}
		}
		/// <summary>
		/// 是否刷新
		/// </summary>
		public float times
		{
			get
			{
				return _times;
			}
		}
		public int count
		{
			get
			{
				return _count;
			}
		}
		/// <summary>
		/// 配套物品
		/// </summary>
		public ItemConfig corSpawnItem
		{
			get
			{
				return _corSpawnItem;
			}
		}
		/// <summary>
		/// 配套物品每一堆的个数
		/// </summary>
		public int corItemCountEachPiece
		{
			get
			{
				return _corItemCountEachPiece;
			}
		}
		public ItemSpawnPairConfig()
		{ }
		~ItemSpawnPairConfig()
		{ }
		/// <summary>
		/// Columns in order: mapConfig uid, item uid, times, count, corSpawnItem uid,
		/// corItemCountEachPiece. Each uid lookup yields null for an empty, unknown or other-type
		/// id.
		/// </summary>
		public override void load(DataLine dl)
		{
			_mapConfig = TableConfigs.getConfById<config.itemSpawn.ItemSpawnConfig>(Decoder.decodeString(dl));
			_item = TableConfigs.getConfById<config.item.ItemConfig>(Decoder.decodeString(dl));
			// times is read as a float bit pattern, not as an int.
			_times = Decoder.decodeFloat(dl);
			_count = Decoder.decodeInt(dl);
			_corSpawnItem = TableConfigs.getConfById<config.item.ItemConfig>(Decoder.decodeString(dl));
			_corItemCountEachPiece = Decoder.decodeInt(dl);
		}
	}
}
