namespace config.itemSpawn
{
	/// <summary>
	/// 物品刷新区域
	/// </summary>
	public class ItemSpawnArea
	{
		/// <summary>
		/// 区域名字
		/// </summary>
		private string _areaName;

		/// <summary>
		/// 刷新权重
		/// </summary>
		private float _weight;

		/// <summary>
		/// 区域名字
		/// </summary>
		public string areaName
		{
			get
			{
				return _areaName;
			}
		}
		/// <summary>
		/// 刷新权重
		/// </summary>
		public float weight
		{
			get
			{
				return _weight;
			}
		}
		public ItemSpawnArea()
		{ }
		~ItemSpawnArea()
		{ }
		/// <summary>
		/// Reads the name and then the weight; each decode consumes the next value, so this order
		/// must match the data line.
		/// </summary>
		public void load(DataLine dl)
		{
			_areaName = Decoder.decodeString(dl);
			_weight = Decoder.decodeFloat(dl);
		}
	}
}
