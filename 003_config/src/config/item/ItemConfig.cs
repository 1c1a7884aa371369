namespace config.item
{
	using System.Collections.Generic;
	using config.common;
	using config.effect;
	using config.property;
	using config.skill;

	/// <summary>
	/// 物品配置，表描述：物品配置表
	/// </summary>
	public class ItemConfig : config.actor.EntityConfig
	{
		/// <summary>
		/// 物品类型
		/// </summary>
		private ItemType _itemType;

		/// <summary>
		/// 装备类型
		/// </summary>
		private EquiptType _equiptType;

		/// <summary>
		/// 武器类型
		/// </summary>
		private WeaponType _weaponType;

		/// <summary>
		/// 镶嵌装备类型
		/// </summary>
		private EmbedEquiptType _embedType;

		/// <summary>
		/// 药品类型
		/// </summary>
		private MedicalType _medicalType;

		/// <summary>
		/// 模型名
		/// </summary>
		private string _prefabName;

		/// <summary>
		/// 图标名
		/// </summary>
		private string _iconName;

		/// <summary>
		/// 命中率
		/// </summary>
		private float _hitRate;

		/// <summary>
		/// 最大偏移角度
		/// </summary>
		private float _maxErrorAngle;

		/// <summary>
		/// 是否可叠加
		/// </summary>
		private bool _isStackable;

		/// <summary>
		/// 叠加上阈值，如果能叠加
		/// </summary>
		private int _maxNum;

		/// <summary>
		/// 可携带上限
		/// </summary>
		private int _maxCarryNum;

		/// <summary>
		/// 道具挂点
		/// </summary>
		private string _boneName;

		/// <summary>
		/// 道具的技能
		/// </summary>
		private SkillConfig _skillConfig;

		/// <summary>
		/// StudentInHand搜索时的排序优先级
		/// </summary>
		private int _findSortPriority;

		/// <summary>
		/// 弹道
		/// </summary>
		private ShootInfo _shootInfo;

		/// <summary>
		/// 不会从背包掉
		/// </summary>
		private bool _bKeepItem;

		/// <summary>
		/// 和鼠标或者屏幕中心的夹角到达这个值，开始寻找可以射击的目标
		/// </summary>
		private float _shootAngleRange;

		/// <summary>
		/// 触发自动瞄准后，每一次偏移的角度
		/// </summary>
		private float _shootAngleOffsetStep;

		/// <summary>
		/// 触发自动瞄准后，为了方便搜索目标，方向固定，只进行搜索。如果搜索时间超过这个时间，判定搜索失败，重置方向
		/// </summary>
		private float _shootAngleSearchAfterTouch;

		/// <summary>
		/// 射击时方向平滑时间
		/// </summary>
		private float _shootAngleAdjustAfterTouch;

		/// <summary>
		/// 等级
		/// </summary>
		private int _level;

		/// <summary>
		/// 模型配置
		/// </summary>
		private DressConfig _dress;

		/// <summary>
		/// 转向射击检查角度
		/// </summary>
		private float _BurstAngleSearchMax;

		/// <summary>
		/// 转向射击检查距离
		/// </summary>
		private float _BurstDistanceSearchMin;

		/// <summary>
		/// 道具的负重
		/// </summary>
		private int _burden;

		/// <summary>
		/// 道具类型分类
		/// </summary>
		private ItemCatagory _category;

		/// <summary>
		/// 拾取音效配置
		/// </summary>
		private AudioConfig _pickupAudioConfig;

		/// <summary>
		/// 射击调整方向角度比例
		/// </summary>
		private float _ShootAimAdjustAnglePercent;

		/// <summary>
		/// 射击查找目标距离
		/// </summary>
		private float _ShootAimSearchDistance;

		/// <summary>
		/// 物品修改玩家属性
		/// </summary>
		private List<PropertyArg> _propInfo = new List<PropertyArg>();

		/// <summary>
		/// 物品类型
		/// </summary>
		public ItemType itemType
		{
			get
			{
				return _itemType;
			}
		}
		/// <summary>
		/// 装备类型
		/// </summary>
		public EquiptType equiptType
		{
			get
			{
				return _equiptType;
			}
		}
		/// <summary>
		/// 武器类型
		/// </summary>
		public WeaponType weaponType
		{
			get
			{
				return _weaponType;
			}
		}
		/// <summary>
		/// 镶嵌装备类型
		/// </summary>
		public EmbedEquiptType embedType
		{
			get
			{
				return _embedType;
			}
		}
		/// <summary>
		/// 药品类型
		/// </summary>
		public MedicalType medicalType
		{
			get
			{
				return _medicalType;
			}
		}
		/// <summary>
		/// 模型名
		/// </summary>
		public string prefabName
		{
			get
			{
				return _prefabName;
			}
		}
		/// <summary>
		/// 图标名
		/// </summary>
		public string iconName
		{
			get
			{
				return _iconName;
			}
		}
		/// <summary>
		/// 命中率
		/// </summary>
		public float hitRate
		{
			get
			{
				return _hitRate;
			}
		}
		/// <summary>
		/// 最大偏移角度
		/// </summary>
		public float maxErrorAngle
		{
			get
			{
				return _maxErrorAngle;
			}
		}
		/// <summary>
		/// 物品修改玩家属性
		/// </summary>
		public List<PropertyArg> propInfo
		{
			get
			{
				return _propInfo;
			}
		}
		/// <summary>
		/// 是否可叠加
		/// </summary>
		public bool isStackable
		{
			get
			{
				return _isStackable;
			}
		}
		/// <summary>
		/// 叠加上阈值，如果能叠加
		/// </summary>
		public int maxNum
		{
			get
			{
				return _maxNum;
			}
		}
		/// <summary>
		/// 可携带上限
		/// </summary>
		public int maxCarryNum
		{
			get
			{
				return _maxCarryNum;
			}
		}
		/// <summary>
		/// 道具挂点
		/// </summary>
		public string boneName
		{
			get
			{
				return _boneName;
			}
		}
		/// <summary>
		/// 道具的技能
		/// </summary>
		public SkillConfig skillConfig
		{
			get
			{
				return _skillConfig;
			}
		}
		/// <summary>
		/// StudentInHand搜索时的排序优先级
		/// </summary>
		public int findSortPriority
		{
			get
			{
				return _findSortPriority;
			}
		}
		/// <summary>
		/// 弹道
		/// </summary>
		public ShootInfo shootInfo
		{
			get
			{
				return _shootInfo;
			}
		}
		/// <summary>
		/// 不会从背包掉
		/// </summary>
		public bool bKeepItem
		{
			get
			{
				return _bKeepItem;
			}
		}
		/// <summary>
		/// 和鼠标或者屏幕中心的夹角到达这个值，开始寻找可以射击的目标
		/// </summary>
		public float shootAngleRange
		{
			get
			{
				return _shootAngleRange;
			}
		}
		/// <summary>
		/// 触发自动瞄准后，每一次偏移的角度
		/// </summary>
		public float shootAngleOffsetStep
		{
			get
			{
				return _shootAngleOffsetStep;
			}
		}
		/// <summary>
		/// 触发自动瞄准后，为了方便搜索目标，方向固定，只进行搜索。如果搜索时间超过这个时间，判定搜索失败，重置方向
		/// </summary>
		public float shootAngleSearchAfterTouch
		{
			get
			{
				return _shootAngleSearchAfterTouch;
			}
		}
		/// <summary>
		/// 射击时方向平滑时间
		/// </summary>
		public float shootAngleAdjustAfterTouch
		{
			get
			{
				return _shootAngleAdjustAfterTouch;
			}
		}
		/// <summary>
		/// 等级
		/// </summary>
		public int level
		{
			get
			{
				return _level;
			}
		}
		/// <summary>
		/// 模型配置
		/// </summary>
		public DressConfig dress
		{
			get
			{
				return _dress;
			}
		}
		/// <summary>
		/// 转向射击检查角度
		/// </summary>
		public float BurstAngleSearchMax
		{
			get
			{
				return _BurstAngleSearchMax;
			}
		}
		/// <summary>
		/// 转向射击检查距离
		/// </summary>
		public float BurstDistanceSearchMin
		{
			get
			{
				return _BurstDistanceSearchMin;
			}
		}
		/// <summary>
		/// 道具的负重
		/// </summary>
		public int burden
		{
			get
			{
				return _burden;
			}
		}
		/// <summary>
		/// 道具类型分类
		/// </summary>
		public ItemCatagory category
		{
			get
			{
				return _category;
			}
		}
		/// <summary>
		/// 拾取音效配置
		/// </summary>
		public AudioConfig pickupAudioConfig
		{
			get
			{
				return _pickupAudioConfig;
			}
		}
		/// <summary>
		/// 射击调整方向角度比例
		/// </summary>
		public float ShootAimAdjustAnglePercent
		{
			get
			{
				return _ShootAimAdjustAnglePercent;
			}
		}
		/// <summary>
		/// 射击查找目标距离
		/// </summary>
		public float ShootAimSearchDistance
		{
			get
			{
				return _ShootAimSearchDistance;
			}
		}
		public ItemConfig()
		{ }
		~ItemConfig()
		{ }
		/// <summary>
		/// The EntityConfig columns come first, so base.load must run before anything else to move
		/// the offset past them.
		/// </summary>
		public override void load(DataLine dl)
		{
			base.load(dl);
			// Enum columns are cast from int without checking, so an undefined number is kept as
			// it is.
			_itemType = (ItemType)Decoder.decodeInt(dl);
			_equiptType = (EquiptType)Decoder.decodeInt(dl);
			_weaponType = (WeaponType)Decoder.decodeInt(dl);
			_embedType = (EmbedEquiptType)Decoder.decodeInt(dl);
			_medicalType = (MedicalType)Decoder.decodeInt(dl);
			_prefabName = Decoder.decodeString(dl);
			_iconName = Decoder.decodeString(dl);
			// Float columns hold the 32-bit pattern as an int; see Decoder.decodeFloat.
			_hitRate = Decoder.decodeFloat(dl);
			_maxErrorAngle = Decoder.decodeFloat(dl);
			{
				// propInfo is stored as a count, then each entry behind a presence marker. Absent
				// entries become null so indices match the table. Entries are appended to the
				// existing list, so loading twice doubles it.
				int _len = Decoder.decodeInt(dl);
				var _lst = _propInfo;
				for (int _i = 0; _i < _len; _i++)
				{
					if (Decoder.hasObject(dl))
					{
						var _value = new config.property.PropertyArg();
						_value.load(dl);
						_lst.Add(_value);
					}
					else
					{
						_lst.Add(null);
					}
				}
			}
			_isStackable = Decoder.decodeBool(dl);
			// maxNum is read even when isStackable is false, because the column is always present
			// and skipping it would shift every later field.
			_maxNum = Decoder.decodeInt(dl);
			_maxCarryNum = Decoder.decodeInt(dl);
			_boneName = Decoder.decodeString(dl);
			// References resolve by uid string through TableConfigs. An empty cell, an unknown uid
			// or a uid of another type gives null.
			_skillConfig = TableConfigs.getConfById<config.skill.SkillConfig>(Decoder.decodeString(dl));
			_findSortPriority = Decoder.decodeInt(dl);
			// ShootInfo is optional; when absent the field is null and only the marker is
			// consumed.
			if (Decoder.hasObject(dl))
			{
				_shootInfo = new ShootInfo();
				_shootInfo.load(dl);
			}
			else
			{
				_shootInfo = null;
			}
			_bKeepItem = Decoder.decodeBool(dl);
			_shootAngleRange = Decoder.decodeFloat(dl);
			_shootAngleOffsetStep = Decoder.decodeFloat(dl);
			_shootAngleSearchAfterTouch = Decoder.decodeFloat(dl);
			_shootAngleAdjustAfterTouch = Decoder.decodeFloat(dl);
			_level = Decoder.decodeInt(dl);
			// Resolved like the skill reference, so the field may be null.
			_dress = TableConfigs.getConfById<DressConfig>(Decoder.decodeString(dl));
			_BurstAngleSearchMax = Decoder.decodeFloat(dl);
			_BurstDistanceSearchMin = Decoder.decodeFloat(dl);
			_burden = Decoder.decodeInt(dl);
			// Another unchecked enum cast, like the ones at the start of load.
			_category = (ItemCatagory)Decoder.decodeInt(dl);
			// May be null, like the other references.
			_pickupAudioConfig = TableConfigs.getConfById<config.effect.AudioConfig>(Decoder.decodeString(dl));
			_ShootAimAdjustAnglePercent = Decoder.decodeFloat(dl);
			// This is the last column; a new column goes after it, in the same position in the
			// table and in this method.
			_ShootAimSearchDistance = Decoder.decodeFloat(dl);
		}
	}
}
