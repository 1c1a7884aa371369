/*
 * One row of the vision table, holding four float settings that load reads in the order the fields
 * are declared.
 */
namespace config
{
namespace vision
{
/**
 * 视野配置
 */
public class VisionConfig : IdConf 
{
    
    /**
     * 屏幕模糊度
     */
    private float _blurry;
        
    /**
     * 静止时间
     */
    private float _notMoveTime;
        
    /**
     * 更加模糊的值
     */
    private float _moreBlurry;
        
    /**
     * 攻击时间
     */
    private float _attackTime;
    
    /// Access 


    public float blurry 
    {
        get { return _blurry; }
    }
    public float notMoveTime 
    {
        get { return _notMoveTime; }
    }
    public float moreBlurry 
    {
        get { return _moreBlurry; }
    }
    public float attackTime 
    {
        get { return _attackTime; }
    }
    ~VisionConfig()
    {
    }
    public override void load(DataLine dl)
    {
		// Four consecutive floats; since all share one type, swapping any two reads would silently
		// put each value into the other's field.
		_blurry = Decoder.decodeFloat(dl);
		_notMoveTime = Decoder.decodeFloat(dl);
		_moreBlurry = Decoder.decodeFloat(dl);
		_attackTime = Decoder.decodeFloat(dl);
    }
}
}
}
