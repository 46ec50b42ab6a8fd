// Stand-in for the CAD host's curve and surface geometry (SpaceClaim.Api.V22.Geometry), written
// from the add-in's calls only. ToString() is left as the runtime's, so it gives the full type
// name, which the add-in compares with.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SpaceClaim.Api.V22.Geometry
{
    /// <summary>
    /// Imitates the host's curve and surface geometry with closed-form formulas: each line, circle,
    /// plane, cylinder, cone, sphere and torus turns a parameter into a point plus a tangent or
    /// normal built from its frame, and each can give a copy moved by a matrix. CurveSegment pairs
    /// a curve with a parameter interval and takes its end points and length from that curve. A
    /// circle's length is its radius times the interval's span, and a line's length is the span
    /// itself. A reversed arc is made by flipping the circle frame's Y direction and negating the
    /// interval, so it runs the same points in the opposite order.
    /// </summary>
    public abstract class Geometry
    {
    }

    public struct CurveEvaluation
    {
        public Point Point { get; internal set; }
        public double Param { get; internal set; }
        public Direction Tangent { get; internal set; }
    }

    public struct SurfaceEvaluation
    {
        public Point Point { get; internal set; }
        public Direction Normal { get; internal set; }
        public PointUV Param { get; internal set; }
    }

    public abstract class Curve : Geometry
    {
        public abstract CurveEvaluation Evaluate(double param);
        public abstract CurveEvaluation ProjectPoint(Point point);
        internal abstract Curve Transformed(Matrix m);
    }

    public class Line : Curve
    {
        Line(Point origin, Direction direction)
        {
            Origin = origin; Direction = direction;
        }

        public Point Origin { get; }
        public Direction Direction { get; }

        public static Line Create(Point origin, Direction direction) => new Line(origin, direction);
        public static Line CreateThroughPoints(Point a, Point b) => new Line(a, (b - a).Direction);

        public override CurveEvaluation Evaluate(double param) =>
            new CurveEvaluation { Point = Origin + Direction * param, Param = param, Tangent = Direction };

        public override CurveEvaluation ProjectPoint(Point point) => Evaluate((point - Origin) * Direction.UnitVector);
        internal override Curve Transformed(Matrix m) => new Line(m * Origin, m * Direction);
    }

    public class Circle : Curve
    {
        Circle(Frame frame, double radius)
        {
            Frame = frame; Radius = radius;
        }

        public Frame Frame { get; }
        public double Radius { get; }
        public Line Axis => Line.Create(Frame.Origin, Frame.DirZ);

        public static Circle Create(Frame frame, double radius) => new Circle(frame, radius);

        public override CurveEvaluation Evaluate(double param) => new CurveEvaluation
        {
            Point = Frame.Origin + (Frame.DirX * Math.Cos(param) + Frame.DirY * Math.Sin(param)) * Radius,
            Param = param,
            Tangent = (Frame.DirY * Math.Cos(param) - Frame.DirX * Math.Sin(param)).Direction
        };

        public override CurveEvaluation ProjectPoint(Point point)
        {
            Vector v = point - Frame.Origin;
            return Evaluate(Math.Atan2(v * Frame.DirY.UnitVector, v * Frame.DirX.UnitVector));
        }

        internal override Curve Transformed(Matrix m) => new Circle(m * Frame, Radius);
    }

    public interface IShape
    {
        T GetGeometry<T>() where T : class;
    }

    public interface ISurfaceShape : IShape
    {
        Surface Geometry { get; }
    }

    public interface ITrimmedSurface : ISurfaceShape
    {
        BoxUV BoxUV { get; }
        double Area { get; }
        bool IsReversed { get; }
    }

    public interface ITrimmedCurve : IShape
    {
        Curve Geometry { get; }
        Interval Bounds { get; }
        Point StartPoint { get; }
        Point EndPoint { get; }
        double Length { get; }
    }

    public class CurveSegment : ITrimmedCurve
    {
        CurveSegment(Curve geometry, Interval bounds)
        {
            Geometry = geometry; Bounds = bounds;
        }

        public Curve Geometry { get; }
        public Interval Bounds { get; }
        public Point StartPoint => Geometry.Evaluate(Bounds.Start).Point;
        public Point EndPoint => Geometry.Evaluate(Bounds.End).Point;
        public double Length => Geometry is Circle c ? c.Radius * Bounds.Span : Bounds.Span;
        public T GetGeometry<T>() where T : class => Geometry as T;

        public static CurveSegment Create(Curve geometry, Interval bounds) => new CurveSegment(geometry, bounds);
        public static CurveSegment Create(Point start, Point end) =>
            new CurveSegment(Line.CreateThroughPoints(start, end), Interval.Create(0, (end - start).Magnitude));
        public static CurveSegment Create(Circle circle) => new CurveSegment(circle, Interval.Create(0, 2 * Math.PI));

        /// <summary>A segment of a curve; reversed runs it from the end of the interval back.</summary>
        public static CurveSegment Create(Curve geometry, Interval bounds, bool reversed)
        {
            var s = new CurveSegment(geometry, bounds);
            return reversed ? s.CreateReversedCopy() : s;
        }

        public CurveSegment CreateReversedCopy()
        {
            Point a = StartPoint, b = EndPoint;
            if (Geometry is Line)
                return Create(b, a);
            var c = (Circle)Geometry;
            // the same arc run the other way: mirror the circle's frame
            var mirrored = Circle.Create(Frame.Create(c.Frame.Origin, c.Frame.DirX, -c.Frame.DirY), c.Radius);
            return new CurveSegment(mirrored, Interval.Create(-Bounds.End, -Bounds.Start));
        }
        public CurveSegment CreateTransformedCopy(Matrix m) => new CurveSegment(Geometry.Transformed(m), Bounds);
    }

    public abstract class Surface : Geometry
    {
        protected Surface(Frame frame)
        {
            Frame = frame;
        }

        public Frame Frame { get; }
        public abstract SurfaceEvaluation Evaluate(PointUV uv);
        internal abstract Surface Transformed(Matrix m);
    }

    public class Plane : Surface
    {
        Plane(Frame frame) : base(frame)
        {
        }

        public static Plane Create(Frame frame) => new Plane(frame);
        public static readonly Plane PlaneXY = new Plane(Frame.World);
        public Direction Normal => Frame.DirZ;

        public override SurfaceEvaluation Evaluate(PointUV uv) => new SurfaceEvaluation
        {
            Point = Frame.Origin + Frame.DirX * uv.U + Frame.DirY * uv.V,
            Normal = Frame.DirZ,
            Param = uv
        };

        public SurfaceEvaluation ProjectPoint(Point p)
        {
            Vector v = p - Frame.Origin;
            return Evaluate(PointUV.Create(v * Frame.DirX.UnitVector, v * Frame.DirY.UnitVector));
        }

        public double SignedDistance(Point p) => (p - Frame.Origin) * Frame.DirZ.UnitVector;
        internal override Surface Transformed(Matrix m) => new Plane(m * Frame);
    }

    public class Cylinder : Surface
    {
        Cylinder(Frame frame, double radius) : base(frame)
        {
            Radius = radius;
        }

        public double Radius { get; }
        public Line Axis => Line.Create(Frame.Origin, Frame.DirZ);
        public static Cylinder Create(Frame frame, double radius) => new Cylinder(frame, radius);

        public override SurfaceEvaluation Evaluate(PointUV uv)
        {
            Vector radial = Frame.DirX * Math.Cos(uv.U) + Frame.DirY * Math.Sin(uv.U);
            return new SurfaceEvaluation { Point = Frame.Origin + radial * Radius + Frame.DirZ * uv.V, Normal = radial.Direction, Param = uv };
        }

        internal override Surface Transformed(Matrix m) => new Cylinder(m * Frame, Radius);
    }

    public class Cone : Surface
    {
        Cone(Frame frame, double radius, double halfAngle) : base(frame)
        {
            Radius = radius; HalfAngle = halfAngle;
        }

        public double Radius { get; }
        public double HalfAngle { get; }
        public Line Axis => Line.Create(Frame.Origin, Frame.DirZ);
        public static Cone Create(Frame frame, double radius, double halfAngle) => new Cone(frame, radius, halfAngle);

        public override SurfaceEvaluation Evaluate(PointUV uv)
        {
            Vector radial = Frame.DirX * Math.Cos(uv.U) + Frame.DirY * Math.Sin(uv.U);
            double r = Radius + uv.V * Math.Tan(HalfAngle);
            Vector normal = radial * Math.Cos(HalfAngle) - Frame.DirZ * Math.Sin(HalfAngle);
            return new SurfaceEvaluation { Point = Frame.Origin + radial * r + Frame.DirZ * uv.V, Normal = normal.Direction, Param = uv };
        }

        internal override Surface Transformed(Matrix m) => new Cone(m * Frame, Radius, HalfAngle);
    }

    public class Sphere : Surface
    {
        Sphere(Frame frame, double radius) : base(frame)
        {
            Radius = radius;
        }

        public double Radius { get; }
        public static Sphere Create(Frame frame, double radius) => new Sphere(frame, radius);

        public override SurfaceEvaluation Evaluate(PointUV uv)
        {
            Vector n = (Frame.DirX * Math.Cos(uv.U) + Frame.DirY * Math.Sin(uv.U)) * Math.Cos(uv.V) + Frame.DirZ * Math.Sin(uv.V);
            return new SurfaceEvaluation { Point = Frame.Origin + n * Radius, Normal = n.Direction, Param = uv };
        }

        internal override Surface Transformed(Matrix m) => new Sphere(m * Frame, Radius);
    }

    public class Torus : Surface
    {
        Torus(Frame frame, double majorRadius, double minorRadius) : base(frame)
        {
            MajorRadius = majorRadius; MinorRadius = minorRadius;
        }

        public double MajorRadius { get; }
        public double MinorRadius { get; }
        public Line Axis => Line.Create(Frame.Origin, Frame.DirZ);
        public static Torus Create(Frame frame, double majorRadius, double minorRadius) => new Torus(frame, majorRadius, minorRadius);

        public override SurfaceEvaluation Evaluate(PointUV uv)
        {
            Vector radial = Frame.DirX * Math.Cos(uv.U) + Frame.DirY * Math.Sin(uv.U);
            Vector n = radial * Math.Cos(uv.V) + Frame.DirZ * Math.Sin(uv.V);
            return new SurfaceEvaluation { Point = Frame.Origin + radial * MajorRadius + n * MinorRadius, Normal = n.Direction, Param = uv };
        }

        internal override Surface Transformed(Matrix m) => new Torus(m * Frame, MajorRadius, MinorRadius);
    }
}
