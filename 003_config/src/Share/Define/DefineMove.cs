/*
 * Holds movement constants: logic-frame delay tolerated for position corrections, correction time
 * windows, allowed client–server position error, and block and map-border distances.
 */
namespace Cool.Share.Define
{
    public static class DefineMove
    {
        // 接受OpenTag的协议延后的逻辑帧数，允许误差时间
        public const int AcceptConfirmAdjustPosSeqDelay = 2;

        // 玩家关闭位置纠正后必须在这个时间间隔内进行位置纠正
        public const int SendAdjustPosInterval = 500;

        // 服务器接受清空纠正数据的时间限制
        public const int ServerAcceptAdjustPosTime = 500;

        // 服务器接受客户端与服务器坐标位置的允许误差值
        public const int AcceptCSDist = 2;

        public const float CloseToBlockDist = 0.5f;

        public const float MapBorder = 2f;
    }
}
