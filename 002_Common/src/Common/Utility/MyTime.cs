/*
 * Holds one process-wide static delta-time value, zero until something sets it.
 */
namespace Cool
{
    public class MyTime
    {
        //slow导致的物理帧率
        public static double slowLogicDeltaTime = 0;
    }
}
