// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// Transient geometry: points, vectors, 4x4 matrices, surfaces, curves and their evaluators.
// Units are those of the host: centimetres and radians.
using System;

namespace Inventor
{
    #region Points and vectors

    /// <summary>
    /// A point in model space.
    /// </summary>
    public class Point
    {
        private double m_x;
        private double m_y;
        private double m_z;

        public Point(double _x, double _y, double _z)
        {
            m_x = _x;
            m_y = _y;
            m_z = _z;
        }

        public double X { get { return m_x; } set { m_x = value; } }
        public double Y { get { return m_y; } set { m_y = value; } }
        public double Z { get { return m_z; } set { m_z = value; } }
    }

    /// <summary>
    /// A free vector; its methods change it in place or return a new vector.
    /// </summary>
    public class Vector
    {
        private double m_x;
        private double m_y;
        private double m_z;

        public Vector(double _x, double _y, double _z)
        {
            m_x = _x;
            m_y = _y;
            m_z = _z;
        }

        public double X { get { return m_x; } set { m_x = value; } }
        public double Y { get { return m_y; } set { m_y = value; } }
        public double Z { get { return m_z; } set { m_z = value; } }

        public void ScaleBy(double _scale)
        {
            m_x *= _scale;
            m_y *= _scale;
            m_z *= _scale;
        }

        public void Normalize()
        {
            ScaleBy(1.0 / Math.Sqrt(m_x * m_x + m_y * m_y + m_z * m_z));
        }

        /// <summary>
        /// Returns a new vector, this x other.
        /// </summary>
        public Vector CrossProduct(Vector _other)
        {
            return new Vector(m_y * _other.Z - m_z * _other.Y, m_z * _other.X - m_x * _other.Z, m_x * _other.Y - m_y * _other.X);
        }

