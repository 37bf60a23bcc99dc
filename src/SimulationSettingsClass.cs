/*
 * Holds the user's simulation settings as four doubles behind plain get/set properties, with no
 * range checks.
 */
namespace INMotion2011Project
{
    /// <summary>
    /// Represent the simulation settings assigned by users.
    /// </summary>
    public class SimulationSettingsClass
    {
        double m_timeStart = 0;
        double m_timeEnd = 1.0;      //unit: second
        /// <summary>
        /// With the defaults, the run goes from 0 to 1.0 s in steps of 0.01 s, which gives 100
        /// frame intervals.
        /// </summary>
        double m_frameInterval = 0.01; //unit: second
        double m_errorTolerance = 1.0e-6;


        public double TimeStart
        {
            get { return m_timeStart; }
            set { m_timeStart = value; }
        }

        public double TimeEnd
        {
            get { return m_timeEnd; }
            set { m_timeEnd = value; }
        }

        public double FrameInterval
        {
            get { return m_frameInterval; }
            set { m_frameInterval = value; }
        }

        public double ErrorTolerance
        {
            get { return m_errorTolerance; }
            set { m_errorTolerance = value; }
        }

        public SimulationSettingsClass()
        {
        }
    }
}
