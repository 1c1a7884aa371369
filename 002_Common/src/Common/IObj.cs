namespace Cool
{
    /// <summary>
    /// Call order from the member docs: Init once after construction, then Breath repeatedly, then
    /// Shutdown after the last Breath.
    /// </summary>
    public interface IObj
    {
        /// <summary>
        /// Breath function, be called periodic.
        /// </summary>
        /// <param name="nElapseMS">when you call your Breath, pass the time(ms) after  your last Breath. </param>
        void Breath(int nElapseMS);

        /// <summary>
        /// Be called after object constructor, before your first Breath.
        /// </summary>
        /// <param name="args">parameters</param>
        void Init(params object[] args);

        /// <summary>
        /// Be called after your last Breath.
        /// </summary>
        void Shutdown();
    }
}
