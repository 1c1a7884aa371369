/*
 * Holds a skill's fire condition: a property type, a comparison operator and a tip. It is read
 * inline from a SkillConfig row when that row's presence marker is set, and unlike the table
 * configs it is not an IdConf.
 */
namespace config
{
namespace skill
{
/**
 * 技能发动条件
 */
public class SkillFireCondition 
{
    
    /**
     * 属性类型
     */
    private config.property.PropertyType _propertyType;
        
    /**
     * 目标操作符
     */
    private SkillConditionOperator _targetOperator;

    /**
     * tip描述
     */
    private config.tip.CommonTip _tips;
    
    /// Access 
    
    public config.property.PropertyType propertyType 
    {
        get { return _propertyType; }
    }
    public SkillConditionOperator targetOperator 
    {
        get { return _targetOperator; }
    }
    public config.tip.CommonTip tips
    {
        get { return _tips; }
    }
    ~SkillFireCondition()
    {
    }
    public void load(DataLine dl)
    {
		// Reads three values in fixed order: two integers cast to enums, then a CommonTip ID
		// resolved through TableConfigs.
		_propertyType = (config.property.PropertyType) Decoder.decodeInt(dl);
		_targetOperator = (SkillConditionOperator) Decoder.decodeInt(dl);
		_tips = TableConfigs.getConfById<config.tip.CommonTip>(Decoder.decodeString(dl));
    }
}
}
}
