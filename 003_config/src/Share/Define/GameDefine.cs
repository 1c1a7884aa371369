/*
 * Shared constants: max-value sentinels for invalid values, the sync attribute cap, main scene ID,
 * an initial UID string and two layer bits.
 */
namespace Cool.Share.Define
{
    public static class GameDefine
    {
        public const ulong INVALID_UINT64 = ulong.MaxValue;
        public const long INVALID_INT64 = long.MaxValue;
        public const int INVALID_INT = int.MaxValue;
        public const uint INVALID_UINT = uint.MaxValue;

        public const int MAX_SYNC_ATTR_COUNT = 1024; // 同步最大属性数量

        // invalid value
        public const int INT_MAX = int.MaxValue;
        public const int INT_MIN = int.MinValue;

        public const int MainSceneID = 1;

        public const string UID_INIT = "AAAAAAAAAAA=";

        public const float ZERO_FLOAT = 0;

        /// <summary>
        /// int.MinValue has only bit 31 set, distinct from BlockLayer's bit 28 (1 &lt;&lt; 28 =
        /// 268435456), so both can share one mask.
        /// </summary>
        public const int FighterLayer = int.MinValue;

        public const int BlockLayer = 1 << 28; // 场景里一般的阻挡（家具）
    }
}
