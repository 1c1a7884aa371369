namespace Cool
{
    public enum SynchonizeType
    {
        /// <summary>
        /// NONE is 0, the value an unassigned field of this type holds.
        /// </summary>
        NONE,
        IMMEDIATELY, // 立刻
        FIX_INTERVAL, // 等间隔
        LATE // 只需要最后一个状态
    }
}
