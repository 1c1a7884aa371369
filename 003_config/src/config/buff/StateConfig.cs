/**
 * buff表
 */
namespace config
{
	namespace buff
	{
		/// <summary>
		/// The state row that BuffConfig.buffState refers to; load reads seven columns in this
		/// fixed order after the uid.
		/// </summary>
		public class StateConfig : IdConf
		{
			 BuffStateType _buffStateType;
			
			 BuffSubstateType _buffSubstateType;
			
			 int _priority;
			
			 player.PlayerFlag _playerFlag;
			
			 bool _markedPlayerFlag;
			
			 int _param1;
			
			 int _param2;
			
			public StateConfig() { }
			~StateConfig() { }

			public BuffStateType buffStateType { get { return _buffStateType; } }
			public BuffSubstateType buffSubstateType { get { return _buffSubstateType; } }
			public int priority { get { return _priority; } }
			public player.PlayerFlag playerFlag { get { return _playerFlag; } }
			public bool markedPlayerFlag { get { return _markedPlayerFlag; } }
			public int param1 { get { return _param1; } }
			public int param2 { get { return _param2; } }

			/// <summary>
			///读表数据
			/// </summary>
			public override void load(DataLine dl)
			{
				// Both enums and playerFlag are plain int casts, so values outside the enum
				// definitions are kept as they are.
				_buffStateType = (BuffStateType)Decoder.decodeInt(dl);
				_buffSubstateType = (BuffSubstateType)Decoder.decodeInt(dl);
				_priority = Decoder.decodeInt(dl);
				_playerFlag = (player.PlayerFlag)Decoder.decodeInt(dl);
				// The only bool column: one marker byte and a separator, true for 'o'.
				_markedPlayerFlag = Decoder.decodeBool(dl);
				// param1 and param2 are bare ints; this class gives them no fixed meaning.
				_param1 = Decoder.decodeInt(dl);
				_param2 = Decoder.decodeInt(dl);
			}
		}
	}
}
