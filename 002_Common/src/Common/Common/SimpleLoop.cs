/*
 * Base for a worker thread body: Loop calls the subclass's Breath and sleeps for the cycle
 * interval until IsActive is cleared from any thread.
 */
using System;
using System.Threading;


namespace Cool
{
    // Simple loop for thread use.
    public abstract class SimpleLoop
    {
        public int m_nCycleInterval = 100;
        public volatile bool m_bIsActive;


        protected SimpleLoop()
        {
        }

        /// <summary>
        /// Converts between milliseconds and frames per second with integer division. Setting 30
        /// gives 33 ms, which reads back as 30. Setting 0 throws DivideByZeroException.
        /// </summary>
        public int FPS
        {
            get
            {
                return 1000 / m_nCycleInterval;
            }
            set
            {
                m_nCycleInterval = 1000 / value;
            }
        }


        public bool IsActive
        {
            get
            {
                return m_bIsActive;
            }
            set
            {
                m_bIsActive = value;
            }
        }

        public abstract void Breath(int nElapseMS);

        /// <summary>
        /// Breath gets the nominal interval, not the measured time. An exception is logged and the
        /// loop goes on. The flag is checked only at the top, so clearing it ends the loop after
        /// the current Breath and sleep.
        /// </summary>
        public void Loop()
        {
            while (m_bIsActive)
            {
                try
                {
                    Breath(m_nCycleInterval);
                }
                catch (Exception e)
                {
                    Global.Log.Exception(e);
                }

                Thread.Sleep(m_nCycleInterval);
            }
        }
    }
}
