// Stand-in for the CAD host's geometry API (SpaceClaim.Api.V22.Geometry), written from the
// add-in's calls only: points, vectors, directions, frames, matrices, planes, lines, circles,
// boxes and UV boxes, computed for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SpaceClaim.Api.V22.Geometry
{
    public static class Accuracy
    {
        public const double LinearResolution = 1e-8;
        public const double AngularResolution = 1e-6;

        public static int CompareLengths(double a, double b)
        {
            return Math.Abs(a - b) <= LinearResolution ? 0 : a.CompareTo(b);
        }

        public static bool LengthIsPositive(double a)
        {
            return a > LinearResolution;
        }

        public static bool LengthIsZero(double a)
        {
            return Math.Abs(a) <= LinearResolution;
        }
    }

    public struct Vector
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        Vector(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public static Vector Create(double x, double y, double z) => new Vector(x, y, z);
        public double this[int i] => i == 0 ? X : i == 1 ? Y : Z;
        public static readonly Vector Zero = new Vector(0, 0, 0);
        public double Magnitude => Math.Sqrt(X * X + Y * Y + Z * Z);
        public Direction Direction => Direction.Create(X, Y, Z);
        public static Vector operator +(Vector a, Vector b) => new Vector(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector operator -(Vector a, Vector b) => new Vector(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector operator -(Vector a) => new Vector(-a.X, -a.Y, -a.Z);
        public static Vector operator *(Vector a, double s) => new Vector(a.X * s, a.Y * s, a.Z * s);
        public static Vector operator *(double s, Vector a) => a * s;
        public static Vector operator /(Vector a, double s) => new Vector(a.X / s, a.Y / s, a.Z / s);
        /// <summary>Dot product.</summary>
        public static double operator *(Vector a, Vector b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        /// <summary>Cross product.</summary>
        public static Vector Cross(Vector a, Vector b) => new Vector(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        public static Vector operator %(Vector a, Vector b) => Cross(a, b);
        public override string ToString() => $"({X}, {Y}, {Z})";
    }

    public struct Direction
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        Direction(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public static Direction Create(double x, double y, double z)
        {
            double m = Math.Sqrt(x * x + y * y + z * z);
            return m < 1e-300 ? Zero : new Direction(x / m, y / m, z / m);
        }

        public static Direction Create(Vector v) => Create(v.X, v.Y, v.Z);
        public static readonly Direction DirX = new Direction(1, 0, 0);
        public static readonly Direction DirY = new Direction(0, 1, 0);
        public static readonly Direction DirZ = new Direction(0, 0, 1);
        public static readonly Direction Zero = new Direction(0, 0, 0);
        public Vector UnitVector => Vector.Create(X, Y, Z);
        public bool IsZero => X == 0 && Y == 0 && Z == 0;

        public Direction ArbitraryPerpendicular
        {
            get
            {
                Vector a = Math.Abs(X) < 0.9 ? Vector.Create(1, 0, 0) : Vector.Create(0, 1, 0);
                return Vector.Cross(UnitVector, a).Direction;
            }
        }

        public bool IsParallel(Direction other) => Vector.Cross(UnitVector, other.UnitVector).Magnitude < Accuracy.AngularResolution;
        public bool IsPerpendicular(Direction other) => Math.Abs(UnitVector * other.UnitVector) < Accuracy.AngularResolution;
        public static Direction operator -(Direction d) => new Direction(-d.X, -d.Y, -d.Z);
        public static Vector operator *(Direction d, double s) => d.UnitVector * s;
        public static Vector operator *(double s, Direction d) => d.UnitVector * s;
        public static double operator *(Direction a, Direction b) => a.UnitVector * b.UnitVector;
        public static Direction operator %(Direction a, Direction b) => Vector.Cross(a.UnitVector, b.UnitVector).Direction;
        public static bool operator ==(Direction a, Direction b) => (a.UnitVector - b.UnitVector).Magnitude < Accuracy.AngularResolution;
        public static bool operator !=(Direction a, Direction b) => !(a == b);
        public override bool Equals(object obj) => obj is Direction d && d == this;
        public override int GetHashCode() => 0;
        public static implicit operator Vector(Direction d) => d.UnitVector;
        public override string ToString() => $"({X}, {Y}, {Z})";
    }

    public struct Point
    {
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        Point(double x, double y, double z)
        {
            X = x; Y = y; Z = z;
        }

        public static Point Create(double x, double y, double z) => new Point(x, y, z);
        public double this[int i] => i == 0 ? X : i == 1 ? Y : Z;
        public static readonly Point Origin = new Point(0, 0, 0);
        /// <summary>The vector from the origin to this point.</summary>
        public Vector Vector => Vector.Create(X, Y, Z);
        public static Vector operator -(Point a, Point b) => Vector.Create(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point operator +(Point p, Vector v) => new Point(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point operator -(Point p, Vector v) => new Point(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static bool operator ==(Point a, Point b) => (a - b).Magnitude <= Accuracy.LinearResolution;
        public static bool operator !=(Point a, Point b) => !(a == b);
        public override bool Equals(object obj) => obj is Point p && p == this;
        public override int GetHashCode() => 0;
        public override string ToString() => $"({X}, {Y}, {Z})";
    }

    public struct PointUV
    {
        public double U { get; }
        public double V { get; }

        PointUV(double u, double v)
        {
            U = u; V = v;
        }

        public static PointUV Create(double u, double v) => new PointUV(u, v);
        public static readonly PointUV Origin = new PointUV(0, 0);
        public static readonly PointUV Zero = new PointUV(0, 0);
        public override string ToString() => $"({U}, {V})";
    }

    public struct Interval
    {
        public double Start { get; }
        public double End { get; }

        Interval(double start, double end)
        {
            Start = start; End = end;
        }

        public static Interval Create(double start, double end) => new Interval(Math.Min(start, end), Math.Max(start, end));
        public double Span => End - Start;
        public double Mid => (Start + End) / 2;
    }

    public struct BoxUV
    {
        public Interval RangeU { get; }
        public Interval RangeV { get; }
        public bool IsEmpty { get; }

        BoxUV(Interval u, Interval v, bool empty)
        {
            RangeU = u; RangeV = v; IsEmpty = empty;
        }

        public static BoxUV Create(Interval u, Interval v) => new BoxUV(u, v, false);
        public static readonly BoxUV Empty = new BoxUV(default, default, true);
        public PointUV Center => PointUV.Create(RangeU.Mid, RangeV.Mid);
    }

    public struct Box
    {
        public Point MinCorner { get; }
        public Point MaxCorner { get; }
        public bool IsEmpty { get; }

        Box(Point min, Point max, bool empty)
        {
            MinCorner = min; MaxCorner = max; IsEmpty = empty;
        }

        public static readonly Box Empty = new Box(Point.Origin, Point.Origin, true);

        public static Box Create(IEnumerable<Point> points)
        {
            var list = points.ToList();
            if (list.Count == 0)
                return Empty;
            return new Box(Point.Create(list.Min(p => p.X), list.Min(p => p.Y), list.Min(p => p.Z)),
                           Point.Create(list.Max(p => p.X), list.Max(p => p.Y), list.Max(p => p.Z)), false);
        }

        public static Box Create(Point a, Point b) => Create(new[] { a, b });
        public Point Center => MinCorner + (MaxCorner - MinCorner) * 0.5;
        public Vector Size => MaxCorner - MinCorner;
    }

    /// <summary>A right-handed frame: origin and three orthonormal directions.</summary>
    public struct Frame
    {
        public Point Origin { get; }
        public Direction DirX { get; }
        public Direction DirY { get; }
        public Direction DirZ { get; }

        Frame(Point origin, Direction dirX, Direction dirY, Direction dirZ)
        {
            Origin = origin; DirX = dirX; DirY = dirY; DirZ = dirZ;
        }

        public static readonly Frame World = new Frame(Point.Origin, Direction.DirX, Direction.DirY, Direction.DirZ);

        public static Frame Create(Point origin, Direction dirX, Direction dirY)
        {
            Direction z = dirX % dirY;
            Direction y = z % dirX;
            return new Frame(origin, dirX, y, z);
        }

        public static Frame Create(Point origin, Direction dirZ)
        {
            Direction x = dirZ.ArbitraryPerpendicular;
            return new Frame(origin, x, dirZ % x, dirZ);
        }

        public static Frame Create(Point origin) => new Frame(origin, Direction.DirX, Direction.DirY, Direction.DirZ);
        public static Frame operator *(Matrix m, Frame f) => new Frame(m * f.Origin, m * f.DirX, m * f.DirY, m * f.DirZ);
        public override string ToString() => $"Frame({Origin}, {DirX}, {DirY}, {DirZ})";
    }

    /// <summary>An affine transform: a 3x3 linear part and a translation.</summary>
    public struct Matrix
    {
        // row-major 3x4
        readonly double[] m;

        Matrix(double[] values)
        {
            m = values;
        }

        double[] M => m ?? new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 };

        public static readonly Matrix Identity = new Matrix(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 });

        public double this[int row, int col] => col < 4 ? M[row * 4 + col] : 0;

        /// <summary>The mapping from world coordinates to the given frame's placement (frame
        /// coordinates are mapped onto the frame).</summary>
        public static Matrix CreateMapping(Frame f)
        {
            return new Matrix(new double[] {
                f.DirX.X, f.DirY.X, f.DirZ.X, f.Origin.X,
                f.DirX.Y, f.DirY.Y, f.DirZ.Y, f.Origin.Y,
                f.DirX.Z, f.DirY.Z, f.DirZ.Z, f.Origin.Z });
        }

        public static Matrix CreateTranslation(Vector v)
        {
            return new Matrix(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z });
        }

        /// <summary>Rotation by angle (radians) about an axis line.</summary>
        public static Matrix CreateRotation(Line axis, double angle)
        {
            Direction d = axis.Direction;
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = d.X, y = d.Y, z = d.Z;
            var r = new Matrix(new double[] {
                t * x * x + c, t * x * y - s * z, t * x * z + s * y, 0,
                t * x * y + s * z, t * y * y + c, t * y * z - s * x, 0,
                t * x * z - s * y, t * y * z + s * x, t * z * z + c, 0 });
            Vector o = axis.Origin.Vector;
            return CreateTranslation(o) * r * CreateTranslation(-o);
        }

        public static Matrix CreateRotation(Frame frame, double angle) => CreateRotation(Line.Create(frame.Origin, frame.DirZ), angle);

        public Vector Translation => Vector.Create(M[3], M[7], M[11]);

        /// <summary>The linear part, without the translation.</summary>
        public Matrix Rotation => new Matrix(new double[] { M[0], M[1], M[2], 0, M[4], M[5], M[6], 0, M[8], M[9], M[10], 0 });

        public bool IsIdentity
        {
            get
            {
                var id = Identity.M;
                for (int i = 0; i < 12; i++)
                    if (Math.Abs(M[i] - id[i]) > 1e-12)
                        return false;
                return true;
            }
        }

        public Matrix Inverse
        {
            get
            {
                double[] a = M;
                double det = a[0] * (a[5] * a[10] - a[6] * a[9]) - a[1] * (a[4] * a[10] - a[6] * a[8]) + a[2] * (a[4] * a[9] - a[5] * a[8]);
                double[] r = new double[12];
                r[0] = (a[5] * a[10] - a[6] * a[9]) / det;
                r[1] = (a[2] * a[9] - a[1] * a[10]) / det;
                r[2] = (a[1] * a[6] - a[2] * a[5]) / det;
                r[4] = (a[6] * a[8] - a[4] * a[10]) / det;
                r[5] = (a[0] * a[10] - a[2] * a[8]) / det;
                r[6] = (a[2] * a[4] - a[0] * a[6]) / det;
                r[8] = (a[4] * a[9] - a[5] * a[8]) / det;
                r[9] = (a[1] * a[8] - a[0] * a[9]) / det;
                r[10] = (a[0] * a[5] - a[1] * a[4]) / det;
                for (int i = 0; i < 3; i++)
                    r[i * 4 + 3] = -(r[i * 4] * a[3] + r[i * 4 + 1] * a[7] + r[i * 4 + 2] * a[11]);
                return new Matrix(r);
            }
        }

        public static Matrix operator *(Matrix p, Matrix q)
        {
            double[] a = p.M, b = q.M, r = new double[12];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    double s = a[i * 4] * b[j] + a[i * 4 + 1] * b[4 + j] + a[i * 4 + 2] * b[8 + j];
                    if (j == 3)
                        s += a[i * 4 + 3];
                    r[i * 4 + j] = s;
                }
            }
            return new Matrix(r);
        }

        public static Point operator *(Matrix t, Point p)
        {
            double[] a = t.M;
            return Point.Create(a[0] * p.X + a[1] * p.Y + a[2] * p.Z + a[3],
                                a[4] * p.X + a[5] * p.Y + a[6] * p.Z + a[7],
                                a[8] * p.X + a[9] * p.Y + a[10] * p.Z + a[11]);
        }

        public static Vector operator *(Matrix t, Vector v)
        {
            double[] a = t.M;
            return Vector.Create(a[0] * v.X + a[1] * v.Y + a[2] * v.Z,
                                 a[4] * v.X + a[5] * v.Y + a[6] * v.Z,
                                 a[8] * v.X + a[9] * v.Y + a[10] * v.Z);
        }

        public static Direction operator *(Matrix t, Direction d) => (t * d.UnitVector).Direction;

        public static bool operator ==(Matrix a, Matrix b)
        {
            for (int i = 0; i < 12; i++)
                if (Math.Abs(a.M[i] - b.M[i]) > 1e-12)
                    return false;
            return true;
        }

        public static bool operator !=(Matrix a, Matrix b) => !(a == b);
        public override bool Equals(object obj) => obj is Matrix m && m == this;
        public override int GetHashCode() => 0;
    }
}
