namespace config.property
{
	using config.common;

	/// <summary>
	/// 属性值
	/// </summary>
	public class PropertyUpdateValue
	{
		/// <summary>
		/// 符号
		/// </summary>
		private OperatorType _sign;

		/// <summary>
		/// /属性值
		/// </summary>
		private float _propertyValue;

		/// <summary>
		/// /属性类型
		/// </summary>
		private PropertyPair _propertyPair;

		/// <summary>
		/// 符号
		/// </summary>
		public OperatorType sign
		{
			get
			{
				return _sign;
			}
		}
		/// <summary>
		/// /属性值
		/// </summary>
		public float propertyValue
		{
			get
			{
				return _propertyValue;
			}
		}
		/// <summary>
		/// /属性类型
		/// </summary>
		public PropertyPair propertyPair
		{
			get
			{
				return _propertyPair;
			}
		}
		public PropertyUpdateValue()
		{ }
		~PropertyUpdateValue()
		{ }
		/// <summary>
		/// Reads the operator sign and the value, then an optional nested PropertyPair behind a
		/// presence flag; when the flag is false the pair is null.
		/// </summary>
		public void load(DataLine dl)
		{
			_sign = (OperatorType)Decoder.decodeInt(dl);
			_propertyValue = Decoder.decodeFloat(dl);
			if (Decoder.hasObject(dl))
			{
				_propertyPair = new PropertyPair();
				_propertyPair.load(dl);
			}
			else
			{
				_propertyPair = null;
			}
		}
	}
}
