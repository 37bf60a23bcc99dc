namespace INMotion2011Project
{
    /// <summary>
    /// One occurrence in one simulation frame: its index and its frame from the engine.
    /// </summary>
    public class SimulationOccurrenceClass
    {
        private int m_occurrenceIndex;
        private double[] m_positionTransformArray;

        public int OccurrenceIndex
        {
            get { return m_occurrenceIndex; }
        }

        /// <summary>
        /// The part's 16 frame values, row-major, translation in metres.
        /// </summary>
        public double[] PositionTransformArray
        {
            get { return m_positionTransformArray; }
        }

        public SimulationOccurrenceClass(int _occurrenceIndex, double[] _positionTransformArray)
        {
            m_occurrenceIndex = _occurrenceIndex;
            m_positionTransformArray = _positionTransformArray;
        }
    }
}
