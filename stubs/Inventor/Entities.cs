// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// Model entities that constraints refer to, and mass properties.
namespace Inventor
{
    /// <summary>The kinds of curve an edge can have.</summary>
    public enum CurveTypeEnum
    {
        kCircleCurve,
        kCircularArcCurve,
        kLineSegmentCurve
    }

    #region Faces, edges and work features

    /// <summary>A face holding its surface (Plane, Cylinder, Cone or Sphere).</summary>
    public class Face
    {
        public Face(object _geometry, bool _isParamReversed = false)
        {
            Geometry = _geometry;
            IsParamReversed = _isParamReversed;
        }

        public object Geometry { get; }
        public bool IsParamReversed { get; }
    }

    /// <summary>An edge holding its curve (Circle, Arc3d or LineSegment).</summary>
    public class Edge
    {
        public Edge(Circle _circle)
        {
            Geometry = _circle;
            GeometryType = CurveTypeEnum.kCircleCurve;
            Evaluator = _circle.Evaluator;
        }

        public Edge(Arc3d _arc)
        {
            Geometry = _arc;
            GeometryType = CurveTypeEnum.kCircularArcCurve;
            Evaluator = _arc.Evaluator;
        }

        /// <summary>A linear edge: StartPoint at t = 0, EndPoint at t = 1.</summary>
        public Edge(LineSegment _segment)
        {
            Geometry = _segment;
            GeometryType = CurveTypeEnum.kLineSegmentCurve;
            Point start = _segment.StartPoint;
            Vector along = new Vector(_segment.EndPoint.X - start.X, _segment.EndPoint.Y - start.Y, _segment.EndPoint.Z - start.Z);
            Evaluator = new CurveEvaluator(_t => Shapes.Offset(start, _t, along, 0.0, along, 0.0, along));
        }

        public CurveTypeEnum GeometryType { get; }
        public object Geometry { get; }
        public CurveEvaluator Evaluator { get; }
    }

    /// <summary>A work plane.</summary>
    public class WorkPlane
    {
        public WorkPlane(Plane _plane)
        {
            Plane = _plane;
        }

        public Plane Plane { get; }
    }

    /// <summary>A work axis.</summary>
    public class WorkAxis
    {
        public WorkAxis(Line _line)
        {
            Line = _line;
        }

        public Line Line { get; }
    }

    /// <summary>A work point.</summary>
    public class WorkPoint
    {
        public WorkPoint(Point _point)
        {
            Point = _point;
        }

        public Point Point { get; }
    }

    #endregion

    /// <summary>Mass (kg), centre of mass and moments of inertia (kg*cm^2).</summary>
    public class MassProperties
    {
        private readonly double[] m_moments;

        public MassProperties(double _mass, Point _centerOfMass, double _ixx, double _iyy, double _izz, double _ixy, double _iyz, double _ixz)
        {
            Mass = _mass;
            CenterOfMass = _centerOfMass;
            m_moments = new double[] { _ixx, _iyy, _izz, _ixy, _iyz, _ixz };
        }

        public double Mass { get; }
        public Point CenterOfMass { get; }

        /// <summary>The moments in the order Ixx, Iyy, Izz, Ixy, Iyz, Ixz.</summary>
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
