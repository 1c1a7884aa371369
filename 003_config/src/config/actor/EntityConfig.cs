/**
 * 生物种类
 */
namespace config
{
	namespace actor
	{
		/// <summary>
		/// A row whose load reads its columns in order after the uid that init consumed.
		/// </summary>
		public class EntityConfig : IdConf
		{
			 string _name;
			
			 string _desc;
			
			 EntityType _type;
			
			public EntityConfig() { }
			~EntityConfig() { }

			public string name { get { return _name; } }
			public string desc { get { return _desc; } }
			public EntityType type { get { return _type; } }

			/// <summary>
			///读表数据
			/// </summary>
			public override void load(DataLine dl)
			{
				_name = Decoder.decodeString(dl);
				_desc = Decoder.decodeString(dl);
				// A plain int cast, so any number yields an EntityType value, listed or not.
				_type = (EntityType)Decoder.decodeInt(dl);
			}
		}
	}
}
