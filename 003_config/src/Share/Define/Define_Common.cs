namespace Cool.Share.Define
{
    ///<summary>
    /// 游戏对象类型
    ///</summary>
    public enum OBJ_TYPE
    {
        INVALID_OBJ_TYPE,
        OBJ_TYPE_ROLE,      // 玩家实体
        OBJ_TYPE_FIGHTER,   // 战斗实体
        OBJ_TYPE_HAS_ATTR_END,
        OBJ_TYPE_SCENE,     // just for aoi debug
        OBJ_MAP_ITEM,           // 地图Item
        OBJ_TYPE_ITEM_CONTAINER,    // 掉落物品容器
        OBJ_TYPE_COLLISION, // 物理碰撞
        /// <summary>
        /// Equals 8, one past OBJ_TYPE_COLLISION (7), so it fits as nMaxObjTypeCount for per-type
        /// tables.
        /// </summary>
        OBJ_TYPE_NUM,
        // names the client uses
        FIGHTER = OBJ_TYPE_FIGHTER,
        MAPITEM = OBJ_MAP_ITEM,
        RockContainer = OBJ_TYPE_ITEM_CONTAINER,
        CONTAINER = OBJ_TYPE_ITEM_CONTAINER,
        OBJ_ITEM_BASE = OBJ_TYPE_ITEM_CONTAINER,
    }

    public enum LoginPlatform
    {
        Normal = 0, // 无平台登录方式
    }
}
