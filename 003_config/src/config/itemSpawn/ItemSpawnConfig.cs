/*
 * Reads a map's item spawn entry from one data line in a fixed order: a map looked up by string
 * id, then a counted list of spawn areas, then the container capacity. The fields are set only by
 * load and are read through getters.
 */
namespace config.itemSpawn
{
	using System.Collections.Generic;
	using config.scene;

	/// <summary>
	/// 地图物品刷新配置，表描述：地图物品刷新配置
	/// </summary>
	public class ItemSpawnConfig : IdConf
	{
		/// <summary>
		/// 地图
		/// </summary>
		private Map _map;

		/// <summary>
		/// 刷新区域
		/// </summary>
		private List<ItemSpawnArea> _areas = new List<ItemSpawnArea>();

		/// <summary>
		/// 容器最大容量
		/// </summary>
		private int _containerCapacity;

		/// <summary>
		/// 地图
		/// </summary>
		public Map map
		{
			get
			{
				return _map;
			}
		}
		/// <summary>
		/// 刷新区域
		/// </summary>
		public List<ItemSpawnArea> areas
		{
			get
			{
				return _areas;
			}
		}
		/// <summary>
		/// 容器最大容量
		/// </summary>
		public int containerCapacity
		{
			get
			{
				return _containerCapacity;
			}
		}
		public ItemSpawnConfig()
		{ }
		~ItemSpawnConfig()
		{ }
		public override void load(DataLine dl)
		{
			_map = TableConfigs.getConfById<config.scene.Map>(Decoder.decodeString(dl));
			{
				// The count comes first. Each of that many slots then starts with a presence flag,
				// and an absent slot is stored as null, so list positions match the data.
				int _len = Decoder.decodeInt(dl);
				var _lst = _areas;
				for (int _i = 0; _i < _len; _i++)
				{
					if (Decoder.hasObject(dl))
					{
						var _value = new ItemSpawnArea();
						_value.load(dl);
						_lst.Add(_value);
					}
					else
					{
						_lst.Add(null);
					}
				}
			}
			_containerCapacity = Decoder.decodeInt(dl);
		}
	}
}
