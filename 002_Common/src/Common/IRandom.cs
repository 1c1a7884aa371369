namespace Cool
{

    /// <summary>
    /// Random class interface.
    /// </summary>
    public interface IRandom
    {
        /// <summary>
        /// Return a random integer based on a range.
        /// </summary>
        /// <param name="start">range start</param>
        /// <param name="end">range end</param>
        /// <returns></returns>
        int RangeInt(int start, int end);

        /// <summary>
        /// Return a random double based on a range.
        /// </summary>
        /// <param name="start">range start</param>
        /// <param name="end">range end</param>
        /// <returns></returns>
        double Range(double start, double end);
    }

}
