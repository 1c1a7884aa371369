/*
 * Enumerates collision region shapes: 0 for no shape, then sphere, rectangle and sector.
 */
using ProtoBuf;
using ProtoBuf.Meta;

namespace config.collision
{
	public enum RegionShapeType
	{
		/// <summary>
		/// Real shapes start at 1, so a zero-initialized field reads as NULL.
		/// </summary>
		NULL = 0,                                                                                  //NULL 
		SPHERE = 1,                                                                                //CIRCLE，在游戏中用来表示圆或球
		RECTANGLE = 2,                                                                             //RECTANGLE，在游戏中用来表示长方形或立方体
		SECTOR = 3,                                                                                //SECTOR，在游戏中用来表示扇形或圆锥
	}
}
