namespace Cool
{
    /// <summary>
    /// AOI event.
    /// </summary>
    public enum AOIEvent
    {
        /// <summary>
        /// Values follow declaration order from 0, so Enter is 0.
        /// </summary>
        Enter,
        Leave,
        Modify,
        Reenter,
        reborn,
    }

}
