/*
 * Implements IRandom on one System.Random instance: an integer with end excluded, and a double in
 * [start, end) made by scaling NextDouble.
 */
using System;


namespace Cool
{
    public class CommonRandom : IRandom
    {
        System.Random m_Random = new System.Random();


        //[start, end)  范围内取一整数
        public int RangeInt(int start, int end)
        {
            return m_Random.Next(start, end);
        }

        // 【start, end)  范围内取一浮点
        public double Range(double start, double end)
        {
            return start + (end - start) * m_Random.NextDouble();
        }
    }
}
