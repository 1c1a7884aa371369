namespace config.scene
{
	/// <summary>
	/// 场景配置
	/// </summary>
	public class Scene : IdConf
	{
		/// <summary>
		/// 场景名称
		/// </summary>
		private string _name;

		/// <summary>
		/// 场景类型
		/// </summary>
		private SceneType _sceneType;

		/// <summary>
		/// 地图配置
		/// </summary>
		private Map _map;

		/// <summary>
		/// 是否需要完成加载，才能进行当前场景
		/// </summary>
		private bool _needWaitLoading;

		/// <summary>
		/// 场景名称
		/// </summary>
		public string name
		{
			get
			{
				return _name;
			}
		}
		/// <summary>
		/// 场景类型
		/// </summary>
		public SceneType sceneType
		{
			get
			{
				return _sceneType;
			}
		}
		/// <summary>
		/// 地图配置
		/// </summary>
		public Map map
		{
			get
			{
				return _map;
			}
		}
		/// <summary>
		/// 是否需要完成加载，才能进行当前场景
		/// </summary>
		public bool needWaitLoading
		{
			get
			{
				return _needWaitLoading;
			}
		}
		public Scene()
		{ }
		~Scene()
		{ }
		/// <summary>
		/// The scene type is cast from an int with no range check. The map is read as an id and
		/// resolved through TableConfigs rather than loaded inline.
		/// </summary>
		public override void load(DataLine dl)
		{
			_name = Decoder.decodeString(dl);
			_sceneType = (SceneType)Decoder.decodeInt(dl);
			_map = TableConfigs.getConfById<config.scene.Map>(Decoder.decodeString(dl));
			_needWaitLoading = Decoder.decodeBool(dl);
		}
	}
}
