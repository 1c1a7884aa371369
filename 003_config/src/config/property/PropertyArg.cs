/*
 * Pairs a property kind (PropertyPair) with an update value (PropertyUpdateValue), which load
 * reads in that order from one data line. Each part sits behind its own presence flag and is left
 * null when absent, so either getter may return null.
 */
namespace config.property
{
	/// <summary>
	/// 属性参数
	/// </summary>
	public class PropertyArg
	{
		/// <summary>
		/// 属性配对
		/// </summary>
		private PropertyPair _propertyPair;

		/// <summary>
		/// /属性值
		/// </summary>
		private PropertyUpdateValue _propertyUpdateValue;

		/// <summary>
		/// 属性配对
		/// </summary>
		public PropertyPair propertyPair
		{
			get
			{
				return _propertyPair;
			}
		}
		/// <summary>
		/// /属性值
		/// </summary>
		public PropertyUpdateValue propertyUpdateValue
		{
			get
			{
				return _propertyUpdateValue;
			}
		}
		public PropertyArg()
		{ }
		~PropertyArg()
		{ }
		public void load(DataLine dl)
		{
			if (Decoder.hasObject(dl))
			{
				_propertyPair = new PropertyPair();
				_propertyPair.load(dl);
			}
			else
			{
				_propertyPair = null;
			}
			if (Decoder.hasObject(dl))
			{
				_propertyUpdateValue = new PropertyUpdateValue();
				_propertyUpdateValue.load(dl);
			}
			else
			{
				_propertyUpdateValue = null;
			}
		}
	}
}
