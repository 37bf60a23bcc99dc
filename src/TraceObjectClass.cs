using System.Drawing;

namespace INMotion2011Project
{
    /// <summary>
    /// A marker whose path is traced, and the colour of its trace.
    /// </summary>
    public class TraceObjectClass
    {
        private MarkerClass m_markerClass;
        private Color m_traceColor;

        public MarkerClass MarkerClass
        {
            get { return m_markerClass; }
        }

        public Color TraceColor
        {
            get { return m_traceColor; }
            set { m_traceColor = value; }
        }

        public TraceObjectClass(MarkerClass _markerClass, Color _traceColor)
        {
            m_markerClass = _markerClass;
            m_traceColor = _traceColor;
        }
    }
}
