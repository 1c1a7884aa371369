namespace config.player
{
	using config.actor;
	using config.effect;
	using config.skill;

	/// <summary>
	/// 玩家角色配置基础类，表描述：角色基础配置
	/// </summary>
	public class PlayerConfig : EntityConfig
	{
		/// <summary>
		/// 靶模配置--性别
		/// </summary>
		private Gender _gender;

		/// <summary>
		/// 生命初始值
		/// </summary>
		private int _hpInit;

		/// <summary>
		/// 站立时候的速度配置
		/// </summary>
		private MoveSpeedInfo _baseMoveSpeedInfo;

		/// <summary>
		/// 待机状态下的速度配置
		/// </summary>
		private MoveSpeedInfo _idleStateMoveSpeedInfo;

		/// <summary>
		/// 转身速度
		/// </summary>
		private int _turnAroundSpeed;

		/// <summary>
		/// 初始碰撞半径
		/// </summary>
		private float _initColliderRadius;

		/// <summary>
		/// 初始碰撞高度
		/// </summary>
		private float _initColliderHeight;

		/// <summary>
		/// 普通技能
		/// </summary>
		private config.skill.SkillConfig _normalSkill;

		/// <summary>
		/// 天赋
		/// </summary>
		private config.skill.SkillConfig _talent;

		/// <summary>
		/// 角色身体动画状态配置
		/// </summary>
		private PlayerAnimStateConfig _playerAnimStateConfig;

		/// <summary>
		/// 图标名
		/// </summary>
		private string _iconName;

		/// <summary>
		/// 是否开放
		/// </summary>
		private bool _isOpen;

		/// <summary>
		/// 客户端玩家模型路径
		/// </summary>
		private string _clientPlayerPrefabPath;

		/// <summary>
		/// 玩家昵称
		/// </summary>
		private string _nickName;

		/// <summary>
		/// 玩家负重
		/// </summary>
		private int _burden;

		/// <summary>
		/// 靶模配置--性别
		/// </summary>
		public Gender gender
		{
			get
			{
				return _gender;
			}
		}
		/// <summary>
		/// 生命初始值
		/// </summary>
		public int hpInit
		{
			get
			{
				return _hpInit;
			}
		}
		/// <summary>
		/// 站立时候的速度配置
		/// </summary>
		public MoveSpeedInfo baseMoveSpeedInfo
		{
			get
			{
				return _baseMoveSpeedInfo;
			}
		}
		/// <summary>
		/// 待机状态下的速度配置
		/// </summary>
		public MoveSpeedInfo idleStateMoveSpeedInfo
		{
			get
			{
				return _idleStateMoveSpeedInfo;
			}
		}
		/// <summary>
		/// 转身速度
		/// </summary>
		public int turnAroundSpeed
		{
			get
			{
				return _turnAroundSpeed;
			}
		}
		/// <summary>
		/// 初始碰撞半径
		/// </summary>
		public float initColliderRadius
		{
			get
			{
				return _initColliderRadius;
			}
		}
		/// <summary>
		/// 初始碰撞高度
		/// </summary>
		public float initColliderHeight
		{
			get
			{
				return _initColliderHeight;
			}
		}
		/// <summary>
		/// 普通技能
		/// </summary>
		public SkillConfig normalSkill
		{
			get
			{
				return _normalSkill;
			}
		}
		/// <summary>
		/// 天赋
		/// </summary>
		public SkillConfig talent
		{
			get
			{
				return _talent;
			}
		}
		/// <summary>
		/// 角色身体动画状态配置
		/// </summary>
		public PlayerAnimStateConfig playerAnimStateConfig
		{
			get
			{
				return _playerAnimStateConfig;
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
		/// 是否开放
		/// </summary>
		public bool isOpen
		{
			get
			{
				return _isOpen;
			}
		}
		/// <summary>
		/// 客户端玩家模型路径
		/// </summary>
		public string clientPlayerPrefabPath
		{
			get
			{
				return _clientPlayerPrefabPath;
			}
		}
		/// <summary>
		/// 玩家昵称
		/// </summary>
		public string nickName
		{
			get
			{
				return _nickName;
			}
		}
		/// <summary>
		/// 玩家负重
		/// </summary>
		public int burden
		{
			get
			{
				return _burden;
			}
		}
		public PlayerConfig()
		{ }
		~PlayerConfig()
		{ }
		/// <summary>
		/// Field order here is the order of the data line; every decode advances it, so one
		/// misplaced read shifts all later fields.
		/// </summary>
		public override void load(DataLine dl)
		{
			// Base EntityConfig fields come first in the data, so base.load must run before any
			// field of this class is read.
			base.load(dl);
			// The cast accepts any int, including values with no named Gender member.
			_gender = (Gender)Decoder.decodeInt(dl);
			_hpInit = Decoder.decodeInt(dl);
			// Both speed infos are optional; when absent the field is null and no speed values are
			// read for it.
			if (Decoder.hasObject(dl))
			{
				_baseMoveSpeedInfo = new MoveSpeedInfo();
				_baseMoveSpeedInfo.load(dl);
			}
			else
			{
				_baseMoveSpeedInfo = null;
			}
			if (Decoder.hasObject(dl))
			{
				_idleStateMoveSpeedInfo = new MoveSpeedInfo();
				_idleStateMoveSpeedInfo.load(dl);
			}
			else
			{
				_idleStateMoveSpeedInfo = null;
			}
			_turnAroundSpeed = Decoder.decodeInt(dl);
			_initColliderRadius = Decoder.decodeFloat(dl);
			_initColliderHeight = Decoder.decodeFloat(dl);
			// Skill, talent and animation state are stored as ids and resolved through
			// TableConfigs during this load.
			_normalSkill = TableConfigs.getConfById<config.skill.SkillConfig>(Decoder.decodeString(dl));
			_talent = TableConfigs.getConfById<config.skill.SkillConfig>(Decoder.decodeString(dl));
			// The animation state config is a table entry looked up by id, not read inline like
			// the speed infos.
			_playerAnimStateConfig = TableConfigs.getConfById<config.player.PlayerAnimStateConfig>(Decoder.decodeString(dl));
			_iconName = Decoder.decodeString(dl);
			// isOpen is a single bool read between the icon name and the prefab path.
			_isOpen = Decoder.decodeBool(dl);
			_clientPlayerPrefabPath = Decoder.decodeString(dl);
			_nickName = Decoder.decodeString(dl);
			_burden = Decoder.decodeInt(dl);
		}
	}
}
