// Stand-in for the CAD host's API (namespace Inventor): a plain in-memory model, not the host.
// Transient geometry: points, vectors, 4x4 matrices, surfaces, curves and their evaluators
// (host units: centimetres and radians).
using System;

namespace Inventor
{
    #region Points and vectors

    /// <summary>A point in model space.</summary>
    public class Point
    {
        public Point(double _x, double _y, double _z)
        {
            X = _x;
            Y = _y;
            Z = _z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    /// <summary>A free vector; its methods change it in place or return a new vector.</summary>
    public class Vector
    {
        public Vector(double _x, double _y, double _z)
        {
            X = _x;
            Y = _y;
            Z = _z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public void ScaleBy(double _scale)
        {
            X *= _scale;
            Y *= _scale;
            Z *= _scale;
        }

        public void Normalize()
        {
            ScaleBy(1.0 / Math.Sqrt(X * X + Y * Y + Z * Z));
        }

        /// <summary>A new vector, this x _other.</summary>
        public Vector CrossProduct(Vector _other) => new Vector(Y * _other.Z - Z * _other.Y, Z * _other.X - X * _other.Z, X * _other.Y - Y * _other.X);

        /// <summary>The angle between the vectors, 0 to pi.</summary>
        public double AngleTo(Vector _other)
        {
            double dot = X * _other.X + Y * _other.Y + Z * _other.Z;
            double lengths = Math.Sqrt((X * X + Y * Y + Z * Z) * (_other.X * _other.X + _other.Y * _other.Y + _other.Z * _other.Z));
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, dot / lengths)));
        }
    }

    /// <summary>A vector of unit length, normalised when built.</summary>
    public class UnitVector
    {
        public UnitVector(double _x, double _y, double _z)
        {
            double length = Math.Sqrt(_x * _x + _y * _y + _z * _z);
            X = _x / length;
            Y = _y / length;
            Z = _z / length;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Vector AsVector() => new Vector(X, Y, Z);
    }

    #endregion

    #region Matrix

    /// <summary>A 4x4 matrix; cells are 1-based (row, column), the translation is column 4.</summary>
    public class Matrix
    {
        private double[,] m_cells = { { 1, 0, 0, 0 }, { 0, 1, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } };

        public double get_Cell(int _row, int _column) => m_cells[_row - 1, _column - 1];
        public void set_Cell(int _row, int _column, double _value) => m_cells[_row - 1, _column - 1] = _value;

        /// <summary>The 16 cells row by row (translation at 3, 7 and 11).</summary>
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

        /// <summary>Reads 16 cells row by row (translation at 3, 7 and 11).</summary>
        public void PutMatrixData(ref double[] _data)
        {
            for (int i = 0; i < 16; i++)
            {
                m_cells[i / 4, i % 4] = _data[i];
            }
        }

        public Vector Translation => new Vector(m_cells[0, 3], m_cells[1, 3], m_cells[2, 3]);

        /// <summary>Sets column 4; _resetRotation makes the rotation the identity, else it is kept.</summary>
        public void SetTranslation(Vector _translation, bool _resetRotation)
        {
            if (_resetRotation)
            {
                m_cells = new Matrix().m_cells;
            }
            m_cells[0, 3] = _translation.X;
            m_cells[1, 3] = _translation.Y;
            m_cells[2, 3] = _translation.Z;
        }

        /// <summary>Inverts in place (Gauss-Jordan, partial pivoting); throws when singular.</summary>
        public void Invert()
        {
            double[,] a = (double[,])m_cells.Clone();
            double[,] inverse = new Matrix().m_cells;
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int row = col + 1; row < 4; row++)
                {
                    pivot = Math.Abs(a[row, col]) > Math.Abs(a[pivot, col]) ? row : pivot;
                }
                if (Math.Abs(a[pivot, col]) < 1e-12)
                {
                    throw new InvalidOperationException("The matrix is singular.");
                }
                double scale = a[pivot, col];
                for (int j = 0; j < 4; j++)
                {
                    double t = a[col, j];
                    a[col, j] = a[pivot, j];
                    a[pivot, j] = t;
                    a[col, j] /= scale;
                    t = inverse[col, j];
                    inverse[col, j] = inverse[pivot, j];
                    inverse[pivot, j] = t;
                    inverse[col, j] /= scale;
                }
                for (int row = 0; row < 4; row++)
                {
                    double factor = (row == col) ? 0.0 : a[row, col];
                    for (int j = 0; j < 4; j++)
                    {
                        a[row, j] -= factor * a[col, j];
                        inverse[row, j] -= factor * inverse[col, j];
                    }
                }
            }
            m_cells = inverse;
        }

        /// <summary>this = _matrix * this (apply this, then _matrix).</summary>
        public void TransformBy(Matrix _matrix)
        {
            m_cells = Multiply(_matrix.m_cells, m_cells);
        }

