/*
 * Enumerates how a value modifies a property: as a rate or fixed update on current, maximum or
 * base values, or as an absolute value.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using global::config.collision;


namespace config.property
{
    public enum PropertyValueType 
    {
        EPVT_NULL = 1,
        EPVT_CURRENT_UPDATE = 2,
        EPVT_CURRENT_RATE = 3,//当前属性增加百分比
        EPVT_MAX_RATE = 4,//最大属性百分比增益
        EPVT_MAX_UPDATE = 5,//最大属性值增益
        EPVT_BASE_RATE = 6,//默认属性值百分比增加
        EPVT_BASE_UPDATE = 7,//默认属性值增加
        EPVT_BASE = 8,
        EPVT_MAX = 9, //最大属性增加
		EPVT_CURRENT = 10,//当前属性增加
        EPVT_ABSOLUTE = 11,  //绝对值
        EPVT_NUM = 12,
        // names the client uses
        RATIO = EPVT_CURRENT_RATE,
        /// <summary>
        /// RATIO and RATIO_2 split current-rate and max-rate percentages, while PercentValue and
        /// ABSOLUTE_RATIO both mean the base rate.
        /// </summary>
        RATIO_2 = EPVT_MAX_RATE,
        PercentValue = EPVT_BASE_RATE,
        ABSOLUTE_RATIO = EPVT_BASE_RATE,
        FixValue = EPVT_BASE_UPDATE,
        BaseValue = EPVT_BASE,
        CurValueBase = EPVT_CURRENT,
    }
}
