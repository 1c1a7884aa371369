namespace Cool
{
    /// <summary>
    /// Array interface for arraypool.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IArrayPool<T>
    {
        /// <summary>
        /// Get array with a big enough size.
        /// </summary>
        /// <param name="size">array will set to size</param>
        /// <param name="cleanToZero">if need clean the array to 0</param>
        /// <returns></returns>
        T[] Get(int size, bool cleanToZero = false);

        /// <summary>
        /// Release the array to arraypool.
        /// </summary>
        /// <param name="a">array need release</param>
        void Release(T[] a);
    }
}