        /// <summary>
        /// The angle between the two vectors, from 0 to pi.
        /// </summary>
        public double AngleTo(Vector _other)
        {
            double dot = m_x * _other.X + m_y * _other.Y + m_z * _other.Z;
            double lengths = Math.Sqrt((m_x * m_x + m_y * m_y + m_z * m_z) * (_other.X * _other.X + _other.Y * _other.Y + _other.Z * _other.Z));
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, dot / lengths)));
        }
    }

    /// <summary>
    /// A vector of unit length, normalised when built.
    /// </summary>
    public class UnitVector
    {
        private readonly double m_x;
        private readonly double m_y;
        private readonly double m_z;

        public UnitVector(double _x, double _y, double _z)
        {
            double length = Math.Sqrt(_x * _x + _y * _y + _z * _z);
            m_x = _x / length;
            m_y = _y / length;
            m_z = _z / length;
        }

        public double X { get { return m_x; } }
        public double Y { get { return m_y; } }
        public double Z { get { return m_z; } }

        public Vector AsVector()
        {
            return new Vector(m_x, m_y, m_z);
        }
    }

    #endregion

    #region Matrix

    /// <summary>
    /// A 4x4 transformation matrix; cells are 1-based (row, column) and the translation is the
    /// 4th column.
    /// </summary>
    public class Matrix
    {
        private double[,] m_cells = new double[4, 4];

        /// <summary>
        /// The identity matrix.
        /// </summary>
        public Matrix()
        {
            for (int i = 0; i < 4; i++)
            {
                m_cells[i, i] = 1.0;
            }
        }

        public double get_Cell(int _row, int _column)
        {
            return m_cells[_row - 1, _column - 1];
        }

        public void set_Cell(int _row, int _column, double _value)
        {
            m_cells[_row - 1, _column - 1] = _value;
        }

        /// <summary>
        /// Writes the 16 cells row by row (translation at 3, 7 and 11).
        /// </summary>
        public void GetMatrixData(ref double[] _data)
        {
            if (_data == null || _data.Length < 16)
            {
                _data = new double[16];
            }
            for (int i = 0; i < 16; i++)
            {
                _data[i] = m_cells[i / 4, i % 4];
            }
        }

        /// <summary>
        /// Reads the 16 cells row by row (translation at 3, 7 and 11).
        /// </summary>
        public void PutMatrixData(ref double[] _data)
        {
            for (int i = 0; i < 16; i++)
            {
                m_cells[i / 4, i % 4] = _data[i];
            }
        }

        public Vector Translation
        {
            get { return new Vector(m_cells[0, 3], m_cells[1, 3], m_cells[2, 3]); }
        }

        /// <summary>
        /// Sets the 4th column; with _resetRotation the rotation becomes the identity, else it is kept.
        /// </summary>
        public void SetTranslation(Vector _translation, bool _resetRotation)
        {
            if (_resetRotation)
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        m_cells[i, j] = (i == j) ? 1.0 : 0.0;
                    }
                }
            }
            m_cells[0, 3] = _translation.X;
            m_cells[1, 3] = _translation.Y;
            m_cells[2, 3] = _translation.Z;
        }

        /// <summary>
        /// Inverts in place (Gauss-Jordan with partial pivoting); throws when singular.
        /// </summary>
        public void Invert()
        {
            double[,] a = (double[,])m_cells.Clone();
            double[,] result = new Matrix().m_cells;
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int row = col + 1; row < 4; row++)
                {
                    if (Math.Abs(a[row, col]) > Math.Abs(a[pivot, col]))
                    {
                        pivot = row;
                    }
                }
                if (Math.Abs(a[pivot, col]) < 1e-12)
                {
                    throw new InvalidOperationException("The matrix is singular.");
                }
                for (int j = 0; j < 4; j++)
                {
                    double t = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = t;
                    t = result[col, j]; result[col, j] = result[pivot, j]; result[pivot, j] = t;
                }
                double scale = 1.0 / a[col, col];
                for (int j = 0; j < 4; j++)
                {
                    a[col, j] *= scale;
                    result[col, j] *= scale;
                }
                for (int row = 0; row < 4; row++)
                {
                    double factor = a[row, col];
                    if (row != col && factor != 0.0)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            a[row, j] -= factor * a[col, j];
                            result[row, j] -= factor * result[col, j];
                        }
                    }
                }
            }
            m_cells = result;
        }

        /// <summary>
        /// this = _matrix * this (apply this, then _matrix).
        /// </summary>
        public void TransformBy(Matrix _matrix)
        {
            m_cells = Multiply(_matrix.m_cells, m_cells);
        }

        /// <summary>
        /// this = this * _matrix.
        /// </summary>
        public void PostMultiplyBy(Matrix _matrix)
        {
            m_cells = Multiply(m_cells, _matrix.m_cells);
        }

        /// <summary>
        /// Writes the axes as columns 1 to 3 and the origin as column 4; row 4 becomes 0 0 0 1.
        /// </summary>
        public void SetCoordinateSystem(Point _origin, Vector _xAxis, Vector _yAxis, Vector _zAxis)
        {
            double[,] columns =
            {
                { _xAxis.X, _yAxis.X, _zAxis.X, _origin.X },
                { _xAxis.Y, _yAxis.Y, _zAxis.Y, _origin.Y },
                { _xAxis.Z, _yAxis.Z, _zAxis.Z, _origin.Z },
                { 0.0, 0.0, 0.0, 1.0 }
            };
            m_cells = columns;
        }

        public void GetCoordinateSystem(out Point _origin, out Vector _xAxis, out Vector _yAxis, out Vector _zAxis)
        {
            _origin = new Point(m_cells[0, 3], m_cells[1, 3], m_cells[2, 3]);
            _xAxis = new Vector(m_cells[0, 0], m_cells[1, 0], m_cells[2, 0]);
            _yAxis = new Vector(m_cells[0, 1], m_cells[1, 1], m_cells[2, 1]);
            _zAxis = new Vector(m_cells[0, 2], m_cells[1, 2], m_cells[2, 2]);
        }

        public Matrix Copy()
        {
            Matrix copy = new Matrix();
            copy.m_cells = (double[,])m_cells.Clone();
            return copy;
        }

        private static double[,] Multiply(double[,] _left, double[,] _right)
        {
            double[,] product = new double[4, 4];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        product[i, j] += _left[i, k] * _right[k, j];
                    }
                }
            }
            return product;
        }
    }

    /// <summary>
    /// The factory of transient geometry.
    /// </summary>
    public class TransientGeometry
    {
        public Matrix CreateMatrix()
        {
            return new Matrix();
        }

        public Vector CreateVector(double _x = 0, double _y = 0, double _z = 0)
        {
            return new Vector(_x, _y, _z);
        }

        public Point CreatePoint(double _x = 0, double _y = 0, double _z = 0)
        {
            return new Point(_x, _y, _z);
        }

        public UnitVector CreateUnitVector(double _x, double _y, double _z)
        {
            return new UnitVector(_x, _y, _z);
        }
    }

    #endregion

    #region Evaluators

    /// <summary>
    /// Evaluates a surface: 2 parameters in, 3 coordinates out, per point.
    /// </summary>
    public class SurfaceEvaluator
    {
        private readonly Func<double, double, Point> m_evaluate;

        internal SurfaceEvaluator(Func<double, double, Point> _evaluate)
        {
            m_evaluate = _evaluate;
        }

        public void GetPointAtParam(ref double[] Params, ref double[] Points)
        {
            int count = Params.Length / 2;
            if (Points == null || Points.Length < 3 * count)
            {
                Points = new double[3 * count];
            }
            for (int i = 0; i < count; i++)
            {
                Shapes.Write(m_evaluate(Params[2 * i], Params[2 * i + 1]), Points, i);
            }
        }
    }

    /// <summary>
    /// Evaluates a curve: 1 parameter in, 3 coordinates out, per point.
    /// </summary>
    public class CurveEvaluator
    {
        private readonly Func<double, Point> m_evaluate;

        internal CurveEvaluator(Func<double, Point> _evaluate)
        {
            m_evaluate = _evaluate;
        }

        public void GetPointAtParam(ref double[] Params, ref double[] Points)
        {
            int count = Params.Length;
            if (Points == null || Points.Length < 3 * count)
            {
                Points = new double[3 * count];
            }
            for (int i = 0; i < count; i++)
            {
                Shapes.Write(m_evaluate(Params[i]), Points, i);
            }
        }
    }

    /// <summary>
    /// Shared arithmetic of the surfaces and curves.
    /// </summary>
    internal static class Shapes
    {
        /// <summary>
        /// The fixed unit direction square to _normal: unit(_normal x the world axis least aligned
        /// with it), ties going to X, then Y.
        /// </summary>
        internal static Vector Radial(UnitVector _normal)
        {
            double ax = Math.Abs(_normal.X);
            double ay = Math.Abs(_normal.Y);
            double az = Math.Abs(_normal.Z);
            Vector axis = (ax <= ay && ax <= az) ? new Vector(1, 0, 0) : (ay <= az ? new Vector(0, 1, 0) : new Vector(0, 0, 1));
            Vector radial = _normal.AsVector().CrossProduct(axis);
            radial.Normalize();
            return radial;
        }

        /// <summary>
        /// _origin + _a * _u + _b * _v + _c * _w.
        /// </summary>
        internal static Point Offset(Point _origin, double _a, Vector _u, double _b, Vector _v, double _c, Vector _w)
        {
            return new Point(_origin.X + _a * _u.X + _b * _v.X + _c * _w.X,
                _origin.Y + _a * _u.Y + _b * _v.Y + _c * _w.Y,
                _origin.Z + _a * _u.Z + _b * _v.Z + _c * _w.Z);
        }

        /// <summary>
        /// A point around _normal at _angle from Radial(_normal), at _radius, then _height along _normal.
        /// </summary>
        internal static Point Around(Point _center, UnitVector _normal, double _radius, double _angle, double _height)
        {
            Vector radial = Radial(_normal);
            Vector axis = _normal.AsVector();
            return Offset(_center, _radius * Math.Cos(_angle), radial, _radius * Math.Sin(_angle), axis.CrossProduct(radial), _height, axis);
        }

        internal static void Write(Point _point, double[] _points, int _index)
        {
            _points[3 * _index] = _point.X;
            _points[3 * _index + 1] = _point.Y;
            _points[3 * _index + 2] = _point.Z;
        }
    }

    #endregion

    #region Surfaces

    /// <summary>
    /// A plane: (u, v) = RootPoint + u * U + v * V, with U = Radial(Normal) and V = Normal x U.
    /// </summary>
    public class Plane
    {
        private readonly Point m_rootPoint;
        private readonly UnitVector m_normal;

        public Plane(Point _rootPoint, UnitVector _normal)
        {
            m_rootPoint = _rootPoint;
            m_normal = _normal;
        }

        public Point RootPoint { get { return m_rootPoint; } }
        public UnitVector Normal { get { return m_normal; } }

        public SurfaceEvaluator Evaluator
        {
            get
            {
                Vector u = Shapes.Radial(m_normal);
                Vector v = m_normal.AsVector().CrossProduct(u);
                return new SurfaceEvaluator((_u, _v) => Shapes.Offset(m_rootPoint, _u, u, _v, v, 0.0, u));
            }
        }
    }

    /// <summary>
    /// A cylinder: u the angle around the axis from a fixed radial direction, v along the axis.
    /// </summary>
    public class Cylinder
    {
        private readonly Point m_basePoint;
        private readonly UnitVector m_axisVector;
        private readonly double m_radius;

        public Cylinder(Point _basePoint, UnitVector _axisVector, double _radius)
        {
            m_basePoint = _basePoint;
            m_axisVector = _axisVector;
            m_radius = _radius;
        }

        public Point BasePoint { get { return m_basePoint; } }
        public UnitVector AxisVector { get { return m_axisVector; } }
        public double Radius { get { return m_radius; } }

        public SurfaceEvaluator Evaluator
        {
            get { return new SurfaceEvaluator((_u, _v) => Shapes.Around(m_basePoint, m_axisVector, m_radius, _u, _v)); }
        }
    }

    /// <summary>
    /// A cone: as the cylinder, with the radius growing by tan(HalfAngle) per unit of v.
    /// </summary>
    public class Cone
    {
        private readonly Point m_basePoint;
        private readonly UnitVector m_axisVector;
        private readonly double m_radius;
        private readonly double m_halfAngle;

        public Cone(Point _basePoint, UnitVector _axisVector, double _radius, double _halfAngle)
        {
            m_basePoint = _basePoint;
            m_axisVector = _axisVector;
            m_radius = _radius;
            m_halfAngle = _halfAngle;
        }

        public Point BasePoint { get { return m_basePoint; } }
        public UnitVector AxisVector { get { return m_axisVector; } }
        public double Radius { get { return m_radius; } }
        public double HalfAngle { get { return m_halfAngle; } }

        public SurfaceEvaluator Evaluator
        {
            get { return new SurfaceEvaluator((_u, _v) => Shapes.Around(m_basePoint, m_axisVector, m_radius + _v * Math.Tan(m_halfAngle), _u, _v)); }
        }
    }

    /// <summary>
    /// A sphere: u the longitude, v the latitude, about the world axes.
    /// </summary>
    public class Sphere
    {
        private readonly Point m_centerPoint;
        private readonly double m_radius;

        public Sphere(Point _centerPoint, double _radius)
        {
            m_centerPoint = _centerPoint;
            m_radius = _radius;
        }

        public Point CenterPoint { get { return m_centerPoint; } }
        public double Radius { get { return m_radius; } }

        public SurfaceEvaluator Evaluator
        {
            get
            {
                return new SurfaceEvaluator((_u, _v) => Shapes.Offset(m_centerPoint,
                    m_radius * Math.Cos(_v) * Math.Cos(_u), new Vector(1, 0, 0),
                    m_radius * Math.Cos(_v) * Math.Sin(_u), new Vector(0, 1, 0),
                    m_radius * Math.Sin(_v), new Vector(0, 0, 1)));
            }
        }
    }

    #endregion

    #region Curves

    /// <summary>
    /// A full circle: t the angle from the fixed radial direction of Normal.
    /// </summary>
    public class Circle
    {
        private readonly Point m_center;
        private readonly UnitVector m_normal;
        private readonly double m_radius;

        public Circle(Point _center, UnitVector _normal, double _radius)
        {
            m_center = _center;
            m_normal = _normal;
            m_radius = _radius;
        }

        public Point Center { get { return m_center; } }
        public UnitVector Normal { get { return m_normal; } }
        public double Radius { get { return m_radius; } }

        public CurveEvaluator Evaluator
        {
            get { return new CurveEvaluator(_t => Shapes.Around(m_center, m_normal, m_radius, _t, 0.0)); }
        }
    }

    /// <summary>
    /// A circular arc: t as for the circle, measured from the fixed radial direction.
    /// </summary>
    public class Arc3d
    {
        private readonly Point m_center;
        private readonly UnitVector m_normal;
        private readonly double m_radius;
        private readonly double m_startAngle;
        private readonly double m_sweepAngle;

        public Arc3d(Point _center, UnitVector _normal, double _radius, double _startAngle, double _sweepAngle)
        {
            m_center = _center;
            m_normal = _normal;
            m_radius = _radius;
            m_startAngle = _startAngle;
            m_sweepAngle = _sweepAngle;
        }

        public Point Center { get { return m_center; } }
        public UnitVector Normal { get { return m_normal; } }
        public double Radius { get { return m_radius; } }
        public double StartAngle { get { return m_startAngle; } }
        public double SweepAngle { get { return m_sweepAngle; } }

        public CurveEvaluator Evaluator
        {
            get { return new CurveEvaluator(_t => Shapes.Around(m_center, m_normal, m_radius, _t, 0.0)); }
        }
    }

    /// <summary>
    /// A straight segment between two points.
    /// </summary>
    public class LineSegment
    {
        private readonly Point m_startPoint;
        private readonly Point m_endPoint;

        public LineSegment(Point _startPoint, Point _endPoint)
        {
            m_startPoint = _startPoint;
            m_endPoint = _endPoint;
        }

        public Point StartPoint { get { return m_startPoint; } }
        public Point EndPoint { get { return m_endPoint; } }
    }

    /// <summary>
    /// An infinite line through a point.
    /// </summary>
    public class Line
    {
        private readonly Point m_rootPoint;
        private readonly UnitVector m_direction;

        public Line(Point _rootPoint, UnitVector _direction)
        {
            m_rootPoint = _rootPoint;
            m_direction = _direction;
        }

        public Point RootPoint { get { return m_rootPoint; } }
        public UnitVector Direction { get { return m_direction; } }
    }

    #endregion
}
