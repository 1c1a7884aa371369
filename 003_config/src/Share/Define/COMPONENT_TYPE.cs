namespace Cool.Share
{
    ///<summary>
    /// 组件类型
    /// 注：这个枚举是有序的，从小到大的初始化顺序
    ///</summary>
    public enum COMPONENT_TYPE
    {
        /// <summary>
        /// The order is the initialization order. Inserting an entry shifts the value of every
        /// later entry and of the aliases below.
        /// </summary>
        COM_MOVE,   // 移动组件
        COM_ATTR,   // 属性组件，用于属性同步
        COM_SKILL,  // 技能同步组件
        COM_BUFF,   // 状态同步组件
        COM_STATE,  // 同步状态
        COM_EQUIPT, //装备组件
        COM_INVENTORY, // 玩家背包组件
        COM_LIFE,    // 生命组件
        COM_OPEN_ITEM_CONTAINER, // 同步物品容器
        COM_DATA_PROFILER, // 数据埋点
        COM_COLLIDER,
        COM_SAFE_AREA,  // 安全区组件
        COM_ANIMATION,  // 动画组件
        COM_PARTICLE,   // 表现粒子模块
        COM_HEROHUD,    // 头顶信息
        COM_GAME_OBJ_VIEW, // 记录物体渲染相关信息
        COM_PLAYER_VISION, // 玩家的视野数据
        COM_MATERIAL, // 材质组件
        COM_PLAYER_OCC, // 玩家遮挡组件
        COM_OBJ_OCC,    // 物体遮挡组件
        COM_AOI_DBG,     // aoi debug
        // names the client uses
        LOGIC_MISC = COM_MOVE,
        /// <summary>
        /// Aliases share the value of the entry they name, so ToString on such a value may return
        /// either name.
        /// </summary>
        PROPERTY_COMP = COM_ATTR,
        COMPONENT_TYPE_GEARS = COM_EQUIPT,
        COMPONENT_TYPE_INVENTORY = COM_INVENTORY,
        LIFE = COM_LIFE,
        OPEN_CONTAINER = COM_OPEN_ITEM_CONTAINER,
        DATA_PROFILER = COM_DATA_PROFILER,
        VIEW = COM_GAME_OBJ_VIEW,
        VISION = COM_PLAYER_VISION,
        CMaterial = COM_MATERIAL,
        OCCLUSION = COM_PLAYER_OCC,
        CObjOcclusion = COM_OBJ_OCC,
    }
}
