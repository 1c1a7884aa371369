/*
 * Holds one skill's settings read from a configuration table row, plus a nested list of skill
 * function entries. load reads every field in a fixed sequence from one DataLine, so its read
 * order must match the order in which the row's values were written. Fields that name another
 * table are read as an ID string and resolved through TableConfigs.getConfById into the referenced
 * config object. Optional nested objects are read only when Decoder.hasObject reports one present,
 * and are null otherwise. All values are exposed through read-only properties.
 */
using System.Collections.Generic;
namespace config
{
namespace skill
{
/**
 * 技能基础配置
 */
public class SkillConfig : IdConf 
{
    
    /**
     * 名称
     */
    private string _name;
        
    /**
     * 描述
     */
    private string _desc;
        
    /**
     * 技能主类型
     */
    private SkillMainType _skillMainType;
        
    /**
     * 技能子类型
     */
    private SkillSubType _skillSubType;
        
    /**
     * 生效距离
     */
    private float _range;
        
    /**
     * 默认使用次数
     */
    private int _baseUsageCount;
        
    /**
     * 需要物品
     */
    private config.item.ItemConfig _supplyItem;
        
    /**
     * 最终技能函数耗时（用于切换到非瞄准状态）
     */
    private int _reloadEndTime;

    /**
     * 技能动画参数
     */
    private SkillAnimParam _skillAnimParam;

    /**
     * 技能动画触发的首个功能函数时间 ms
     */
    private int _actionPoint;

    /**
     * 技能动画触发结束时间 
     */
    private int _actionEnd;
        
    /**
     * CD时间
     */
    private int _skillCD;
        
    /**
     * 技能函数列表
     */
    private List<SkillFunctionParam> _skillFunctionParams = new List<SkillFunctionParam>();
        
    /**
     * Icon
     */
    private string _icon;
        
    /**
     * 是否持续使用
     */
    private bool _bContinue;
        
    /**
     * 是否可以被打断
     */
    private bool _bInterrupted;
        
    /**
     * 技能优先级
     */
    private int _skillPriority;
        
    /**
     * 技能速度变化
     */
    private config.player.MoveSpeedInfo _deltaMoveSpeedInfo;
        
    /**
     * 技能取消后速度变化
     */
    private config.player.MoveSpeedInfo _activeMoveSpeedInfo;

    /**
     * 发动技能条件
     */
    private SkillFireCondition _fireCondition;
        
    /**
     * 单次射击对象数目
     */
    private int _shootNum;
        
    /**
     * 击中粒子
     */
    private config.effect.ParticleConfig _hitParticle;
        
    /**
     * 击中音效
     */
    private config.effect.AudioConfig _hitAudio;
        
    /**
     * 发动特效
     */
    private config.effect.ParticleConfig _skillUseParticleInfo;
        
    /**
     * 发动音效
     */
    private config.effect.AudioConfig _skillUseAudioConfig;
    
    /// Access 


