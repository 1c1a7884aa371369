/**
 * buff表
 */
namespace config
{
	namespace buff
	{
		/// <summary>
		/// An optional nested object of a buff row with eleven flags read in column order;
		/// BuffComponent.AddBuff checks bSimilarClean.
		/// </summary>
		public class BuffCleanCondition
		{
			bool _bManualClean;

			bool _bDieClean;

			bool _bDamageClean;

			bool _bStunClean;

			bool _bWalkClean;

			bool _bSimilarClean;

			bool _bAttackClean;

			bool _bUseItemClean;

			bool _bInvincibleClean;

			bool _bBreakSkillClean;

			bool _bShieldClean;

			public BuffCleanCondition() { }
			~BuffCleanCondition() { }

			public bool bManualClean { get { return _bManualClean; } }
			public bool bDieClean { get { return _bDieClean; } }
			public bool bDamageClean { get { return _bDamageClean; } }
			public bool bStunClean { get { return _bStunClean; } }
			public bool bWalkClean { get { return _bWalkClean; } }
			public bool bSimilarClean { get { return _bSimilarClean; } }
			public bool bAttackClean { get { return _bAttackClean; } }
			public bool bUseItemClean { get { return _bUseItemClean; } }
			public bool bInvincibleClean { get { return _bInvincibleClean; } }
			public bool bBreakSkillClean { get { return _bBreakSkillClean; } }
			public bool bShieldClean { get { return _bShieldClean; } }

			/// <summary>
			///读表数据
			/// </summary>
			public void load(DataLine dl)
			{
				// Each flag is one marker byte plus a separator and is true only for 'o', so the
				// order here must match the table columns.
				_bManualClean = Decoder.decodeBool(dl);
				_bDieClean = Decoder.decodeBool(dl);
				_bDamageClean = Decoder.decodeBool(dl);
				_bStunClean = Decoder.decodeBool(dl);
				_bWalkClean = Decoder.decodeBool(dl);
				_bSimilarClean = Decoder.decodeBool(dl);
				_bAttackClean = Decoder.decodeBool(dl);
				_bUseItemClean = Decoder.decodeBool(dl);
				_bInvincibleClean = Decoder.decodeBool(dl);
				_bBreakSkillClean = Decoder.decodeBool(dl);
				_bShieldClean = Decoder.decodeBool(dl);
			}
		};



		/// <summary>
		/// A buff table row. Its references to other rows are stored as uid strings and resolved
		/// during load, which finishLoad runs only after every table's uids are registered.
		/// </summary>
		public class BuffConfig : IdConf
		{
			 string _name;
			
			 string _desc;
			
			 string _icon;
			
			 int _affectStep;
			
			 int _affectTime;
			
			 StateConfig _buffState;
			
			 /// <summary>
			 /// Filled only by load; an entry is null where the row marked that item as absent.
			 /// </summary>
			 System.Collections.Generic.List<PropertyUpdateParam> _propertyUpdateList = new System.Collections.Generic.List<PropertyUpdateParam>();
			
			 BuffCleanCondition _buffCleanCondition;
			
			 /// <summary>
			 /// Once this many live copies share the config, AddBuff flags an existing one.
			 /// </summary>
			 int _buffMaxNum;
			
			 effect.ParticleConfig _createParticle;
			
			 effect.ParticleConfig _executeParticle;
			
			 effect.ParticleConfig _destroyParticle;
			
			 bool _needBuffBar;
			
			 int _delayTime;
			public class PropertyUpdateParam
			{
				 bool _isPermanent;
				
				 property.PropertyArg _propertyArg;
				
				public PropertyUpdateParam() { }
				~PropertyUpdateParam() { }

				public bool isPermanent { get { return _isPermanent; } }
				public property.PropertyArg propertyArg { get { return _propertyArg; } }
				/// <summary>
				///读表数据
				/// </summary>
				public void load(DataLine dl)
				{
					// isPermanent comes first, then an object marker decides whether a PropertyArg
					// is parsed or left null.
					_isPermanent = Decoder.decodeBool(dl);
					if (Decoder.hasObject(dl))
					{
						_propertyArg = new property.PropertyArg();
						_propertyArg.load(dl);
					}
					else
					{
						_propertyArg = null;
					}
				}
			}
			


			public BuffConfig() { }
			~BuffConfig() { }

			public string name { get { return _name; } }
			public string desc { get { return _desc; } }
			public string icon { get { return _icon; } }
			public int affectStep { get { return _affectStep; } }
			public int affectTime { get { return _affectTime; } }
			public StateConfig buffState { get { return _buffState; } }
			public System.Collections.Generic.List<PropertyUpdateParam> propertyUpdateList { get { return _propertyUpdateList; } }
			public BuffCleanCondition buffCleanCondition { get { return _buffCleanCondition; } }
			public int buffMaxNum { get { return _buffMaxNum; } }
			public effect.ParticleConfig createParticle { get { return _createParticle; } }
			public effect.ParticleConfig executeParticle { get { return _executeParticle; } }
			public effect.ParticleConfig destroyParticle { get { return _destroyParticle; } }
			public bool needBuffBar { get { return _needBuffBar; } }
			public int delayTime { get { return _delayTime; } }

			/// <summary>
			///读表数据
			/// </summary>
			public override void load(DataLine dl)
			{
				_name = Decoder.decodeString(dl);
				_desc = Decoder.decodeString(dl);
				_icon = Decoder.decodeString(dl);
				_affectStep = Decoder.decodeInt(dl);
				_affectTime = Decoder.decodeInt(dl);
				// An empty or '-' uid, a uid missing from the tables, or one that belongs to
				// another table all give null, and a null buffState makes BuffBase.IsValidState
				// false.
				_buffState = TableConfigs.getConfById<StateConfig>(Decoder.decodeString(dl));
				// List -> propertyUpdateList
				int n1 = Decoder.decodeInt(dl);
				// The list is a count followed by that many entries, each led by a marker, and
				// absent entries are stored as null so positions match the table. E.g. a count of
				// 2 with markers present and absent adds one param and one null.
				for (int i1 = 0; i1 < n1; i1++)
				{
					if (Decoder.hasObject(dl))
					{
						PropertyUpdateParam newChild = new PropertyUpdateParam();
						newChild.load(dl);
						_propertyUpdateList.Add(newChild);
					}
					else
					{
						_propertyUpdateList.Add(null);
					}
				}
				// If the clean condition is missing, the property stays null and AddBuff applies
				// only the buffMaxNum check.
				if (Decoder.hasObject(dl))
				{
					_buffCleanCondition = new BuffCleanCondition();
					_buffCleanCondition.load(dl);
				}
				else
				{
					_buffCleanCondition = null;
				}
				_buffMaxNum = Decoder.decodeInt(dl);
				// Particle references resolve like buffState and are null when the field is empty
				// or unknown.
				_createParticle = TableConfigs.getConfById<effect.ParticleConfig>(Decoder.decodeString(dl));
				_executeParticle = TableConfigs.getConfById<effect.ParticleConfig>(Decoder.decodeString(dl));
				_destroyParticle = TableConfigs.getConfById<effect.ParticleConfig>(Decoder.decodeString(dl));
				_needBuffBar = Decoder.decodeBool(dl);
				// delayTime is the last column; loadData then requires the newline right after it.
				_delayTime = Decoder.decodeInt(dl);
			}
		}
	}
}
