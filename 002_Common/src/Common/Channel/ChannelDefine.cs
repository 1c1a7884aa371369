namespace Cool
{
    /// <summary>
    /// Define some channel id here to use in your program.
    /// </summary>
    public static class ChannelDefine
    {
        /// <summary>
        /// Channel id 0; add further channel ids here as constants.
        /// </summary>
        public const int Default = 0;
    }
}
