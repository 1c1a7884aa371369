/*
 * Holds one body-animation state row: a description string and five optional per-weapon state
 * blocks (fist, cool weapon, gun, shotgun, long cool weapon). load reads them from one data line
 * in that fixed order. Each block is preceded by a presence flag, and an absent block leaves its
 * field null, so callers must check before use. The nested blocks are read from the same line by
 * PlayerAnimStateInfo.load, so the read order here must match the data layout.
 */
namespace config.player
{
	/// <summary>
	/// 角色身体动画状态配置，表描述：玩家角色状态配置
	/// </summary>
	public class PlayerAnimStateConfig : IdConf
	{
		/// <summary>
		/// 动画状态配置，格式如下：武器类型--动画状态
		/// </summary>
		private string _desc;

		/// <summary>
		/// 空手状态
		/// </summary>
		private PlayerAnimStateInfo _stateFist;

		/// <summary>
		/// 冷兵器持有状态
		/// </summary>
		private PlayerAnimStateInfo _stateCoolWeapon;

		/// <summary>
		/// 枪械持有状态
		/// </summary>
		private PlayerAnimStateInfo _stateGun;

		/// <summary>
		/// 霰弹枪持有状态
		/// </summary>
		private PlayerAnimStateInfo _stateShotGun;

		/// <summary>
		/// 冷兵器长柄状态
		/// </summary>
		private PlayerAnimStateInfo _stateCoolWeaponLong;

		/// <summary>
		/// 动画状态配置，格式如下：武器类型--动画状态
		/// </summary>
		public string desc
		{
			get
			{
				return _desc;
			}
		}
		/// <summary>
		/// 空手状态
		/// </summary>
		public PlayerAnimStateInfo stateFist
		{
			get
			{
				return _stateFist;
			}
		}
		/// <summary>
		/// 冷兵器持有状态
		/// </summary>
		public PlayerAnimStateInfo stateCoolWeapon
		{
			get
			{
				return _stateCoolWeapon;
			}
		}
		/// <summary>
		/// 枪械持有状态
		/// </summary>
		public PlayerAnimStateInfo stateGun
		{
			get
			{
				return _stateGun;
			}
		}
		/// <summary>
		/// 霰弹枪持有状态
		/// </summary>
		public PlayerAnimStateInfo stateShotGun
		{
			get
			{
				return _stateShotGun;
			}
		}
		/// <summary>
		/// 冷兵器长柄状态
		/// </summary>
		public PlayerAnimStateInfo stateCoolWeaponLong
		{
			get
			{
				return _stateCoolWeaponLong;
			}
		}
		public PlayerAnimStateConfig()
		{ }
		~PlayerAnimStateConfig()
		{ }
		public override void load(DataLine dl)
		{
			_desc = Decoder.decodeString(dl);
			// When hasObject is false, nothing more is read for that block, and the next block's
			// flag follows directly.
			if (Decoder.hasObject(dl))
			{
				_stateFist = new PlayerAnimStateInfo();
				_stateFist.load(dl);
			}
			else
			{
				_stateFist = null;
			}
			if (Decoder.hasObject(dl))
			{
				_stateCoolWeapon = new PlayerAnimStateInfo();
				_stateCoolWeapon.load(dl);
			}
			else
			{
				_stateCoolWeapon = null;
			}
			if (Decoder.hasObject(dl))
			{
				_stateGun = new PlayerAnimStateInfo();
				_stateGun.load(dl);
			}
			else
			{
				_stateGun = null;
			}
			if (Decoder.hasObject(dl))
			{
				_stateShotGun = new PlayerAnimStateInfo();
				_stateShotGun.load(dl);
			}
			else
			{
				_stateShotGun = null;
			}
			// Values are positional: reordering any of these five reads would shift every later
			// value into the wrong field.
			if (Decoder.hasObject(dl))
			{
				_stateCoolWeaponLong = new PlayerAnimStateInfo();
				_stateCoolWeaponLong.load(dl);
			}
			else
			{
				_stateCoolWeaponLong = null;
			}
		}
	}
}
