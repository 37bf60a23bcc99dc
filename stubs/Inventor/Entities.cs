// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// Model entities that constraints refer to, and mass properties.
namespace Inventor
{
    /// <summary>
    /// The kinds of curve an edge can have.
    /// </summary>
    public enum CurveTypeEnum
    {
        kCircleCurve,
        kCircularArcCurve,
        kLineSegmentCurve
    }

    #region Faces and edges

    /// <summary>
    /// A face holding its surface (Plane, Cylinder, Cone or Sphere).
    /// </summary>
    public class Face
    {
        private readonly object m_geometry;
        private readonly bool m_isParamReversed;

        public Face(object _geometry, bool _isParamReversed = false)
        {
            m_geometry = _geometry;
            m_isParamReversed = _isParamReversed;
        }

        public object Geometry { get { return m_geometry; } }
        public bool IsParamReversed { get { return m_isParamReversed; } }
    }

    /// <summary>
    /// An edge holding its curve (Circle, Arc3d or LineSegment).
    /// </summary>
    public class Edge
    {
        private readonly object m_geometry;
        private readonly CurveTypeEnum m_geometryType;
        private readonly CurveEvaluator m_evaluator;

        public Edge(Circle _circle)
        {
            m_geometry = _circle;
            m_geometryType = CurveTypeEnum.kCircleCurve;
            m_evaluator = _circle.Evaluator;
        }

        public Edge(Arc3d _arc)
        {
            m_geometry = _arc;
            m_geometryType = CurveTypeEnum.kCircularArcCurve;
            m_evaluator = _arc.Evaluator;
        }

        /// <summary>
        /// A linear edge: the start point at t = 0, the end point at t = 1.
        /// </summary>
        public Edge(LineSegment _segment)
        {
            m_geometry = _segment;
            m_geometryType = CurveTypeEnum.kLineSegmentCurve;
            Point start = _segment.StartPoint;
            Vector along = new Vector(_segment.EndPoint.X - start.X, _segment.EndPoint.Y - start.Y, _segment.EndPoint.Z - start.Z);
            m_evaluator = new CurveEvaluator(_t => Shapes.Offset(start, _t, along, 0.0, along, 0.0, along));
        }

        public CurveTypeEnum GeometryType { get { return m_geometryType; } }
        public object Geometry { get { return m_geometry; } }
        public CurveEvaluator Evaluator { get { return m_evaluator; } }
    }

    #endregion

    #region Work features

    /// <summary>
    /// A work plane.
    /// </summary>
    public class WorkPlane
    {
        private readonly Plane m_plane;

        public WorkPlane(Plane _plane)
        {
            m_plane = _plane;
        }

        public Plane Plane { get { return m_plane; } }
    }

    /// <summary>
    /// A work axis.
    /// </summary>
    public class WorkAxis
    {
        private readonly Line m_line;

        public WorkAxis(Line _line)
        {
            m_line = _line;
        }

        public Line Line { get { return m_line; } }
    }

    /// <summary>
    /// A work point.
    /// </summary>
    public class WorkPoint
    {
        private readonly Point m_point;

        public WorkPoint(Point _point)
        {
            m_point = _point;
        }

        public Point Point { get { return m_point; } }
    }

    #endregion

    /// <summary>
    /// Mass (kg), centre of mass and moments of inertia (kg*cm^2).
    /// </summary>
    public class MassProperties
    {
        private readonly double m_mass;
        private readonly Point m_centerOfMass;
        private readonly double[] m_moments;

        public MassProperties(double _mass, Point _centerOfMass, double _ixx, double _iyy, double _izz, double _ixy, double _iyz, double _ixz)
        {
            m_mass = _mass;
            m_centerOfMass = _centerOfMass;
            m_moments = new double[] { _ixx, _iyy, _izz, _ixy, _iyz, _ixz };
        }

        public double Mass { get { return m_mass; } }
        public Point CenterOfMass { get { return m_centerOfMass; } }

        /// <summary>
        /// The moments in the order Ixx, Iyy, Izz, Ixy, Iyz, Ixz.
        /// </summary>
        public void XYZMomentsOfInertia(out double Ixx, out double Iyy, out double Izz, out double Ixy, out double Iyz, out double Ixz)
        {
            Ixx = m_moments[0];
            Iyy = m_moments[1];
            Izz = m_moments[2];
            Ixy = m_moments[3];
            Iyz = m_moments[4];
            Ixz = m_moments[5];
        }
    }
}