        /// <summary>this = this * _matrix.</summary>
        public void PostMultiplyBy(Matrix _matrix)
        {
            m_cells = Multiply(m_cells, _matrix.m_cells);
        }

        /// <summary>The axes become columns 1 to 3, the origin column 4, row 4 is 0 0 0 1.</summary>
        public void SetCoordinateSystem(Point _origin, Vector _xAxis, Vector _yAxis, Vector _zAxis)
        {
            m_cells = new double[,]
            {
                { _xAxis.X, _yAxis.X, _zAxis.X, _origin.X },
                { _xAxis.Y, _yAxis.Y, _zAxis.Y, _origin.Y },
                { _xAxis.Z, _yAxis.Z, _zAxis.Z, _origin.Z },
                { 0, 0, 0, 1 }
            };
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
            for (int i = 0; i < 16; i++)
            {
                for (int k = 0; k < 4; k++)
                {
                    product[i / 4, i % 4] += _left[i / 4, k] * _right[k, i % 4];
                }
            }
            return product;
        }
    }

    /// <summary>The factory of transient geometry.</summary>
    public class TransientGeometry
    {
        public Matrix CreateMatrix() => new Matrix();
        public Vector CreateVector(double _x = 0, double _y = 0, double _z = 0) => new Vector(_x, _y, _z);
        public Point CreatePoint(double _x = 0, double _y = 0, double _z = 0) => new Point(_x, _y, _z);
        public UnitVector CreateUnitVector(double _x, double _y, double _z) => new UnitVector(_x, _y, _z);
    }

    #endregion

    #region Evaluators

    /// <summary>Evaluates a surface: 2 parameters in, 3 coordinates out, per point.</summary>
    public class SurfaceEvaluator
    {
        private readonly Func<double, double, Point> m_evaluate;

        internal SurfaceEvaluator(Func<double, double, Point> _evaluate)
        {
            m_evaluate = _evaluate;
        }

        public void GetPointAtParam(ref double[] Params, ref double[] Points)
        {
            Points = Shapes.Room(Points, Params.Length / 2);
            for (int i = 0; i < Params.Length / 2; i++)
            {
                Shapes.Write(m_evaluate(Params[2 * i], Params[2 * i + 1]), Points, i);
            }
        }
    }

    /// <summary>Evaluates a curve: 1 parameter in, 3 coordinates out, per point.</summary>
    public class CurveEvaluator
    {
        private readonly Func<double, Point> m_evaluate;

        internal CurveEvaluator(Func<double, Point> _evaluate)
        {
            m_evaluate = _evaluate;
        }

        public void GetPointAtParam(ref double[] Params, ref double[] Points)
        {
            Points = Shapes.Room(Points, Params.Length);
            for (int i = 0; i < Params.Length; i++)
            {
                Shapes.Write(m_evaluate(Params[i]), Points, i);
            }
        }
    }

    /// <summary>Arithmetic shared by the surfaces, curves and evaluators.</summary>
    internal static class Shapes
    {
        /// <summary>unit(_normal x the world axis least aligned with it; ties go to X, then Y).</summary>
        internal static Vector Radial(UnitVector _normal)
        {
            double ax = Math.Abs(_normal.X), ay = Math.Abs(_normal.Y), az = Math.Abs(_normal.Z);
            Vector axis = (ax <= ay && ax <= az) ? new Vector(1, 0, 0) : (ay <= az ? new Vector(0, 1, 0) : new Vector(0, 0, 1));
            Vector radial = _normal.AsVector().CrossProduct(axis);
            radial.Normalize();
            return radial;
        }

        /// <summary>_origin + _a * _u + _b * _v + _c * _w.</summary>
        internal static Point Offset(Point _origin, double _a, Vector _u, double _b, Vector _v, double _c, Vector _w)
        {
            return new Point(_origin.X + _a * _u.X + _b * _v.X + _c * _w.X,
                _origin.Y + _a * _u.Y + _b * _v.Y + _c * _w.Y,
                _origin.Z + _a * _u.Z + _b * _v.Z + _c * _w.Z);
        }

        /// <summary>_center + _radius * (cos _angle * R + sin _angle * (N x R)) + _height * N, R = Radial(N).</summary>
        internal static Point Around(Point _center, UnitVector _normal, double _radius, double _angle, double _height)
        {
            Vector radial = Radial(_normal);
            Vector axis = _normal.AsVector();
            return Offset(_center, _radius * Math.Cos(_angle), radial, _radius * Math.Sin(_angle), axis.CrossProduct(radial), _height, axis);
        }

        internal static double[] Room(double[] _points, int _count) => (_points == null || _points.Length < 3 * _count) ? new double[3 * _count] : _points;

        internal static void Write(Point _point, double[] _points, int _index)
        {
            _points[3 * _index] = _point.X;
            _points[3 * _index + 1] = _point.Y;
            _points[3 * _index + 2] = _point.Z;
        }
    }

    #endregion

    #region Surfaces

    /// <summary>A plane: (u, v) = RootPoint + u * U + v * V, U = Radial(Normal), V = Normal x U.</summary>
    public class Plane
    {
        public Plane(Point _rootPoint, UnitVector _normal)
        {
            RootPoint = _rootPoint;
            Normal = _normal;
        }

        public Point RootPoint { get; }
        public UnitVector Normal { get; }

        public SurfaceEvaluator Evaluator
        {
            get
            {
                Vector u = Shapes.Radial(Normal);
                Vector v = Normal.AsVector().CrossProduct(u);
                return new SurfaceEvaluator((_u, _v) => Shapes.Offset(RootPoint, _u, u, _v, v, 0.0, v));
            }
        }
    }

    /// <summary>A cylinder: u the angle about the axis from a fixed radial direction, v along the axis.</summary>
    public class Cylinder
    {
        public Cylinder(Point _basePoint, UnitVector _axisVector, double _radius)
        {
            BasePoint = _basePoint;
            AxisVector = _axisVector;
            Radius = _radius;
        }

        public Point BasePoint { get; }
        public UnitVector AxisVector { get; }
        public double Radius { get; }

        public SurfaceEvaluator Evaluator => new SurfaceEvaluator((_u, _v) => Shapes.Around(BasePoint, AxisVector, Radius, _u, _v));
    }

    /// <summary>A cone: as the cylinder, the radius growing by tan(HalfAngle) per unit of v.</summary>
    public class Cone
    {
        public Cone(Point _basePoint, UnitVector _axisVector, double _radius, double _halfAngle)
        {
            BasePoint = _basePoint;
            AxisVector = _axisVector;
            Radius = _radius;
            HalfAngle = _halfAngle;
        }

        public Point BasePoint { get; }
        public UnitVector AxisVector { get; }
        public double Radius { get; }
        public double HalfAngle { get; }

        public SurfaceEvaluator Evaluator => new SurfaceEvaluator((_u, _v) => Shapes.Around(BasePoint, AxisVector, Radius + _v * Math.Tan(HalfAngle), _u, _v));
    }

    /// <summary>A sphere: u the longitude, v the latitude, about the world axes.</summary>
    public class Sphere
    {
        public Sphere(Point _centerPoint, double _radius)
        {
            CenterPoint = _centerPoint;
            Radius = _radius;
        }

        public Point CenterPoint { get; }
        public double Radius { get; }

        public SurfaceEvaluator Evaluator
        {
            get
            {
                return new SurfaceEvaluator((_u, _v) => Shapes.Offset(CenterPoint,
                    Radius * Math.Cos(_v) * Math.Cos(_u), new Vector(1, 0, 0),
                    Radius * Math.Cos(_v) * Math.Sin(_u), new Vector(0, 1, 0),
                    Radius * Math.Sin(_v), new Vector(0, 0, 1)));
            }
        }
    }

    #endregion

    #region Curves

    /// <summary>A circle or an arc of one: t the angle from the fixed radial direction of
    /// Normal.</summary>
    public abstract class CircularCurve
    {
        protected CircularCurve(Point _center, UnitVector _normal, double _radius)
        {
            Center = _center;
            Normal = _normal;
            Radius = _radius;
        }

        public Point Center { get; }
        public UnitVector Normal { get; }
        public double Radius { get; }

        public CurveEvaluator Evaluator => new CurveEvaluator(_t => Shapes.Around(Center, Normal, Radius, _t, 0.0));
    }

    /// <summary>A circle.</summary>
    public class Circle : CircularCurve
    {
        public Circle(Point _center, UnitVector _normal, double _radius) : base(_center, _normal, _radius)
        {
        }
    }

    /// <summary>A circular arc: t is the angle, as for the circle, so the start and sweep angles
    /// are not kept. Not a Circle, so neither casts to the other.</summary>
    public class Arc3d : CircularCurve
    {
        public Arc3d(Point _center, UnitVector _normal, double _radius, double _startAngle, double _sweepAngle) : base(_center, _normal, _radius)
        {
        }
    }

    /// <summary>A straight segment between two points.</summary>
    public class LineSegment
    {
        public LineSegment(Point _startPoint, Point _endPoint)
        {
            StartPoint = _startPoint;
            EndPoint = _endPoint;
        }

        public Point StartPoint { get; }
        public Point EndPoint { get; }
    }

    /// <summary>An unbounded line through a point.</summary>
    public class Line
    {
        public Line(Point _rootPoint, UnitVector _direction)
        {
            RootPoint = _rootPoint;
            Direction = _direction;
        }

        public Point RootPoint { get; }
        public UnitVector Direction { get; }
    }

    #endregion
}
