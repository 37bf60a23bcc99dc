/*
 * Holds one simulation frame: its index, its time and one SimulationOccurrenceClass entry per
 * occurrence. AddOccurrenceToFrame appends entries in call order, and playback reads entry i for
 * the session's occurrence i, so entries must be added in the session's occurrence order.
 */
using System.Collections.Generic;

namespace INMotion2011Project
{
    public class SimulationFrameClass
    {
        private int m_frameIndex;
        private double m_presentTime;        
        private List<SimulationOccurrenceClass> m_simulationOccurrenceClassList;

        public int FrameIndex
        {
            get { return m_frameIndex; }
        }

        public double PresentTime
        {
            get { return m_presentTime; }
        }

        public List<SimulationOccurrenceClass> SimulationOccurrenceClassList
        {
            get { return m_simulationOccurrenceClassList; }
        }

        #region Constructor
        public SimulationFrameClass(int _frameIndex, double _presentTime)
        {
            m_frameIndex = _frameIndex;
            m_presentTime = _presentTime;
            // The list is created empty here and the field is not reassigned elsewhere, so
            // SimulationOccurrenceClassList is not null.
            m_simulationOccurrenceClassList = new List<SimulationOccurrenceClass>();
        }
        #endregion

        public void AddOccurrenceToFrame(SimulationOccurrenceClass _simulationOccurrenceClass)
        {
            m_simulationOccurrenceClassList.Add(_simulationOccurrenceClass);
        }
    }
}
