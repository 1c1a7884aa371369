/*
 * Holds the process-wide random source and logger, both set by InitCommonLib before other code
 * uses them. A null random falls back to CommonRandom, while a null log is stored as given.
 */
using System;

namespace Cool
{
    public class Global
    {
        public static IRandom Random;

        // 日志

        public static ILog Log;

        // 初始化 中心架构
        public static void InitCommonLib(IRandom random, ILog log)
        {
            
            if (random == null)
            {
                Random = new CommonRandom();
            }
            else
            {
                Random = random;
            }
            Log = log;
        }
    }
}