    public string name
    {
        get { return _name; }
    }
    public string desc
    {
        get { return _desc; }
    }
    public SkillMainType skillMainType 
    {
        get { return _skillMainType; }
    }
    public SkillSubType skillSubType 
    {
        get { return _skillSubType; }
    }
    public float range 
    {
        get { return _range; }
    }
    public int baseUsageCount 
    {
        get { return _baseUsageCount; }
    }
    public config.item.ItemConfig supplyItem 
    {
        get { return _supplyItem; }
    }
    public int reloadEndTime 
    {
        get { return _reloadEndTime; }
    }
    public SkillAnimParam skillAnimParam
    {
        get { return _skillAnimParam; }
    }
    public int actionPoint
    {
        get { return _actionPoint; }
    }
    public int actionEnd
    {
        get { return _actionEnd; }
    }
    public int skillCD 
    {
        get { return _skillCD; }
    }
    /// <summary>
    /// Returns the list itself, so callers can change the loaded entries.
    /// </summary>
    public List<SkillFunctionParam> skillFunctionParams 
    {
        get { return _skillFunctionParams; }
    }
    public string icon 
    {
        get { return _icon; }
    }
    public bool bContinue 
    {
        get { return _bContinue; }
    }
    public bool bInterrupted 
    {
        get { return _bInterrupted; }
    }
    public int skillPriority 
    {
        get { return _skillPriority; }
    }
    public config.player.MoveSpeedInfo deltaMoveSpeedInfo 
    {
        get { return _deltaMoveSpeedInfo; }
    }
    public config.player.MoveSpeedInfo activeMoveSpeedInfo 
    {
        get { return _activeMoveSpeedInfo; }
    }
    public SkillFireCondition fireCondition
    {
        get { return _fireCondition; }
    }
    public int shootNum 
    {
        get { return _shootNum; }
    }
    public config.effect.ParticleConfig hitParticle 
    {
        get { return _hitParticle; }
    }
    public config.effect.AudioConfig hitAudio 
    {
        get { return _hitAudio; }
    }
    public config.effect.ParticleConfig skillUseParticleInfo 
    {
        get { return _skillUseParticleInfo; }
    }
    public config.effect.AudioConfig skillUseAudioConfig 
    {
        get { return _skillUseAudioConfig; }
    }
    ~SkillConfig()
    {
    }
    public override void load(DataLine dl)
    {
		// Each Decoder call reads the next value from dl, so reordering these reads would change
		// which value lands in which field.
		_name = Decoder.decodeString(dl);
		_desc = Decoder.decodeString(dl);
		// Enums are stored as plain integers and cast; a value outside the enum's defined members
		// is kept as it is.
		_skillMainType = (SkillMainType) Decoder.decodeInt(dl);
		_skillSubType = (SkillSubType) Decoder.decodeInt(dl);
		_range = Decoder.decodeFloat(dl);
		_baseUsageCount = Decoder.decodeInt(dl);
		// The row stores the item's ID as a string; the lookup result is kept instead of the
		// string.
		_supplyItem = TableConfigs.getConfById<config.item.ItemConfig>(Decoder.decodeString(dl));
		_reloadEndTime = Decoder.decodeInt(dl);
        // A presence marker comes before each optional nested object; when it is absent the field
        // is null and none of that object's values are read.
        if(Decoder.hasObject(dl))
        {
            _skillAnimParam = new SkillAnimParam();
            _skillAnimParam.load(dl);
        }
        else
        {
            _skillAnimParam = null;
        }
        _actionPoint = Decoder.decodeInt(dl);
        _actionEnd = Decoder.decodeInt(dl);
		_skillCD = Decoder.decodeInt(dl);
		// Reads a count, then that many entries. With a count of 3, i goes from 3 to 2, 1 and 0,
		// and the body runs three times; a count of 0 or less runs it none.
		for(int i = Decoder.decodeInt(dl); i-- > 0; )
		{
            if (Decoder.hasObject(dl))
			{
				SkillFunctionParam x = new SkillFunctionParam();
	            x.load(dl);
				// Entries are appended to the list made by the field initializer, so a second load
				// on the same object adds to the earlier entries.
				_skillFunctionParams.Add(x);
			}
			else
			{
				// An absent entry is still added as null, so each position in the list matches the
				// row.
				_skillFunctionParams.Add(default(SkillFunctionParam));
			}
		}
		_icon = Decoder.decodeString(dl);
		_bContinue = Decoder.decodeBool(dl);
		_bInterrupted = Decoder.decodeBool(dl);
		_skillPriority = Decoder.decodeInt(dl);
        if(Decoder.hasObject(dl))
        {
            _deltaMoveSpeedInfo = new config.player.MoveSpeedInfo();
            _deltaMoveSpeedInfo.load(dl);
        }
        else
        {
            _deltaMoveSpeedInfo = null;
        }
        if(Decoder.hasObject(dl))
        {
            _activeMoveSpeedInfo = new config.player.MoveSpeedInfo();
            _activeMoveSpeedInfo.load(dl);
        }
        else
        {
            _activeMoveSpeedInfo = null;
        }
        if(Decoder.hasObject(dl))
        {
            _fireCondition = new SkillFireCondition();
            _fireCondition.load(dl);
        }
        else
        {
            _fireCondition = null;
        }
		_shootNum = Decoder.decodeInt(dl);
        // Effect and audio references are resolved by ID in the same way as supplyItem; the two
        // particle fields and the two audio fields can each point at different rows.
        _hitParticle = TableConfigs.getConfById<config.effect.ParticleConfig>(Decoder.decodeString(dl));
        _hitAudio = TableConfigs.getConfById<config.effect.AudioConfig>(Decoder.decodeString(dl));
		_skillUseParticleInfo = TableConfigs.getConfById<config.effect.ParticleConfig>(Decoder.decodeString(dl));
        _skillUseAudioConfig = TableConfigs.getConfById<config.effect.AudioConfig>(Decoder.decodeString(dl));
        
    }
    /**
     * 技能函数
     */
    public class SkillFunctionParam
    {
        /**
         * 描述
         */
        private string _desc;
            
        /**
         * 技能状态
         */
        private SkillStatus _skillStatus;
            
        /**
         * 通用函数配置
         */
        private config.function.FunctionConfig _functionConfig;

        /// Access
        public string desc
        {
            get { return _desc; }
        }
        public SkillStatus skillStatus
        {
            get { return _skillStatus; }
        }
        public config.function.FunctionConfig functionConfig
        {
            get { return _functionConfig; }
        }
        ~SkillFunctionParam()
        {
        }
        public void load(DataLine dl)
        {

            // Reads the description, the status as an integer cast to SkillStatus, and a function
            // config ID resolved through TableConfigs, in that order.
            _desc = Decoder.decodeString(dl);
		_skillStatus = (SkillStatus) Decoder.decodeInt(dl);
		_functionConfig = TableConfigs.getConfById<config.function.FunctionConfig>(Decoder.decodeString(dl));
            
        }
    }
}
}
}
