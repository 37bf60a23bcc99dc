using Inventor;
using INMotion2011;

namespace INMotion2011Project
{
    /// <summary>
    /// A marker frame on an occurrence, in part space: the origin marker, or the marker of a
    /// joint's entity. It can draw its axes in the occurrence's client graphics.
    /// </summary>
    public class MarkerClass
    {
        #region "Class Level Fields"
        private int m_index;
        private ComponentOccurrence m_occurrence;
        private BrowserNode m_browserNode;
        private bool m_isDefaultMarker;
        private bool m_isShown;
        private Inventor.Application m_inventorApplication;
        private Matrix m_transformation;
        private CSMMarker m_CADSMMarker;
        private GraphicsNode m_graphicsNode;
        private GraphicsCoordinateSet[] m_coordinateSets = new GraphicsCoordinateSet[3];

        /// <summary>
        /// The length of each drawn axis, in centimetres.
        /// </summary>
        private const double m_axisLength = 5.0;
        #endregion

        #region "Properties"
        public int Index
        {
            get { return m_index; }
        }

        /// <summary>
        /// Null for a marker on one of the assembly's own entities.
        /// </summary>
        public ComponentOccurrence Occurrence
        {
            get { return m_occurrence; }
        }

        public BrowserNode BrowserNode
        {
            get { return m_browserNode; }
        }

        public bool IsDefaultMarker
        {
            get { return m_isDefaultMarker; }
        }

        /// <summary>
        /// True while ShowMarker's axes are drawn.
        /// </summary>
        public bool IsShown
        {
            get { return m_isShown; }
        }

        /// <summary>
        /// The marker's frame in part space, in centimetres.
        /// </summary>
        public Matrix Transformation
        {
            get { return m_transformation; }
        }

        /// <summary>
        /// The engine's marker, set when the model is built for a simulation.
        /// </summary>
        public CSMMarker CADSMMarker
        {
            get { return m_CADSMMarker; }
            set { m_CADSMMarker = value; }
        }
        #endregion

        #region "Constructor"
        public MarkerClass(int _index, ComponentOccurrence _occurrence, BrowserNode _browserNode, bool _isDefaultMarker, bool _isShown, Inventor.Application _inventorApplication, Matrix _transformation)
        {
            m_index = _index;
            m_occurrence = _occurrence;
            m_browserNode = _browserNode;
            m_isDefaultMarker = _isDefaultMarker;
            m_isShown = _isShown;
            m_inventorApplication = _inventorApplication;
            m_transformation = _transformation;
        }
        #endregion

        #region "Methods Public"
        /// <summary>
        /// Draws the X, Y and Z axes as three lines from the frame's origin, coloured by the colour
        /// sets 1, 2 and 3 of the data sets. Drawn again, the old lines go first.
        /// </summary>
        public void ShowMarker(GraphicsDataSets _graphicsDataSets, ClientGraphics _clientGraphics)
        {
            ClearCoordinateSets();
            Point origin;
            Vector[] axes = new Vector[3];
            m_transformation.GetCoordinateSystem(out origin, out axes[0], out axes[1], out axes[2]);

            // Ids are unique per occurrence: colour sets take 1 to 3, and each marker index its own
            // ten.
            m_graphicsNode = _clientGraphics.AddNode(m_index + 1);
            for (int i = 0; i < 3; i++)
            {
                axes[i].ScaleBy(m_axisLength);
                m_coordinateSets[i] = _graphicsDataSets.CreateCoordinateSet((m_index + 1) * 10 + i);
                m_coordinateSets[i].Add(1, origin);
                m_coordinateSets[i].Add(2, m_inventorApplication.TransientGeometry.CreatePoint(origin.X + axes[i].X, origin.Y + axes[i].Y, origin.Z + axes[i].Z));

                LineGraphics lineGraphics = m_graphicsNode.AddLineGraphics();
                lineGraphics.CoordinateSet = m_coordinateSets[i];
                lineGraphics.ColorSet = (GraphicsColorSet)_graphicsDataSets.ItemById(i + 1);
            }
            m_isShown = true;
        }

        /// <summary>
        /// Clears what ShowMarker drew, so that it can draw it again.
        /// </summary>
        public void ClearCoordinateSets()
        {
            if (m_graphicsNode != null)
            {
                m_graphicsNode.Delete();
                m_graphicsNode = null;
                for (int i = 0; i < 3; i++)
                {
                    m_coordinateSets[i].Delete();
                    m_coordinateSets[i] = null;
                }
            }
            m_isShown = false;
        }
        #endregion
    }
}
