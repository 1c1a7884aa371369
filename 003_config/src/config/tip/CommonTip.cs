/*
 * One row of the tip table: a tip type, the tip text and a float duration, read in that order by
 * load.
 */
namespace config
{
namespace tip
{
/**
 * 游戏普通提示配置
 */
public class CommonTip : IdConf 
{
    
    /**
     * 提示类型
     */
    private TipType _tipType;
        
    /**
     * tips
     */
    private string _tip;
        
    /**
     * 持续时间
     */
    private float _lastTime;
    
    /// Access 


    public TipType tipType 
    {
        get { return _tipType; }
    }
    public string tip 
    {
        get { return _tip; }
    }
    public float lastTime 
    {
        get { return _lastTime; }
    }
    ~CommonTip()
    {
    }
    public override void load(DataLine dl)
    {
		// Read order must match the row's column order; the type is stored as an integer and cast
		// to TipType.
		_tipType = (TipType) Decoder.decodeInt(dl);
		_tip = Decoder.decodeString(dl);
		_lastTime = Decoder.decodeFloat(dl);
    }
}
}
}
