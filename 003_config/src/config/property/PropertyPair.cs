namespace config.property
{
	/// <summary>
	/// 属性类型
	/// </summary>
	public class PropertyPair
	{
		/// <summary>
		/// 属性类型
		/// </summary>
		private PropertyType _propertyType;

		/// <summary>
		/// /属性类型
		/// </summary>
		private PropertyValueType _propertyValueType;

		/// <summary>
		/// 属性类型
		/// </summary>
		public PropertyType propertyType
		{
			get
			{
				return _propertyType;
			}
		}
		/// <summary>
		/// /属性类型
		/// </summary>
		public PropertyValueType propertyValueType
		{
			get
			{
				return _propertyValueType;
			}
		}
		public PropertyPair()
		{ }
		~PropertyPair()
		{ }
		/// <summary>
		/// Both enums are read as ints and cast without a range check, so undefined values pass
		/// through unchanged.
		/// </summary>
		public void load(DataLine dl)
		{
			_propertyType = (PropertyType)Decoder.decodeInt(dl);
			_propertyValueType = (PropertyValueType)Decoder.decodeInt(dl);
		}
	}
}
